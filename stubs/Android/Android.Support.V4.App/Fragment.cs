// Stand-in of the Support v4 fragments (Xamarin.Android.Support.v4): Fragment, FragmentActivity, FragmentManager, FragmentTransaction.
using System;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
	public class Fragment : FragmentBase
	{
		public Fragment() { }
		public FragmentActivity Activity => HostActivity as FragmentActivity;
		public FragmentManager FragmentManager => Manager == null ? null : new FragmentManager(Manager);
		public FragmentManager ChildFragmentManager => new FragmentManager(Children);
	}

	public class FragmentActivity : Android.App.Activity
	{
		internal readonly FragmentManagerCore SupportCore;
		public FragmentActivity() { SupportCore = new FragmentManagerCore(this); }
		public FragmentManager SupportFragmentManager => new FragmentManager(SupportCore);
		internal override void DispatchFragments(int state) { base.DispatchFragments(state); SupportCore.DispatchState(state); }
		public override void OnBackPressed()
		{
			if (!SupportCore.PopBackStackImmediate()) base.OnBackPressed();
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		public interface IBackStackEntry : Android.Runtime.IJavaObject { string Name { get; } }
		internal readonly FragmentManagerCore Core;
		internal FragmentManager(FragmentManagerCore core) { Core = core; }
		public int BackStackEntryCount => Core.BackStack.Count;
		public IBackStackEntry GetBackStackEntryAt(int index) => new Entry(Core.BackStack[index].Name);
		public FragmentTransaction BeginTransaction() => new FragmentTransaction(Core);
		public bool ExecutePendingTransactions() => Core.ExecutePending();
		public Fragment FindFragmentById(int id) => Core.FindById(id) as Fragment;
		public Fragment FindFragmentByTag(string tag) => Core.FindByTag(tag) as Fragment;
		public void PopBackStack() => Core.PopBackStack();
		public bool PopBackStackImmediate() => Core.PopBackStackImmediate();
		sealed class Entry : Java.Lang.Object, IBackStackEntry { public Entry(string name) { Name = name; } public string Name { get; } }
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManagerCore core;
		internal readonly TransactionCore T = new TransactionCore();
		internal FragmentTransaction(FragmentManagerCore core) { this.core = core; }
		FragmentTransaction Op(OpKind kind, Fragment f, int containerId = 0, string tag = null, bool replace = false)
		{
			T.Ops.Add(new Op { Kind = kind, Fragment = f, ContainerId = containerId, Tag = tag, Replace = replace });
			return this;
		}
		public FragmentTransaction Add(int containerViewId, Fragment fragment) => Op(OpKind.Add, fragment, containerViewId);
		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(OpKind.Add, fragment, containerViewId, tag);
		public FragmentTransaction Add(Fragment fragment, string tag) => Op(OpKind.Add, fragment, 0, tag);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op(OpKind.Add, fragment, containerViewId, null, true);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(OpKind.Add, fragment, containerViewId, tag, true);
		public FragmentTransaction Remove(Fragment fragment) => Op(OpKind.Remove, fragment);
		public FragmentTransaction Hide(Fragment fragment) => Op(OpKind.Hide, fragment);
		public FragmentTransaction Show(Fragment fragment) => Op(OpKind.Show, fragment);
		public FragmentTransaction Attach(Fragment fragment) => Op(OpKind.Attach, fragment);
		public FragmentTransaction Detach(Fragment fragment) => Op(OpKind.Detach, fragment);
		public FragmentTransaction AddToBackStack(string name) { T.AddToBackStack = true; T.Name = name; return this; }
		public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
		public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
		public FragmentTransaction SetTransition(int transit) => this;
		/// <summary>
		/// Always returns 0 here; Android returns the back stack entry id when AddToBackStack was
		/// called, and a negative number otherwise.
		/// </summary>
		public int Commit() { core.Commit(T); return 0; }
		public int CommitAllowingStateLoss() => Commit();
		/// <summary>
		/// AddToBackStack is accepted here; Android's commitNow throws IllegalStateException for a
		/// transaction that was added to the back stack.
		/// </summary>
		public void CommitNow() { core.Commit(T); core.ExecutePending(); }
	}

	public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
	{
		readonly PagerFragments pages;
		protected FragmentPagerAdapter(FragmentManager fm) { pages = new PagerFragments(fm.Core, false); }
		public abstract Fragment GetItem(int position);
		public virtual long GetItemId(int position) => position;
		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position) => pages.Instantiate(container, position, GetItemId(position), p => GetItem(p));
		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj) => pages.Destroy((FragmentBase)obj);
		public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object obj) => pages.SetPrimary((FragmentBase)obj);
		public override void FinishUpdate(ViewGroup container) => pages.Finish();
		public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object obj) => ((FragmentBase)obj).View == view;
	}
	public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
	{
		readonly PagerFragments pages;
		protected FragmentStatePagerAdapter(FragmentManager fm) { pages = new PagerFragments(fm.Core, true); }
		public abstract Fragment GetItem(int position);
		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position) => pages.Instantiate(container, position, position, p => GetItem(p));
		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj) => pages.Destroy((FragmentBase)obj);
		public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object obj) => pages.SetPrimary((FragmentBase)obj);
		public override void FinishUpdate(ViewGroup container) => pages.Finish();
		public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object obj) => ((FragmentBase)obj).View == view;
	}

	/// <summary>
	/// Has no Show, Dismiss or dialog of its own here, so it acts as a plain Fragment.
	/// </summary>
	public class DialogFragment : Fragment { }

	/// <summary>
	/// The toggle ignores its activity and drawer, and SyncState draws no indicator; Android's
	/// toggle tracks the drawer and shows the open or closed icon.
	/// </summary>
	public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
	{
		public ActionBarDrawerToggle(Android.App.Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
		public ActionBarDrawerToggle(Android.App.Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
		public bool DrawerIndicatorEnabled { get; set; } = true;
		public void SyncState() { }
		public virtual void OnDrawerClosed(Android.Views.View drawerView) { }
		public virtual void OnDrawerOpened(Android.Views.View drawerView) { }
		public virtual void OnDrawerSlide(Android.Views.View drawerView, float slideOffset) { }
		public virtual void OnDrawerStateChanged(int newState) { }
	}
}
