/*
 * Binds a list of BeanMoneyHistory entries to rows built from item_account, each showing the
 * entry's creation time, a signed amount and optional notes. Every GetView call inflates a fresh
 * row and reads the entry at that position from the held list.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Adapter
{
    public class AccountAdapter : BaseAdapter<BeanMoneyHistory>
    {
        private Context _context;
        /// <summary>
        /// Held by reference as passed in. Count and the indexer read it directly and never copy
        /// it.
        /// </summary>
        private List<BeanMoneyHistory> _lstItems;

        public AccountAdapter(Context context, List<BeanMoneyHistory> lst)
        {
            _context = context;
            _lstItems = lst;
        }

        public override BeanMoneyHistory this[int position]
        {
            get
            {
                return _lstItems[position];
            }
        }

        public override int Count
        {
            get
            {
                return _lstItems.Count;
            }
        }

        public override long GetItemId(int position)
        {
            // Item IDs are plain positions, so an ID follows the position and not the entry when
            // the list changes.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            LayoutInflater inflater = LayoutInflater.From(_context);
            // The row is inflated with a null parent on every call, and convertView is not reused.
            View v = inflater.Inflate(Resource.Layout.item_account, null);
            TextView tv_time = v.FindViewById<TextView>(Resource.Id.tv_time);
            TextView tv_amount = v.FindViewById<TextView>(Resource.Id.tv_amount);
            TextView tv_Notes = v.FindViewById<TextView>(Resource.Id.tv_Notes);
            if (_lstItems != null && _lstItems.Count > 0)
            {
                var _item = _lstItems[position];
                if(_item != null)
                {
                    // Created must have a value because .Value is read three times. For example,
                    // 14:05 on the 3rd of March gives "14:05, 3 Mar", and the month abbreviation
                    // follows the current culture.
                    tv_time.Text = _item.Created.Value.ToString("HH:mm") + ", " + _item.Created.Value.Day + " " + _item.Created.Value.ToString("MMM");
                    // Only strictly positive amounts get an explicit "+". Zero and negative
                    // amounts are shown as the formatter returns them, and both get the "đ"
                    // suffix.
                    if(_item.Amount > 0)
                    {
                        tv_amount.Text = "+" + Alnefen.Class.CmmFunction.formatNumberInt(_item.Amount, "") + "đ";
                    }
                    else
                    {
                        tv_amount.Text = Alnefen.Class.CmmFunction.formatNumberInt(_item.Amount, "") + "đ";
                    }

                    // Null or empty notes set the view to Gone, so it takes no space in the row.
                    if (!string.IsNullOrEmpty(_item.Notes))
                    {
                        tv_Notes.Visibility = ViewStates.Visible;
                        tv_Notes.Text = _item.Notes;
                    }
                    else
                    {
                        tv_Notes.Visibility = ViewStates.Gone;
                    }
                }    
            }
            return v;
        }
    }
}
