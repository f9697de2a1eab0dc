/*
 * Shows geocoding-shaped results in CarItemListPlace rows as a name line and the formatted
 * address. Count reports zero for a null list, so no rows are requested until results arrive.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using JalvoNo.Droid.Code.Class;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Geocoding results (or stations in the same shape) for the ride address search: name and full address.
    /// </summary>
    public class PlaceAdapter : BaseAdapter<results>
    {
        private Context context;
        private List<results> lst;

        public PlaceAdapter(Context context, List<results> lst)
        {
            this.context = context;
            this.lst = lst;
        }

        public override results this[int position]
        {
            get { return lst[position]; }
        }

        public override int Count
        {
            get { return lst == null ? 0 : lst.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = lst[position];
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.CarItemListPlace, null);
            // The name is the first address component's long_name. A null or empty component
            // array, or an empty name, falls back to formatted_address, and then both lines show
            // the same text.
            string name = item.address_components != null && item.address_components.Length > 0 ? item.address_components[0].long_name : null;
            v.FindViewById<TextView>(Resource.Id.tv_CarItemListPlace_Name).Text = string.IsNullOrEmpty(name) ? item.formatted_address : name;
            v.FindViewById<TextView>(Resource.Id.tv_CarItemListPlace_Address).Text = item.formatted_address;
            return v;
        }
    }
}
