// Stand-in of Android.Content.PM (Mono.Android): the package manager answers from the app's AndroidManifest.xml.
using System.Collections.Generic;
using Android.Host;

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4 }
	public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
	[System.Flags] public enum PackageInfoFlags { Activities = 1, MetaData = 128, MatchDefaultOnly = 65536 }
	public enum Permission { Granted = 0, Denied = -1 }

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName;
		public string VersionName;
		public int VersionCode;
	}
	public class ResolveInfo : Java.Lang.Object { }

	public abstract class PackageManager : Java.Lang.Object
	{
		public class NameNotFoundException : Java.Lang.Exception { public NameNotFoundException(string name) : base(name) { } }
		public abstract PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags);
		public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
		public abstract Intent GetLaunchIntentForPackage(string packageName);
		public abstract IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags);
	}

	internal sealed class AppPackageManager : PackageManager
	{
		public override PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			if (packageName != AppState.PackageName) throw new NameNotFoundException(packageName);
			// The flags are ignored in this stub. A version code that does not parse gives 1,
			// unlike Android, which reports the installed package's own code.
			return new PackageInfo { PackageName = packageName, VersionName = AppState.Manifest("versionName"), VersionCode = int.TryParse(AppState.Manifest("versionCode"), out var c) ? c : 1 };
		}
		/// <summary>Other apps are not installed on this phone.</summary>
		public override Intent GetLaunchIntentForPackage(string packageName) => packageName == AppState.PackageName ? new Intent(Intent.ActionMain) : null;
		/// <summary>Views, dials, picks and the camera are answered by the phone host; other intents find no activity.</summary>
		public override IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) =>
			intent.Action == Intent.ActionView || intent.Action == Intent.ActionDial || intent.Action == Intent.ActionGetContent || intent.Action == Intent.ActionSend || intent.Action == Android.Provider.MediaStore.ActionImageCapture
				? new List<ResolveInfo> { new ResolveInfo() } : new List<ResolveInfo>();
	}
}
