// Stand-in of the Android.Widget layout containers and image views (Mono.Android).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	/// <summary>
	/// The layout containers differ here only in the LayoutParams type they convert a child's
	/// parameters to. Gravity, weights, rules and scrolling are stored or ignored but never laid
	/// out, and RadioGroup keeps at most one RadioButton checked.
	/// </summary>
	public class FrameLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public GravityFlags Gravity;
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
		}
		public FrameLayout(Context context) : base(context) { }
		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		internal override ViewGroup.LayoutParams ConvertLayoutParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p);
	}

	public enum Orientation { Horizontal = 0, Vertical = 1 }
	public class LinearLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public float Weight;
			public GravityFlags Gravity;
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
		}
		public LinearLayout(Context context) : base(context) { }
		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public Orientation Orientation { get; set; }
		public float WeightSum { get; set; }
		public void SetGravity(GravityFlags gravity) { }
		internal override ViewGroup.LayoutParams ConvertLayoutParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p);
	}

	public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15 }
	public class RelativeLayout : ViewGroup
	{
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
			public void AddRule(LayoutRules verb) { }
			public void AddRule(LayoutRules verb, int subject) { }
		}
		public RelativeLayout(Context context) : base(context) { }
		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		internal override ViewGroup.LayoutParams ConvertLayoutParams(ViewGroup.LayoutParams p) => p as LayoutParams ?? new LayoutParams(p);
	}

	public class TableLayout : LinearLayout
	{
		public new class LayoutParams : LinearLayout.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public LayoutParams(int width, int height, float initWeight) : base(width, height, initWeight) { }
			public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
		}
		/// <summary>
		/// Orientation stays Horizontal here, whereas Android's TableLayout sets vertical
		/// orientation.
		/// </summary>
		public TableLayout(Context context) : base(context) { }
		public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}
	public class TableRow : LinearLayout
	{
		public TableRow(Context context) : base(context) { }
		public TableRow(Context context, IAttributeSet attrs) : base(context, attrs) { }
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public void ScrollTo(int x, int y) { }
		public void SmoothScrollTo(int x, int y) { }
		/// <summary>
		/// Always reports true, whereas Android returns whether the scroll moved.
		/// </summary>
		public bool FullScroll(FocusSearchDirection direction) => true;
	}
	public enum FocusSearchDirection { Up = 33, Down = 130 }
	public class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView(Context context) : base(context) { }
		public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public void ScrollTo(int x, int y) { }
	}

	public class RadioGroup : LinearLayout
	{
		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
			public int CheckedId { get; }
		}
		public RadioGroup(Context context) : base(context) { }
		public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public int CheckedRadioButtonId { get; private set; } = -1;
		public event EventHandler<CheckedChangeEventArgs> CheckedChange;
		/// <summary>
		/// An id that finds no RadioButton leaves the group as it is, whereas on Android check(-1)
		/// clears the group.
		/// </summary>
		public void Check(int id) { if (FindViewById(id) is RadioButton r) r.Checked = true; }
		/// <summary>
		/// No CheckedChange is raised when clearing, whereas Android notifies its listener with -1.
		/// </summary>
		public void ClearCheck() { foreach (var c in Children) if (c is RadioButton r) r.Checked = false; CheckedRadioButtonId = -1; }
		internal void ChildChecked(CompoundButton button)
		{
			if (!button.Checked) return;
			foreach (var c in Children.ToArray()) if (c != button && c is RadioButton r) r.Checked = false;
			CheckedRadioButtonId = button.Id;
			CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }
		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		/// <summary>What the view shows: "res:name", "bitmap WxH", a URI, or a drawable.</summary>
		internal string Source;
		public Drawable Drawable { get; private set; }
		public Matrix ImageMatrix { get; set; } = new Matrix();
		public virtual void SetImageBitmap(Bitmap bm) { Drawable = bm == null ? null : new BitmapDrawable(Resources, bm); Source = bm == null ? null : $"bitmap {bm.Width}x{bm.Height}"; }
		public virtual void SetImageResource(int resId) { Source = "res:" + Host.AppState.ResourceName(resId); Drawable = null; }
		public virtual void SetImageDrawable(Drawable drawable) { Drawable = drawable; Source = drawable?.ToString(); }
		public virtual void SetImageURI(Android.Net.Uri uri) { Source = uri?.ToString(); Drawable = null; }
		/// <summary>
		/// The colour filter and the view-bounds setting are dropped here, whereas Android keeps
		/// and applies them.
		/// </summary>
		public void SetColorFilter(Color color) { }
		public void SetAdjustViewBounds(bool adjust) { }
		internal override void ApplyAttribute(string name, string value)
		{
			if (name == "src") Source = value.StartsWith("@") ? "res:" + value.Substring(value.IndexOf('/') + 1) : value;
			else base.ApplyAttribute(name, value);
		}
		internal override string ScreenState() => Source == null ? null : "<" + Source + ">";
	}
	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { Clickable = true; }
		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
	}
}
