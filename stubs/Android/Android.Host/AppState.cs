// Stand-in of the Android system around the app: its resources, activities, dialogs, toasts, notifications and intents, as the phone host keeps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Host
{
	internal sealed class PendingResult
	{
		public Intent Intent;
		public int RequestCode;
		public Activity Activity;
		public FragmentBase Fragment;
	}

	internal static class AppState
	{
		internal static Assembly App;
		/// <summary>
		/// Files live under the system temp folder, not in a per-app data directory as on a device.
		/// </summary>
		internal static string DataDir = Path.Combine(Path.GetTempPath(), "phone-app");
		internal static readonly DisplayMetrics Metrics = new DisplayMetrics();
		internal static readonly Resources Resources = new Resources();
		internal static readonly PackageManager PackageManager = new AppPackageManager();
		internal static readonly ContentResolver ContentResolver = new ContentResolver();
		internal static readonly IBinder WindowToken = new Android.OS.Binder();
		internal static readonly List<Activity> Activities = new List<Activity>();
		internal static readonly List<Dialog> Dialogs = new List<Dialog>();
		internal static readonly List<(string tag, int id, Notification n)> Notifications = new List<(string, int, Notification)>();
		internal static readonly List<(string text, bool seen)> Events = new List<(string, bool)>();
		internal static PendingResult Pending;
		internal static bool KeyboardShown;
		static readonly List<(BroadcastReceiver r, IntentFilter f)> receivers = new List<(BroadcastReceiver, IntentFilter)>();
		static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
		static readonly Dictionary<string, string> media = new Dictionary<string, string>();

		internal static Context Application => Android.App.Application.Context;
		internal static Activity TopActivity { get { lock (Activities) return Activities.LastOrDefault(); } }
		internal static string PackageName => Manifest("package") ?? App?.GetName().Name ?? "app";

		/// <summary>The phone is switched off: activities end, the screen, services and receivers are cleared (a second Host.Start).</summary>
		internal static void Reset()
		{
			while (TopActivity != null) FinishActivity(TopActivity);
			foreach (var d in Dialogs.ToList()) d.Dismiss();
			lock (Events) Events.Clear();
			lock (Notifications) Notifications.Clear();
			lock (services) services.Clear();
			lock (receivers) receivers.Clear();
			Pending = null;
			KeyboardShown = false;
			Host.PushToken = null;
			ids = null; names = null; values = null; arrays = null; manifest = null;
			lock (layouts) layouts.Clear();
		}

		// ---- files ----
		internal static Java.IO.File Dir(string name)
		{
			var path = Path.Combine(DataDir, name);
			Directory.CreateDirectory(path);
			return new Java.IO.File(path);
		}

		// ---- events shown on the screen ----
		internal static void Record(string line) { lock (Events) Events.Add((line, false)); }
		internal static void Crash(Exception e)
		{
			Console.Error.WriteLine("[phone] unhandled exception: " + e);
			Record("crash: " + e.GetType().Name + ": " + e.Message);
		}

		// ---- resources ----
		static Dictionary<string, Dictionary<string, int>> ids;
		static Dictionary<int, (string type, string name)> names;
		static Dictionary<string, string> values;
		static Dictionary<string, string[]> arrays;
		static Dictionary<string, XDocument> layouts = new Dictionary<string, XDocument>(StringComparer.OrdinalIgnoreCase);
		static XElement manifest;
		/// <summary>
		/// Ids are made up at run time for names the app's Resource class lacks, while Android
		/// assigns every id at build time.
		/// </summary>
		static int nextSyntheticId = 0x7f7f0000;

		static void LoadIds()
		{
			if (ids != null) return;
			var byType = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
			var reverse = new Dictionary<int, (string, string)>();
			void Scan(Type resource, string prefix)
			{
				if (resource == null) return;
				foreach (var nested in resource.GetNestedTypes())
				{
					var type = prefix + nested.Name.ToLowerInvariant();
					if (!byType.TryGetValue(type, out var map)) byType[type] = map = new Dictionary<string, int>();
					foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
					{
						if (f.FieldType != typeof(int)) continue;
						var v = (int)f.GetValue(null);
						map[f.Name] = v;
						reverse.TryAdd(v, (type, f.Name));
					}
				}
			}
			Scan(AppResourceType(), "");
			Scan(typeof(Android.Resource), "android:");
			names = reverse;
			ids = byType;
		}
		static Type AppResourceType()
		{
			if (App == null) return null;
			Type[] types;
			try { types = App.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
			return types.Where(t => t.Name == "Resource" && t.GetNestedType("Id") != null && t.GetNestedType("Layout") != null)
				.OrderBy(t => t.Namespace == App.GetName().Name ? 0 : 1).FirstOrDefault();
		}
		/// <summary>Id of a resource by its type ("id", "layout", "drawable"... or "android:id") and field name; 0 when missing.</summary>
		internal static int ResourceId(string type, string name)
		{
			LoadIds();
			if (!ids.TryGetValue(type, out var map)) return 0;
			if (map.TryGetValue(name, out var v)) return v;
			// Unlike Android's exact lookup, a name also matches ignoring case and underscores, so
			// "user_name" finds a field named UserName.
			var k = map.Keys.FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase) || string.Equals(n.Replace("_", ""), name.Replace("_", ""), StringComparison.OrdinalIgnoreCase));
			return k == null ? 0 : map[k];
		}
		/// <summary>The int of "@+id/x", "@id/x", "@android:id/x" (a new id when the app's Resource.Id has none).</summary>
		internal static int IdOf(string value)
		{
			var framework = value.StartsWith("@android:");
			var name = value.Substring(value.IndexOf('/') + 1);
			var type = framework ? "android:id" : "id";
			lock (layouts)
			{
				var v = ResourceId(type, name);
				if (v != 0) return v;
				v = nextSyntheticId++;
				if (!ids.TryGetValue(type, out var map)) ids[type] = map = new Dictionary<string, int>();
				map[name] = v;
				names[v] = (type, name);
				return v;
			}
		}
		internal static string IdName(int id) { LoadIds(); return names.TryGetValue(id, out var n) && n.type.EndsWith("id") ? n.name : null; }
		internal static string ResourceName(int id) { LoadIds(); return names.TryGetValue(id, out var n) ? n.name : "0x" + id.ToString("x"); }
		static (string type, string name) NameOf(int id) { LoadIds(); return names.TryGetValue(id, out var n) ? n : (null, null); }

		internal static Stream OpenResource(string logicalName)
		{
			if (App == null) return null;
			var all = App.GetManifestResourceNames();
			var name = all.FirstOrDefault(n => n == logicalName) ?? all.FirstOrDefault(n => string.Equals(n, logicalName, StringComparison.OrdinalIgnoreCase));
			return name == null ? null : App.GetManifestResourceStream(name);
		}
		internal static string[] ListResources(string prefix)
		{
			if (App == null) return new string[0];
			if (!prefix.EndsWith("/")) prefix += "/";
			return App.GetManifestResourceNames().Where(n => n.StartsWith(prefix)).Select(n => n.Substring(prefix.Length).Split('/')[0]).Distinct().ToArray();
		}

		internal static XDocument LoadLayout(int id)
		{
			var (type, name) = NameOf(id);
			if (type == "android:layout") return XDocument.Parse(FrameworkLayouts.Get(name));
			if (type == null || type.StartsWith("android:")) throw new Resources.NotFoundException($"Resource ID #0x{id:x} is not a layout");
			lock (layouts)
			{
				var key = type + "/" + name;
				if (layouts.TryGetValue(key, out var doc)) return doc;
				// Layout XML may also sit in another resource folder (the app keeps spinner rows under drawable).
				using var s = OpenResource("Resources/" + key + ".axml") ?? OpenResource("Resources/" + key + ".xml")
					?? throw new Resources.NotFoundException(key + " is not in the app's resources");
				return layouts[key] = XDocument.Load(s);
			}
		}

		static void LoadValues()
		{
			if (values != null) return;
			var v = new Dictionary<string, string>();
			var a = new Dictionary<string, string[]>();
			if (App != null)
				foreach (var file in App.GetManifestResourceNames().Where(n => n.StartsWith("Resources/values/") && n.EndsWith(".xml")))
				{
					using var s = App.GetManifestResourceStream(file);
					foreach (var e in XDocument.Load(s).Root.Elements())
					{
						var name = (string)e.Attribute("name");
						if (name == null) continue;
						var type = e.Name.LocalName == "item" ? (string)e.Attribute("type") : e.Name.LocalName;
						if (type == "string-array" || type == "array" || type == "integer-array") a[name] = e.Elements("item").Select(i => Unescape(i.Value)).ToArray();
						else if (type != null) v[type + "/" + name] = type == "string" ? Unescape(e.Value) : e.Value.Trim();
					}
				}
			arrays = a;
			values = v;
		}
		static string Unescape(string s) => s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");
		/// <summary>The value of a values-XML resource, references followed ("@color/x").</summary>
		internal static string Value(string type, int id)
		{
			LoadValues();
			var (_, name) = NameOf(id);
			if (name == null || !values.TryGetValue(type + "/" + name, out var v)) return null;
			return Follow(v);
		}
		static string Follow(string v)
		{
			for (var i = 0; i < 10 && v != null && v.StartsWith("@") && v.Contains('/'); i++)
				values.TryGetValue(v.Substring(1), out v);
			return v;
		}
		internal static string[] StringArray(int id) { LoadValues(); var (_, name) = NameOf(id); return name != null && arrays.TryGetValue(name, out var a) ? a : null; }
		/// <summary>A layout attribute's text: "@string/x" looked up, else as written.</summary>
		internal static string ResolveString(string value)
		{
			if (value == null || !value.StartsWith("@string/")) return value;
			LoadValues();
			return Follow(value) ?? value;
		}

		internal static string Manifest(string attribute)
		{
			if (manifest == null)
			{
				using var s = OpenResource("AndroidManifest.xml");
				manifest = s == null ? new XElement("manifest") : XDocument.Load(s).Root;
			}
			return manifest.Attributes().FirstOrDefault(a => a.Name.LocalName == attribute)?.Value;
		}

		// ---- activities and intents ----
		internal static Activity ActivityOf(Context c) => c as Activity ?? TopActivity;

		internal static void LaunchActivity(Type type, Intent intent)
		{
			var previous = TopActivity;
			previous?.PerformPause();
			var a = (Activity)Activator.CreateInstance(type);
			a.Intent = intent;
			lock (Activities) Activities.Add(a);
			a.PerformCreate(null);
			a.PerformStart();
			a.PerformResume();
			previous?.PerformStop();
		}

		internal static void StartActivity(Context from, Intent intent, int requestCode, FragmentBase fragment)
		{
			Loop.LastActivity = Loop.Now;
			var target = intent.Component;
			if (target != null && typeof(Activity).IsAssignableFrom(target))
			{
				var running = Activities.LastOrDefault(x => x.GetType() == target);
				// A running activity already on top is reused even without SingleTop, where
				// Android's standard launch would make a new instance. With either flag, the
				// activities above it are finished, even for SingleTop alone.
				if (running != null && (intent.Flags & (ActivityFlags.ClearTop | ActivityFlags.SingleTop)) != 0 || running != null && running == TopActivity)
				{
					BringToFront(running, intent);
					return;
				}
				Loop.Post(() => LaunchActivity(target, intent));
				return;
			}
			// An intent that names no activity class is never resolved. With a request code it
			// waits in Pending for the host to answer; otherwise it is only recorded.
			if (requestCode >= 0)
			{
				Pending = new PendingResult { Intent = intent, RequestCode = requestCode, Activity = ActivityOf(from), Fragment = fragment };
				return;
			}
			Record("opened: " + intent);
		}
		static void BringToFront(Activity running, Intent intent)
		{
			Loop.Post(() =>
			{
				while (TopActivity != running && TopActivity != null) FinishActivity(TopActivity);
				running.PerformPause();
				running.PerformNewIntent(intent);
				running.PerformResume();
			});
		}
		/// <summary>A pending intent fired (notification tap): the running activity of that type gets it through OnNewIntent.</summary>
		internal static void DeliverActivityIntent(Intent intent)
		{
			var running = intent.Component == null ? TopActivity : Activities.LastOrDefault(x => x.GetType() == intent.Component);
			if (running != null) BringToFront(running, intent);
			else if (intent.Component != null) Loop.Post(() => LaunchActivity(intent.Component, intent));
		}
		internal static void FinishActivity(Activity a)
		{
			bool wasTop;
			lock (Activities) { wasTop = Activities.LastOrDefault() == a; if (!Activities.Remove(a)) return; }
			if (wasTop) a.PerformPause();
			a.PerformStop();
			a.PerformDestroy();
			foreach (var d in Dialogs.Where(d => ActivityOf(d.Context) == a).ToList()) d.Dismiss();
			if (wasTop && TopActivity is Activity next) { next.PerformRestart(); next.PerformResume(); }
		}

		internal static ComponentName StartService(Intent intent)
		{
			var type = intent.Component;
			if (type == null || !typeof(Service).IsAssignableFrom(type)) return null;
			Loop.Post(() =>
			{
				var s = GetService(type);
				// startId is always 1, where Android numbers each start request.
				s.OnStartCommand(intent, StartCommandFlags.None, 1);
			});
			return new ComponentName(Application, type);
		}
		internal static Service GetService(Type type)
		{
			lock (services)
			{
				if (services.TryGetValue(type, out var s)) return s;
				s = services[type] = (Service)Activator.CreateInstance(type);
			}
			var created = services[type];
			created.OnCreate();
			return created;
		}

		internal static void RegisterReceiver(BroadcastReceiver r, IntentFilter f) { lock (receivers) receivers.Add((r, f)); }
		internal static void UnregisterReceiver(BroadcastReceiver r) { lock (receivers) receivers.RemoveAll(x => x.r == r); }
		internal static void SendBroadcast(Intent intent)
		{
			List<BroadcastReceiver> targets;
			// Matches on action alone; the filter's categories and data, which Android also
			// checks, are not consulted.
			lock (receivers) targets = receivers.Where(x => x.f.HasAction(intent.Action)).Select(x => x.r).ToList();
			foreach (var r in targets) Loop.Post(() => r.OnReceive(Application, intent));
		}

		// ---- system services ----
		static readonly Dictionary<string, Java.Lang.Object> systemServices = new Dictionary<string, Java.Lang.Object>();
		internal static Java.Lang.Object SystemService(string name, Context context)
		{
			lock (systemServices)
			{
				if (systemServices.TryGetValue(name, out var s)) return s;
				s = name switch
				{
					Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
					Context.NotificationService => new NotificationManager(),
					Context.ClipboardService => new ClipboardManager(),
					Context.WindowService => new WindowManager(),
					Context.LocationService => new Android.Locations.LocationManager(),
					Context.LayoutInflaterService => LayoutInflater.From(Application),
					_ => null,
				};
				if (s != null) systemServices[name] = s;
				return s;
			}
		}

		// ---- notifications ----
		internal static void Notify(string tag, int id, Notification n)
		{
			lock (Notifications)
			{
				var i = Notifications.FindIndex(x => x.tag == tag && x.id == id);
				if (i >= 0) Notifications[i] = (tag, id, n); else Notifications.Add((tag, id, n));
			}
		}
		internal static void CancelNotification(string tag, int? id)
		{
			lock (Notifications) Notifications.RemoveAll(x => id == null || x.tag == tag && x.id == id);
		}

		// ---- media picked by the host (gallery answers) ----
		internal static string RegisterMedia(string path)
		{
			lock (media)
			{
				var existing = media.FirstOrDefault(p => p.Value == path).Key;
				if (existing != null) return existing;
				var id = (media.Count + 1000).ToString();
				media[id] = path;
				return id;
			}
		}
		internal static List<KeyValuePair<string, string>> MediaFiles(string uri, string selection, string[] args)
		{
			lock (media)
			{
				if (uri != null && uri.StartsWith("file://")) return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("0", uri.Substring(7)) };
				string id = null;
				if (selection != null && selection.Replace(" ", "").StartsWith("_id=?") && args?.Length > 0) id = args[0];
				else if (uri != null)
				{
					var last = Uri.UnescapeDataString(uri.Substring(uri.LastIndexOf('/') + 1));
					id = last.Substring(last.IndexOf(':') + 1);
				}
				return media.Where(p => id == null || p.Key == id).ToList();
			}
		}
		internal static string MediaPath(string uri) => MediaFiles(uri, null, null).Select(p => p.Value).FirstOrDefault() ?? throw new Java.IO.FileNotFoundException(uri);

		// ---- views ----
		internal static IEnumerable<View> Descendants(View v)
		{
			yield return v;
			foreach (var c in v.ScreenChildren())
				foreach (var d in Descendants(c)) yield return d;
		}
		internal static IEnumerable<View> AllViews()
		{
			var roots = Dialogs.Select(d => (View)d.Window.Content).ToList();
			if (TopActivity != null) roots.Add(TopActivity.ContentRoot);
			return roots.SelectMany(Descendants);
		}
		internal static View FocusedView(View root) => Descendants(root).FirstOrDefault(v => v.IsFocused);
	}

	internal static class FrameworkLayouts
	{
		/// <summary>
		/// Every framework layout but the two-line list items becomes a lone TextView with id
		/// text1, whatever Android's layout of that name holds.
		/// </summary>
		internal static string Get(string name) => name switch
		{
			"SimpleListItem2" or "TwoLineListItem" => "<LinearLayout xmlns:android=\"http://schemas.android.com/apk/res/android\"><TextView android:id=\"@android:id/text1\"/><TextView android:id=\"@android:id/text2\"/></LinearLayout>",
			_ => "<TextView xmlns:android=\"http://schemas.android.com/apk/res/android\" android:id=\"@android:id/text1\"/>",
		};
	}
}
