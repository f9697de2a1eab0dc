// Stand-in of Android.Content.Context / ContextWrapper (Mono.Android): app services served by the phone host.
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;

namespace Android.Content
{
	public enum FileCreationMode { Private = 0, Append = 32768 }

	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method", LocationService = "location", NotificationService = "notification",
			ClipboardService = "clipboard", WindowService = "window", ConnectivityService = "connectivity", ActivityService = "activity",
			LayoutInflaterService = "layout_inflater", AudioService = "audio", TelephonyService = "phone";

		public virtual Context ApplicationContext => Android.App.Application.Context;
		public virtual ContentResolver ContentResolver => AppState.ContentResolver;
		public virtual Java.IO.File FilesDir => AppState.Dir("files");
		public virtual Java.IO.File CacheDir => AppState.Dir("cache");
		public virtual Java.IO.File ExternalCacheDir => AppState.Dir("external/cache");
		public virtual Java.IO.File GetExternalFilesDir(string type) => AppState.Dir(type == null ? "external/files" : "external/files/" + type);
		public virtual Java.IO.File GetDir(string name, FileCreationMode mode) => AppState.Dir("app_" + name);
		public virtual Java.Lang.Object GetSystemService(string name) => AppState.SystemService(name, this);
		public virtual PackageManager PackageManager => AppState.PackageManager;
		public virtual string PackageName => AppState.PackageName;
		public virtual Resources Resources => AppState.Resources;
		public virtual AssetManager Assets => AppState.Resources.Assets;
		public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);
		public string GetString(int resId) => Resources.GetString(resId);
		public virtual void SendBroadcast(Intent intent) => AppState.SendBroadcast(intent);
		/// <summary>
		/// Always gives null in this stub, whereas Android gives the current sticky broadcast that
		/// matches the filter.
		/// </summary>
		public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { AppState.RegisterReceiver(receiver, filter); return null; }
		public virtual void UnregisterReceiver(BroadcastReceiver receiver) => AppState.UnregisterReceiver(receiver);
		public virtual void StartActivity(Intent intent) => AppState.StartActivity(this, intent, -1, null);
		public virtual ComponentName StartService(Intent intent) => AppState.StartService(intent);
		/// <summary>
		/// Stops nothing and always reports true in this stub, whereas Android gives true only when
		/// a running service was stopped.
		/// </summary>
		public virtual bool StopService(Intent intent) => true;
	}

	public class ContextWrapper : Context
	{
		public ContextWrapper() { }
		public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
		public Context BaseContext { get; protected set; }
	}

	public class ComponentName : Java.Lang.Object
	{
		public ComponentName(Context context, Type type) { ClassName = type.FullName; }
		public string ClassName { get; }
	}
}
