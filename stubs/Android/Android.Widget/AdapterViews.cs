// Stand-in of the Android.Widget adapter views (Mono.Android): they ask their adapter for every item view, so the screen shows the rows.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }
	public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

	public abstract class AdapterView : ViewGroup
	{
		public interface IOnItemSelectedListener : Android.Runtime.IJavaObject
		{
			void OnItemSelected(AdapterView parent, View view, int position, long id);
			void OnNothingSelected(AdapterView parent);
		}
		public interface IOnItemClickListener : Android.Runtime.IJavaObject { void OnItemClick(AdapterView parent, View view, int position, long id); }
		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
		public class ItemSelectedEventArgs : EventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
		public class NothingSelectedEventArgs : EventArgs { }

		protected AdapterView(Context context) : base(context) { observer = new Observer(this); }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }

		internal readonly DataSetObserver observer;
		bool rebuildPosted;
		int selected = -1, reportedSelection = -1;
		IOnItemClickListener itemClickListener;

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;
		public event EventHandler<NothingSelectedEventArgs> NothingSelected;
		public IOnItemSelectedListener OnItemSelectedListener { get; set; }
		public IOnItemClickListener OnItemClickListener { get => itemClickListener; set => itemClickListener = value; }
		public int SelectedItemPosition => selected;
		public long SelectedItemId => selected >= 0 ? RawAdapter.GetItemId(selected) : long.MinValue;
		public Java.Lang.Object SelectedItem => selected >= 0 && RawAdapter != null && selected < RawAdapter.Count ? RawAdapter.GetItem(selected) : null;
		public View SelectedView => GetChildAt(selected);
		public int Count => RawAdapter?.Count ?? 0;
		public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);
		public void SetOnItemClickListener(IOnItemClickListener l) => itemClickListener = l;
		public virtual void SetSelection(int position) { selected = position; ReportSelection(); }

		internal abstract IAdapter RawAdapter { get; }
		internal bool HasItemClick => ItemClick != null || itemClickListener != null;

		public bool PerformItemClick(View view, int position, long id)
		{
			var handled = false;
			if (itemClickListener != null) { itemClickListener.OnItemClick(this, view, position, id); handled = true; }
			if (ItemClick != null) { ItemClick(this, new ItemClickEventArgs(this, view, position, id)); handled = true; }
			return handled;
		}

		/// <summary>The adapter changed: rows are asked again on the next turn of the main loop.</summary>
		internal void RequestRebuild()
		{
			if (rebuildPosted) return;
			rebuildPosted = true;
			Loop.Post(() => { rebuildPosted = false; Rebuild(); });
		}
		internal virtual void Rebuild()
		{
			RemoveAllViews();
			var a = RawAdapter;
			if (a == null) { selected = -1; return; }
			var count = a.Count;
			// A view is built for every item, each with a null convertView, not just for the rows
			// on screen with recycled views as on Android.
			for (var i = 0; i < count; i++) AddView(ItemView(a, i));
			if (selected >= count) selected = count - 1;
			if (selected < 0 && count > 0 && SelectsFirst) selected = 0;
			ReportSelection();
		}
		internal virtual View ItemView(IAdapter a, int i) => a.GetView(i, null, this) ?? new View(Context);
		internal virtual bool SelectsFirst => false;

		/// <summary>Selection listeners hear of a changed selection (spinners report their first item too, as on Android).</summary>
		internal void ReportSelection()
		{
			if (selected == reportedSelection) return;
			reportedSelection = selected;
			if (selected < 0) { OnItemSelectedListener?.OnNothingSelected(this); NothingSelected?.Invoke(this, new NothingSelectedEventArgs()); return; }
			var view = GetChildAt(selected);
			var id = RawAdapter.GetItemId(selected);
			OnItemSelectedListener?.OnItemSelected(this, view, selected, id);
			ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, selected, id));
		}

		/// <summary>The person taps row n: the list's item click, or the row's own clickable view when the list has none.</summary>
		internal override void OnHostItem(int n)
		{
			if (n < 0 || n >= Count) throw new Android.Host.CommandException($"{AppState.IdName(Id)} has {Count} items");
			var row = GetChildAt(n);
			if (!HasItemClick && row != null)
			{
				var clickable = Host.Host.Visible(row).FirstOrDefault(v => v.HasClickHandlers);
				if (clickable != null) { clickable.DispatchTap(); return; }
			}
			PerformItemClick(row, n, RawAdapter.GetItemId(n));
		}

		sealed class Observer : DataSetObserver
		{
			readonly AdapterView view;
			public Observer(AdapterView view) { this.view = view; }
			public override void OnChanged() => view.RequestRebuild();
			public override void OnInvalidated() => view.RequestRebuild();
		}
	}

	public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
	{
		protected AdapterView(Context context) : base(context) { }
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		T adapter;
		public virtual T Adapter
		{
			get => adapter;
			set
			{
				adapter?.UnregisterDataSetObserver(observer);
				adapter = value;
				adapter?.RegisterDataSetObserver(observer);
				RequestRebuild();
			}
		}
		internal override IAdapter RawAdapter => adapter;
	}

	public abstract class AbsListView : AdapterView<IListAdapter>
	{
		public interface IOnScrollListener : Android.Runtime.IJavaObject
		{
			void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
			void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
		}
		public class ScrollEventArgs : EventArgs
		{
			public ScrollEventArgs(AbsListView view, int first, int visible, int total) { View = view; FirstVisibleItem = first; VisibleItemCount = visible; TotalItemCount = total; }
			public AbsListView View { get; }
			public int FirstVisibleItem { get; }
			public int VisibleItemCount { get; }
			public int TotalItemCount { get; }
		}
		/// <summary>How many rows the phone's screen shows at once.</summary>
		internal const int RowsOnScreen = 8;
		protected AbsListView(Context context) : base(context) { }
		protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		IOnScrollListener scrollListener;
		int first;
		public event EventHandler<ScrollEventArgs> Scroll;
		public int ListPaddingTop => PaddingTop;
		public int ListPaddingBottom => PaddingBottom;
		public int FirstVisiblePosition => first;
		/// <summary>
		/// The screen is taken to hold RowsOnScreen rows instead of measuring them: 20 items with
		/// first 0 give 7, and 5 items give 4.
		/// </summary>
		public int LastVisiblePosition => System.Math.Min(Count, first + RowsOnScreen) - 1;
		public bool FastScrollEnabled { get; set; }
		public bool SmoothScrollbarEnabled { get; set; }
		public ChoiceMode ChoiceMode { get; set; }
		public void SetOnScrollListener(IOnScrollListener l) => scrollListener = l;
		public void SmoothScrollToPosition(int position) => ScrollTo(position);
		public override void SetSelection(int position) { ScrollTo(position); }
		internal override void Rebuild() { base.Rebuild(); ReportScroll(); }
		void ScrollTo(int position)
		{
			// The row is put at the top where possible, clamped so the last page stays full: with
			// 20 items, position 15 gives first 12. Android's smoothScrollToPosition scrolls only
			// until the row is visible.
			var target = System.Math.Max(0, System.Math.Min(position, Count - RowsOnScreen));
			if (target == first) return;
			scrollListener?.OnScrollStateChanged(this, ScrollState.TouchScroll);
			first = target;
			ReportScroll();
			scrollListener?.OnScrollStateChanged(this, ScrollState.Idle);
		}
		void ReportScroll()
		{
			if (first > System.Math.Max(0, Count - RowsOnScreen)) first = System.Math.Max(0, Count - RowsOnScreen);
			var visible = System.Math.Min(RowsOnScreen, Count - first);
			scrollListener?.OnScroll(this, first, visible, Count);
			Scroll?.Invoke(this, new ScrollEventArgs(this, first, visible, Count));
		}
		/// <summary>Tapping a row further down scrolls the list to it first.</summary>
		internal override void OnHostItem(int n)
		{
			if (n > LastVisiblePosition) ScrollTo(n - RowsOnScreen + 1);
			else if (n < first) ScrollTo(n);
			base.OnHostItem(n);
		}
	}

	public class ListView : AbsListView
	{
		public ListView(Context context) : base(context) { }
		public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public int DividerHeight { get; set; } = 1;
		public Android.Graphics.Drawables.Drawable Divider { get; set; }
		/// <summary>
		/// Headers and footers are dropped, so they neither show nor shift item positions as they
		/// do on Android.
		/// </summary>
		public void AddHeaderView(View v) { }
		public void AddFooterView(View v) { }
		/// <summary>
		/// Always true, even for a view that was never added; Android returns false when the footer
		/// is not found.
		/// </summary>
		public bool RemoveFooterView(View v) => true;
	}
	public class GridView : AbsListView
	{
		public GridView(Context context) : base(context) { }
		public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public int NumColumns { get; set; }
	}

	public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
	{
		protected AbsSpinner(Context context) : base(context) { }
		protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
		internal override bool SelectsFirst => true;
		public void SetSelection(int position, bool animate) => SetSelection(position);
		/// <summary>Only the selected item shows; the choices are listed in the state.</summary>
		internal override IEnumerable<View> ScreenChildren() => SelectedView == null ? Enumerable.Empty<View>() : new[] { SelectedView };
		internal override string ScreenState()
		{
			var a = RawAdapter;
			if (a == null) return null;
			var options = Enumerable.Range(0, a.Count).Select(i => $"[{i}] {TextOf(GetChildAt(i))}");
			return "options: " + string.Join(" | ", options);
		}
		internal static string TextOf(View v) => v == null ? "" : string.Join(" ", AppState.Descendants(v).OfType<TextView>().Select(t => t.Text).Where(t => !string.IsNullOrEmpty(t)));
		internal override void OnHostItem(int n)
		{
			if (n < 0 || n >= Count) throw new Android.Host.CommandException($"{AppState.IdName(Id)} has {Count} items");
			SetSelection(n);
		}
	}
	public class Spinner : AbsSpinner
	{
		public Spinner(Context context) : base(context) { }
		public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
		/// <summary>The dropdown popup (the app reaches it by reflection to size it).</summary>
		Android.Support.V7.Widget.ListPopupWindow mPopup = new Android.Support.V7.Widget.ListPopupWindow();
		public int DropDownWidth { get; set; }
		public string Prompt { get; set; }
	}

	public class AutoCompleteTextView : EditText
	{
		public AutoCompleteTextView(Context context) : base(context) { observer = new Observer(this); }
		public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }
		readonly DataSetObserver observer;
		IListAdapter adapter;
		readonly List<View> rows = new List<View>();
		bool showing, completing;
		public int Threshold { get; set; } = 2;
		public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
		public IListAdapter Adapter
		{
			get => adapter;
			set { adapter?.UnregisterDataSetObserver(observer); adapter = value; adapter?.RegisterDataSetObserver(observer); }
		}
		public bool IsPopupShowing => showing;
		public void DismissDropDown() { showing = false; rows.Clear(); }
		public void ShowDropDown() { showing = true; Refresh(); }
		public override string Text
		{
			get => base.Text;
			set
			{
				base.Text = value;
				if (completing) return;
				if (adapter is IFilterable f && f.Filter != null && (value ?? "").Length >= Threshold)
					f.Filter.InvokeFilter(new Java.Lang.String(value), () => { showing = IsFocused || showing; Refresh(); });
				else DismissDropDown();
			}
		}
		void Refresh()
		{
			rows.Clear();
			if (!showing || adapter == null) return;
			int count;
			try { count = adapter.Count; } catch (Exception) { count = 0; }
			for (var i = 0; i < count; i++) rows.Add(adapter.GetView(i, null, null) ?? new View(Context));
			if (count == 0) showing = false;
		}
		internal override IEnumerable<View> ScreenChildren() => rows.ToList();
		/// <summary>The person taps dropdown row n: its own clickable view if it has one, else the completion (text set, ItemClick).</summary>
		internal override void OnHostItem(int n)
		{
			if (n < 0 || n >= rows.Count) throw new Android.Host.CommandException($"The dropdown has {rows.Count} rows");
			var row = rows[n];
			var clickable = ItemClick == null ? Host.Host.Visible(row).FirstOrDefault(v => v.HasClickHandlers) : null;
			if (clickable != null) clickable.DispatchTap();
			else
			{
				completing = true;
				try { base.Text = (adapter as IFilterable)?.Filter?.ConvertResultToStringFormatted(adapter.GetItem(n))?.ToString() ?? adapter.GetItem(n)?.ToString(); }
				finally { completing = false; }
				ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, row, n, adapter.GetItemId(n)));
			}
			DismissDropDown();
		}
		sealed class Observer : DataSetObserver
		{
			readonly AutoCompleteTextView view;
			public Observer(AutoCompleteTextView view) { this.view = view; }
			public override void OnChanged() => Loop.Post(view.Refresh);
		}
	}
}
