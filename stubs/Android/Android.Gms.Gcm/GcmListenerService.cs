// Stand-in of Android.Gms.Gcm (Google Play Services GCM): the app's listener service; the phone host delivers pushes to it (Android.Host.Host.Push).
using Android.OS;

namespace Android.Gms.Gcm
{
    public static class GoogleCloudMessaging
    {
        public const string InstanceIdScope = "GCM";
    }

    public abstract class GcmListenerService : App.Service
    {
        public virtual void OnMessageReceived(string from, Bundle data) { }
    }
}
