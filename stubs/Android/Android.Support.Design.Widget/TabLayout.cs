// Stand-in of the Support design TabLayout (Xamarin.Android.Support.Design): tabs follow a ViewPager's pages.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V4.View;
using Android.Util;

namespace Android.Support.Design.Widget
{
	public class TabLayout : Android.Widget.HorizontalScrollView
	{
		public sealed class Tab : Java.Lang.Object
		{
			internal TabLayout Parent;
			public int Position { get; internal set; }
			public string Text { get; private set; }
			public Tab SetText(string text) { Text = text; return this; }
			public bool IsSelected => Parent?.selected == Position;
			public void Select() => Parent?.SelectTab(Position);
		}
		public class TabSelectedEventArgs : EventArgs { public TabSelectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
		public class TabUnselectedEventArgs : EventArgs { public TabUnselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }
		public class TabReselectedEventArgs : EventArgs { public TabReselectedEventArgs(Tab tab) { Tab = tab; } public Tab Tab { get; } }

		public TabLayout(Context context) : base(context) { }
		public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		readonly List<Tab> tabs = new List<Tab>();
		int selected = -1;
		ViewPager pager;
		public event EventHandler<TabSelectedEventArgs> TabSelected;
		public event EventHandler<TabUnselectedEventArgs> TabUnselected;
		public event EventHandler<TabReselectedEventArgs> TabReselected;
		public int TabCount => tabs.Count;
		public int SelectedTabPosition => selected;
		/// <summary>
		/// TabMode and TabGravity are only stored here and change nothing shown; on Android they
		/// set scrolling or fixed tabs and their alignment.
		/// </summary>
		public int TabMode { get; set; }
		public int TabGravity { get; set; }
		public Tab NewTab() => new Tab { Parent = this };
		public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
		public void AddTab(Tab tab) { tab.Parent = this; tab.Position = tabs.Count; tabs.Add(tab); if (selected < 0) SelectTab(0); }
		public void RemoveAllTabs() { tabs.Clear(); selected = -1; }
		public void SetupWithViewPager(ViewPager viewPager)
		{
			pager = viewPager;
			if (pager == null) return;
			pager.AdapterChanged += Sync;
			pager.PageSelected += (s, e) => SelectTab(e.Position);
			Sync();
		}
		void Sync()
		{
			tabs.Clear();
			selected = -1;
			for (var i = 0; i < pager.PageCount; i++) tabs.Add(new Tab { Parent = this, Position = i }.SetText(pager.PageTitle(i)));
			if (tabs.Count > 0) selected = System.Math.Min(pager.CurrentItem, tabs.Count - 1);
		}
		internal void SelectTab(int position)
		{
			if (position < 0 || position >= tabs.Count) return;
			if (position == selected) { TabReselected?.Invoke(this, new TabReselectedEventArgs(tabs[position])); return; }
			var old = selected;
			selected = position;
			if (old >= 0 && old < tabs.Count) TabUnselected?.Invoke(this, new TabUnselectedEventArgs(tabs[old]));
			TabSelected?.Invoke(this, new TabSelectedEventArgs(tabs[position]));
			if (pager != null && pager.CurrentItem != position) pager.CurrentItem = position;
		}
		internal override string ScreenState() => tabs.Count == 0 ? null : string.Join(" | ", tabs.Select(t => (t.Position == selected ? "*" : "") + "[" + t.Position + "] " + t.Text));
		/// <summary>The person taps tab n.</summary>
		internal override void OnHostItem(int n)
		{
			if (n < 0 || n >= tabs.Count) throw new Android.Host.CommandException($"The tab bar has {tabs.Count} tabs");
			SelectTab(n);
		}
	}
}
