// Stand-in of the namespace Android.Icu.Text (Mono.Android): the app only imports it.
namespace Android.Icu.Text
{
    internal static class Placeholder
    {
    }
}
