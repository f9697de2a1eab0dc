// Stand-in of the Support v4 pager (Xamarin.Android.Support.v4): ViewPager builds its pages from the adapter and shows the current one.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Support.V4.View
{
	public abstract class PagerAdapter : Java.Lang.Object
	{
		public const int PositionUnchanged = -1, PositionNone = -2;
		internal event Action Changed;
		protected PagerAdapter() { }
		public abstract int Count { get; }
		public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new UnsupportedOperationException("Required method instantiateItem was not overridden");
		public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj) { }
		public virtual bool IsViewFromObject(Android.Views.View view, Java.Lang.Object obj) => view == obj;
		public virtual void StartUpdate(ViewGroup container) { }
		public virtual void FinishUpdate(ViewGroup container) { }
		public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object obj) { }
		public virtual int GetItemPosition(Java.Lang.Object obj) => PositionUnchanged;
		public virtual ICharSequence GetPageTitleFormatted(int position) => null;
		public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();
		public virtual float GetPageWidth(int position) => 1f;
		public virtual IParcelable SaveState() => null;
		public virtual void RestoreState(IParcelable state, ClassLoader loader) { }
		public virtual void NotifyDataSetChanged() => Changed?.Invoke();
	}

	public class ViewPager : ViewGroup
	{
		public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
		public interface IOnPageChangeListener : Android.Runtime.IJavaObject
		{
			void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
			void OnPageScrollStateChanged(int state);
			void OnPageSelected(int position);
		}
		public interface IPageTransformer : Android.Runtime.IJavaObject { void TransformPage(Android.Views.View page, float position); }
		public class PageScrolledEventArgs : EventArgs
		{
			public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels) { Position = position; PositionOffset = positionOffset; PositionOffsetPixels = positionOffsetPixels; }
			public int Position { get; }
			public float PositionOffset { get; }
			public int PositionOffsetPixels { get; }
		}
		public class PageScrollStateChangedEventArgs : EventArgs
		{
			public PageScrollStateChangedEventArgs(int state) { State = state; }
			public int State { get; }
		}
		public class PageSelectedEventArgs : EventArgs
		{
			public PageSelectedEventArgs(int position) { Position = position; }
			public int Position { get; }
		}

		public ViewPager(Context context) : base(context) { }
		public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

		PagerAdapter adapter;
		int current;
		bool populatePosted;
		readonly Dictionary<int, Java.Lang.Object> pages = new Dictionary<int, Java.Lang.Object>();
		readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
		public event EventHandler<PageScrolledEventArgs> PageScrolled;
		public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;
		public event EventHandler<PageSelectedEventArgs> PageSelected;
		internal event Action AdapterChanged;
		public int OffscreenPageLimit { get; set; } = 1;
		public int PageMargin { get; set; }

		public PagerAdapter Adapter
		{
			get => adapter;
			set
			{
				if (adapter != null) { adapter.Changed -= DataChanged; DestroyAll(); }
				adapter = value;
				current = 0;
				if (adapter != null) adapter.Changed += DataChanged;
				PostPopulate();
				AdapterChanged?.Invoke();
			}
		}
		public int CurrentItem { get => current; set => SetCurrentItem(value, true); }
		public void SetCurrentItem(int item, bool smoothScroll)
		{
			if (adapter == null) { current = item; return; }
			item = System.Math.Max(0, System.Math.Min(item, adapter.Count - 1));
			var changed = item != current;
			var old = current;
			current = item;
			Populate();
			if (!changed) return;
			// The move is instant even when smoothScroll is true: the scroll, settling, scrolled,
			// selected and idle callbacks all fire within this one call, whereas Android animates
			// and reports idle later.
			ScrollChanged(item * Width, 0, old * Width, 0);
			ScrollState(ScrollStateSettling);
			foreach (var l in listeners.ToList()) l.OnPageScrolled(item, 0, 0);
			PageScrolled?.Invoke(this, new PageScrolledEventArgs(item, 0, 0));
			foreach (var l in listeners.ToList()) l.OnPageSelected(item);
			PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
			ScrollState(ScrollStateIdle);
		}
		void ScrollState(int state)
		{
			foreach (var l in listeners.ToList()) l.OnPageScrollStateChanged(state);
			PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(state));
		}
		public void AddOnPageChangeListener(IOnPageChangeListener l) => listeners.Add(l);
		public void RemoveOnPageChangeListener(IOnPageChangeListener l) => listeners.Remove(l);
		/// <summary>
		/// Here this clears every listener added before and keeps only this one; Android keeps this
		/// single listener apart from the added ones, which go on being called.
		/// </summary>
		public void SetOnPageChangeListener(IOnPageChangeListener l) { listeners.Clear(); listeners.Add(l); }
		public void ClearOnPageChangeListeners() => listeners.Clear();
		/// <summary>
		/// The transformer is ignored here; Android calls it for each visible page as the pager
		/// scrolls.
		/// </summary>
		public void SetPageTransformer(bool reverseDrawingOrder, IPageTransformer transformer) { }

		void DataChanged()
		{
			foreach (var p in pages.ToList())
			{
				// Only PositionNone is acted on here; a page reported at a new position keeps its
				// old key, whereas Android moves it and may shift the current item.
				var pos = adapter.GetItemPosition(p.Value);
				if (pos == PagerAdapter.PositionNone) { adapter.StartUpdate(this); adapter.DestroyItem(this, p.Key, p.Value); pages.Remove(p.Key); adapter.FinishUpdate(this); }
			}
			PostPopulate();
			AdapterChanged?.Invoke();
		}
		void PostPopulate()
		{
			if (populatePosted) return;
			populatePosted = true;
			Loop.Post(() => { populatePosted = false; Populate(); });
		}
		void DestroyAll()
		{
			adapter.StartUpdate(this);
			foreach (var p in pages) adapter.DestroyItem(this, p.Key, p.Value);
			pages.Clear();
			adapter.FinishUpdate(this);
		}
		/// <summary>Keeps the pages within OffscreenPageLimit of the current one, as Android does.</summary>
		void Populate()
		{
			if (adapter == null) return;
			var count = adapter.Count;
			if (current >= count) current = System.Math.Max(0, count - 1);
			var limit = System.Math.Max(1, OffscreenPageLimit);
			adapter.StartUpdate(this);
			foreach (var p in pages.Where(p => p.Key >= count || System.Math.Abs(p.Key - current) > limit).ToList())
			{
				adapter.DestroyItem(this, p.Key, p.Value);
				pages.Remove(p.Key);
			}
			for (var i = System.Math.Max(0, current - limit); i <= System.Math.Min(count - 1, current + limit); i++)
				if (!pages.ContainsKey(i)) pages[i] = adapter.InstantiateItem(this, i);
			if (pages.TryGetValue(current, out var primary)) adapter.SetPrimaryItem(this, current, primary);
			adapter.FinishUpdate(this);
		}
		internal string PageTitle(int i) => adapter?.GetPageTitle(i);
		internal int PageCount => adapter?.Count ?? 0;

		/// <summary>The screen shows the current page only.</summary>
		internal override IEnumerable<Android.Views.View> ScreenChildren()
		{
			if (adapter == null || !pages.TryGetValue(current, out var obj)) return Enumerable.Empty<Android.Views.View>();
			return Children.Where(c => adapter.IsViewFromObject(c, obj)).ToList();
		}
		internal override string ScreenState() => adapter == null ? null : $"page {current + 1}/{adapter.Count}" + (PageTitle(current) is string t ? " \"" + t + "\"" : "");
		/// <summary>The person swipes to page n.</summary>
		internal override void OnHostItem(int n)
		{
			if (adapter == null || n < 0 || n >= adapter.Count) throw new Android.Host.CommandException($"The pager has {PageCount} pages");
			ScrollState(ScrollStateDragging);
			SetCurrentItem(n, true);
		}
	}
}
