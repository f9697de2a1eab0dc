// Stand-in of Android.App.Activity and Application (Mono.Android): run by the phone host on its main loop.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

	public class Activity : ContextThemeWrapper
	{
		public Activity() { Window = new Window(this); FragmentManagerCore = new FragmentManagerCore(this); }
		internal readonly FragmentManagerCore FragmentManagerCore;
		internal int LifeState;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;

		public Intent Intent { get; set; }
		public Window Window { get; }
		public FragmentManager FragmentManager => new FragmentManager(FragmentManagerCore);
		public LayoutInflater LayoutInflater => LayoutInflater.From(this);
		public View CurrentFocus => Window.CurrentFocus;
		public bool IsFinishing { get; private set; }
		public bool IsDestroyed { get; internal set; }
		public ScreenOrientation RequestedOrientation { get; set; }
		public Application Application => Application.Instance;
		public IWindowManager WindowManager => (IWindowManager)GetSystemService(WindowService);
		public string Title { get; set; }
		internal FrameLayout ContentRoot => Window.Content;

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnPostCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnRestart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPostResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnNewIntent(Intent intent) { }
		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		protected virtual void OnSaveInstanceState(Bundle outState) { }
		public virtual void OnBackPressed()
		{
			if (!FragmentManagerCore.PopBackStackImmediate()) Finish();
		}

		internal virtual void DispatchFragments(int state) => FragmentManagerCore.DispatchState(state);
		internal void PerformCreate(Bundle b) { OnCreate(b); DispatchFragments(FragmentBase.Created); DispatchFragments(FragmentBase.ActivityCreated); OnPostCreate(b); LifeState = 1; }
		internal void PerformStart() { OnStart(); DispatchFragments(FragmentBase.Started); LifeState = 2; }
		internal void PerformRestart() { OnRestart(); PerformStart(); }
		internal void PerformResume() { OnResume(); DispatchFragments(FragmentBase.Resumed); OnPostResume(); LifeState = 3; }
		internal void PerformPause() { DispatchFragments(FragmentBase.Started); OnPause(); LifeState = 2; }
		internal void PerformStop() { DispatchFragments(FragmentBase.ActivityCreated); OnStop(); LifeState = 1; }
		internal void PerformDestroy() { DispatchFragments(FragmentBase.Initializing); OnDestroy(); LifeState = 0; IsDestroyed = true; }
		internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
		internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

		public void SetContentView(int layoutResID) => Window.SetContentView(LayoutInflater.Inflate(layoutResID, null));
		public void SetContentView(View view) => Window.SetContentView(view);
		public void SetContentView(View view, ViewGroup.LayoutParams @params) { view.LayoutParameters = @params; Window.SetContentView(view); }
		public View FindViewById(int id) => Window.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => (T)Window.FindViewById(id);
		public void RunOnUiThread(Action action)
		{
			if (Loop.IsMainThread) action(); else Loop.Post(action);
		}
		public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);
		public void Finish() { if (IsFinishing) return; IsFinishing = true; Loop.Post(() => AppState.FinishActivity(this)); }
		public void StartActivityForResult(Intent intent, int requestCode) => AppState.StartActivity(this, intent, requestCode, null);
		public void SetResult(Result resultCode) => ResultCode = resultCode;
		public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
		/// <summary>
		/// Does nothing in this stub, whereas Android asks the activity to rebuild its options
		/// menu, so onCreateOptionsMenu and onPrepareOptionsMenu run again.
		/// </summary>
		public void InvalidateOptionsMenu() { }
		/// <summary>
		/// Returns true and leaves the window unchanged, whereas Android enables the feature,
		/// returns whether it is supported, and throws if called after the content has been added.
		/// </summary>
		public bool RequestWindowFeature(WindowFeatures featureId) => true;
		public void OverridePendingTransition(int enterAnim, int exitAnim) { }
		public void SetTitle(int titleId) => Title = Resources.GetString(titleId);
		/// <summary>
		/// Does nothing in this stub, whereas Android moves the activity's task to the back of the
		/// activity stack.
		/// </summary>
		public void MoveTaskToBack(bool nonRoot) { }
	}

	public class Application : ContextWrapper
	{
		internal static Application Instance;
		public Application() { }
		/// <summary>The application context (Android.App.Application.Context).</summary>
		public static Context Context => Instance ??= new Application();
		public override Context ApplicationContext => this;
		public virtual void OnCreate() { }
	}
}
