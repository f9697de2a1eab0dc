/*
 * When the instance-ID token is refreshed, this service hands the work to
 * RegistrationIntentService by starting it.
 */
using Android.App;
using Android.Content;
using Android.Gms.Iid;
using Android.Support.V4.Content;

namespace JalvoNo.Droid.Code.Class
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.gms.iid.InstanceID" })]
    public class MyInstanceIDListenerService : InstanceIDListenerService
    {
        const string TAG = "MyInstanceIDLS";

        public override void OnTokenRefresh()
        {
            var intent = new Intent(this, typeof(RegistrationIntentService));
            StartService(intent);
        }
    }

}
