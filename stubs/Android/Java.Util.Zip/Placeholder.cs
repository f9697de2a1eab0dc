// Stand-in of the namespace Java.Util.Zip (Mono.Android): the app only imports it.
namespace Java.Util.Zip
{
    internal static class Placeholder
    {
    }
}
