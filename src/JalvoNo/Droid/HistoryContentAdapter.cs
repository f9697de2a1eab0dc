/*
 * Supplies a two-tab pager whose titles come from a fixed string array and whose pages are
 * TempFragment instances. GetTabView inflates custom_tab as a TextView for a tab header, and
 * GetPageTitleFormatted returns the same title as a Java char sequence. FragmentPagerAdapter
 * reuses fragments it finds in the FragmentManager and calls GetItem only for positions without
 * one.
 */
using Android.Support.V4.App;
using Android.Views;
using Java.Lang;
using JalvoNo.Droid.Code.Fragment;

namespace JalvoNo.Droid
{
    using System;
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using Refractored.Controls;
    using Android.Graphics.Drawables;
    using Android.Support.V4.Content;

    public class HistoryContentAdapter : FragmentPagerAdapter
    {
        private const int PAGE_COUNT = 2;
        private readonly Context context;
        /// <summary>
        /// Index 0 is the first tab and index 1 the second; the array length has to match Count,
        /// which returns 2.
        /// </summary>
        private String[] tabTitles = new String[] { "Chờ thực hiện", "Đã thực hiện" };
        
        public HistoryContentAdapter(Context context, Android.Support.V4.App.FragmentManager fm) : base(fm)
        {
            this.context = context;
        }

        public override int Count
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Converts the whole array on each call and picks one entry; a position outside 0..1
        /// throws.
        /// </summary>
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return CharSequence.ArrayFromStringArray(tabTitles)[position];
        }

        /// <summary>
        /// The root of custom_tab has to be a TextView, or the cast throws.
        /// </summary>
        public View GetTabView(int position)
        {
            var textView = (TextView)LayoutInflater.From(context).Inflate(Resource.Layout.custom_tab, null);
            textView.Text = tabTitles[position];
            return textView;
        }

        /// <summary>
        /// A value of 1 makes each page fill the whole pager width.
        /// </summary>
        public override float GetPageWidth(int position)
        {
            return (float)1;
        }

        /// <summary>
        /// Each position gets a TempFragment with its own index, while the label argument is the
        /// same for both pages.
        /// </summary>
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            return TempFragment.NewInstance(position, "Page # 1");
        }
    }
}
