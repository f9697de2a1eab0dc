// Stand-in of Android.Gms.Gcm (Google Play Services GCM): the host hands each push for this install's token to the app's GcmListenerService subclass.
using System;
using System.Collections.Generic;
using System.Linq;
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

        // Host side (any thread): on the main loop, the app's listener service (created with OnCreate on first use) gets one push with these data fields.
        public static void Deliver(string from, IDictionary<string, string> data)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(Types)
                .FirstOrDefault(t => t.IsSubclassOf(typeof(GcmListenerService)) && !t.IsAbstract)
                ?? throw new InvalidOperationException("the app has no GcmListenerService");
            var bundle = new Bundle();
            foreach (var p in data) bundle.PutString(p.Key, p.Value);
            Host.Loop.Post(() => ((GcmListenerService)Host.AppState.GetService(type)).OnMessageReceived(from, bundle));
        }

        static IEnumerable<Type> Types(System.Reflection.Assembly a)
        {
            try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }
}
