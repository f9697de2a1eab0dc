/*
 * Lists BeanServiceCategory items in ItemListSerCatelogy rows with a title and an image from the
 * category image folder named by ID. The indexer returns the list entry and GetItemId returns the
 * position, so a click handler can read the chosen category through this[position].
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;

namespace JalvoNo.Droid.Code.Adapter
{
    /// <summary>
    /// Tutoring subjects (sub-categories of the tutor service): icon and title.
    /// </summary>
    public class MonHocAdapter : BaseAdapter<BeanServiceCategory>
    {
        private List<BeanServiceCategory> lst;
        private Context context;

        public MonHocAdapter(List<BeanServiceCategory> lst, Context context)
        {
            this.lst = lst;
            this.context = context;
        }

        public override BeanServiceCategory this[int position]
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
            View v = LayoutInflater.From(context).Inflate(Resource.Layout.ItemListSerCatelogy, null);
            // Title and TitleEN are both handed to AdapterHelper.Lang, which produces the label.
            v.FindViewById<TextView>(Resource.Id.tv_ItemParentCategory_Title).Text = AdapterHelper.Lang(item.Title, item.TitleEN);
            // Uses the same folder and ID.jpg naming as MenuCateAdapter, so both lists load the
            // same file for a category.
            AdapterHelper.SetImage(v.FindViewById<ImageView>(Resource.Id.img_ItemParentCategory_Image), CmmVariable.M_Folder_imgServiceCategory + "/" + item.ID + ".jpg");
            return v;
        }
    }
}
