/*
 * Shows a web page in a WebView under a title bar with a back button. The two-argument constructor
 * puts the URL and title into the argument bundle, and OnCreate reads them back. This way a
 * fragment re-created through the parameterless constructor gets the same values. A tap on the
 * back image asks MainActivity.BackFragment to go back.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Alnefen.Class;
using Java.Util.Zip;
using Android.Webkit;
using Android.Content;
using Android.Util;

namespace JalvoNo.Droid.Code.Fragment
{
    public class MenuWebViewFragment: Android.App.Fragment
    {
        MainActivity myActivity;
        View _rootView;
        WebView web_view;
        string url;
        string title;

        /// <summary>
        /// The system calls this constructor when it re-creates the fragment; url and title then
        /// come from Arguments in OnCreate.
        /// </summary>
        public MenuWebViewFragment()
        {
        }

        public MenuWebViewFragment(string _url, string _title)
        {
            url     = _url;
            title   = _title;
            Bundle args = new Bundle();
            args.PutString("url", _url);
            args.PutString("title", _title);
            Arguments = args;
        }        
        

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // With no Arguments, url and title keep what the constructor set, which is null after
            // the parameterless constructor.
            if (Arguments != null)
            {
                url     = Arguments.GetString("url");
                title   = Arguments.GetString("title");
            }
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        
        {
            myActivity = (MainActivity)Activity;
            _rootView = inflater.Inflate(Resource.Layout.MenuWebView, null);
            ImageView imgBack           = _rootView.FindViewById<ImageView>(Resource.Id.ImgBack);
            TextView lblTitle           = _rootView.FindViewById<TextView>(Resource.Id.lblTitle);
            web_view                    = _rootView.FindViewById<WebView>(Resource.Id.web_view);
            web_view.Settings.JavaScriptEnabled = true;
            // A plain WebViewClient keeps link navigation inside this WebView instead of handing
            // it to another app.
            web_view.SetWebViewClient(new WebViewClient());
            web_view.LoadUrl(url);
            lblTitle.Text               = title;

            imgBack.Click += (object sender, EventArgs e) =>
            {
                try
                {
                    myActivity.BackFragment(null);
                }
                catch (Java.Lang.Exception ea)
                {
                    Log.WriteLine(LogPriority.Error, "MenuWebViewFragment - OnCreateView", ea.ToString());
                }
            };

            return _rootView;
        }
    } 
}
