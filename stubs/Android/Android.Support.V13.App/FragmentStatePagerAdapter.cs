// Stand-in of Support v13 FragmentStatePagerAdapter (Xamarin.Android.Support.v13): pages are framework fragments.
using Android.Host;
using Android.Views;

namespace Android.Support.V13.App
{
	/// <summary>
	/// SaveState stays the base null here, while Android's version returns the pages' saved
	/// fragment states.
	/// </summary>
	public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
	{
		readonly PagerFragments pages;
		protected FragmentStatePagerAdapter(Android.App.FragmentManager fm) { pages = new PagerFragments(fm.Core, true); }
		public abstract Android.App.Fragment GetItem(int position);
		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position) => pages.Instantiate(container, position, position, p => GetItem(p));
		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj) => pages.Destroy((FragmentBase)obj);
		public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object obj) => pages.SetPrimary((FragmentBase)obj);
		public override void FinishUpdate(ViewGroup container) => pages.Finish();
		public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object obj) => ((FragmentBase)obj).View == view;
	}
}
