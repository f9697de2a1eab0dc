/*
 * Feeds a pager with one CustomTabFragment per string in the given list, and uses the same strings
 * as page titles and as custom tab text. Count, titles, tab views and pages all index the same
 * list, so position i always refers to its i-th entry.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Adapter;
using JalvoNo.Droid.Code.Fragment;


namespace JalvoNo.Droid.Code.Adapter
{
    public class AccountTitleAdapter : FragmentStatePagerAdapter
    {
        private readonly Context context;
        private List<string> lstMon = new List<string>();
        public AccountTitleAdapter(Context context, FragmentManager fm, List<string> _lstMon) : base(fm)
        {
            this.context = context;
            lstMon = _lstMon;
        }

        public View GetTabView(int position)
        {
            // The custom_tab layout's root must be a TextView, because the inflated view is cast
            // to one directly.
            TextView tv = (TextView)LayoutInflater.From(context).Inflate(Resource.Layout.custom_tab, null);
            tv.Text = lstMon[position];
            return tv;
        }

        public override int Count
        {
            get
            {
                return lstMon.Count;
            }
        }

        public override float GetPageWidth(int position)
        {
            // Each page takes the full width of the pager.
            return 1;
        }

        public override global::Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            // Converts the whole list to Java char sequences on each call and returns only the one
            // at this position.
            return Android.Runtime.CharSequence.ArrayFromStringArray(lstMon.ToArray())[position];
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            return CustomTabFragment.NewInstance(position, lstMon[position]);
        }
    }

}
