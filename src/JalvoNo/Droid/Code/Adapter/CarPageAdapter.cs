/*
 * Fills a RecyclerView with one vehicle card for each sub-category of a ride page. Each card shows
 * the fare from a list of quoted orders. Card creation and binding are handed to CarCard, which
 * also builds the row for CarServiceAdapter. Taps come back as adapter positions through ItemClick
 * (the card) and ItemClick1 (the info icon). A card is highlighted when its ID equals
 * parentServiceId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Vehicle cards of one ride category page (PagerFragment): each sub-category with the fare quoted for it.
    /// A card tap raises ItemClick, its info icon ItemClick1 (fare detail).
    /// </summary>
    public class CarPageAdapter : RecyclerView.Adapter
    {
        private List<BeanServiceCategory> lst;
        private Context context;
        private int width;
        private int parentServiceId;
        /// <summary>
        /// Quoted orders for this page. Each card looks up its fare here by ServiceCategoryId, and
        /// null means no card shows a price.
        /// </summary>
        private List<BeanOrder> prices;

        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemClick1;

        public CarPageAdapter(List<BeanServiceCategory> lst, Context context, int width, int parentServiceId, List<BeanOrder> prices, MainActivity myActivity)
        {
            this.lst = lst;
            this.context = context;
            this.width = width;
            this.parentServiceId = parentServiceId;
            this.prices = prices;
        }

        public override int ItemCount
        {
            get { return lst.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // CarCard wires the card tap and the info-icon tap to these lambdas. The events
            // therefore carry the holder's position, and a handler that is not attached is skipped
            // through the null-conditional invoke.
            return CarCard.Create(context, parent, width, p => ItemClick?.Invoke(this, p), p => ItemClick1?.Invoke(this, p));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = lst[position];
            BeanOrder quote = null;
            if (prices != null)
            {
                // A quote whose ServiceCategoryId equals the card's ID as text wins; otherwise the
                // quote at the same index is used. For example, a card with ID 12 at position 1
                // and no quote with "12" takes prices[1], and it gets no price when prices has one
                // entry or fewer.
                quote = prices.FirstOrDefault(o => o.ServiceCategoryId == item.ID.ToString()) ?? (position < prices.Count ? prices[position] : null);
            }
            // A fare of 0 leaves the price text empty, so cards without a quote show only their
            // name and icon.
            CarCard.Bind(holder.ItemView, item, quote != null ? quote.Price : 0, item.ID == parentServiceId);
        }
    }
}
