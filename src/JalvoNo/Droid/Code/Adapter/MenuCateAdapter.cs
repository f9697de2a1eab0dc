/*
 * Binds BeanServiceCategory items into ItemServiceCategory recycler cells with a title and an
 * image from the category image folder named by ID. Taps go through ItemHolder and are raised as
 * ItemClick with the position. The handler then maps that position back to a category by index.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Home grid of top service categories; a tap reports the position.
    /// </summary>
    public class MenuCateAdapter : RecyclerView.Adapter
    {
        private List<BeanServiceCategory> lst;
        private Context context;

        public event EventHandler<int> ItemClick;

        public MenuCateAdapter(List<BeanServiceCategory> lst, Context context, MainActivity myActivity)
        {
            this.lst = lst;
            this.context = context;
        }

        public override int ItemCount
        {
            get { return lst.Count; }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.ItemServiceCategory, parent, false);
            return new ItemHolder(v, position => ItemClick?.Invoke(this, position));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = lst[position];
            // Home titles are preferred, and each falls back on its own through ??. For example, a
            // null TitleHome with TitleHomeEN set passes Title and TitleHomeEN.
            holder.ItemView.FindViewById<TextView>(Resource.Id.lblServicesCatelName).Text = AdapterHelper.Lang(item.TitleHome ?? item.Title, item.TitleHomeEN ?? item.TitleEN);
            // The path is the category folder, a slash, the ID and .jpg, so ID 3 gives 3.jpg in
            // that folder.
            AdapterHelper.SetImage(holder.ItemView.FindViewById<ImageView>(Resource.Id.imgSerCate), CmmVariable.M_Folder_imgServiceCategory + "/" + item.ID + ".jpg");
        }
    }
}
