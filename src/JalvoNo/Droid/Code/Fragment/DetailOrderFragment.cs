/*
 * Shows the order detail layout with a close icon. The icon's click handler is empty, and
 * OnDestroyView clears the cached activity and view references.
 */
using System;

using Android.App;


using Android.OS;

using Android.Runtime;
using Android.Views;

using Android.Widget;
using Alnefen.Class;

namespace JalvoNo.Droid.Code.Fragment
{
    public class DetailOrderFragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private View _rootView;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.new_order_detail_frag, null);
                ImageView imgClose = _rootView.FindViewById<ImageView>(Resource.Id.imgClose);
                imgClose.Click += ImgClose_Click;
                return _rootView;
            }
            catch (Exception)
            {
            }

            return null;
        }
        public override void OnDestroyView()
        {
            _rootView = null;
            myActivity = null;
            base.OnDestroyView();
        }

        /// <summary>
        /// Empty handler, so tapping the close icon has no effect.
        /// </summary>
        private void ImgClose_Click(object sender, EventArgs e)
        {
        }

        public DetailOrderFragment() { }
    }
}
