/*
 * Binds BeanService items into ItemListSer recycler rows, each showing a title, a summed price and
 * an image from the service image folder. Row taps go through ItemHolder, which reports the
 * holder's position, and the adapter raises that position as ItemClick so the screen can look the
 * service up by index.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Service cards of the chosen category (title, icon, price the customer pays); a tap reports the position.
    /// </summary>
    public class ChossenServiceAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Held by reference. ItemCount and binding read it directly, so any change to it needs an
        /// adapter notify.
        /// </summary>
        private List<BeanService> lst;

        public event EventHandler<int> ItemClick;

        public ChossenServiceAdapter(List<BeanService> lst, MainActivity myActivity)
        {
            this.lst = lst;
        }

        public override int ItemCount
        {
            get { return lst.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemListSer, parent, false);
            return new ItemHolder(v, position => ItemClick?.Invoke(this, position));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = lst[position];
            holder.ItemView.FindViewById<TextView>(Resource.Id.lblTitleCate).Text = AdapterHelper.Lang(item.Title, item.TitleEN);
            // The shown price adds three parts. For example, Price 100000 + CostManage 10000 +
            // CostTransport 5000 passes 115000 to AdapterHelper.Money.
            holder.ItemView.FindViewById<TextView>(Resource.Id.lblPriceSer).Text = AdapterHelper.Money(item.Price + item.CostManage + item.CostTransport);
            // The file name is the item ID plus .jpg, so ID 12 gives the service folder followed
            // by /12.jpg.
            AdapterHelper.SetImage(holder.ItemView.FindViewById<ImageView>(Resource.Id.imgCate), CmmVariable.M_Folder_imgService + "/" + item.ID + ".jpg");
        }
    }
}
