/*
 * Receives boot-completed and registration broadcasts and forwards each intent, wrapped in
 * BroadcastEventArgs, to whatever handler is attached to Receive. It then looks for a DATA extra
 * on registrationComplete intents, but only while MainActivity.statusActivity is not negative.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Widget;

namespace JalvoNo.Droid
{
    [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
    [IntentFilter(new[] { Intent.ActionBootCompleted })]
    [IntentFilter(new[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new[] { "com.xamarin.messaging.intent.SIMPLE_PUSH_DEMO" })]
    public class BroadcastReceiver : Android.Content.BroadcastReceiver
    {
        // Optional callback; when null, OnReceive skips forwarding and only runs its own checks.
        public EventHandler<BroadcastEventArgs> Receive { get; set; }

        public override void OnReceive(Context context, Intent intent)
        {
            // The handler runs before the status check, so it sees every intent the receiver gets.
            if (Receive != null) Receive.Invoke(context, new BroadcastEventArgs(intent));
            // A statusActivity of -1 or lower skips all further handling.
            if (MainActivity.statusActivity > -1)
            {
                if (intent.Action == "registrationComplete")
                {

                    // Extract the message
                    if (!String.IsNullOrEmpty(intent.Extras.GetString("DATA")))
                    {
                        string sDATA = intent.Extras.GetString("DATA");
                    }

                }
            }
        }

    }

    public class BroadcastEventArgs : System.EventArgs
    {
        public Intent Intent { get; set; }
        public BroadcastEventArgs(Intent intent)
        {
            Intent = intent;
        }
    }
}
