/*
 * Shows an in-app payment web page for the signed-in user and manages promotion-code popups.
 * OnCreateView sets up a JavaScript-enabled WebView and starts GetUrl, which fetches an auto-login
 * token on a worker thread and loads the domain's bank-charge page with it. The close button first
 * rewinds the WebView history and leaves the fragment only when no history remains; the history
 * icon opens AccountInfoFragment. The voucher path runs from the dialog in BtnAddVoucher_Click,
 * through GetVoucherByPromotionCode, to loadData, which reloads the BeanPromotionCode table into
 * the list. showPopupVoucher then shows a code's details, and the popup views sit in shared
 * fields.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Util;
using Android.Widget;
using JalvoNo.Droid.Code.Class;
using Alnefen.Droid.Code.Class;
using Alnefen.Bean;
using SQLite;

using System.Threading.Tasks;

using JalvoNo.Droid.Code.Adapter;
using Android.Text;
using Alnefen.Class;
using Alnefen.DataProvider;
using Android.Text.Method;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Views.InputMethods;
using Android.Gms.Maps.Android;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Net;
using Java.IO;
using Android.Database;
using Android.Provider;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using Android.Webkit;

namespace JalvoNo.Droid.Code.Fragment
{
    public class PaymentInfoFragment : Android.App.Fragment
    {
        MainActivity myActivity;
        /// <summary>
        /// _rootView and _inflater are captured in OnCreateView and reused by every popup and
        /// dialog, so those paths work only after the view has been created.
        /// </summary>
        private View _rootView;
        View viewPopupPromotion;
        TextView txtSodu;
        ListView ListView_Voucher;
        private List<BeanPromotionCode> lst_voucher;
        LinearLayout btnAddVoucher;
        PaymentInfoAdapter paymentAdapter;
        Android.App.Dialog dig;
        long tempPromotionValue;
        string tempPromotion = "";
        BeanPromotionCode voucher { get; set; }
        LinearLayout btnHistoryPayment;
        ImageView btn_paymentClose;
        ImageView img_paymenthistory;
        private LayoutInflater _inflater;
        WebView web;
        // constructor
        public PaymentInfoFragment()
        {
        }

        public PaymentInfoFragment(BeanPromotionCode voucher)
        {

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _inflater = inflater;
                myActivity = (MainActivity)Activity;
                // Inflating with a null root means the layout root's XML layout params are not
                // resolved against a parent container.
                _rootView = inflater.Inflate(Resource.Layout.fragment_payment_info, null);
                // AdjustResize lets the keyboard shrink the window while the web form is shown;
                // both exit paths switch back to AdjustPan before leaving.
                Activity.Window.SetSoftInputMode(SoftInput.AdjustResize);
                web = _rootView.FindViewById<WebView>(Resource.Id.webView1);
                web.Settings.JavaScriptEnabled = true;
                // Setting a WebViewClient keeps link navigation inside this WebView instead of
                // handing it to an external browser.
                web.SetWebViewClient(new WebViewClient());
                GetUrl();

                //Button
                btn_paymentClose = _rootView.FindViewById<ImageView>(Resource.Id.btn_paymentClose);
                btn_paymentClose.Click += Btn_PaymentClose_Click;

                //Button history payment
                img_paymenthistory = _rootView.FindViewById<ImageView>(Resource.Id.img_paymenthistory);
                img_paymenthistory.Click += BtnHistoryPayment_Click;

                _rootView.SetOnTouchListener(myActivity);

                return _rootView;
            }
            catch (System.Exception ex)
            {
                CmmFunction.logErr(ex, "PaymentInfoFragment - OnCreateView", "");
            }
            // Reached only when setup throws: the error is logged and the fragment gets no view.
            return null;

        }
        /// <summary>
        /// The 500 ms delay runs before the network call, and MobileAutoLoginWeb runs on a
        /// thread-pool thread so the UI stays responsive. The processing dialog is hidden in
        /// finally once the worker task ends, which can happen before the posted LoadUrl runs.
        /// </summary>
        private async void GetUrl()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("Vui lòng đợi ...", this.Activity, true);
                string url = null;
                await Task.Delay(500);
                ProviderUser pro = new ProviderUser();
                await Task.Run(() =>
                {
                    url = pro.MobileAutoLoginWeb();
                    if (!string.IsNullOrEmpty(url))
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            // The token is appended as the autoid query value; for a token abc the
                            // page becomes Domain +
                            // "/introl/bankchargeaddprofilemobile?autoid=abc".
                            string sss = CmmVariable.sysConfig.Domain + "/introl/bankchargeaddprofilemobile?autoid=" + url;
                            web.LoadUrl(sss);
                        });
                        
                    }
                    else
                    {
                        // A null or empty token skips loading and shows the error notice instead.
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE"), CmmFunction.getTitle("TITLE_ERROR"));
                    }
                }
                );
            }
            catch (System.Exception ex)
            {
                CmmFunction.logErr(ex, "PaymentInfoFragment - OnCreateView", "");
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        /// <summary>
        /// Follows the same pattern as GetUrl, but for the balance. The first comma-separated field
        /// of the response is parsed as a long and formatted into txtSodu, so "150000,x" shows the
        /// formatted 150000. An empty first field or an empty response shows 0.
        /// </summary>
        private async void GetMoney()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("Vui lòng đợi ...", this.Activity, true);
                string json = null;
                await Task.Delay(500);
                ProviderUser pro = new ProviderUser();
                await Task.Run(() =>
                {
                    json = pro.getMoneyOfUser();
                    if (!string.IsNullOrEmpty(json))
                    {
                        string[] stringJsons = json.Split(',');
                        if (stringJsons.Length > 0)
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                if (!string.IsNullOrEmpty(stringJsons[0]))
                                {
                                    // A null result from formatNumberInt falls back to an empty
                                    // string rather than leaving the old text.
                                    txtSodu.Text = CmmFunction.formatNumberInt(long.Parse(stringJsons[0])) ?? "";
                                }
                                else
                                {
                                    txtSodu.Text = "0";
                                }
                            });
                        }
                        else
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                txtSodu.Text = "0";
                            });
                        }
                    }
                    else
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            txtSodu.Text = "0";
                        });
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE"), CmmFunction.getTitle("TITLE_ERROR"));
                    }
                }
                );
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        /// <summary>
        /// Reads every BeanPromotionCode row and binds a new PaymentInfoAdapter only when at least
        /// one exists. Its VoucherClick opens showPopupVoucher. With no rows, the list keeps
        /// whatever adapter it had before.
        /// </summary>
        private void loadData()
        {
            SQLiteConnection sql = new SQLiteConnection(CmmVariable.M_DataPath, true);
            string query = string.Empty;
            query = "SELECT * FROM BeanPromotionCode";
            lst_voucher = sql.Query<BeanPromotionCode>(query, CmmVariable.sysConfig.UserId);
            if (lst_voucher.Count > 0)
            {
                paymentAdapter = new PaymentInfoAdapter(_rootView.Context, lst_voucher);
                paymentAdapter.VoucherClick += (saas, asd) => {
                    showPopupVoucher();
                };
                ListView_Voucher.Adapter = paymentAdapter;

            }
        }

        /// <summary>
        /// Shows details of the first row the BeanPromotionCode query returns. Code and description
        /// are set only when non-empty, so blank fields keep the layout's default text.
        /// </summary>
        private void showPopupVoucher()
        {
            try
            {
                View popupVoucherSuccess = _inflater.Inflate(Resource.Layout.dlg_popup_voucher_mgc, null);
                var btnOk = popupVoucherSuccess.FindViewById<Button>(Resource.Id.btnDongMGC);
                List<BeanPromotionCode> lst_voucherSingal = new List<BeanPromotionCode>();
                SQLiteConnection sql1 = new SQLiteConnection(CmmVariable.M_DataPath, true);
                var user = lst_voucher[0].PromotionCode;
                string query = string.Format("SELECT * FROM BeanPromotionCode");
                lst_voucherSingal = sql1.Query<BeanPromotionCode>(query, user);
                if (lst_voucherSingal.Count > 0)
                {
                    if (!string.IsNullOrEmpty(lst_voucherSingal[0].PromotionCode))
                    {
                        var tvCode = popupVoucherSuccess.FindViewById<TextView>(Resource.Id.tvCode);
                        tvCode.Text = lst_voucherSingal[0].PromotionCode;
                    }
                    if (!string.IsNullOrEmpty(lst_voucherSingal[0].Description))
                    {
                        var tvDesc = popupVoucherSuccess.FindViewById<TextView>(Resource.Id.tvDesc);
                        tvDesc.Text = lst_voucherSingal[0].Description;
                    }
                }

                if (popupVoucherSuccess != null)
                {
                    dig = new Android.App.Dialog(_rootView.Context);
                    Android.Views.Window window = dig.Window;
                    // Window features must be requested before SetContentView, so this precedes
                    // setting the dialog content.
                    dig.RequestWindowFeature(1);
                    // set dialog background transparent
                    dig.SetCanceledOnTouchOutside(false);
                    // Touches outside the dialog do not close it, but the Back key does.
                    dig.SetCancelable(true);
                    window.SetGravity(GravityFlags.Center);

                    //// Lấy ra kích thước màn hình làm điều kiện để set width height của popup dialog
                    var metrics = Resources.DisplayMetrics;

                    // Thiết lập width, height của dialog
                    ViewGroup.LayoutParams layoutParams = popupVoucherSuccess.LayoutParameters;
                    dig.SetContentView(popupVoucherSuccess);
                    dig.Show();
                    WindowManagerLayoutParams wlp = window.Attributes;
                    // Size is applied after Show and is measured in pixels: on a 1080 by 1920
                    // screen the dialog is 1030 wide and 1270 tall.
                    wlp.Height = metrics.HeightPixels - 650;
                    wlp.Width = metrics.WidthPixels - 50;
                    window.Attributes = wlp;

                    window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                    if (btnOk != null)
                    {
                        btnOk.Click += (t, y) => {
                            DismissPopup(popupVoucherSuccess, dig);
                        };
                    }
                    popupVoucherSuccess.SetOnTouchListener(myActivity);
                }
            }
            catch (System.Exception e)
            {
                CmmFunction.logErr(e, "click chi tiết history", "");
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Does nothing when dig is null. After closing and disposing the dialog, it detaches v
        /// from its parent so the view holds no parent if it is added elsewhere.
        /// </summary>
        private void DismissPopup(View v, Android.App.Dialog dig)
        {
            if (dig != null)
            {
                dig.Dismiss();
                dig.Dispose();
                var parent = (ViewGroup)v.Parent;
                if (parent != null)
                {
                    parent.RemoveView(v);
                }
            }
        }

        /// <summary>
        /// Asks the server for the user's voucher code. Only on a SUCCESS key with a non-empty
        /// value does it fetch that code's details, then reload the list on the UI thread, since
        /// loadData touches views.
        /// </summary>
        private async void loadPromotionList()
        {
            ProviderOrder po = new ProviderOrder();
            await Task.Run(() =>
            {
                var voucherCode = po.GetVoucherByUser(CmmVariable.sysConfig.UserId);
                if (voucherCode.Key == "SUCCESS" && !string.IsNullOrEmpty(voucherCode.Value))
                {
                    var result = po.GetVoucherByPromotionCode(voucherCode.Value);
                    myActivity.RunOnUiThread(() =>
                    {
                        loadData();
                    });
                }
            }
            );
        }

        /// <summary>
        /// The OK button stays disabled for the whole request and is re-enabled in finally, so
        /// repeated taps cannot start overlapping lookups. The code text is cleaned by
        /// getTextFromStr and trimmed before the worker-thread lookup.
        /// </summary>
        private async void GetVoucherByPromotionCode(RelativeLayout imgOkVoucher, EditText promotionCode, string promotion, Android.App.Dialog _promotionDialog)
        {
            try
            {

                imgOkVoucher.Enabled = false;
                if (!string.IsNullOrEmpty(promotion))
                {
                    ProviderOrder pro = new ProviderOrder();
                    CmmDroidFunction.showProcessingDialog("Vui lòng đợi...", this.Activity, false);
                    var result = new KeyValuePair<string, string>(null, null);
                    await Task.Run(() =>
                    {
                        result = pro.GetVoucherByPromotionCode(CmmFunction.getTextFromStr(promotion).Trim());
                    }
                    );
                    // A null key or value asks the user to enter a code. SUCCESS reloads the list
                    // and closes the popup held in viewPopupPromotion. ERR and any other key both
                    // report a wrong code.
                    if (result.Key != null && result.Value != null)
                    {
                        if (result.Key.Equals("SUCCESS"))
                        {
                            loadData();
                            DismissPopup(viewPopupPromotion, _promotionDialog);
                        }
                        else if (result.Key.Equals("ERR"))
                        {
                            CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDERSOFFER_LB_PROMOTIONERROR6", "Mã giảm giá không đúng"), CmmFunction.getTitle("TITLE_ERROR"));

                        }
                        else
                        {
                            CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDERSOFFER_LB_PROMOTIONERROR6", "Mã giảm giá không đúng"), CmmFunction.getTitle("TITLE_ERROR"));

                        }
                    }
                    else
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDERSOFFER_LB_PROMOTIONERROR", "Nhập mã giảm giá"), CmmFunction.getTitle("TITLE_ERROR"));
                    }
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDERSOFFER_LB_PROMOTIONERROR", "Nhập mã giảm giá"), CmmFunction.getTitle("TITLE_ERROR"));
                }
            }
            catch (System.Exception e)
            {
                Log.WriteLine(LogPriority.Error, "OrderService2Fragment - GetVoucherByPromotionCode", e + "");
            }
            finally
            {
                imgOkVoucher.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        /// <summary>
        /// With history present, it steps back repeatedly until CanGoBack is false, returning to
        /// the first page but staying in the fragment. Only a press with no history restores
        /// AdjustPan and asks MainActivity to go back.
        /// </summary>
        private void Btn_PaymentClose_Click(object sender, EventArgs e)
        {
            try
            {
                if (web.CanGoBack())
                {
                    if (web != null)
                    {
                        do
                        {
                            web.GoBack();
                            if (!web.CanGoBack())
                            {
                                break;
                            }
                        } while (web != null);

                    }
                    else
                    {

                    }
                }
                else
                {
                    Activity.Window.SetSoftInputMode(SoftInput.AdjustPan);
                    this.myActivity.RunOnUiThread(() =>
                    {
                        myActivity.BackFragment();
                    });
                }
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Restores AdjustPan, closes the drawer and shows AccountInfoFragment under the tag
        /// accInfo on the UI thread; any exception is rethrown unchanged.
        /// </summary>
        private void BtnHistoryPayment_Click(object sender, EventArgs e)
        {
            try
            {
                this.myActivity.RunOnUiThread(() =>
                {
                    Activity.Window.SetSoftInputMode(SoftInput.AdjustPan);
                    this.myActivity.CloseDawer();
                    AccountInfoFragment accinfo = new AccountInfoFragment();
                    myActivity.ShowFragment(base.FragmentManager, accinfo, "accInfo", 0);
                });
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each call inflates a new popup and overwrites viewPopupPromotion, which
        /// GetVoucherByPromotionCode later dismisses, so the field refers to the most recently
        /// opened popup.
        /// </summary>
        private void BtnAddVoucher_Click(object sender, EventArgs e)
        {
            try
            {
                Activity.Window.SetSoftInputMode(SoftInput.AdjustPan);
                viewPopupPromotion = _inflater.Inflate(Resource.Layout.dlg_popup_promotion, null);
                var btnClose = viewPopupPromotion.FindViewById<RelativeLayout>(Resource.Id.btnClose);
                var txtVoucherCode = viewPopupPromotion.FindViewById<EditText>(Resource.Id.txtVoucherCode);
                var imgOkVoucher = viewPopupPromotion.FindViewById<RelativeLayout>(Resource.Id.btn_ok);
                txtVoucherCode.Text = "";
                txtVoucherCode.Focusable = true;
                // Dialog setup mirrors showPopupVoucher: no title feature, centred, transparent
                // background, closable with Back but not by outside touches.
                Android.App.Dialog digs = new Android.App.Dialog(_rootView.Context);
                Android.Views.Window window = digs.Window;
                digs.RequestWindowFeature(1);
                // set dialog background transparent
                digs.SetCanceledOnTouchOutside(false);
                digs.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);

                //// Lấy ra kích thước màn hình làm điều kiện để set width height của popup dialog
                var metrics = Resources.DisplayMetrics;

                // Thiết lập width, height của dialog
                ViewGroup.LayoutParams layoutParams = viewPopupPromotion.LayoutParameters;
                digs.SetContentView(viewPopupPromotion);
                digs.Show();
                WindowManagerLayoutParams wlp = window.Attributes;
                // Pixel sizes again: on a 1080 by 1920 screen this popup is 1070 wide and 1070
                // tall.
                wlp.Height = metrics.HeightPixels - 850;
                wlp.Width = metrics.WidthPixels - 10;
                window.Attributes = wlp;

                window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                btnClose.Click += (t, y) => {
                    DismissPopup(viewPopupPromotion, digs);
                };

                imgOkVoucher.Click += (ss, v) =>
                {
                    // txtVoucherCode.Text is read when OK is tapped, so the lookup uses whatever
                    // the user has typed by then.
                    GetVoucherByPromotionCode(imgOkVoucher, txtVoucherCode, txtVoucherCode.Text, digs);
                };

                viewPopupPromotion.SetOnTouchListener(myActivity);
                viewPopupPromotion.SetOnTouchListener(myActivity);
            }
            catch (System.Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi mở popup");
            }
        }
    }
}
