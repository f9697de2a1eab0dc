// Stand-in of Support v4 content helpers (Xamarin.Android.Support.v4): local broadcasts and compat lookups.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;

namespace Android.Support.V4.Content
{
	public class LocalBroadcastManager : Java.Lang.Object
	{
		static readonly LocalBroadcastManager instance = new LocalBroadcastManager();
		readonly List<(BroadcastReceiver r, IntentFilter f)> receivers = new List<(BroadcastReceiver, IntentFilter)>();
		public static LocalBroadcastManager GetInstance(Context context) => instance;
		public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { lock (receivers) receivers.Add((receiver, filter)); }
		public void UnregisterReceiver(BroadcastReceiver receiver) { lock (receivers) receivers.RemoveAll(x => x.r == receiver); }
		/// <summary>Matching receivers run on the main loop.</summary>
		public bool SendBroadcast(Intent intent)
		{
			List<BroadcastReceiver> targets;
			lock (receivers) targets = receivers.Where(x => x.f.HasAction(intent.Action)).Select(x => x.r).ToList();
			foreach (var r in targets) Loop.Post(() => r.OnReceive(AppState.Application, intent));
			return targets.Count > 0;
		}
	}

	public class ContextCompat : Java.Lang.Object
	{
		public static Color GetColor(Context context, int id) => context.Resources.GetColor(id);
		public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);
		/// <summary>
		/// Every permission reads as granted (0) here; Android gives -1 for a permission the app
		/// does not hold.
		/// </summary>
		public static int CheckSelfPermission(Context context, string permission) => 0;
	}
}
