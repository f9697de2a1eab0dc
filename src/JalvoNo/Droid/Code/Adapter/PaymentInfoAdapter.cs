/*
 * Lists BeanPromotionCode items in PromotionList rows showing title, code and end date. A row tap
 * raises VoucherClick with that row's position, so the handler can read the code through
 * this[position].
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// The customer's promotion codes: title, code, expiry; a tap raises VoucherClick with the position.
    /// </summary>
    public class PaymentInfoAdapter : BaseAdapter<BeanPromotionCode>
    {
        private Context context;
        private List<BeanPromotionCode> lst;

        public event EventHandler<int> VoucherClick;

        public PaymentInfoAdapter(Context context, List<BeanPromotionCode> lst)
        {
            this.context = context;
            this.lst = lst;
        }

        public override BeanPromotionCode this[int position]
        {
            get { return lst[position]; }
        }

        public override int Count
        {
            get { return lst.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = lst[position];
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.PromotionList, null);
            v.FindViewById<TextView>(Resource.Id.lbl_voucherTitle).Text = item.Title;
            v.FindViewById<TextView>(Resource.Id.txtVoucherCode).Text = item.PromotionCode;
            // A null EndDate shows empty. The format shows the date only, day first.
            v.FindViewById<TextView>(Resource.Id.lbl_VoucherDate).Text = item.EndDate.HasValue ? item.EndDate.Value.ToString("dd/MM/yyyy") : "";
            // position is captured per row, so each view reports its own index.
            v.Click += (sender, e) => VoucherClick?.Invoke(this, position);
            return v;
        }
    }
}
