/*
 * Supplies a ListView with one Layout_CustomerGradeList row per BeanOrder, showing the service
 * title, the start date and a summed amount. The indexer returns the order itself and GetItemId
 * returns the position, so a click handler can map a row back to its order through this[position].
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Finished orders that earned the customer's points: service, date, amount.
    /// </summary>
    public class CustomerGradeAdapter : BaseAdapter<BeanOrder>
    {
        private Context context;
        private List<BeanOrder> lst;

        public CustomerGradeAdapter(Context context, List<BeanOrder> lst)
        {
            this.context = context;
            this.lst = lst;
        }

        public override BeanOrder this[int position]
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
            var o = lst[position];
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.Layout_CustomerGradeList, null);
            v.FindViewById<TextView>(Resource.Id.lblServicesName).Text = AdapterHelper.Lang(o.ServiceTitle, o.ServiceTitleEN);
            // A null StartDate shows an empty label instead of throwing on .Value. Only the date
            // is shown, with the day first and no time part.
            v.FindViewById<TextView>(Resource.Id.lblCreateDate).Text = o.StartDate.HasValue ? o.StartDate.Value.ToString("dd/MM/yyyy") : "";
            // The amount is Price plus CustomerBonus, so 200000 + 20000 shows 220000 after
            // AdapterHelper.Money.
            v.FindViewById<TextView>(Resource.Id.lblTotalNew).Text = AdapterHelper.Money(o.Price + o.CustomerBonus);
            return v;
        }
    }
}
