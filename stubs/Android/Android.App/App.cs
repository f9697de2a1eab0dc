// Stand-in of Android.App services, notifications, pending intents and manifest attributes (Mono.Android).
using System;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public enum StartCommandResult { NotSticky = 2, Sticky = 1, RedeliverIntent = 3 }
	[Flags] public enum StartCommandFlags { None = 0, Redelivery = 1, Retry = 2 }

	public abstract class Service : ContextWrapper
	{
		protected Service() { }
		public virtual void OnCreate() { }
		public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
		public virtual IBinder OnBind(Intent intent) => null;
		public virtual void OnDestroy() { }
		/// <summary>
		/// Both StopSelf overloads do nothing here, whereas Android stops the service; the int
		/// overload stops it only when startId is the most recent start request.
		/// </summary>
		public void StopSelf() { }
		public void StopSelf(int startId) { }
	}

	public abstract class IntentService : Service
	{
		protected IntentService() { }
		protected IntentService(string name) { }
		protected abstract void OnHandleIntent(Intent intent);
		/// <summary>Each intent is handled on a worker thread, one after another.</summary>
		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			lock (this) pending = pending.ContinueWith(_ => { try { OnHandleIntent(intent); } catch (Exception e) { AppState.Crash(e); } });
			return StartCommandResult.NotSticky;
		}
		System.Threading.Tasks.Task pending = System.Threading.Tasks.Task.CompletedTask;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
		public Android.Content.PM.LaunchMode LaunchMode { get; set; }
		public bool NoHistory { get; set; }
		public string Name { get; set; }
		public bool Exported { get; set; }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
		public bool Exported { get; set; }
		public string Name { get; set; }
		public string Permission { get; set; }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; }
		public string[] Categories { get; set; }
		public string DataScheme { get; set; }
		public int Priority { get; set; }
	}
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
	public sealed class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute(string name) { Name = name; }
		public string Name { get; }
		public string Value { get; set; }
	}

	public enum NotificationPriority { Min = -2, Low = -1, Default = 0, High = 1, Max = 2 }
	public enum NotificationVisibility { Secret = -1, Private = 0, Public = 1 }
	[Flags] public enum NotificationDefaults { Sound = 1, Vibrate = 2, Lights = 4, All = -1 }
	[Flags] public enum NotificationFlags { AutoCancel = 16 }
	public enum NotificationImportance { Default = 3, High = 4 }

	public class Notification : Java.Lang.Object
	{
		public string Title;
		public string Text;
		public PendingIntent ContentIntent;
		public NotificationFlags Flags;
		public override string ToString() => Title + ": " + Text;
	}

	public class NotificationManager : Java.Lang.Object
	{
		public void Notify(int id, Notification notification) => AppState.Notify(null, id, notification);
		public void Notify(string tag, int id, Notification notification) => AppState.Notify(tag, id, notification);
		public void Cancel(int id) => AppState.CancelNotification(null, id);
		public void CancelAll() => AppState.CancelNotification(null, null);
	}

	[Flags] public enum PendingIntentFlags { OneShot = 0x40000000, NoCreate = 0x20000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x08000000, Immutable = 0x04000000 }
	public class PendingIntent : Java.Lang.Object
	{
		PendingIntent(Context context, Intent intent, bool activity) { Context = context; Intent = intent; IsActivity = activity; }
		internal Context Context { get; }
		internal Intent Intent { get; }
		internal bool IsActivity { get; }
		/// <summary>
		/// All three factories ignore requestCode and flags and build a new PendingIntent around a
		/// copy of the intent on every call. Android returns the existing PendingIntent for a
		/// matching intent and request code, and applies the flags (for example, NoCreate gives
		/// null when none exists, and UpdateCurrent replaces the extras).
		/// </summary>
		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, new Intent(intent), true);
		public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, new Intent(intent), false);
		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(context, new Intent(intent), false);
		public void Send()
		{
			if (IsActivity) AppState.DeliverActivityIntent(Intent);
			else if (Intent.Component != null) AppState.StartService(Intent);
			else AppState.SendBroadcast(Intent);
		}
	}

	public class ActivityManager : Java.Lang.Object
	{
		public class RunningAppProcessInfo : Java.Lang.Object { public string ProcessName; public int Importance; }
	}
}
