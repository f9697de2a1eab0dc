// The phone host's handle on the Android stand-in: start the app, read the screen as text, and act as the person holding the phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
	/// <summary>A host command that cannot be done on the screen as it is (no such view, no such item...).</summary>
	public class CommandException : InvalidOperationException
	{
		public CommandException(string message) : base(message) { }
	}

	public static class Host
	{
		/// <summary>This install's push token (set when the app asks InstanceID for it); the phone program polls the server's push queue with it.</summary>
		public static string PushToken { get; internal set; }

		/// <summary>Starts the app's [Activity(MainLauncher = true)] activity on the main loop, its files under filesDir.</summary>
		public static void Start(Assembly app, string filesDir)
		{
			if (AppState.App != null) Run(AppState.Reset);
			AppState.App = app;
			AppState.DataDir = Path.GetFullPath(filesDir);
			Directory.CreateDirectory(AppState.DataDir);
			Work.Watch();
			Loop.Start();
			var main = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
				?? throw new Android.Host.CommandException("The app has no [Activity(MainLauncher = true)] activity");
			Run(() => AppState.LaunchActivity(main, new Intent(Intent.ActionMain) { Component = main }));
		}

		/// <summary>Runs the action on the main loop and waits for it.</summary>
		public static void Run(Action action) => Loop.Invoke(() => { action(); return 0; });
		public static T Invoke<T>(Func<T> func) => Loop.Invoke(func);

		/// <summary>Waits until the main loop has nothing due and no background work runs (for 200 ms); false on timeout.</summary>
		public static bool WaitIdle(TimeSpan timeout)
		{
			var end = Loop.Now + (long)timeout.TotalMilliseconds;
			long quietSince = -1;
			while (Loop.Now < end)
			{
				if (Loop.IsIdle(System.Math.Max(0, end - Loop.Now)))
				{
					if (quietSince < 0) quietSince = Loop.Now;
					if (Loop.Now - quietSince >= 200) return true;
				}
				else quietSince = -1;
				Thread.Sleep(20);
			}
			return false;
		}

		/// <summary>The screen as text: top activity, fragments shown, visible views (id name, type, text/state), dialogs, toasts, notifications.</summary>
		public static string Screen() => Invoke(() => new ScreenWriter().Write());

		/// <summary>Taps the visible view with this id name ("name" or "name[n]" for the n-th match, from 0).</summary>
		public static void Tap(string idName) => Act(() => { var v = Find(idName); if (!v.Enabled) throw new Android.Host.CommandException(idName + " is disabled"); v.DispatchTap(); });
		/// <summary>Types into a field: the text replaces its content (a trailing "\n" presses the keyboard's action key).
		/// Date/time/number pickers and rating bars take their value the same way ("2024-05-30", "14:30", "3").</summary>
		public static void Type(string idName, string text) => Act(() => Find(idName).OnHostType(text));
		/// <summary>Taps item n (from 0) of a list, spinner, grid, recycler, pager or tab bar.</summary>
		public static void Item(string idName, int n) => Act(() => Find(idName).OnHostItem(n));
		/// <summary>Taps a button by its text: a dialog's button or list item, else a visible button of the top window.</summary>
		public static void Button(string text) => Act(() =>
		{
			var dialog = AppState.Dialogs.LastOrDefault();
			var frame = dialog?.FrameButtons().FirstOrDefault(b => Same(b.Key, text));
			if (frame?.Value != null) { frame.Value.Value(); return; }
			var view = Visible(Window()).OfType<TextView>().FirstOrDefault(v => v.HasClickHandlers && Same(v.Text, text))
				?? throw new Android.Host.CommandException("No button \"" + text + "\" on the screen");
			view.DispatchTap();
		});
		/// <summary>The back key: closes the top dialog (when cancelable), else the top activity's OnBackPressed.</summary>
		public static void Back() => Act(() =>
		{
			if (AppState.KeyboardShown) { AppState.KeyboardShown = false; return; }
			var dialog = AppState.Dialogs.LastOrDefault();
			if (dialog != null) dialog.OnBackPressed();
			else AppState.TopActivity?.OnBackPressed();
		});
		/// <summary>Answers the camera's pending TakePicture (a file path), else the pending StartActivityForResult:
		/// a file path for the gallery or camera, "address|lat|lng" for the place picker, "" to cancel.</summary>
		public static void Answer(string answer) => Act(() =>
		{
			if (Android.Hardware.Camera.IsPicturePending)
			{
				if (!File.Exists(answer)) throw new CommandException("No such file: " + answer);
				Android.Hardware.Camera.AnswerPicture(answer);
				return;
			}
			var p = AppState.Pending ?? throw new Android.Host.CommandException("No activity is waiting for an answer");
			AppState.Pending = null;
			var intent = p.Intent.Action == Intent.ActionChooser && p.Intent.Extras?.Get(Intent.ExtraIntent) is Intent inner ? inner : p.Intent;
			Intent data = null;
			var result = Result.Canceled;
			if (!string.IsNullOrEmpty(answer))
			{
				result = Result.Ok;
				var image = intent.Action == "android.media.action.IMAGE_CAPTURE" || intent.Action == Intent.ActionGetContent || intent.Action == Intent.ActionPick;
				if (image && !File.Exists(answer)) throw new CommandException("No such file: " + answer);
				if (intent.Action == "android.media.action.IMAGE_CAPTURE")
				{
					var output = intent.Extras?.Get("output")?.ToString();
					if (output != null && output.StartsWith("file://")) { Directory.CreateDirectory(Path.GetDirectoryName(output.Substring(7))); File.Copy(answer, output.Substring(7), true); }
					if (output == null) data = new Intent(); // with EXTRA_OUTPUT the camera answers no intent, as on devices
				}
				else if (intent.Action == Intent.ActionGetContent || intent.Action == Intent.ActionPick)
				{
					var id = AppState.RegisterMedia(Path.GetFullPath(answer));
					data = new Intent().SetData(Android.Net.Uri.Parse("content://com.android.providers.media.documents/document/image%3A" + id));
				}
				else data = new Intent().PutExtra("place", answer);
			}
			AppState.Pending = null;
			if (p.Fragment != null) p.Fragment.OnActivityResult(p.RequestCode, result, data);
			else p.Activity?.PerformActivityResult(p.RequestCode, result, data);
		});
		/// <summary>Taps notification n (from 0): its PendingIntent is sent; auto-cancel ones go away.</summary>
		public static void TapNotification(int n) => Act(() =>
		{
			(string tag, int id, Notification note) entry;
			lock (AppState.Notifications)
			{
				if (n < 0 || n >= AppState.Notifications.Count) throw new Android.Host.CommandException("No notification " + n);
				entry = AppState.Notifications[n];
				if ((entry.note.Flags & NotificationFlags.AutoCancel) != 0) AppState.Notifications.RemoveAt(n);
			}
			entry.note.ContentIntent?.Send();
		});
		/// <summary>Delivers a GCM push (its data bundle) to the app's GcmListenerService subclass, on a worker thread as GCM does.</summary>
		public static void Push(IDictionary<string, string> data)
		{
			var type = AppState.App.GetTypes().FirstOrDefault(t => typeof(Android.Gms.Gcm.GcmListenerService).IsAssignableFrom(t) && !t.IsAbstract)
				?? throw new Android.Host.CommandException("The app has no GcmListenerService");
			var service = (Android.Gms.Gcm.GcmListenerService)Invoke(() => AppState.GetService(type));
			var bundle = new Bundle();
			foreach (var p in data) bundle.PutString(p.Key, p.Value);
			System.Threading.Tasks.Task.Run(() =>
			{
				try { service.OnMessageReceived("gcm", bundle); } catch (Exception e) { AppState.Crash(e); }
			});
		}

		static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

		/// <summary>A command from the person: events already seen on the screen go, then the action runs on the main loop.</summary>
		static void Act(Action action)
		{
			lock (AppState.Events) AppState.Events.RemoveAll(e => e.seen);
			Run(() =>
			{
				try { action(); }
				catch (CommandException) { throw; }
				catch (Exception e) { AppState.Crash(e); }
			});
		}

		/// <summary>The window that takes touches: the top dialog, else the top activity.</summary>
		static View Window() => AppState.Dialogs.LastOrDefault()?.Window.Content ?? AppState.TopActivity?.ContentRoot ?? throw new Android.Host.CommandException("The app is not running");
		internal static IEnumerable<View> Visible(View root) =>
			root.Visibility != ViewStates.Visible ? Enumerable.Empty<View>() : new[] { root }.Concat(root.ScreenChildren().SelectMany(Visible));

		static View Find(string idName)
		{
			var n = 0;
			var i = idName.IndexOf('[');
			if (i > 0 && idName.EndsWith("]")) { n = int.Parse(idName.Substring(i + 1, idName.Length - i - 2)); idName = idName.Substring(0, i); }
			var named = Visible(Window()).Where(v => v.Id != -1).Select(v => (v, name: AppState.IdName(v.Id))).Where(x => x.name != null).ToList();
			var matches = named.Where(x => x.name == idName).Select(x => x.v).ToList();
			if (matches.Count == 0) matches = named.Where(x => string.Equals(x.name, idName, StringComparison.OrdinalIgnoreCase)).Select(x => x.v).ToList();
			if (matches.Count == 0)
				throw new Android.Host.CommandException("No visible view \"" + idName + "\"" + (AppState.Dialogs.Count > 0 ? " in the open dialog" : ""));
			if (n >= matches.Count) throw new Android.Host.CommandException($"Only {matches.Count} views \"{idName}\"");
			return matches[n];
		}
	}
}
