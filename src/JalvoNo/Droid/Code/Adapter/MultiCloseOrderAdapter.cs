/*
 * Pages through a BeanUser list, building one MultiCloseOrderFragment per worker. Every page
 * receives its own worker, the shared avatar list and the single start date held here, so all
 * pages see the same date.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.App;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Fragment;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// One worker card (MultiCloseOrderFragment) per worker of a finished or cancelled order.
    /// </summary>
    public class MultiCloseOrderAdapter : FragmentStatePagerAdapter
    {
        private List<BeanUser> lst;
        private List<KeyValuePair<string, Bitmap>> lstIdAvatar;
        private DateTime startDate;

        public MultiCloseOrderAdapter(Context context, FragmentManager fm, List<BeanUser> lst, List<KeyValuePair<string, Bitmap>> lstIdAvatar, DateTime startDate) : base(fm)
        {
            this.lst = lst;
            this.lstIdAvatar = lstIdAvatar;
            this.startDate = startDate;
        }

        public override int Count
        {
            get { return lst.Count; }
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            // Builds a new fragment from the list entry at the position each time the pager asks
            // for a page.
            return MultiCloseOrderFragment.NewInstance(lst[position], lstIdAvatar, startDate);
        }
    }
}
