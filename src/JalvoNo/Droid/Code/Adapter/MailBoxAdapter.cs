/*
 * Shows BeanMailbox items in MailBoxItem rows: subject, creation date and time, short content, and
 * a marker for unread mail. The marker is read from FlgRead on every GetView call. A change to
 * that flag therefore appears once the list is redrawn.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Mailbox rows: subject, date, short text, and a mark while the mail is unread.
    /// </summary>
    public class MailBoxAdapter : BaseAdapter<BeanMailbox>
    {
        private Context context;
        private List<BeanMailbox> lst;

        public MailBoxAdapter(Context context, List<BeanMailbox> lst)
        {
            this.context = context;
            this.lst = lst;
        }

        public override BeanMailbox this[int position]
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
            var mail = lst[position];
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.MailBoxItem, null);
            v.FindViewById<TextView>(Resource.Id.lbMailBoxSubject).Text = mail.Subject;
            // A null Created shows an empty label. Otherwise the day comes first, followed by the
            // time in 24-hour HH:mm.
            v.FindViewById<TextView>(Resource.Id.lbMailBoxSendDate).Text = mail.Created.HasValue ? mail.Created.Value.ToString("dd/MM/yyyy HH:mm") : "";
            v.FindViewById<TextView>(Resource.Id.lbMailBoxShortDescript).Text = mail.ShortContent;
            // Invisible keeps the marker's layout space, unlike Gone, so read and unread rows keep
            // the same text alignment.
            v.FindViewById<ImageView>(Resource.Id.imgMailBoxThum).Visibility = mail.FlgRead ? ViewStates.Invisible : ViewStates.Visible;
            return v;
        }
    }
}
