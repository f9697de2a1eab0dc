// Stand-in of Android.OS (Mono.Android): build info, handlers and loopers on the phone host's main loop, storage folders.
using System;
using Android.Host;

namespace Android.OS
{
	public enum BuildVersionCodes { Base = 1, Honeycomb = 11, Kitkat = 19, Lollipop = 21, M = 23, N = 24, O = 26, P = 28 }
	public class Build : Java.Lang.Object
	{
		public static string Model => "Phone host";
		public static string Manufacturer => "Stand-in";
		public static string Brand => "Stand-in";
		public static string Device => "phone";
		public class VERSION : Java.Lang.Object
		{
			/// <summary>The phone host acts as Android 6.0 (API 23).</summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
			public static string Release => "6.0";
			public static int Sdk => 23;
		}
	}

	public interface IBinder : Android.Runtime.IJavaObject { }
	public class Binder : Java.Lang.Object, IBinder { }

	public sealed class Looper : Java.Lang.Object
	{
		Looper() { }
		internal static readonly Looper Main = new Looper();
		public static Looper MainLooper => Main;
		/// <summary>
		/// Prepare does nothing in this stub, so MyLooper stays null off the main loop even after
		/// Prepare; on Android, Prepare gives the calling thread its own looper.
		/// </summary>
		public static Looper MyLooper() => Loop.IsMainThread ? Main : null;
		public static void Prepare() { }
		public Java.Lang.Thread Thread => null;
	}

	public class Handler : Java.Lang.Object
	{
		readonly Action<Message> callback;
		public Handler() { }
		public Handler(Looper looper) { }
		public Handler(Action<Message> handler) { callback = handler; }
		public Looper Looper => Looper.Main;
		public bool Post(Action action) { Loop.Post(action, 0, this); return true; }
		public bool Post(Java.Lang.IRunnable r) => Post(r.Run);
		public bool PostDelayed(Action action, long delayMillis) { Loop.Post(action, delayMillis, this); return true; }
		public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) => PostDelayed(r.Run, delayMillis);
		/// <summary>
		/// The token is ignored, and every callback this handler posted is removed; Android removes
		/// only those whose token matches, and removes all only for a null token.
		/// </summary>
		public void RemoveCallbacksAndMessages(Java.Lang.Object token) => Loop.Remove(this);
		public bool SendEmptyMessage(int what) { var m = new Message { What = what }; Loop.Post(() => HandleMessage(m), 0, this); return true; }
		public bool SendMessage(Message msg) { Loop.Post(() => HandleMessage(msg), 0, this); return true; }
		public virtual void HandleMessage(Message msg) => callback?.Invoke(msg);
	}
	public sealed class Message : Java.Lang.Object
	{
		public int What;
		public int Arg1, Arg2;
		public Java.Lang.Object Obj;
	}

	public class HandlerThread : Java.Lang.Thread
	{
		public HandlerThread(string name) { }
		public Looper Looper => Looper.Main;
		public bool Quit() => true;
	}

	public static class Environment
	{
		public const string MediaMounted = "mounted";
		public static string DirectoryPictures => "Pictures";
		public static string DirectoryDownloads => "Download";
		public static string DirectoryDcim => "DCIM";
		public static string ExternalStorageState => MediaMounted;
		public static Java.IO.File ExternalStorageDirectory => AppState.Dir("sdcard");
		public static Java.IO.File GetExternalStoragePublicDirectory(string type) => AppState.Dir("sdcard/" + type);
		public static Java.IO.File DataDirectory => AppState.Dir("");
	}
}

namespace Android.OS
{
	public class ResultReceiver : Java.Lang.Object, IParcelable
	{
		readonly Handler handler;
		public ResultReceiver(Handler handler) { this.handler = handler; }
		protected virtual void OnReceiveResult(int resultCode, Bundle resultData) { }
		public void Send(int resultCode, Bundle resultData)
		{
			if (handler != null) handler.Post(() => OnReceiveResult(resultCode, resultData)); else OnReceiveResult(resultCode, resultData);
		}
	}
}
