// Stand-in machinery of the fragment pager adapters: pages are fragments added into the pager, one transaction per update.
using System;
using Android.Views;

namespace Android.Host
{
	internal sealed class PagerFragments
	{
		readonly FragmentManagerCore core;
		readonly bool state;
		TransactionCore current;
		FragmentBase primary;
		public PagerFragments(FragmentManagerCore core, bool state) { this.core = core; this.state = state; }

		TransactionCore T => current ??= new TransactionCore();

		/// <summary>A page: the kept fragment of that item is attached again (FragmentPagerAdapter), else a new one is added.</summary>
		public Java.Lang.Object Instantiate(ViewGroup container, int position, long itemId, Func<int, FragmentBase> getItem)
		{
			var tag = "android:switcher:" + container.Id + ":" + itemId;
			var kept = state ? null : core.FindByTag(tag);
			if (kept != null && kept.Manager == core)
			{
				T.Ops.Add(new Op { Kind = OpKind.Attach, Fragment = kept });
				return kept;
			}
			var f = getItem(position);
			f.ContainerView = container;
			f.UserVisibleHint = false;
			T.Ops.Add(new Op { Kind = OpKind.Add, Fragment = f, ContainerId = container.Id, Tag = state ? null : tag });
			return f;
		}
		public void Destroy(FragmentBase f) => T.Ops.Add(new Op { Kind = state ? OpKind.Remove : OpKind.Detach, Fragment = f });
		public void SetPrimary(FragmentBase f)
		{
			if (f == primary) return;
			if (primary != null) primary.UserVisibleHint = false;
			if (f != null) f.UserVisibleHint = true;
			primary = f;
		}
		public void Finish()
		{
			if (current == null) return;
			var t = current;
			current = null;
			core.Commit(t);
			core.ExecutePending();
		}
	}
}
