// Stand-in of the namespace Plugin.CurrentActivity (CurrentActivity plugin): the app only imports it.
namespace Plugin.CurrentActivity
{
    internal static class Placeholder
    {
    }
}
