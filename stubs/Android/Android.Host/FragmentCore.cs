// Stand-in machinery shared by the framework and Support fragments: lifecycle states, transactions and the back stack.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Host
{
	/// <summary>Common base of Android.App.Fragment and Android.Support.V4.App.Fragment: state and the lifecycle the app overrides.</summary>
	public abstract class FragmentBase : Java.Lang.Object
	{
		internal const int Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4;
		internal FragmentManagerCore Manager;
		internal FragmentManagerCore ChildCore;
		internal int State;
		internal int ContainerId;
		internal ViewGroup InLayoutParent;
		internal ViewGroup ContainerView;
		internal bool Added, Hidden, Detached, Removing, ViewAdded;
		internal Dictionary<int, object> ViewState; // EditText texts and CompoundButton checks by view id, kept while on the back stack
		internal Activity HostActivity => Manager?.Activity;

		public Bundle Arguments { get; set; }
		public string Tag { get; internal set; }
		public int Id { get; internal set; }
		public View View { get; internal set; }
		public bool IsAdded => Added && Manager != null;
		public bool IsHidden => Hidden;
		public bool IsDetached => Detached;
		public bool IsRemoving => Removing;
		public bool IsResumed => State == Resumed;
		public bool IsVisible => IsAdded && !Hidden && View != null && View.Parent != null;
		public bool RetainInstance { get; set; }
		public bool UserVisibleHint { get; set; } = true;
		public Context Context => HostActivity;
		public Resources Resources => (HostActivity ?? (Context)Android.App.Application.Context)?.Resources ?? AppState.Resources;
		public string GetString(int resId) => Resources.GetString(resId);
		/// <summary>
		/// Does nothing, so the fragment never adds to the options menu, unlike Android.
		/// </summary>
		public void SetHasOptionsMenu(bool hasMenu) { }

		public virtual void OnAttach(Context context) { }
		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnDetach() { }
		public virtual void OnHiddenChanged(bool hidden) { }
		public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
		public virtual void OnSaveInstanceState(Bundle outState) { }

		public void StartActivity(Intent intent) => AppState.StartActivity(HostActivity, intent, -1, null);
		public void StartActivityForResult(Intent intent, int requestCode) => AppState.StartActivity(HostActivity, intent, requestCode, this);

		internal FragmentManagerCore Children => ChildCore ??= new FragmentManagerCore(Manager.Activity, this);
		internal virtual LayoutInflater GetLayoutInflater(Bundle savedInstanceState) => LayoutInflater.From(HostActivity);
		internal virtual void AfterStart() { }
		internal virtual string ScreenName => GetType().Name + (string.IsNullOrEmpty(Tag) || Tag.StartsWith("android:") ? "" : " tag=" + Tag);
	}

	internal enum OpKind { Add, Remove, Hide, Show, Attach, Detach }
	internal sealed class Op
	{
		public OpKind Kind;
		public FragmentBase Fragment;
		public int ContainerId;
		public string Tag;
		public List<FragmentBase> Replaced;
		public bool Replace;
	}

	/// <summary>One FragmentTransaction: its operations, run on commit; kept on the back stack when named.</summary>
	internal sealed class TransactionCore
	{
		public readonly List<Op> Ops = new List<Op>();
		public bool AddToBackStack;
		public string Name;
		public bool Committed;
	}

	/// <summary>A fragment manager (activity or child): runs transactions on the main loop and moves fragments through their lifecycle.</summary>
	internal sealed class FragmentManagerCore
	{
		internal readonly Activity Activity;
		readonly FragmentBase parent;
		internal readonly List<FragmentBase> Active = new List<FragmentBase>();
		internal readonly List<TransactionCore> BackStack = new List<TransactionCore>();
		readonly List<TransactionCore> pending = new List<TransactionCore>();
		int state;
		bool executing;

		public FragmentManagerCore(Activity activity, FragmentBase parent = null) { Activity = activity; this.parent = parent; }
		public event Action BackStackChanged;

		int HostState => parent != null ? System.Math.Min(parent.State, state) : state;
		int Target(FragmentBase f)
		{
			var h = HostState;
			return f.InLayoutParent != null && h >= FragmentBase.Created ? System.Math.Max(h, FragmentBase.ActivityCreated) : h;
		}

		public void Commit(TransactionCore t)
		{
			if (t.Committed) throw new Java.Lang.IllegalStateException("commit already called");
			t.Committed = true;
			pending.Add(t);
			Loop.Post(() => ExecutePending());
		}
		public bool ExecutePending()
		{
			if (!Loop.IsMainThread) throw new Java.Lang.IllegalStateException("Must be called from main thread of fragment host");
			if (executing) return false;
			var did = false;
			executing = true;
			try
			{
				while (pending.Count > 0)
				{
					var t = pending[0];
					pending.RemoveAt(0);
					Run(t);
					did = true;
				}
			}
			finally { executing = false; }
			return did;
		}

		void Run(TransactionCore t)
		{
			foreach (var op in t.Ops)
			{
				var f = op.Fragment;
				switch (op.Kind)
				{
					case OpKind.Add:
						if (op.Replace)
						{
							op.Replaced = Active.Where(a => a.ContainerId == op.ContainerId && a != f && a.InLayoutParent == null).ToList();
							foreach (var old in op.Replaced) RemoveFragment(old, t.AddToBackStack);
						}
						AddFragment(f, op.ContainerId, op.Tag);
						break;
					case OpKind.Remove: RemoveFragment(f, t.AddToBackStack); break;
					case OpKind.Hide: SetHidden(f, true); break;
					case OpKind.Show: SetHidden(f, false); break;
					case OpKind.Detach: f.Detached = true; MoveTo(f, System.Math.Min(FragmentBase.Created, f.State)); break;
					case OpKind.Attach: f.Detached = false; MoveTo(f, HostState); break;
				}
			}
			if (t.AddToBackStack) { BackStack.Add(t); BackStackChanged?.Invoke(); }
		}

		void Reverse(TransactionCore t)
		{
			for (var i = t.Ops.Count - 1; i >= 0; i--)
			{
				var op = t.Ops[i];
				var f = op.Fragment;
				switch (op.Kind)
				{
					case OpKind.Add:
						RemoveFragment(f, false);
						if (op.Replaced != null) foreach (var old in op.Replaced) AddFragment(old, old.ContainerId, old.Tag);
						break;
					case OpKind.Remove: AddFragment(f, f.ContainerId, f.Tag); break;
					case OpKind.Hide: SetHidden(f, false); break;
					case OpKind.Show: SetHidden(f, true); break;
					case OpKind.Detach: f.Detached = false; MoveTo(f, HostState); break;
					case OpKind.Attach: f.Detached = true; MoveTo(f, System.Math.Min(FragmentBase.Created, f.State)); break;
				}
			}
		}

		internal void AddFragment(FragmentBase f, int containerId, string tag)
		{
			if (f.Manager != null && f.Manager != this) throw new Java.Lang.IllegalStateException("Fragment already added: " + f.GetType().Name);
			f.Manager = this;
			f.ContainerId = containerId;
			if (tag != null) f.Tag = tag;
			if (f.Id == 0 || f.InLayoutParent == null) f.Id = containerId;
			f.Added = true;
			f.Removing = false;
			if (!Active.Contains(f)) Active.Add(f);
			MoveTo(f, HostState);
		}

		void RemoveFragment(FragmentBase f, bool keepInstance)
		{
			if (!Active.Remove(f)) return;
			f.Added = false;
			f.Removing = true;
			MoveTo(f, keepInstance ? System.Math.Min(FragmentBase.Created, f.State) : FragmentBase.Initializing);
			if (!keepInstance) f.Manager = null;
		}

		void SetHidden(FragmentBase f, bool hidden)
		{
			if (f.Hidden == hidden) return;
			f.Hidden = hidden;
			if (f.View != null) f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
			f.OnHiddenChanged(hidden);
		}

		ViewGroup FindContainer(FragmentBase f)
		{
			if (f.InLayoutParent != null) return f.InLayoutParent;
			if (f.ContainerView != null) return f.ContainerView;
			if (f.ContainerId == 0) return null;
			var root = parent != null ? parent.View : Activity?.ContentRoot;
			var container = root?.FindViewById(f.ContainerId) as ViewGroup;
			if (container == null)
				throw new Java.Lang.IllegalArgumentException($"No view found for id 0x{f.ContainerId:x} ({AppState.IdName(f.ContainerId)}) for fragment {f.GetType().Name}");
			return container;
		}

		/// <summary>Moves a fragment up or down to the target state, calling each step the app overrides.</summary>
		internal void MoveTo(FragmentBase f, int target)
		{
			if (f.Detached && target > FragmentBase.Created) target = FragmentBase.Created;
			while (f.State < target)
			{
				switch (f.State)
				{
					case FragmentBase.Initializing:
						// Saved state is never passed: each create and view callback gets null as
						// its Bundle.
						f.OnAttach(Activity);
						f.OnCreate(null);
						break;
					case FragmentBase.Created:
						var container = FindContainer(f);
						var view = f.OnCreateView(f.GetLayoutInflater(null), container, null);
						f.View = view;
						if (view != null)
						{
							if (container != null && view.Parent == null) { container.AddView(view); f.ViewAdded = true; }
							if (f.Hidden) view.Visibility = ViewStates.Gone;
							f.OnViewCreated(view, null);
						}
						f.OnActivityCreated(null);
						if (view != null && f.ViewState != null)
							foreach (var v in Tree(view).Where(v => f.ViewState.ContainsKey(v.Id)))
								if (v is Android.Widget.CompoundButton c) c.Checked = (bool)f.ViewState[v.Id]; else ((Android.Widget.EditText)v).Text = (string)f.ViewState[v.Id];
						f.ViewState = null;
						break;
					case FragmentBase.ActivityCreated: f.OnStart(); f.AfterStart(); break;
					case FragmentBase.Started: f.OnResume(); break;
				}
				f.State++;
				f.ChildCore?.DispatchState(f.State);
			}
			while (f.State > target)
			{
				f.ChildCore?.DispatchState(f.State - 1);
				switch (f.State)
				{
					case FragmentBase.Resumed: f.OnPause(); break;
					case FragmentBase.Started: f.OnStop(); break;
					case FragmentBase.ActivityCreated:
						// Only EditText text and CompoundButton checks are kept, by id, where
						// Android saves the whole state of every view with an id; when an id
						// repeats, the last view of that id wins.
						if (f.View != null) f.ViewState = Tree(f.View).Where(v => v.Id != -1 && (v is Android.Widget.EditText || v is Android.Widget.CompoundButton)).GroupBy(v => v.Id)
							.ToDictionary(g => g.Key, g => g.Last() is Android.Widget.CompoundButton c ? (object)c.Checked : ((Android.Widget.EditText)g.Last()).Text);
						f.OnDestroyView();
						if (f.ViewAdded && f.View?.Parent is ViewGroup p) p.RemoveView(f.View);
						f.ViewAdded = false;
						f.View = null;
						break;
					case FragmentBase.Created: f.OnDestroy(); f.OnDetach(); break;
				}
				f.State--;
			}
		}

		/// <summary>A view and the views under it, not the rows of lists (Android saves the state of views with an id).</summary>
		static IEnumerable<View> Tree(View v) =>
			new[] { v }.Concat(v is ViewGroup g && !(v is Android.Widget.AdapterView) && !(v is Android.Support.V7.Widget.RecyclerView) ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Tree(g.GetChildAt(i))) : Enumerable.Empty<View>());

		/// <summary>The host (activity or parent fragment) reached a state: pending transactions run, fragments follow.</summary>
		internal void DispatchState(int newState)
		{
			state = newState;
			if (newState >= FragmentBase.Created) ExecutePending();
			foreach (var f in Active.ToList()) MoveTo(f, Target(f));
		}

		public FragmentBase FindById(int id) =>
			Active.LastOrDefault(f => f.Id == id) ?? Active.Select(f => f.ChildCore?.FindById(id)).FirstOrDefault(f => f != null);
		public FragmentBase FindByTag(string tag) =>
			tag == null ? null : Active.LastOrDefault(f => f.Tag == tag) ?? BackStackFragments().LastOrDefault(f => f.Tag == tag && f.Manager == this);
		IEnumerable<FragmentBase> BackStackFragments() => BackStack.SelectMany(t => t.Ops.SelectMany(o => o.Replaced == null ? new[] { o.Fragment } : o.Replaced.Append(o.Fragment)));

		public bool PopBackStackImmediate(string name = null, bool inclusive = false)
		{
			ExecutePending();
			if (BackStack.Count == 0) return false;
			var count = 1;
			if (name != null)
			{
				var i = BackStack.FindLastIndex(t => t.Name == name);
				if (i < 0) return false;
				count = BackStack.Count - i - (inclusive ? 0 : 1);
			}
			if (count <= 0) return false;
			for (var k = 0; k < count; k++)
			{
				var t = BackStack[BackStack.Count - 1];
				BackStack.RemoveAt(BackStack.Count - 1);
				Reverse(t);
			}
			BackStackChanged?.Invoke();
			return true;
		}
		public void PopBackStack(string name = null, bool inclusive = false) => Loop.Post(() => PopBackStackImmediate(name, inclusive));

		/// <summary>Fragments shown now (added, with their view attached and visible), with their children.</summary>
		internal IEnumerable<FragmentBase> Shown() =>
			Active.Where(f => f.View != null && !f.Hidden && f.View.IsShown).SelectMany(f => new[] { f }.Concat(f.ChildCore?.Shown() ?? Enumerable.Empty<FragmentBase>()));

		/// <summary>A fragment named in a layout (&lt;fragment android:name&gt;): created at once, its view put in place.
		/// It belongs to the activity's manager (the app removes it itself when its page goes).</summary>
		internal View InflateInLayout(FragmentBase f, ViewGroup parentView, int id, string tag)
		{
			foreach (var old in Active.Where(a => a.InLayoutParent != null && id != 0 && a.Id == id).ToList()) RemoveFragment(old, false);
			f.InLayoutParent = parentView;
			f.Id = id;
			f.Tag = tag;
			f.Manager = this;
			f.Added = true;
			Active.Add(f);
			MoveTo(f, FragmentBase.Created);
			// A layout fragment whose OnCreateView returns null gets an empty FrameLayout, where
			// Android throws because a fragment tag produced no view.
			var view = f.OnCreateView(f.GetLayoutInflater(null), parentView, null) ?? new Android.Widget.FrameLayout(Activity);
			if (id != 0 && view.Id == -1) view.Id = id;
			f.View = view;
			f.ViewAdded = true;
			f.OnViewCreated(view, null);
			f.OnActivityCreated(null);
			f.State = FragmentBase.ActivityCreated;
			MoveTo(f, Target(f));
			return view;
		}
	}
}
