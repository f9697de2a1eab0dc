// Stand-in of Android.Widget.Toast (Mono.Android): a short message shown on the phone host's screen.
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.Widget
{
	public enum ToastLength { Short = 0, Long = 1 }
	public class Toast : Java.Lang.Object
	{
		readonly string text;
		Toast(string text) { this.text = text; }
		/// <summary>
		/// The duration is ignored here; Android uses it for display time.
		/// </summary>
		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
		public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.Resources.GetString(resId));
		public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
		public void Show() => AppState.Record("toast: " + text);
		public void Cancel() { }
	}
}
