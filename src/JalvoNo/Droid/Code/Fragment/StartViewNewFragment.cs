/*
 * Shows a start screen whose single login row opens NhapSDTFragment through the hosting
 * MainActivity, cached in myActivity when the view is created.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

namespace JalvoNo.Droid.Code.Fragment
{
    public class StartViewNewFragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private View _rootView;
        private LinearLayout linear_dangnhap;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The host must be a MainActivity; there is no try/catch, so a failed cast propagates.
            myActivity = (MainActivity)base.Activity;
            _rootView = inflater.Inflate(Resource.Layout.start_view_layout_new, null);
            linear_dangnhap = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_dangnhap);
            linear_dangnhap.Click += DangNhap;
            return _rootView;
        }

        private void DangNhap(object sender, EventArgs e)
        {
            NhapSDTFragment fragment = new NhapSDTFragment();
            // Uses the activity cached in OnCreateView to open the phone-number screen under the
            // tag "nhapsdt".
            myActivity.ShowFragment(this.FragmentManager, fragment, "nhapsdt", 0);
        }
    }
}
