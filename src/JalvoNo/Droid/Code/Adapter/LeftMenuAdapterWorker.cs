/*
 * Renders LeftMenuItemsWorker entries into LeftMenuItemWorker rows with an icon and a name. Count
 * reports zero for a null list, so the ListView requests no rows until items exist. The indexer
 * and GetView still index the list directly.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using JalvoNo.Droid.Code.Fragment;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Left menu rows: icon and name.
    /// </summary>
    public class LeftMenuAdapterWorker : BaseAdapter<LeftMenuItemsWorker>
    {
        private Context context;
        private List<LeftMenuItemsWorker> lst;

        public LeftMenuAdapterWorker(Context context, List<LeftMenuItemsWorker> lst)
        {
            this.context = context;
            this.lst = lst;
        }

        public override LeftMenuItemsWorker this[int position]
        {
            get { return lst[position]; }
        }

        public override int Count
        {
            // With a null list the ListView sees zero rows and never calls GetView.
            get { return lst == null ? 0 : lst.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.LeftMenuItemWorker, null);
            // ItemIcon is used as a drawable resource id.
            v.FindViewById<ImageView>(Resource.Id.imgLMenuWorker).SetImageResource(lst[position].ItemIcon);
            v.FindViewById<TextView>(Resource.Id.txtLMenuItemName).Text = lst[position].ItemName;
            return v;
        }
    }
}
