// Stand-in of the Android.Widget adapters and filters (Mono.Android): adapters hand their item views to the list views.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Host;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
	/// <summary>
	/// Adapters keep a list of items and build one view for each position. ArrayAdapter filters on
	/// a worker thread, keeps the unfiltered items aside, and swaps the matching items in on the
	/// main loop.
	/// </summary>
	public interface IAdapter : Android.Runtime.IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem(int position);
		long GetItemId(int position);
		View GetView(int position, View convertView, ViewGroup parent);
		void RegisterDataSetObserver(DataSetObserver observer);
		void UnregisterDataSetObserver(DataSetObserver observer);
	}
	public interface IListAdapter : IAdapter { }
	public interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }
	public interface IFilterable : Android.Runtime.IJavaObject { Filter Filter { get; } }

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
	{
		readonly List<DataSetObserver> observers = new List<DataSetObserver>();
		protected BaseAdapter() { }
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem(int position);
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
		public virtual bool HasStableIds => false;
		public virtual bool IsEmpty => Count == 0;
		public virtual bool IsEnabled(int position) => true;
		public virtual int ViewTypeCount => 1;
		public virtual int GetItemViewType(int position) => 0;
		public void RegisterDataSetObserver(DataSetObserver observer) { lock (observers) observers.Add(observer); }
		public void UnregisterDataSetObserver(DataSetObserver observer) { lock (observers) observers.Remove(observer); }
		public virtual void NotifyDataSetChanged() { foreach (var o in Observers()) o.OnChanged(); }
		public virtual void NotifyDataSetInvalidated() { foreach (var o in Observers()) o.OnInvalidated(); }
		List<DataSetObserver> Observers() { lock (observers) return observers.ToList(); }
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		protected BaseAdapter() { }
		public abstract T this[int position] { get; }
		public override Java.Lang.Object GetItem(int position) => Wrap(this[position]);
		internal static Java.Lang.Object Wrap(object o) => o switch { null => null, Java.Lang.Object j => j, string s => new Java.Lang.String(s), _ => new ManagedObject(o) };
	}

	/// <summary>A managed item handed out as a Java object (ToString gives the item's text).</summary>
	internal sealed class ManagedObject : Java.Lang.Object
	{
		public readonly object Instance;
		public ManagedObject(object instance) { Instance = instance; }
		public override string ToString() => Instance.ToString();
	}

	public class ArrayAdapter : BaseAdapter, IFilterable
	{
		readonly int resource, textViewId;
		int dropDownResource;
		internal readonly List<object> Items = new List<object>();
		public ArrayAdapter(Context context, int resource) : this(context, resource, 0, (IList)null) { }
		public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, textViewResourceId, (IList)null) { }
		public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, 0, objects) { }
		public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects)
		{
			Context = context; this.resource = resource; textViewId = textViewResourceId; dropDownResource = resource;
			if (objects != null) foreach (var o in objects) Items.Add(o);
		}
		public Context Context { get; }
		public override int Count => Items.Count;
		public override Java.Lang.Object GetItem(int position) => BaseAdapter<object>.Wrap(Items[position]);
		public override long GetItemId(int position) => position;
		ArrayFilter filter;
		/// <summary>Android's array filter: items whose text, or a word of it, starts with the typed prefix.</summary>
		public virtual Filter Filter => filter ??= new ArrayFilter(this);
		internal List<object> All { get => all; set => all = value; }
		List<object> all;
		sealed class ArrayFilter : Filter
		{
			readonly ArrayAdapter a;
			public ArrayFilter(ArrayAdapter a) { this.a = a; }
			protected override FilterResults PerformFiltering(ICharSequence constraint)
			{
				List<object> source;
				lock (a.Items) source = (a.all ??= a.Items.ToList()).ToList();
				var prefix = constraint?.ToString().ToLowerInvariant() ?? "";
				var hits = source.Where(o => prefix.Length == 0 || (o?.ToString() ?? "").ToLowerInvariant().Split(' ').Prepend((o?.ToString() ?? "").ToLowerInvariant()).Any(w => w.StartsWith(prefix))).ToList();
				return new FilterResults { Count = hits.Count, Values = new ManagedObject(hits) };
			}
			protected override void PublishResults(ICharSequence constraint, FilterResults results)
			{
				lock (a.Items) { a.Items.Clear(); a.Items.AddRange((List<object>)((ManagedObject)results.Values).Instance); }
				a.NotifyDataSetChanged();
			}
		}
		public void SetDropDownViewResource(int resource) => dropDownResource = resource;
		public void Clear() { Items.Clear(); all = null; NotifyDataSetChanged(); }
		/// <summary>
		/// convertView is ignored and a new view is inflated every time, whereas Android's
		/// ArrayAdapter reuses a non-null convertView.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent) => ItemView(resource, position, parent);
		public override View GetDropDownView(int position, View convertView, ViewGroup parent) => ItemView(dropDownResource, position, parent);
		View ItemView(int layout, int position, ViewGroup parent)
		{
			View view;
			// A layout that fails to inflate gives a bare TextView here. With no text view id, a
			// TextView is searched for among the descendants. Android throws in the first case and
			// requires the root itself to be a TextView in the second.
			try { view = LayoutInflater.From(Context).Inflate(layout, parent, false); }
			catch (System.Exception) { view = new TextView(Context); }
			var text = textViewId != 0 ? view.FindViewById(textViewId) as TextView : view as TextView ?? AppState.Descendants(view).OfType<TextView>().FirstOrDefault();
			if (text != null) text.Text = GetItem(position)?.ToString();
			return view;
		}
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter(Context context, int resource) : base(context, resource) { }
		public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, 0, objects?.ToList()) { }
		public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, 0, objects) { }
		public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects?.ToList()) { }
		public new T GetItem(int position) => (T)Items[position];
		public void Add(T item) { Items.Add(item); All?.Add(item); NotifyDataSetChanged(); }
		public void AddAll(ICollection<T> items) { foreach (var i in items) Items.Add(i); NotifyDataSetChanged(); }
		public int GetPosition(T item) => Items.IndexOf(item);
	}

	public abstract class Filter : Java.Lang.Object
	{
		public class FilterResults : Java.Lang.Object
		{
			public int Count;
			public Java.Lang.Object Values;
		}
		protected Filter() { }
		protected abstract FilterResults PerformFiltering(ICharSequence constraint);
		protected abstract void PublishResults(ICharSequence constraint, FilterResults results);
		public virtual ICharSequence ConvertResultToStringFormatted(Java.Lang.Object resultValue) => new Java.Lang.String(resultValue?.ToString() ?? "");
		/// <summary>Filters on a worker thread, then publishes on the main loop (as Android does).</summary>
		public void InvokeFilter(ICharSequence constraint) => InvokeFilter(constraint, null);
		internal void InvokeFilter(ICharSequence constraint, Action done)
		{
			System.Threading.Tasks.Task.Run(() =>
			{
				FilterResults results;
				// A failing PerformFiltering ends the app through AppState.Crash and nothing is
				// published, whereas Android logs the error and publishes empty results.
				try { results = PerformFiltering(constraint); } catch (System.Exception e) { AppState.Crash(e); return; }
				Loop.Post(() => { PublishResults(constraint, results); done?.Invoke(); });
			});
		}
		public void InvokeFilter(string constraint) => InvokeFilter(new Java.Lang.String(constraint));
	}
}
