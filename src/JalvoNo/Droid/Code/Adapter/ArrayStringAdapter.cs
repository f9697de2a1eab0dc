/*
 * Shows a list of strings, one per item_search_map row, with each string placed in the tv_address
 * text view. ArrayStringAdapter has only an empty default constructor.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace JalvoNo.Droid.Code.Adapter
{
    public class AddressAdapter : BaseAdapter<string>
    {
        /// <summary>
        /// Held by reference as passed in. Count, the indexer and GetView all read this same list.
        /// </summary>
        List<string> lst;
        Context context;
        public AddressAdapter(Context _context, List<string> _lst)
        {
            this.context = _context;
            this.lst = _lst;
        }
        public override string this[int position]
        {
            get
            {
                return this.lst[position];
            }
        }

        public override int Count
        {
            get
            {
                return this.lst.Count;
            }
        }

        public override long GetItemId(int position)
        {
            // Positions double as item IDs.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            LayoutInflater inflater = LayoutInflater.From(context);
            View v = inflater.Inflate(Resource.Layout.item_search_map, null);
            // With an empty list the inflated row is returned without setting its text. Otherwise
            // it shows the string at this position.
            if (lst != null && lst.Count > 0)
            {
                TextView tv_address = (TextView)v.FindViewById(Resource.Id.tv_address);
                tv_address.Text = lst[position];
            }
            return v;
        }
    }

    public class ArrayStringAdapter
    {
        public ArrayStringAdapter()
        {
        }
    }
}
