/*
 * Shows the vehicle types of a province ride as cards in a RecyclerView. The fares come from a
 * string list taken by position rather than by category. CarCard holds the row logic shared with
 * CarPageAdapter: Create inflates the CarItemServiceCar layout, sizes it to a third of the given
 * width and hooks the card and info taps. Bind fills the name, the formatted fare, the highlight
 * and the downloaded icon. ItemClick and ItemClick1 pass the tapped position to the screen.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Vehicle-type cards of a province ride (name, icon, fare from money[i]); the chosen type is highlighted.
    /// A card tap raises ItemClick, its info icon ItemClick1 (fare detail).
    /// </summary>
    public class CarServiceAdapter : RecyclerView.Adapter
    {
        private List<BeanServiceCategory> lst;
        private Context context;
        private int size;
        private int parentServiceId;
        /// <summary>
        /// Fares as text, matched to lst by index, so money[i] must belong to lst[i]. A shorter or
        /// null list leaves the remaining cards without a price.
        /// </summary>
        private List<string> money;

        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemClick1;

        public CarServiceAdapter(List<BeanServiceCategory> lst, Context context, int size, int parentServiceId, List<string> money)
        {
            this.lst = lst;
            this.context = context;
            this.size = size;
            this.parentServiceId = parentServiceId;
            this.money = money;
        }

        public override int ItemCount
        {
            get { return lst.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The size passed here is split three ways by CarCard.Create, so it is the width of
            // the whole strip, not of one card.
            return CarCard.Create(context, parent, size, p => ItemClick?.Invoke(this, p), p => ItemClick1?.Invoke(this, p));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            long price = 0;
            // A missing entry or text that long.TryParse rejects leaves price at 0, which hides
            // the price text. For example, "45000" is shown as "45.000đ".
            if (money != null && position < money.Count)
            {
                long.TryParse(money[position], out price);
            }
            CarCard.Bind(holder.ItemView, lst[position], price, lst[position].ID == parentServiceId);
        }
    }

    /// <summary>
    /// The vehicle card row (layout CarItemServiceCar) shared by CarServiceAdapter and CarPageAdapter.
    /// </summary>
    internal static class CarCard
    {
        /// <summary>
        /// width is the space for three cards. Each inflated card gets width / 3 (for example 900
        /// gives 300), and a width of 0 or less keeps the layout's own width.
        /// </summary>
        internal static RecyclerView.ViewHolder Create(Context context, ViewGroup parent, int width, Action<int> click, Action<int> infoClick)
        {
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.CarItemServiceCar, parent, false);
            var lp = v.LayoutParameters;
            if (lp != null && width > 0)
            {
                lp.Width = width / 3;
                v.LayoutParameters = lp;
            }
            // The card tap is handed to ItemHolder together with the view, so the holder reports
            // its own position.
            var holder = new ItemHolder(v, click);
            // The icon reads holder.Position when tapped, not when created, so a recycled row
            // reports the item it currently shows.
            v.FindViewById<ImageView>(Resource.Id.img_CarItemServiceCar_Info).Click += (sender, e) => infoClick(holder.Position);
            return holder;
        }

        internal static void Bind(View v, BeanServiceCategory item, long price, bool chosen)
        {
            // Lang falls back to the Vietnamese Title when TitleEN is empty, so a category with no
            // English name still shows text.
            v.FindViewById<TextView>(Resource.Id.tv_CarItemServiceCar_Name).Text = AdapterHelper.Lang(item.Title, item.TitleEN);
            v.FindViewById<TextView>(Resource.Id.tv_CarItemServiceCar_Price).Text = price > 0 ? AdapterHelper.Money(price) : "";
            // Sets both colours on every bind, so a recycled row does not keep the highlight of
            // the item it showed before.
            v.SetBackgroundResource(chosen ? Resource.Color.bg_orange_dam : Resource.Color.bg);
            // The icon file is named after the category ID inside M_Folder_imgServiceCategory.
            // When the file is absent, SetImage leaves the ImageView unchanged.
            AdapterHelper.SetImage(v.FindViewById<ImageView>(Resource.Id.img_CarItemServiceCar), CmmVariable.M_Folder_imgServiceCategory + "/" + item.ID + ".jpg");
        }
    }
}
