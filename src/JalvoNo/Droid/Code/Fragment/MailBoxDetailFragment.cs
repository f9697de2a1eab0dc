/*
 * Shows one mailbox item: the item given to the one-argument constructor has its HTML Content
 * loaded into a WebView, and the close icon returns to the previous fragment through the
 * activity's BackFragment.
 */
using System;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Droid.Code.Class;
using SQLite;
using Alnefen.Class;
using Android.Text.Method;

namespace JalvoNo.Droid.Code.Fragment
{
    public class MailBoxDetailFragment : global::Android.App.Fragment
    {
        private MainActivity myActivity;
        private BeanMailbox _mailItem;
        private View _rootView;

        public MailBoxDetailFragment()
        {
        }

        /// <summary>
        /// The item passed here supplies the HTML that OnCreateView displays.
        /// </summary>
        public MailBoxDetailFragment(BeanMailbox mailItem)
        {
            _mailItem = mailItem;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.mailboxdetail_layout, null);

                ImageView imgMailBoxDetailClose = _rootView.FindViewById<ImageView>(Resource.Id.imgMailBoxDetailClose);
                TextView lbMailBoxDetailTitle = _rootView.FindViewById<TextView>(Resource.Id.lbMailBoxDetailTitle);

                WebView webViewMailDetail = _rootView.FindViewById<WebView>(Resource.Id.webViewMailDetail);

                webViewMailDetail.VerticalScrollBarEnabled = false;
                webViewMailDetail.HorizontalScrollBarEnabled = false;
                webViewMailDetail.SetPadding(10, 0, 10, 0);

                // A null base URL leaves relative links unresolved; declaring UTF-8 makes
                // non-ASCII text in the content render correctly.
                webViewMailDetail.LoadDataWithBaseURL(null, _mailItem.Content, "text/html", "UTF-8", null);

                imgMailBoxDetailClose.Click += ImgMailBoxDetailClose_Click;

                return _rootView;
            }
            catch (Exception ex)
            {

            }
            return null;
        }

        private void ImgMailBoxDetailClose_Click(object sender, EventArgs e)
        {
            myActivity.BackFragment(null);
        }

        /// <summary>
        /// Divides the display width by DisplayMetrics.WidthPixels and multiplies by 100. For
        /// example, equal widths give 1.0 × 100 = 100, which parses to 100.
        /// </summary>
        private int getScale()
        {
            Display display = _rootView.Context.GetSystemService(Android.Content.Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay;
            int width = display.Width;
            DisplayMetrics metrics = Resources.DisplayMetrics;
            int dw = metrics.WidthPixels;
            double val = width * 1.0 / dw;
            val = val * 100d;
            return int.Parse(val.ToString());
        }

        public override void OnDestroyView()
        {
            // Activity and view references are cleared before the base call, so they are not held
            // after the view is gone.
            myActivity = null;
            _rootView = null;
            base.OnDestroyView();
        }
    }
}
