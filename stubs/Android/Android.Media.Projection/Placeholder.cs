// Stand-in of the namespace Android.Media.Projection (Mono.Android): the app only imports it.
namespace Android.Media.Projection
{
    internal static class Placeholder
    {
    }
}
