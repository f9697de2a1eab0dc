// Stand-in of the framework fragments (Mono.Android Android.App.Fragment, FragmentManager, FragmentTransaction, DialogFragment).
using System;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public class Fragment : FragmentBase
	{
		public Fragment() { }
		public Activity Activity => HostActivity;
		public FragmentManager FragmentManager => Manager == null ? null : new FragmentManager(Manager);
		public FragmentManager ChildFragmentManager => new FragmentManager(Children);
		/// <summary>
		/// Always null in this stub, unlike Android, which gives the fragment that holds this one
		/// as a child.
		/// </summary>
		public Fragment ParentFragment => null;
		public Fragment TargetFragment { get; private set; }
		/// <summary>
		/// The request code is dropped in this stub, whereas Android keeps it for the target
		/// request code.
		/// </summary>
		public void SetTargetFragment(Fragment fragment, int requestCode) => TargetFragment = fragment;
	}

	public enum FragmentTransit { None = 0, FragmentOpen = 4097, FragmentClose = 8194, FragmentFade = 4099 }
	[Flags] public enum PopBackStackFlags { None = 0, Inclusive = 1 }

	public class FragmentManager : Java.Lang.Object
	{
		public interface IBackStackEntry : Android.Runtime.IJavaObject { string Name { get; } int Id { get; } }
		public interface IOnBackStackChangedListener : Android.Runtime.IJavaObject { void OnBackStackChanged(); }
		internal readonly FragmentManagerCore Core;
		internal FragmentManager(FragmentManagerCore core) { Core = core; }
		public int BackStackEntryCount => Core.BackStack.Count;
		public IBackStackEntry GetBackStackEntryAt(int index) => new BackStackEntry(Core.BackStack[index], index);
		public FragmentTransaction BeginTransaction() => new FragmentTransaction(Core);
		public bool ExecutePendingTransactions() => Core.ExecutePending();
		public Fragment FindFragmentById(int id) => Core.FindById(id) as Fragment;
		public T FindFragmentById<T>(int id) where T : Fragment => (T)FindFragmentById(id);
		public Fragment FindFragmentByTag(string tag) => Core.FindByTag(tag) as Fragment;
		public T FindFragmentByTag<T>(string tag) where T : Fragment => (T)FindFragmentByTag(tag);
		public void PopBackStack() => Core.PopBackStack();
		public void PopBackStack(string name, PopBackStackFlags flags) => Core.PopBackStack(name, flags == PopBackStackFlags.Inclusive);
		public bool PopBackStackImmediate() => Core.PopBackStackImmediate();
		public bool PopBackStackImmediate(string name, PopBackStackFlags flags) => Core.PopBackStackImmediate(name, flags == PopBackStackFlags.Inclusive);
		public void AddOnBackStackChangedListener(IOnBackStackChangedListener l) => Core.BackStackChanged += l.OnBackStackChanged;
		public override bool Equals(object obj) => obj is FragmentManager m && m.Core == Core;
		public override int GetHashCode() => Core.GetHashCode();

		sealed class BackStackEntry : Java.Lang.Object, IBackStackEntry
		{
			readonly TransactionCore t;
			public BackStackEntry(TransactionCore t, int id) { this.t = t; Id = id; }
			public string Name => t.Name;
			public int Id { get; }
		}
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManagerCore core;
		readonly TransactionCore t = new TransactionCore();
		internal FragmentTransaction(FragmentManagerCore core) { this.core = core; }
		FragmentTransaction Op(OpKind kind, Fragment f, int containerId = 0, string tag = null, bool replace = false)
		{
			t.Ops.Add(new Op { Kind = kind, Fragment = f, ContainerId = containerId, Tag = tag, Replace = replace });
			return this;
		}
		public FragmentTransaction Add(int containerViewId, Fragment fragment) => Op(OpKind.Add, fragment, containerViewId);
		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(OpKind.Add, fragment, containerViewId, tag);
		public FragmentTransaction Add(Fragment fragment, string tag) => Op(OpKind.Add, fragment, 0, tag);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op(OpKind.Add, fragment, containerViewId, null, true);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(OpKind.Add, fragment, containerViewId, tag, true);
		public FragmentTransaction Remove(Fragment fragment) => fragment == null ? throw new ArgumentNullException(nameof(fragment)) : Op(OpKind.Remove, fragment);
		public FragmentTransaction Hide(Fragment fragment) => Op(OpKind.Hide, fragment);
		public FragmentTransaction Show(Fragment fragment) => Op(OpKind.Show, fragment);
		public FragmentTransaction Attach(Fragment fragment) => Op(OpKind.Attach, fragment);
		public FragmentTransaction Detach(Fragment fragment) => Op(OpKind.Detach, fragment);
		public FragmentTransaction AddToBackStack(string name) { t.AddToBackStack = true; t.Name = name; return this; }
		/// <summary>
		/// Both SetCustomAnimations overloads and SetTransition ignore their arguments and play no
		/// animation in this stub, unlike Android, where they set the transaction's animations.
		/// </summary>
		public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
		public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
		public FragmentTransaction SetTransition(FragmentTransit transit) => this;
		/// <summary>
		/// Always gives 0 in this stub, whereas Android gives the back stack entry's identifier
		/// after AddToBackStack and a negative number otherwise.
		/// </summary>
		public int Commit() { core.Commit(t); return 0; }
		public int CommitAllowingStateLoss() => Commit();
	}

	public class DialogFragment : Fragment, IDialogInterfaceOnDismissListener, IDialogInterfaceOnCancelListener
	{
		public Dialog Dialog { get; private set; }
		public bool Cancelable { get; set; } = true;
		public bool ShowsDialog { get; set; } = true;
		public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
		public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();
		public virtual void Dismiss()
		{
			Dialog?.Dismiss();
			if (Manager != null && Added) new FragmentTransaction(Manager).Remove(this).Commit();
		}
		/// <summary>
		/// Style and theme are ignored in this stub, unlike Android, which applies them to the
		/// dialog it creates.
		/// </summary>
		public void SetStyle(DialogFragmentStyle style, int theme) { }
		public virtual void OnDismiss(IDialogInterface dialog)
		{
			if (Manager != null && Added && !Removing) new FragmentTransaction(Manager).Remove(this).Commit();
		}
		public virtual void OnCancel(IDialogInterface dialog) { }
		internal override LayoutInflater GetLayoutInflater(Bundle savedInstanceState)
		{
			if (ShowsDialog && Dialog == null)
			{
				Dialog = OnCreateDialog(savedInstanceState);
				Dialog.SetCancelable(Cancelable);
				Dialog.OwnerFragment = this;
			}
			return base.GetLayoutInflater(savedInstanceState);
		}
		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			if (Dialog != null && View != null && View.Parent == null) Dialog.SetContentView(View);
		}
		internal override void AfterStart() => Dialog?.Show();
		/// <summary>
		/// Empty in this stub, so the dialog stays visible, whereas Android's DialogFragment hides
		/// its dialog on stop.
		/// </summary>
		public override void OnStop() { }
		public override void OnDestroyView() { if (Dialog != null && Dialog.IsShowing) { Dialog.OwnerFragment = null; Dialog.Dismiss(); } Dialog = null; }
	}
	public enum DialogFragmentStyle { Normal = 0, NoTitle = 1, NoFrame = 2, NoInput = 3 }
}
