// Stand-in of Android.Views windows, gravity and surfaces (Mono.Android).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Views
{
	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0, CenterHorizontal = 1, Left = 3, Right = 5, CenterVertical = 16, Center = 17, Top = 48, Bottom = 80,
		FillHorizontal = 7, FillVertical = 112, Fill = 119, Start = 8388611, End = 8388613,
	}
	[Flags]
	public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }
	public enum WindowFeatures { OptionsPanel = 0, NoTitle = 1, Progress = 2, ActionBar = 8 }
	[Flags]
	public enum WindowManagerFlags { Fullscreen = 1024, KeepScreenOn = 128, DimBehind = 2, TranslucentStatus = 67108864, DrawsSystemBarBackgrounds = int.MinValue }

	public class WindowManagerLayoutParams : ViewGroup.LayoutParams
	{
		public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
		public WindowManagerLayoutParams(int w, int h) : base(w, h) { }
		public GravityFlags Gravity;
		public float VerticalWeight;
		public float HorizontalWeight;
		public float DimAmount;
		public float Alpha = 1;
		public int X, Y;
		public SoftInput SoftInputMode;
		public WindowManagerFlags Flags;
	}

	/// <summary>The window of an activity or a dialog: holds its content view.</summary>
	public class Window : Java.Lang.Object
	{
		internal Window(Context context) { Context = context; Content = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content }; }
		public Context Context { get; }
		internal readonly Android.Widget.FrameLayout Content;
		public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
		/// <summary>
		/// The content frame itself is returned; on Android the decor view is a separate root that
		/// holds the content frame and the window's decorations.
		/// </summary>
		public View DecorView => Content;
		public View CurrentFocus => AppState.FocusedView(Content);
		internal Drawable Background;
		public void SetContentView(View view)
		{
			Content.RemoveAllViews();
			if (view != null) { (view.Parent as ViewGroup)?.RemoveView(view); Content.AddView(view); }
		}
		public View FindViewById(int id) => Content.FindViewById(id);
		public void SetBackgroundDrawable(Drawable drawable) => Background = drawable;
		public void SetBackgroundDrawableResource(int resId) { }
		public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
		public void SetSoftInputMode(SoftInput mode) => Attributes.SoftInputMode = mode;
		public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
		public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
		public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
		public void SetStatusBarColor(Color color) { }
		public bool RequestFeature(WindowFeatures feature) => true;
	}

	public interface IWindowManager : IViewManager { Display DefaultDisplay { get; } }
	internal sealed class WindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display();
		/// <summary>
		/// Both do nothing, so a view added through the window manager never shows; Android puts it
		/// in a new window.
		/// </summary>
		public void AddView(View view, ViewGroup.LayoutParams @params) { }
		public void RemoveView(View view) { }
	}
	public class Display : Java.Lang.Object
	{
		public int Width => AppState.Metrics.WidthPixels;
		public int Height => AppState.Metrics.HeightPixels;
		public void GetMetrics(DisplayMetrics outMetrics) { outMetrics.WidthPixels = Width; outMetrics.HeightPixels = Height; outMetrics.Density = AppState.Metrics.Density; }
		public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
	}
	public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }

	public enum SurfaceType { Normal = 0, Hardware = 1, Gpu = 2, PushBuffers = 3 }
	public interface ISurfaceHolder : Android.Runtime.IJavaObject
	{
		void AddCallback(ISurfaceHolderCallback callback);
		void RemoveCallback(ISurfaceHolderCallback callback);
		void SetType(SurfaceType type);
	}
	public interface ISurfaceHolderCallback : Android.Runtime.IJavaObject
	{
		void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);
		void SurfaceCreated(ISurfaceHolder holder);
		void SurfaceDestroyed(ISurfaceHolder holder);
	}
	public class SurfaceView : View
	{
		public SurfaceView(Context context) : base(context) { Holder = new SurfaceHolder(); }
		public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { Holder = new SurfaceHolder(); }
		public ISurfaceHolder Holder { get; }
		sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
		{
			/// <summary>
			/// Each added callback gets only SurfaceCreated, posted to the main loop;
			/// SurfaceChanged and SurfaceDestroyed never come, unlike Android.
			/// </summary>
			public void AddCallback(ISurfaceHolderCallback callback) => Loop.Post(() => callback.SurfaceCreated(this));
			public void RemoveCallback(ISurfaceHolderCallback callback) { }
			public void SetType(SurfaceType type) { }
		}
	}
	public class ContextThemeWrapper : ContextWrapper
	{
		public ContextThemeWrapper() { }
		public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext) { }
	}
}
