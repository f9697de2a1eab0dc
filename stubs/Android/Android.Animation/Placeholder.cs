// Stand-in of the namespace Android.Animation (Mono.Android): the app only imports it.
namespace Android.Animation
{
    internal static class Placeholder
    {
    }
}
