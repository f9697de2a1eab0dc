/*
 * Fills a ListView with past orders, one HistoryItem row per BeanOrder. The rows act through three
 * events rather than doing the work themselves: Detail for a row tap, ReOrders for the re-order
 * button and CallPhone for the call button. Each freshly inflated row attaches its own lambdas,
 * which capture that row's order and position, and the screen decides what each event does.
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
    /// Order history rows (service, date, address, worker, status, price) with "order again" and "call the worker";
    /// a row tap raises Detail.
    /// </summary>
    public class HistoryAdapter : BaseAdapter<BeanOrder>
    {
        private List<BeanOrder> lst;
        private Context context;

        public event EventHandler<DialogEventArgs> Detail;
        public event EventHandler<ReOrderEventArgs> ReOrders;
        public event EventHandler<CallEventArgs> CallPhone;

        public HistoryAdapter(List<BeanOrder> lst, Context context)
        {
            this.lst = lst;
            this.context = context;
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
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.HistoryItem, null);
            v.FindViewById<TextView>(Resource.Id.lblTitleSerViceH).Text = AdapterHelper.Lang(o.ServiceTitle, o.ServiceTitleEN);
            // A null StartDate shows empty. Otherwise the label shows the day first followed by
            // the time in 24-hour HH:mm.
            v.FindViewById<TextView>(Resource.Id.lblStartDateH).Text = o.StartDate.HasValue ? o.StartDate.Value.ToString("dd/MM/yyyy HH:mm") : "";
            v.FindViewById<TextView>(Resource.Id.lblOrderAndress).Text = o.Address;
            v.FindViewById<TextView>(Resource.Id.lblWorkerNameH).Text = o.WorkerName;
            v.FindViewById<TextView>(Resource.Id.lblStatusH).Text = AdapterHelper.StatusTitle(o.Status);
            // The amount is Price plus CustomerBonus, the same sum used by CustomerGradeAdapter
            // and HistorySupAdapter.
            v.FindViewById<TextView>(Resource.Id.lblTotalH).Text = AdapterHelper.Money(o.Price + o.CustomerBonus);
            var call = v.FindViewById<ImageView>(Resource.Id.btnCallHis);
            // The button is Gone when WorkerMobile is null or empty, so only rows that have a
            // number offer the call.
            call.Visibility = string.IsNullOrEmpty(o.WorkerMobile) ? ViewStates.Gone : ViewStates.Visible;
            // The captured order's WorkerMobile is read when the button is clicked, not when the
            // row is built.
            call.Click += (sender, e) => CallPhone?.Invoke(this, new CallEventArgs { phone = o.WorkerMobile });
            v.FindViewById<ImageView>(Resource.Id.btnMoreOrderH).Click += (sender, e) => ReOrders?.Invoke(this, new ReOrderEventArgs { Order = o });
            // Detail carries the whole list and the tapped position rather than the order, and the
            // handler indexes the order itself.
            v.Click += (sender, e) => Detail?.Invoke(this, new DialogEventArgs { lstB = lst, postion = position });
            return v;
        }

        public class DialogEventArgs : EventArgs
        {
            public List<BeanOrder> lstB { get; set; }
            public int postion { get; set; }
        }

        public class ReOrderEventArgs : EventArgs
        {
            public BeanOrder Order { get; set; }
        }

        public class CallEventArgs : EventArgs
        {
            public string phone { get; set; }
        }
    }
}
