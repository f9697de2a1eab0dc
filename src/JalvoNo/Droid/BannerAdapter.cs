/*
 * Pages a list of advertisements as fragments, with FragmentStatePagerAdapter asking GetItem for
 * one BannerFragment per position on demand. Count follows the list passed to the constructor, so
 * that list must be non-null before the pager reads Count. Saved state is a bundle holding
 * position 0, and restoring reads that position back and calls GetItem with it.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Refractored.Controls;

namespace JalvoNo.Droid
{
	using System;
	using System.Collections.Generic;
	using Android.App;
	using Android.Content;
	using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.Runtime;
	using Android.Views;
	using Android.Widget;
	using Java.Util;
	using static Android.Widget.ImageView;
    using Android.Support.V4.Graphics.Drawable;
    using Android.Util;
    using Android.Support.V4.App;
    using Alnefen.Bean;

    public class BannerAdapter : FragmentStatePagerAdapter
    {
        private Context context;
        private List<BeanAdvertisement> lst_adv { get; set; }

        public BannerAdapter(Android.Support.V4.App.FragmentManager fm = null, Context _context = null, List<BeanAdvertisement> _lst = null) : base(fm)
        {
            lst_adv = _lst;
        }

        /// <summary>
        /// Replaces the base state saving; the bundle always holds 0 under the key "positons",
        /// which RestoreState reads back with the same spelling.
        /// </summary>
        public override IParcelable SaveState()
        {
            Bundle bundle = new Bundle();
            bundle.PutInt("positons", 0);
            return bundle;
        }

        /// <summary>
        /// Any exception, such as a state that is not a Bundle or an empty list, is swallowed.
        /// </summary>
        public override void RestoreState(IParcelable state, Java.Lang.ClassLoader loader)
        {
            try
            {
                Bundle bundle = (Bundle)state;
                int count = bundle.GetInt("positons");
                GetItem(count);
            }
            catch (Exception ex)
            {
            }
        }

        public override int Count
        {
            get
            {
                return this.lst_adv.Count;
            }
        }

        /// <summary>
        /// An out-of-range position is logged and falls back to the first advertisement; with an
        /// empty list the fallback throws as well.
        /// </summary>
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            try
            {
                return BannerFragment.NewInstance(lst_adv[position]);
            }
            catch(Exception ex)
            {
                Android.Util.Log.WriteLine(LogPriority.Error, "", ex.ToString());
                return BannerFragment.NewInstance(lst_adv[0]);
            }
        }
    }
}
