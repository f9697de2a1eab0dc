// Stand-in of the namespace Android.Telephony (Mono.Android): the app only imports it.
namespace Android.Telephony
{
    internal static class Placeholder
    {
    }
}
