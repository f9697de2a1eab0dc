// Stand-in of the namespace Android.Icu.Util (Mono.Android): the app only imports it.
namespace Android.Icu.Util
{
    internal static class Placeholder
    {
    }
}
