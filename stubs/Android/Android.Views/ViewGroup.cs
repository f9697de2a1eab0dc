// Stand-in of Android.Views.ViewGroup (Mono.Android): a view holding child views.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;

namespace Android.Views
{
	public abstract class ViewGroup : View, IViewParent, IViewManager
	{
		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
			public int Width;
			public int Height;
			public LayoutParams(int width, int height) { Width = width; Height = height; }
			public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { LayoutGravity = source.LayoutGravity; }
			/// <summary>The layout XML's layout_gravity, kept for the containers that read it.</summary>
			internal string LayoutGravity;
		}
		public class MarginLayoutParams : LayoutParams
		{
			public int LeftMargin, TopMargin, RightMargin, BottomMargin;
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public MarginLayoutParams(LayoutParams source) : base(source)
			{
				if (source is MarginLayoutParams m) SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
			}
			public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
		}

		protected ViewGroup(Context context) : base(context) { }
		protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
		protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

		internal readonly List<View> Children = new List<View>();
		public int ChildCount => Children.Count;
		public DescendantFocusability DescendantFocusability { get; set; }
		public View GetChildAt(int index) => index >= 0 && index < Children.Count ? Children[index] : null;
		public int IndexOfChild(View child) => Children.IndexOf(child);

		/// <summary>The layout params a child gets in this container (real Android: generateLayoutParams).</summary>
		internal virtual LayoutParams ConvertLayoutParams(LayoutParams p) => p as MarginLayoutParams ?? new MarginLayoutParams(p);

		public virtual void AddView(View child) => AddView(child, -1, null);
		public virtual void AddView(View child, int index) => AddView(child, index, null);
		public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
		public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
		public virtual void AddView(View child, int index, LayoutParams @params)
		{
			if (child == null) throw new ArgumentNullException(nameof(child));
			if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
			var p = @params ?? child.LayoutParameters ?? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
			child.LayoutParameters = ConvertLayoutParams(p);
			// An index past the end appends the child here; Android throws
			// IndexOutOfBoundsException for an index greater than the child count.
			if (index < 0 || index > Children.Count) Children.Add(child); else Children.Insert(index, child);
			child.Parent = this;
			OnChildrenChanged();
		}
		public virtual void RemoveView(View view)
		{
			if (view != null && Children.Remove(view)) { view.Parent = null; OnChildrenChanged(); }
		}
		public void RemoveViewAt(int index) => RemoveView(GetChildAt(index));
		public virtual void RemoveAllViews()
		{
			foreach (var c in Children) c.Parent = null;
			Children.Clear();
			OnChildrenChanged();
		}
		/// <summary>
		/// Nothing checks that the view is a child; Android throws IllegalArgumentException when it
		/// is not.
		/// </summary>
		public void UpdateViewLayout(View view, LayoutParams @params) => view.LayoutParameters = @params;
		internal virtual void OnChildrenChanged() { }

		internal override View FindById(int id) => base.FindById(id) ?? Children.ToList().Select(c => c.FindById(id)).FirstOrDefault(v => v != null);
		internal override View FindByTag(string tag) => base.FindByTag(tag) ?? Children.ToList().Select(c => c.FindByTag(tag)).FirstOrDefault(v => v != null);
		internal override IEnumerable<View> ScreenChildren() => Children.ToList();
		protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
	}
}
