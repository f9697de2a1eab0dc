// Stand-in of Android.Views.InputMethods (Mono.Android): the soft keyboard, shown or hidden on the phone host's screen.
using System;
using Android.Host;
using Android.OS;

namespace Android.Views.InputMethods
{
	/// <summary>
	/// The keyboard is one shared flag: views, window tokens and flags are ignored, so every show
	/// or hide call sets it regardless of focus.
	/// </summary>
	[Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
	[Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
	[Flags] public enum ShowSoftInputFlags { None = 0, Implicit = 1, Forced = 2 }
	public enum ImeAction { Unspecified = 0, ImeNull = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7 }

	public class InputMethodManager : Java.Lang.Object
	{
		internal InputMethodManager() { }
		public bool IsAcceptingText => AppState.KeyboardShown;
		public bool IsActive => AppState.KeyboardShown;
		public bool ShowSoftInput(View view, ShowFlags flags) { AppState.KeyboardShown = true; return true; }
		public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { var was = AppState.KeyboardShown; AppState.KeyboardShown = false; return was; }
		public bool HideSoftInputFromWindow(IBinder windowToken, int flags) => HideSoftInputFromWindow(windowToken, (HideSoftInputFlags)flags);
		public void HideSoftInputFromInputMethod(IBinder token, HideSoftInputFlags flags) => AppState.KeyboardShown = false;
		public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => AppState.KeyboardShown = !AppState.KeyboardShown;
		public void ToggleSoftInput(ShowFlags showFlags, int hideFlags) => ToggleSoftInput(showFlags, (HideSoftInputFlags)hideFlags);
		public void ToggleSoftInputFromWindow(IBinder windowToken, ShowSoftInputFlags showFlags, HideSoftInputFlags hideFlags) => AppState.KeyboardShown = !AppState.KeyboardShown;
	}
}
