/*
 * Shows the web app's voucher pages inside a WebView and reports when a voucher is applied or
 * removed. GetUrl gets an auto-login token on a background thread. It then builds a URL under
 * CmmVariable.sysConfig.Domain from v, order, iDVoucher or duoi, and loads it on the UI thread.
 * HybridWebViewClient keeps in-domain links in the WebView and sends other links to an external
 * ACTION_VIEW intent. After each new page finishes, it checks the URL for success markers and
 * calls the static XuLyVoucher, which relies on the static myActivity reference set in
 * OnCreateView.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Java.Net;
using Java.Util;
using Newtonsoft.Json;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Class;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;



namespace JalvoNo.Droid.Code.Fragment
{
   public class VoucherFragment : Android.App.Fragment
    {
        #region Variable
        /// <summary>
        /// Static so the nested client and the static XuLyVoucher can reach the host; it is null
        /// whenever no view is alive, and XuLyVoucher does nothing in that case.
        /// </summary>
        public static MainActivity myActivity;
        View _rootView;
        LayoutInflater _inflater;
        WebView web;
        string home = "";
        ImageView img_voucher_close;
        /// <summary>
        /// Chooses the page GetUrl loads: 1 means the order-based list or detail page, 2 means the
        /// plain voucher list, and any other value means the detail page for duoi.
        /// </summary>
        int v;
        BeanOrder order;
        BeanOrder newOrder;
        private string _json_order = "";
        /// <summary>
        /// Static, so the last URL handled by OnPageFinished is shared by every instance and every
        /// client, which stops one page load from being handled twice.
        /// </summary>
        static string b;
        string duoi;
        string iDVoucher;
        string code;
        private List<BeanFile> lstFile;
       
        #endregion
        #region Contructor
        public VoucherFragment(int _v)
        {
            v = _v;
        }

        /// <summary>
        /// Used for the detail-page mode: v is normally neither 1 nor 2, and duoi becomes the ID
        /// query value.
        /// </summary>
        public VoucherFragment(string _duoi, int _v) : this(_v)
        {
            duoi = _duoi;

        }
        /// <summary>
        /// v == 1 needs a non-null order, because GetUrl reads its fields on a background thread; a
        /// null order ends up in the logged catch.
        /// </summary>
        public VoucherFragment(int _v, BeanOrder _order)
        {
            v = _v;
            order = _order;
        }
        /// <summary>
        /// A non-empty ID makes mode 1 open the voucher detail page instead of the list; it must
        /// parse as an int.
        /// </summary>
        public VoucherFragment(int _v, BeanOrder _order, string _iD) : this(_v, _order)
        {
            iDVoucher = _iD;
        }
        /// <summary>
        /// Leaves v at 0 and duoi null, so GetUrl takes the detail branch with an empty ID value.
        /// </summary>
        public VoucherFragment()
        {
        }
        #endregion

        #region Event
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override void OnDestroyView()
        {
            // Clears the shared reference only while it still points to this fragment's activity.
            if (myActivity == Activity)
                myActivity = null;
            base.OnDestroyView();
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _inflater = inflater;
            myActivity = (MainActivity)Activity;
            try
            {
                _rootView = inflater.Inflate(Resource.Layout.voucher_fragment, null);
                web = _rootView.FindViewById<WebView>(Resource.Id.web_voucher);
                web.ClearCache(true);
                img_voucher_close = _rootView.FindViewById<ImageView>(Resource.Id.img_voucher_close);
                web.Settings.JavaScriptEnabled = true;
                web.ClearCache(true);
                web.ClearHistory();
                web.ClearMatches();
                // The client gets the activity so it can start external intents for out-of-domain
                // links.
                HybridWebViewClient client = new HybridWebViewClient(myActivity);
                web.SetWebViewClient(client);
                // GetUrl is async void, so the view is returned straight away and the page loads
                // later.
                GetUrl();
                img_voucher_close.Click += Close;
                return _rootView;
            }
            catch (Exception)
            {
            }
            // Reached only when inflation or setup threw; the fragment then has no view.
            return null;
        }
        #endregion
        #region Method
        /// <summary>
        /// With tam 1, stores the whole page URL in a as MainActivity.chooseVoucher, shows a toast
        /// and pops this fragment. With tam 2, clears chooseVoucher and stays on the page. Any
        /// other value does nothing.
        /// </summary>
        public static void XuLyVoucher(string a, int tam)
        {
            if (myActivity == null)
                return;
            if (tam == 1)
            {
                MainActivity.chooseVoucher = a;
                Toast.MakeText(myActivity, "Bạn đã áp dụng mã thành công", ToastLength.Long).Show();
                myActivity.BackFragment();
            }
            if (tam == 2)
            {
                Toast.MakeText(myActivity, "Bạn đã hủy áp dụng mã thành công", ToastLength.Long).Show();
                MainActivity.chooseVoucher = null;
            }
        }
        /// <summary>
        /// Custom action startActivity( in android) for open URL in chrome
        /// </summary>
        public class HybridWebViewClient : WebViewClient
        {
            public Activity mActivity;
            public HybridWebViewClient(Activity _mActivity)
            {
                mActivity = _mActivity;
            }
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {

                string home = CmmVariable.sysConfig.Domain;
                // This is a substring test: any URL that contains the configured domain anywhere
                // is loaded in place, and every other URL opens in an outside app.
                if (!url.Contains(home))
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                    var intent = new Intent(Intent.ActionView, uri);
                    mActivity.StartActivity(intent);

                    return true;
                }
                else
                {
                    view.LoadUrl(url);
                    return true;
                }
            }
            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
            }
            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                // The comparison ignores case. If b is P, then P or P + "#" finishing again is
                // ignored; a different URL Q replaces b and is checked once for the markers.
                if ((string.Compare(b, url, true) != 0 && string.Compare(b + "#", url, true) != 0))
                {
                    b = url;
                    string name = "applySuccess";                   
                    string name1 = "removeSuccess";                   
                    // The two checks are independent, so a URL containing both markers runs both
                    // branches in order.
                    if (b.Contains(name))
                    {
                        XuLyVoucher(b, 1);
                    }
                    if (b.Contains(name1))
                    {
                        XuLyVoucher(b, 2);
                    }
                }
            }
        }
        public async void GetUrl()
        {
            try
            {
                // The dialog is shown before the await and hidden in finally, even when the login
                // token comes back empty and nothing is loaded.
                CmmDroidFunction.showProcessingDialog("Vui lòng đợi ...", Activity, true);
                var pro = new ProviderUser();
                string resule = null;
                await Task.Run(() =>
                {
                    // An empty or null token skips every branch and leaves the WebView blank.
                    resule = pro.MobileAutoLoginWeb();
                    if (!String.IsNullOrEmpty(resule))
                    {
                        if (v == 1)
                        {
                            // Json.NET writes dates in the "\/Date(...)\/" form with this setting.
                            var ds = new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat };
                            newOrder = new BeanOrder();
                            newOrder.AdLat = order.AdLat;
                            newOrder.AdLong = order.AdLong;
                            newOrder.ProvinceId = order.ProvinceId;
                            newOrder.ServiceId = order.ServiceId;
                            newOrder.StartDate = order.StartDate;
                            // The list request sends this anonymous shape, which includes UserId
                            // and VoucherId. The detail request sends newOrder instead, which
                            // copies only five fields and adds the parsed voucher ID.
                            var objOrder = new
                            {
                                AdLat = order.AdLat,
                                AdLong = order.AdLong,
                                ProvinceId = order.ProvinceId,
                                StartDate = order.StartDate,
                                UserId = order.CustomerId,
                                ServiceId = order.ServiceId,
                                VoucherId = order.VoucherId
                            };
                            if (string.IsNullOrEmpty(iDVoucher))
                            {
                                this._json_order = JsonConvert.SerializeObject(objOrder, ds);
                                // URL-encoded so the JSON can sit in the odv query parameter.
                                _json_order = WebUtility.UrlEncode(_json_order);
                                var url = CmmVariable.sysConfig.Domain + "/introl/voucherlist?autoid=" + resule + "&odv=" + _json_order;
                                // This code runs on a pool thread, so the WebView calls are posted
                                // to the UI thread.
                                myActivity.RunOnUiThread(() =>
                                {
                                    web.Reload();
                                    web.LoadUrl(url);
                                });
                            }
                            else
                            {
                                // A non-numeric iDVoucher throws here; the exception surfaces
                                // through the await and is logged below.
                                newOrder.VoucherId = int.Parse(iDVoucher);
                                this._json_order = JsonConvert.SerializeObject(newOrder, ds);
                                _json_order = WebUtility.UrlEncode(_json_order);
                                var url = CmmVariable.sysConfig.Domain + "/introl/voucherdetail?autoid=" + resule + "&odv=" + _json_order + "&ID=" + iDVoucher;
                                myActivity.RunOnUiThread(() =>
                                {
                                    web.Reload();
                                    web.LoadUrl(url);
                                });
                            }
                        }
                        else if (v == 2)
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                var url = CmmVariable.sysConfig.Domain + "/introl/voucherlist?autoid=" + resule;
                                web.Reload();
                                web.LoadUrl(url);
                            });
                        }
                        else
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                var url = CmmVariable.sysConfig.Domain + "/introl/voucherdetail?autoid=" + resule + "&ID=" + duoi;
                                web.Reload();
                                web.LoadUrl(url);
                            });
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "PaymentInfoFragment - OnCreateView");
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        /// <summary>
        /// The button is disabled while this runs. If the WebView has history, it calls GoBack
        /// until CanGoBack reports false; otherwise it pops the fragment.
        /// </summary>
        private void Close(Object sender, EventArgs e)
        {
            try
            {
                img_voucher_close.Enabled = false;
                if (web.CanGoBack())
                {
                    do
                    {
                        web.GoBack();
                        if (web.CanGoBack() == false)
                            break;
                    } while (web != null);
                }
                else
                {
                    myActivity.RunOnUiThread(()=> {
                        myActivity.BackFragment();
                    });
                    
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                img_voucher_close.Enabled = true;
            }
          

        }
        #endregion

    }
}
