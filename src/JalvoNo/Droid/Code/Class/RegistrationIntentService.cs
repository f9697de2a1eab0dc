/*
 * Gets this install's GCM token, keeps it in MainActivity.tokenDeiveis (sent to the server in the
 * DeviceInfo of the OTP confirmation) and announces "registrationComplete" to the app.
 */
using System;
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.Gms.Iid;
using Android.Preferences;
using Android.Support.V4.Content;

namespace JalvoNo.Droid.Code.Class
{
    [Service(Exported = false)]
    public class RegistrationIntentService : IntentService
    {
        private static readonly object locker = new object();

        public RegistrationIntentService() : base("RegistrationIntentService")
        {
        }

        protected override void OnHandleIntent(Intent intent)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(this);
            try
            {
                lock (locker)
                {
                    var token = InstanceID.GetInstance(this).GetToken(GetString(Resource.String.gcm_defaultSenderId), GoogleCloudMessaging.InstanceIdScope, null);
                    MainActivity.tokenDeiveis = token;
                    prefs.Edit().PutBoolean("sentTokenToServer", !string.IsNullOrEmpty(token)).Apply();
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("RegistrationIntentService", ex.ToString());
                prefs.Edit().PutBoolean("sentTokenToServer", false).Apply();
            }
            LocalBroadcastManager.GetInstance(this).SendBroadcast(new Intent("registrationComplete"));
        }
    }
}
