/*
 * Binds BeanFile items into FileItem recycler rows, each with a name, an optional bitmap thumbnail
 * and a delete icon. Row taps go through ItemHolder to ItemClick. The delete icon raises
 * ItemDelClick with the holder's position at click time. canDelete is set in the constructors and
 * decides on every bind whether the icon is visible.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Strip of an order's attached files: thumbnail (the picked bitmap, when there is one) and name.
    /// Mode 1 shows an order's uploaded files read-only; otherwise each file can also be removed.
    /// </summary>
    public class FileAdapter : RecyclerView.Adapter
    {
        private List<BeanFile> lst;
        private Context context;
        private bool canDelete;

        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemDelClick;

        /// <summary>
        /// Runs the two-argument constructor first, which sets canDelete to true, and then
        /// overrides it. Mode 1 hides the delete icon; any other mode keeps it.
        /// </summary>
        public FileAdapter(List<BeanFile> lst, Context context, int mode, List<Android.Net.Uri> uris) : this(lst, context)
        {
            canDelete = mode != 1;
        }

        public FileAdapter(List<BeanFile> lst, Context context)
        {
            this.lst = lst;
            this.context = context;
            canDelete = true;
        }

        public override int ItemCount
        {
            get { return lst.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.FileItem, parent, false);
            var holder = new ItemHolder(v, position => ItemClick?.Invoke(this, position));
            // The handler is attached once per holder and reads holder.Position only when clicked.
            // It therefore reports the row the holder shows at that moment, even after rebinding.
            v.FindViewById<ImageView>(Resource.Id.imgDelThumnail).Click += (sender, e) => ItemDelClick?.Invoke(this, holder.Position);
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var file = lst[position];
            string name = file.Title;
            // With no Title, the name is the last path segment. Backslashes become slashes first,
            // so C:\docs\a.pdf gives a.pdf. An empty Title with an empty Path leaves the label
            // empty.
            if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(file.Path))
            {
                name = System.IO.Path.GetFileName(file.Path.Replace('\\', '/'));
            }
            holder.ItemView.FindViewById<TextView>(Resource.Id.lblTitleFile).Text = name;
            // The thumbnail is only set when the file carries a decoded bitmap.
            if (file.Data != null)
            {
                holder.ItemView.FindViewById<ImageView>(Resource.Id.imgFile).SetImageBitmap(file.Data);
            }
            holder.ItemView.FindViewById<ImageView>(Resource.Id.imgDelThumnail).Visibility = canDelete ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
