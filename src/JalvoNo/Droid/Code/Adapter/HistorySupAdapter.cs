/*
 * Lists OrderClone sub-orders in SupOrderHistory rows with worker name, date, status, summed price
 * and an avatar taken from the shared id/bitmap lists. The status text is computed once per row
 * and reused both on screen and in the Detail event. Detail also carries the list, the position
 * and the worker's avatar bitmap, so the receiver gets everything in one event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Class;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Sub-orders of a periodic order: worker avatar and name, date, status, price; a tap raises Detail.
    /// </summary>
    public class HistorySupAdapter : BaseAdapter<OrderClone>
    {
        private List<OrderClone> lst;
        private Context context;
        private List<KeyValuePair<string, Bitmap>> lstIdAvatar;
        private List<string> lstID;

        public event EventHandler<DialogEventArgs> Detail;

        public HistorySupAdapter(List<OrderClone> lst, Context context, List<KeyValuePair<string, Bitmap>> lstIdAvatar, List<string> lstID)
        {
            this.lst = lst;
            this.context = context;
            this.lstIdAvatar = lstIdAvatar;
            this.lstID = lstID;
        }

        public override OrderClone this[int position]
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
            // A non-empty StatusTitle on the order wins. Otherwise the Status code is mapped
            // through AdapterHelper.StatusTitle.
            string status = string.IsNullOrEmpty(o.StatusTitle) ? AdapterHelper.StatusTitle(o.Status) : o.StatusTitle;
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.SupOrderHistory, null);
            v.FindViewById<TextView>(Resource.Id.lblWorkerNameH).Text = o.WorkerName;
            v.FindViewById<TextView>(Resource.Id.lblStartDateH).Text = o.StartDate.HasValue ? o.StartDate.Value.ToString("dd/MM/yyyy HH:mm") : "";
            v.FindViewById<TextView>(Resource.Id.lblStatusH).Text = status;
            // Price plus CustomerBonus, so 150000 + 0 shows 150000.
            v.FindViewById<TextView>(Resource.Id.lblTotalH).Text = AdapterHelper.Money(o.Price + o.CustomerBonus);
            AdapterHelper.SetAvatar(v.FindViewById<ImageView>(Resource.Id.imgSupAvatar), o.WorkerId, lstIdAvatar, lstID);
            // When no pair has the worker's key, FirstOrDefault returns a default KeyValuePair
            // whose Value is null. A null lstIdAvatar also yields null through ?., so avatar may
            // be null in both cases.
            v.Click += (sender, e) => Detail?.Invoke(this, new DialogEventArgs
            {
                lstB = lst,
                postion = position,
                statusName = status,
                avatar = lstIdAvatar?.FirstOrDefault(k => k.Key == o.WorkerId).Value
            });
            return v;
        }

        public class DialogEventArgs : EventArgs
        {
            public List<OrderClone> lstB { get; set; }
            public int postion { get; set; }
            public string statusName { get; set; }
            public Bitmap avatar { get; set; }
        }
    }
}
