// Stand-in of Android.Gms.Common.Apis.Statuses (Google Play Services): the status of a Play Services call.
namespace Android.Gms.Common.Apis
{
    public class Statuses : Java.Lang.Object
    {
        internal Statuses(string message) { StatusMessage = message; }
        public string StatusMessage { get; }
    }
}
