/*
 * Builds one MultiPerFragment per BeanUser for a fragment state pager, handing each page the
 * shared worker-id/avatar list. Unlike MultiCloseOrderAdapter, no start date is passed.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.App;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Fragment;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// One worker card (MultiPerFragment) per worker of an order in progress.
    /// </summary>
    public class MultiPerAdapter : FragmentStatePagerAdapter
    {
        private List<BeanUser> lst;
        private List<KeyValuePair<string, Bitmap>> lstIdAvatar;

        public MultiPerAdapter(Context context, FragmentManager fm, List<BeanUser> lst, List<KeyValuePair<string, Bitmap>> lstIdAvatar) : base(fm)
        {
            this.lst = lst;
            this.lstIdAvatar = lstIdAvatar;
        }

        public override int Count
        {
            get { return lst.Count; }
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            // The page count and each page's worker come from the list as held by reference.
            return MultiPerFragment.NewInstance(lst[position], lstIdAvatar);
        }
    }
}
