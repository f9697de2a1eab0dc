/*
 * Recycler view holder for a category row with one radio button; a tap anywhere on the row reports
 * the holder's position to the given callback.
 */
using System;
using Android.Animation;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using JalvoNo.Droid.Code.Class;
using Android.Graphics;
using Android.Support.V4.View;
using Android.Content.Res;
using Java.Lang;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Content;

namespace JalvoNo.Droid.Code.Class
{
    public class ServicesParentHolder : RecyclerView.ViewHolder
    {
        public RadioButton CbServices { get; private set; }

        public ServicesParentHolder(View itemView, Action<int> listener) : base(itemView)
        {
            CbServices = itemView.FindViewById<RadioButton>(Resource.Id.cbCategory);
            // The position is read when the click happens, not when the holder is built, so it
            // follows rebinding.
            itemView.Click += (sender, e) => listener(base.Position);
        }
    }
}
