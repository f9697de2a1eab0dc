// Stand-in of the namespace Android.Gms.Maps.Android (Google Play Services Maps bindings): the app only imports it.
namespace Android.Gms.Maps.Android
{
    internal static class Placeholder
    {
    }
}
