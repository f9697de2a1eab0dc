// Stand-in of the Support v4 widgets (Xamarin.Android.Support.v4): the drawer layout and swipe-to-refresh.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using AView = Android.Views.View;

namespace Android.Support.V4.Widget
{
	/// <summary>
	/// Drawers open and close at once: listeners get settling, one slide of 1 or 0, opened or
	/// closed, then idle, with none of the animation frames Android sends between.
	/// </summary>
	public class DrawerLayout : ViewGroup
	{
		public const int LockModeUnlocked = 0, LockModeLockedClosed = 1, LockModeLockedOpen = 2, StateIdle = 0, StateDragging = 1, StateSettling = 2;
		public interface IDrawerListener : Android.Runtime.IJavaObject
		{
			void OnDrawerClosed(AView drawerView);
			void OnDrawerOpened(AView drawerView);
			void OnDrawerSlide(AView drawerView, float slideOffset);
			void OnDrawerStateChanged(int newState);
		}
		public class DrawerOpenedEventArgs : EventArgs { public DrawerOpenedEventArgs(AView v) { DrawerView = v; } public AView DrawerView { get; } }
		public class DrawerClosedEventArgs : EventArgs { public DrawerClosedEventArgs(AView v) { DrawerView = v; } public AView DrawerView { get; } }

		public DrawerLayout(Context context) : base(context) { }
		public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		readonly HashSet<AView> open = new HashSet<AView>();
		readonly List<IDrawerListener> listeners = new List<IDrawerListener>();
		public int LockMode { get; private set; }
		public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
		public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

		/// <summary>Drawers are the children after the first (the content), or children with a layout_gravity.</summary>
		bool IsDrawer(AView v) => Children.IndexOf(v) > 0 || v.LayoutParameters?.LayoutGravity != null;
		/// <summary>
		/// The gravity is ignored and the first drawer child is returned, where Android picks the
		/// drawer with that gravity.
		/// </summary>
		AView DrawerFor(int gravity) => Children.FirstOrDefault(IsDrawer);
		public void SetDrawerListener(IDrawerListener l) { listeners.Clear(); if (l != null) listeners.Add(l); }
		public void AddDrawerListener(IDrawerListener l) => listeners.Add(l);
		public void RemoveDrawerListener(IDrawerListener l) => listeners.Remove(l);
		public void SetDrawerLockMode(int lockMode) => LockMode = lockMode;
		public bool IsDrawerOpen(AView drawer) => open.Contains(drawer);
		/// <summary>
		/// True when any drawer is open, whatever the gravity.
		/// </summary>
		public bool IsDrawerOpen(int gravity) => open.Count > 0;
		public void OpenDrawer(AView drawer)
		{
			if (drawer == null || !open.Add(drawer)) return;
			foreach (var l in listeners.ToList()) l.OnDrawerStateChanged(StateSettling);
			foreach (var l in listeners.ToList()) { l.OnDrawerSlide(drawer, 1); l.OnDrawerOpened(drawer); }
			DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawer));
			foreach (var l in listeners.ToList()) l.OnDrawerStateChanged(StateIdle);
		}
		public void OpenDrawer(int gravity) => OpenDrawer(DrawerFor(gravity));
		public void CloseDrawer(AView drawer)
		{
			if (drawer == null || !open.Remove(drawer)) return;
			foreach (var l in listeners.ToList()) l.OnDrawerStateChanged(StateSettling);
			foreach (var l in listeners.ToList()) { l.OnDrawerSlide(drawer, 0); l.OnDrawerClosed(drawer); }
			DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(drawer));
			foreach (var l in listeners.ToList()) l.OnDrawerStateChanged(StateIdle);
		}
		/// <summary>
		/// Closes the first open drawer, not the one with that gravity.
		/// </summary>
		public void CloseDrawer(int gravity) => CloseDrawer(open.FirstOrDefault());
		public void CloseDrawers() { foreach (var d in open.ToList()) CloseDrawer(d); }
		/// <summary>An open drawer covers the content: only it shows.</summary>
		internal override IEnumerable<AView> ScreenChildren()
		{
			var drawers = Children.Where(c => open.Contains(c)).ToList();
			return drawers.Count > 0 ? drawers : Children.Where(c => !IsDrawer(c)).ToList();
		}
		internal override string ScreenState() => open.Count > 0 ? "(drawer open)" : null;
	}

	public class SwipeRefreshLayout : ViewGroup
	{
		public interface IOnRefreshListener : Android.Runtime.IJavaObject { void OnRefresh(); }
		public SwipeRefreshLayout(Context context) : base(context) { }
		public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		IOnRefreshListener listener;
		public bool Refreshing { get; set; }
		public event EventHandler Refresh;
		public void SetOnRefreshListener(IOnRefreshListener l) => listener = l;
		/// <summary>
		/// This and the color scheme setters do nothing here.
		/// </summary>
		public void SetDistanceToTriggerSync(int distance) { }
		public void SetColorSchemeResources(params int[] colorResIds) { }
		public void SetColorSchemeColors(params int[] colors) { }
		/// <summary>A tap on the layout stands for the pull-down gesture: it starts a refresh.</summary>
		internal override bool OnTap()
		{
			if (Refreshing || !Enabled) return false;
			Refreshing = true;
			listener?.OnRefresh();
			Refresh?.Invoke(this, EventArgs.Empty);
			return true;
		}
		internal override string ScreenState() => Refreshing ? "(refreshing)" : null;
	}
}
