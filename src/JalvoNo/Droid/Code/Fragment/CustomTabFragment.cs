/*
 * Shows a tab page as one centered TextView holding a title. The number and title passed in are
 * also saved into the fragment's Arguments bundle, so they survive when the system recreates the
 * fragment.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Support.V4.View;

namespace JalvoNo.Droid.Code.Fragment 
{
    public class CustomTabFragment : Android.Support.V4.App.Fragment
    {
        private int v1;
        private string title;

        public CustomTabFragment()
        {
        }

        /// <summary>
        /// Writes both values into Arguments as well as into the fields, because Android rebuilds
        /// fragments through the empty constructor and only the bundle carries the values across.
        /// </summary>
        public CustomTabFragment(int v1, string _title)
        {
            this.v1 = v1;
            this.title = _title;
            Bundle args = new Bundle();
            args.PutInt("v1", v1);
            args.PutString("title", _title);
            this.Arguments = args;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Arguments is null when the empty constructor is used directly; the fields then keep
            // their defaults of 0 and null.
            if (Arguments != null)
            {
                v1 = Arguments.GetInt("v1");
                title = Arguments.GetString("title");
            }
        }

        internal static Android.Support.V4.App.Fragment NewInstance(int v1, string v2)
        {
            CustomTabFragment toReturn = new CustomTabFragment(v1, v2);
            return toReturn;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            TextView tv = new TextView(this.Context);
            tv.Text = title;
            tv.Gravity = GravityFlags.Center;
            return tv;
        }
    }
}
