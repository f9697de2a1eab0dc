/*
 * Recycler view holder whose row tap reports the holder's position to the given callback.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;

namespace JalvoNo.Droid.Code.Adapter
{
    public class ItemHolder : RecyclerView.ViewHolder
    {
        public ItemHolder(View itemView, Action<int> listener) : base(itemView)
        {
            itemView.Click += (sender, e) => listener(Position);
        }
    }
}
