/*
 * Fills a ListView with favourite workers from BeanFavorite items: name, star rating, rating
 * count, love count and an avatar. The avatar is set by AdapterHelper.SetAvatar from the two
 * shared lists given at construction. Each row's click raises Detail with that row's FavoriteId,
 * so the handler needs no position lookup.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Favourite workers: avatar, name, rating (Rate/2 stars and the number of ratings), love count; a tap raises Detail with the worker's id.
    /// </summary>
    public class FavotiteAdapter : BaseAdapter<BeanFavorite>
    {
        private List<BeanFavorite> lst;
        private Context context;
        /// <summary>
        /// Pairs of worker id and bitmap, passed together with lstID to AdapterHelper.SetAvatar.
        /// Both lists are the caller's objects, held by reference.
        /// </summary>
        private List<KeyValuePair<string, Bitmap>> lstIdAvatar;
        private List<string> lstID;

        public event EventHandler<DialogEventArgs> Detail;

        public FavotiteAdapter(List<BeanFavorite> lst, Context context, List<KeyValuePair<string, Bitmap>> lstIdAvatar, List<string> lstID)
        {
            this.lst = lst;
            this.context = context;
            this.lstIdAvatar = lstIdAvatar;
            this.lstID = lstID;
        }

        public override BeanFavorite this[int position]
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
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.FavoriteItem, null);
            v.FindViewById<TextView>(Resource.Id.lblWorkerNameFav).Text = item.WorkerName;
            // Rate is halved into the star bar, so Rate 7 shows 3.5 stars.
            v.FindViewById<RatingBar>(Resource.Id.ratingbarDetailFav).Rating = item.Rate / 2f;
            // The count is wrapped in parentheses, so RateNum 12 shows (12).
            v.FindViewById<TextView>(Resource.Id.lblRateIndexFav).Text = "(" + item.RateNum + ")";
            v.FindViewById<TextView>(Resource.Id.lblNumFav).Text = item.LoveCount.ToString();
            AdapterHelper.SetAvatar(v.FindViewById<ImageView>(Resource.Id.imgAFav), item.FavoriteId, lstIdAvatar, lstID);
            // The lambda captures this row's item, so the event reports the worker of the row that
            // was tapped.
            v.Click += (sender, e) => Detail?.Invoke(this, new DialogEventArgs { userID = item.FavoriteId });
            return v;
        }

        public class DialogEventArgs : EventArgs
        {
            public string userID { get; set; }
        }
    }
}
