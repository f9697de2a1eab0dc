// Stand-in of Android.Gms.Iid (Google Play Services instance id): one stable push token per install, kept in the app's files dir and told to the host (it polls the server's pushes for it).
using System;
using System.IO;
using Android.Content;
using Android.OS;

namespace Android.Gms.Iid
{
    public class InstanceID : Java.Lang.Object
    {
        readonly string file;
        InstanceID(string file) { this.file = file; }

        public static InstanceID GetInstance(Context context) => new InstanceID(System.IO.Path.Combine(context.FilesDir.AbsolutePath, "gcm_token"));

        public string GetToken(string authorizedEntity, string scope, Bundle extras)
        {
            lock (typeof(InstanceID))
            {
                var token = File.Exists(file) ? File.ReadAllText(file).Trim() : "tok-" + Guid.NewGuid().ToString("N");
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
                File.WriteAllText(file, token);
                return Host.Host.PushToken = token;
            }
        }
    }

    public class InstanceIDListenerService : App.Service
    {
        public virtual void OnTokenRefresh() { }
    }
}
