/*
 * Gives a framework (V13) fragment pager one PagerFragment per ride category. Each page receives
 * its category, the stored width, the parent service id and its own list of priced orders.
 */
using System.Collections.Generic;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Fragment;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Ride screen pages: one PagerFragment (vehicle cards with their fares) per ride category.
    /// </summary>
    public class PagerAdapter : Android.Support.V13.App.FragmentStatePagerAdapter
    {
        private List<BeanServiceCategory> lst;
        private int width;
        private int parentServiceId;
        /// <summary>
        /// One inner list per page, matched to lst by index.
        /// </summary>
        private List<List<BeanOrder>> prices;

        public PagerAdapter(Android.App.FragmentManager fm, List<BeanServiceCategory> lst, MainActivity myActivity, int width, int parentServiceId, List<List<BeanOrder>> prices) : base(fm)
        {
            this.lst = lst;
            this.width = width;
            this.parentServiceId = parentServiceId;
            this.prices = prices;
        }

        public override int Count
        {
            get { return lst.Count; }
        }

        public override Android.App.Fragment GetItem(int position)
        {
            // A null or shorter prices list gives the page an empty list instead of throwing. For
            // example, 3 categories with 2 price lists leave page index 2 empty.
            var pagePrices = prices != null && position < prices.Count ? prices[position] : new List<BeanOrder>();
            return PagerFragment.NewInstance(lst[position], width, parentServiceId, pagePrices);
        }
    }
}
