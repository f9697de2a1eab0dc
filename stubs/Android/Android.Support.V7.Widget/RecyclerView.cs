// Stand-in of Support v7 RecyclerView (Xamarin.Android.Support.v7.RecyclerView): it creates and binds a holder for every item.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;
using AView = Android.Views.View;

namespace Android.Support.V7.Widget
{
	/// <summary>
	/// Every item gets its own holder, created and bound again on each rebuild with no recycling or
	/// scrolling, where Android binds only visible rows and reuses holders.
	/// </summary>
	public class RecyclerView : ViewGroup
	{
		public abstract class Adapter : Java.Lang.Object
		{
			internal event Action Changed;
			protected Adapter() { }
			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder(ViewHolder holder, int position);
			public virtual int GetItemViewType(int position) => 0;
			public virtual long GetItemId(int position) => -1;
			public bool HasStableIds { get; set; }
			public void NotifyDataSetChanged() => Changed?.Invoke();
			/// <summary>
			/// Every notify call rebuilds the whole list, where Android updates only the named
			/// positions.
			/// </summary>
			public void NotifyItemChanged(int position) => Changed?.Invoke();
			public void NotifyItemInserted(int position) => Changed?.Invoke();
			public void NotifyItemRemoved(int position) => Changed?.Invoke();
			public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed?.Invoke();
			public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed?.Invoke();
			public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed?.Invoke();
		}
		public abstract class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder(AView itemView) { ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView)); }
			public AView ItemView { get; }
			internal int BoundPosition = -1;
			public int Position => BoundPosition;
			public int AdapterPosition => BoundPosition;
			public int LayoutPosition => BoundPosition;
			public int ItemViewType { get; internal set; }
		}
		public abstract class LayoutManager : Java.Lang.Object { }
		public abstract class ItemDecoration : Java.Lang.Object { }

		public RecyclerView(Context context) : base(context) { }
		public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
		Adapter adapter;
		LayoutManager layout;
		bool posted;
		public bool HasFixedSize { get; set; }
		public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;
		public Adapter GetAdapter() => adapter;
		public void SetAdapter(Adapter a)
		{
			if (adapter != null) adapter.Changed -= PostRebuild;
			adapter = a;
			if (adapter != null) adapter.Changed += PostRebuild;
			PostRebuild();
		}
		public LayoutManager GetLayoutManager() => layout;
		public void SetLayoutManager(LayoutManager manager) { layout = manager; PostRebuild(); }
		/// <summary>
		/// Decorations and scroll requests have no effect here.
		/// </summary>
		public void AddItemDecoration(ItemDecoration decor) { }
		public void ScrollToPosition(int position) { }
		public void SmoothScrollToPosition(int position) { }

		/// <summary>Rows are built on the next turn of the main loop (once a layout manager is set, as on Android).</summary>
		void PostRebuild()
		{
			if (posted) return;
			posted = true;
			Loop.Post(() => { posted = false; Rebuild(); });
		}
		void Rebuild()
		{
			RemoveAllViews();
			if (adapter == null || layout == null) return;
			for (var i = 0; i < adapter.ItemCount; i++)
			{
				var type = adapter.GetItemViewType(i);
				var holder = adapter.OnCreateViewHolder(this, type);
				holder.ItemViewType = type;
				holder.BoundPosition = i;
				adapter.OnBindViewHolder(holder, i);
				if (holder.ItemView.Parent is ViewGroup p) p.RemoveView(holder.ItemView);
				AddView(holder.ItemView);
			}
		}
		/// <summary>The person taps row n: the row's click handlers, else its first clickable view.</summary>
		internal override void OnHostItem(int n)
		{
			if (n < 0 || n >= ChildCount) throw new Android.Host.CommandException($"{AppState.IdName(Id)} has {ChildCount} items");
			var row = GetChildAt(n);
			var target = row.HasClickHandlers ? row : Host.Host.Visible(row).FirstOrDefault(v => v.HasClickHandlers) ?? row;
			target.DispatchTap();
		}
	}

	public class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public const int Horizontal = 0, Vertical = 1;
		public LinearLayoutManager(Context context) { }
		/// <summary>
		/// reverseLayout is ignored here.
		/// </summary>
		public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; }
		public int Orientation { get; set; } = Vertical;
	}
	public class GridLayoutManager : LinearLayoutManager
	{
		public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
		public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { SpanCount = spanCount; }
		public int SpanCount { get; set; }
	}
	public class StaggeredGridLayoutManager : RecyclerView.LayoutManager
	{
		public const int Horizontal = 0, Vertical = 1;
		/// <summary>
		/// The orientation is ignored here, unlike Android.
		/// </summary>
		public StaggeredGridLayoutManager(int spanCount, int orientation) { SpanCount = spanCount; }
		public int SpanCount { get; set; }
	}
	public class ListPopupWindow : Java.Lang.Object
	{
		public int Height { get; set; }
		public int Width { get; set; }
	}
}
