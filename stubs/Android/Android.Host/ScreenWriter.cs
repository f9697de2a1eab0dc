// The phone host's screen as text: what a person would see on the phone.
using System.Linq;
using System.Text;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
	internal sealed class ScreenWriter
	{
		readonly StringBuilder sb = new StringBuilder();

		public string Write()
		{
			var a = AppState.TopActivity;
			if (a == null) sb.AppendLine("(the app is not running)");
			else
			{
				sb.AppendLine("== " + a.GetType().Name + " ==");
				var visible = new System.Collections.Generic.HashSet<View>(Host.Visible(a.ContentRoot));
				var shown = a.FragmentManagerCore.Shown().Concat((a as Android.Support.V4.App.FragmentActivity)?.SupportCore.Shown() ?? Enumerable.Empty<FragmentBase>())
					.Where(f => visible.Contains(f.View)).ToList();
				if (shown.Count > 0) sb.AppendLine("fragments: " + string.Join(", ", shown.Select(f => f.ScreenName)));
				foreach (var v in a.ContentRoot.ScreenChildren()) Views(v, 0);
			}
			foreach (var d in AppState.Dialogs.ToList())
			{
				sb.AppendLine("-- dialog" + (d.ScreenTitle() is string t ? ": " + t : "") + " --");
				foreach (var line in d.ScreenLines()) sb.AppendLine("  " + line.Replace("\n", "\n  "));
				foreach (var v in d.Window.Content.ScreenChildren()) Views(v, 1);
				var buttons = d.FrameButtons().Select(b => "[" + b.Key + "]").ToList();
				if (buttons.Count > 0) sb.AppendLine("  " + string.Join(" ", buttons));
			}
			if (AppState.KeyboardShown) sb.AppendLine("(keyboard shown)");
			lock (AppState.Events)
			{
				for (var i = 0; i < AppState.Events.Count; i++)
				{
					sb.AppendLine(AppState.Events[i].text);
					AppState.Events[i] = (AppState.Events[i].text, true);
				}
			}
			lock (AppState.Notifications)
				for (var i = 0; i < AppState.Notifications.Count; i++)
					sb.AppendLine($"notification [{i}] {AppState.Notifications[i].n}");
			if (Android.Hardware.Camera.IsPicturePending) sb.AppendLine("waiting for a picture (answer <path>)");
			if (AppState.Pending != null) sb.AppendLine("waiting for an answer to " + AppState.Pending.Intent + " (answer <path|place>)");
			return sb.ToString();
		}

		void Views(View v, int depth, string label = null)
		{
			if (v.Visibility != ViewStates.Visible) return;
			var name = v.Id != -1 ? AppState.IdName(v.Id) : null;
			var state = v.ScreenState();
			var printed = name != null || state != null || label != null;
			if (printed)
			{
				sb.Append(new string(' ', depth * 2)).Append(label).Append(v.GetType().Name);
				if (name != null) sb.Append(' ').Append(name);
				if (state != null) sb.Append(' ').Append(state.Replace("\n", "\\n"));
				if (v.BackgroundResource != 0 || v.Background is Android.Graphics.Drawables.ColorDrawable) sb.Append(" <bg:").Append(v.BackgroundResource != 0 ? AppState.ResourceName(v.BackgroundResource) : v.Background.ToString()).Append('>');
				if (!v.Enabled) sb.Append(" (disabled)");
				if (v.IsFocused) sb.Append(" (focused)");
				sb.AppendLine();
			}
			var i = 0;
			var rows = v is AdapterView && !(v is AbsSpinner) || v is AutoCompleteTextView || v is Android.Support.V7.Widget.RecyclerView;
			foreach (var c in v.ScreenChildren().ToList())
				Views(c, printed ? depth + 1 : depth, rows ? "[" + i++ + "] " : null);
		}
	}
}
