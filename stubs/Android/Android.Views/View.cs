// Stand-in of Android.Views.View (Mono.Android): a view that keeps its state and runs its listeners when the phone host acts.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }
	[Flags] public enum StatusBarVisibility { Visible = 0, LowProfile = 1, HiddenNavigation = 2, Hidden = 4 }
	public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }
	public enum DescendantFocusability { BeforeDescendants = 0x20000, AfterDescendants = 0x40000, BlockDescendants = 0x60000 }
	public interface IViewParent : Android.Runtime.IJavaObject { IViewParent Parent { get; } }
	public interface IViewManager : Android.Runtime.IJavaObject
	{
		void AddView(View view, ViewGroup.LayoutParams @params);
		void RemoveView(View view);
	}

	public class View : Java.Lang.Object
	{
		public interface IOnClickListener : Android.Runtime.IJavaObject { void OnClick(View v); }
		public interface IOnTouchListener : Android.Runtime.IJavaObject { bool OnTouch(View v, MotionEvent e); }
		public interface IOnLongClickListener : Android.Runtime.IJavaObject { bool OnLongClick(View v); }
		public interface IOnFocusChangeListener : Android.Runtime.IJavaObject { void OnFocusChange(View v, bool hasFocus); }
		public interface IOnScrollChangeListener : Android.Runtime.IJavaObject { void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY); }
		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}
		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
			public bool HasFocus { get; }
		}
		public class LongClickEventArgs : EventArgs
		{
			public bool Handled { get; set; } = true;
		}
		public static class MeasureSpec
		{
			public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
			public static int GetSize(int spec) => spec & 0x3FFFFFFF;
			public static MeasureSpecMode GetMode(int spec) => (MeasureSpecMode)(spec & unchecked((int)0xC0000000));
		}

		public View(Context context) { Context = context; }
		public View(Context context, IAttributeSet attrs) : this(context) { }
		public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

		readonly Dictionary<int, Java.Lang.Object> keyedTags = new Dictionary<int, Java.Lang.Object>();
		IOnClickListener clickListener;
		IOnTouchListener touchListener;
		IOnLongClickListener longClickListener;
		IOnScrollChangeListener scrollChangeListener;
		ViewTreeObserver observer;
		int measuredWidth, measuredHeight, left, top, right, bottom;
		bool laidOut;

		public Context Context { get; }
		public virtual int Id { get; set; } = -1;
		public virtual ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public Java.Lang.Object Tag { get; set; }
		public float Alpha { get; set; } = 1;
		public float Rotation { get; set; }
		public float TranslationX { get; set; }
		public float TranslationY { get; set; }
		public float ScaleX { get; set; } = 1;
		public float ScaleY { get; set; } = 1;
		public bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }
		public bool Clickable { get; set; }
		public bool Selected { get; set; }
		public bool Activated { get; set; }
		public bool IsFocused { get; private set; }
		public bool HorizontalScrollBarEnabled { get; set; }
		public bool VerticalScrollBarEnabled { get; set; }
		public bool NestedScrollingEnabled { get; set; }
		public bool SaveEnabled { get; set; } = true;
		public int ScrollBarSize { get; set; }
		public StatusBarVisibility SystemUiVisibility { get; set; }
		public TextAlignment TextAlignment { get; set; }
		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }
		public int MinimumWidth { get; private set; }
		public int MinimumHeight { get; private set; }
		public Drawable Background { get; set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public IViewParent Parent { get; internal set; }
		public Resources Resources => Context?.Resources ?? AppState.Resources;
		public bool IsShown
		{
			get
			{
				// A view with no parent counts as shown here; Android's isShown returns false for
				// a view that is not attached to a window.
				for (View v = this; v != null; v = v.Parent as View)
					if (v.Visibility != ViewStates.Visible) return false;
				return true;
			}
		}
		public View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
		public IBinder WindowToken => AppState.WindowToken;
		public ViewTreeObserver ViewTreeObserver => observer ??= new ViewTreeObserver(this);
		public virtual bool HasFocus => IsFocused;

		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public void SetOnClickListener(IOnClickListener l) { clickListener = l; if (l != null) Clickable = true; }
		public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
		public void SetOnLongClickListener(IOnLongClickListener l) => longClickListener = l;
		public void SetOnScrollChangeListener(IOnScrollChangeListener l) => scrollChangeListener = l;
		/// <summary>The view's content scrolled (a pager scrolls by whole pages).</summary>
		internal void ScrollChanged(int x, int y, int oldX, int oldY) => scrollChangeListener?.OnScrollChange(this, x, y, oldX, oldY);
		internal bool HasClickHandlers => Click != null || clickListener != null;

		public virtual bool PerformClick()
		{
			var handled = false;
			if (clickListener != null) { clickListener.OnClick(this); handled = true; }
			if (Click != null) { Click(this, EventArgs.Empty); handled = true; }
			return handled;
		}
		public bool PerformLongClick()
		{
			if (longClickListener != null) return longClickListener.OnLongClick(this);
			if (LongClick == null) return false;
			var e = new LongClickEventArgs(); LongClick(this, e); return e.Handled;
		}
		/// <summary>A finger down and up on this view: touch listeners first; if none consumed it, the view's own tap.</summary>
		internal bool DispatchTap()
		{
			foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
			{
				var e = new MotionEvent(action);
				var consumed = touchListener != null && touchListener.OnTouch(this, e);
				if (Touch != null) { var a = new TouchEventArgs(true, e); Touch(this, a); consumed |= a.Handled; }
				if (consumed) return true;
			}
			return OnTap();
		}
		internal virtual bool OnTap() => PerformClick();

		public virtual bool RequestFocus()
		{
			// Focusable, visibility and enabled state are not checked, and the result is always
			// true; Android's requestFocus returns false for a view that cannot take focus.
			foreach (var v in AppState.AllViews()) if (v != this && v.IsFocused) v.SetFocused(false);
			SetFocused(true);
			return true;
		}
		public void ClearFocus() => SetFocused(false);
		void SetFocused(bool value)
		{
			if (IsFocused == value) return;
			IsFocused = value;
			FocusChange?.Invoke(this, new FocusChangeEventArgs(value));
		}

		public Java.Lang.Object GetTag(int key) => keyedTags.TryGetValue(key, out var v) ? v : null;
		/// <summary>
		/// Any int key is stored here; Android's setTag(int, Object) throws
		/// IllegalArgumentException for a key that is not an application resource id.
		/// </summary>
		public void SetTag(int key, Java.Lang.Object tag) => keyedTags[key] = tag;

		public View FindViewById(int id) => FindById(id);
		public T FindViewById<T>(int id) where T : View => (T)FindById(id);
		internal virtual View FindById(int id) => Id == id && id != -1 ? this : null;
		public View FindViewWithTag(Java.Lang.Object tag) => FindByTag(tag?.ToString());
		/// <summary>
		/// Tags match by their ToString text, so two different objects with the same text match;
		/// Android compares tags with equals.
		/// </summary>
		internal virtual View FindByTag(string tag) => Tag != null && Tag.ToString() == tag ? this : null;

		public void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); BackgroundResource = 0; }
		public void SetBackgroundDrawable(Drawable d) => Background = d;
		/// <summary>
		/// Only the id is recorded and Background stays as it was; Android loads the drawable and
		/// sets it as the background.
		/// </summary>
		public void SetBackgroundResource(int resId) { BackgroundResource = resId; }
		internal int BackgroundResource;
		public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
		public void SetMinimumWidth(int w) => MinimumWidth = w;
		public void SetMinimumHeight(int h) => MinimumHeight = h;
		public void SetScrollContainer(bool isScrollContainer) { }
		/// <summary>
		/// Drawing and layout passes are not modelled, so these do nothing; on Android they
		/// schedule a redraw or a layout.
		/// </summary>
		public void Invalidate() { }
		public void PostInvalidate() { }
		public virtual void RequestLayout() { }
		public void ForceLayout() { }
		public bool Post(Action action) { Loop.Post(action); return true; }
		public bool PostDelayed(Action action, long delayMillis) { Loop.Post(action, delayMillis); return true; }
		public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);
		public void StartAnimation(Android.Views.Animations.Animation animation) { }
		public void ClearAnimation() { }
		public void SetLayerType(LayerType type, Paint paint) { }

		protected int SuggestedMinimumWidth => MinimumWidth;
		protected int SuggestedMinimumHeight => MinimumHeight;
		public int MeasuredWidth => measuredWidth;
		public int MeasuredHeight => measuredHeight;
		/// <summary>
		/// Android reports 0 before layout; here the size is guessed from the layout params and the
		/// screen: on a 1080-pixel-wide screen MatchParent gives 1080, WrapContent 540, and a
		/// positive value stands as it is. Height works the same from a twelfth of the screen
		/// height.
		/// </summary>
		public int Width => laidOut ? right - left : DefaultSize(LayoutParameters?.Width ?? ViewGroup.LayoutParams.WrapContent, AppState.Metrics.WidthPixels);
		public int Height => laidOut ? bottom - top : DefaultSize(LayoutParameters?.Height ?? ViewGroup.LayoutParams.WrapContent, AppState.Metrics.HeightPixels / 12);
		public int Left => left;
		public int Top => top;
		static int DefaultSize(int spec, int match) => spec > 0 ? spec : spec == ViewGroup.LayoutParams.MatchParent ? match : match / 2;
		public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
		/// <summary>
		/// Android's default onMeasure takes the spec size for AtMost, but ResolveSize here takes
		/// the smaller of the minimum and the spec size, and the background's minimum size is not
		/// considered.
		/// </summary>
		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
			SetMeasuredDimension(ResolveSize(SuggestedMinimumWidth, widthMeasureSpec), ResolveSize(SuggestedMinimumHeight, heightMeasureSpec));
		protected void SetMeasuredDimension(int w, int h) { measuredWidth = w; measuredHeight = h; }
		public static int ResolveSize(int size, int measureSpec)
		{
			var specSize = MeasureSpec.GetSize(measureSpec);
			return MeasureSpec.GetMode(measureSpec) switch
			{
				MeasureSpecMode.Exactly => specSize,
				MeasureSpecMode.AtMost => System.Math.Min(size, specSize),
				_ => size,
			};
		}
		public void Layout(int l, int t, int r, int b)
		{
			left = l; top = t; right = r; bottom = b; laidOut = true;
			// changed is always true here; Android passes whether the bounds moved.
			OnLayout(true, l, t, r, b);
		}
		protected virtual void OnLayout(bool changed, int l, int t, int r, int b) { }

		/// <summary>One layout XML attribute (local name) applied to a new view.</summary>
		internal virtual void ApplyAttribute(string name, string value)
		{
			switch (name)
			{
				case "id": Id = AppState.IdOf(value); break;
				case "tag": Tag = AppState.ResolveString(value); break;
				case "enabled": Enabled = value != "false"; break;
				case "visibility": Visibility = value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible; break;
				case "background": if (value.StartsWith("#")) SetBackgroundColor(Color.ParseColor(value)); break;
			}
		}
		/// <summary>The person types text into this view (Host.Type).</summary>
		internal virtual void OnHostType(string text) => throw new Android.Host.CommandException(GetType().Name + " does not take typing");
		/// <summary>The person taps item n of this view (Host.Item).</summary>
		internal virtual void OnHostItem(int n) => throw new Android.Host.CommandException(GetType().Name + " has no items");
		/// <summary>The view as one line of the host's screen text (without id and children).</summary>
		internal virtual string ScreenState() => null;
		internal virtual IEnumerable<View> ScreenChildren() { yield break; }
	}

	public enum LayerType { None = 0, Software = 1, Hardware = 2 }

	public class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View view;
		internal ViewPropertyAnimator(View view) { this.view = view; }
		/// <summary>
		/// Values are set at once, and SetDuration and Start have no effect; Android animates them
		/// over time.
		/// </summary>
		public ViewPropertyAnimator TranslationY(float value) { view.TranslationY = value; return this; }
		public ViewPropertyAnimator TranslationX(float value) { view.TranslationX = value; return this; }
		public ViewPropertyAnimator Alpha(float value) { view.Alpha = value; return this; }
		public ViewPropertyAnimator SetDuration(long duration) => this;
		public void Start() { }
	}

	public class ViewTreeObserver : Java.Lang.Object
	{
		public interface IOnGlobalLayoutListener : Android.Runtime.IJavaObject { void OnGlobalLayout(); }
		readonly View view;
		readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener>();
		internal ViewTreeObserver(View view) { this.view = view; }
		public event EventHandler GlobalLayout;
		public bool IsAlive => true;
		/// <summary>Layout passes are not computed: the listener runs once, on the next turn of the main loop.</summary>
		public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener l)
		{
			listeners.Add(l);
			Loop.Post(() => { if (listeners.Contains(l)) l.OnGlobalLayout(); });
		}
		public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener l) => listeners.Remove(l);
		public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener l) => listeners.Remove(l);
		internal void FireGlobalLayout() => GlobalLayout?.Invoke(view, EventArgs.Empty);
	}

	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4 }
	public class MotionEvent : Java.Lang.Object
	{
		internal MotionEvent(MotionEventActions action) { Action = action; }
		public MotionEventActions Action { get; }
		public MotionEventActions ActionMasked => Action;
		public float GetX() => 0;
		public float GetY() => 0;
		public float RawX => 0;
		public float RawY => 0;
	}
	public enum KeyEventActions { Down = 0, Up = 1 }
	public enum Keycode { Unknown = 0, Back = 4, Enter = 66 }
	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}
}
