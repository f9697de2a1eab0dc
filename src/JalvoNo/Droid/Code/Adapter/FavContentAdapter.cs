/*
 * Feeds a fragment state pager with one TempFragment per category, and the page count follows the
 * list size. Tab labels pass each category's Title and TitleEN to AdapterHelper.Lang.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.App;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Fragment;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Category tabs of the favourites screen (the list below the tabs is filtered by the fragment).
    /// </summary>
    public class FavContentAdapter : FragmentStatePagerAdapter
    {
        private List<BeanServiceCategory> lst;

        public FavContentAdapter(Context context, FragmentManager fm, List<BeanServiceCategory> lst) : base(fm)
        {
            this.lst = lst;
        }

        public override int Count
        {
            get { return lst.Count; }
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(AdapterHelper.Lang(lst[position].Title, lst[position].TitleEN));
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            // The fragment receives its position and the Title field only, while the tab label
            // also passes TitleEN.
            return TempFragment.NewInstance(position, lst[position].Title);
        }
    }
}
