/*
 * Shows the details of one car-service order on Android. OnCreateView binds the layout's views,
 * fills them from the BeanOrder and the local SQLite category table, starts a background lookup of
 * the assigned worker, and asks the map fragment for its GoogleMap; the map callback then draws
 * pickup and destination markers and a driving route decoded from a Google Directions response.
 * Tap handlers open the cancel form, the bill popup, the cancellation conditions and the phone
 * dialer. A WAITING order is cancelled straight away, while any other status opens a form whose
 * fee labels come from server calls kept in m_chager and m_totalchager. The dig field holds
 * whichever dialog SetPopupView or ShowBill opened last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Com.Google.Maps.Android;
using Newtonsoft.Json;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Class;
using SQLite;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Button = Android.Widget.Button;
using Color = Android.Graphics.Color;
using Uri = Android.Net.Uri;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Implements IOnMapReadyCallback, so passing this to mapFragment.GetMapAsync leads to
    /// OnMapReady once the GoogleMap is available.
    /// </summary>
    public class CarDetailServiceFragment : Android.App.Fragment, IOnMapReadyCallback
    {
        private View _rootView;
        /// <summary>
        /// Hosting activity, cast in OnCreateView; it is used for RunOnUiThread, BackFragment
        /// navigation and as the touch listener of the cancel popup.
        /// </summary>
        private MainActivity myActivity;
        private ImageView img_back, img_info, img_avata,img_payment;
        private TextView tv_title, tv_from, tv_to, tv_timedi, tv_timeve, tv_name, tv_star, tv_bienso, tv_typecar,
            tv_service, tv_typeservice, tv_money, tv_sothe;
        private LinearLayout linear_timeve, linear_2, linear_3, linear_huy0, linear_huy1, linear_call, linear_sos0, linear_sos1,linear_car,linear_money;

        private MapFragment mapFragment;
        private GoogleMap mMap;
        /// <summary>
        /// Order on display. Only the BeanOrder constructor sets it, and the view setup, the map
        /// callback and the cancel and bill flows all read it without null checks.
        /// </summary>
        private BeanOrder order;
        /// <summary>
        /// Pickup point from CarAdLat/CarAdLong and destination from AdLat/AdLong; both are set in
        /// OnMapReady and framed together in bound.
        /// </summary>
        private LatLng DiemDi, DiemDen;
        private Marker markerdi, markerden;
        /// <summary>
        /// Route points decoded by GetListLatLng. The field is reset to null at the start of each
        /// parse, so a response with no routes leaves it null and OnMapReady shows the route error.
        /// </summary>
        private LatLng[] listLatLng;
        private LatLngBounds bound;
        /// <summary>
        /// Route line currently on the map; it is removed before a new one is added, so a repeated
        /// route draw does not stack lines.
        /// </summary>
        private Polyline polyline;
        private LayoutInflater _inflater;
        /// <summary>
        /// Dialog most recently opened by SetPopupView or ShowBill. Each of them replaces it, and
        /// CancelOrder dismisses whatever it holds after a successful cancel.
        /// </summary>
        private Dialog dig;
        /// <summary>
        /// m_totalchager holds the fee from CheckFeeCusCancelOrder for the parent of a series,
        /// stored by cancelOrderFee. m_chager holds the fee from WokerCheckCancelJob for this order
        /// alone, and the fee label falls back to it when the series box is unticked.
        /// </summary>
        private long m_totalchager, m_chager;
        public CarDetailServiceFragment()
        {
        }

        /// <summary>
        /// Stores the order to display. The parameterless constructor leaves order null, and the
        /// members below dereference it, so the fragment shows data only when built through this
        /// constructor.
        /// </summary>
        public CarDetailServiceFragment(BeanOrder orderObject)
        {
            order = orderObject;
        }
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            myActivity = (MainActivity)Activity;
            _inflater = inflater;
            _rootView = inflater.Inflate(Resource.Layout.fr_CarDetailService, container, false);
            // The map fragment is found through the fragment's FragmentManager rather than inside
            // _rootView, which is why Back removes it from that manager explicitly before leaving.
            mapFragment = FragmentManager.FindFragmentById<MapFragment>(Resource.Id.mapfragment);
            img_back = _rootView.FindViewById<ImageView>(Resource.Id.img_back);
            img_info = _rootView.FindViewById<ImageView>(Resource.Id.img_info);
            tv_bienso = _rootView.FindViewById<TextView>(Resource.Id.tv_bienso);
            tv_from = _rootView.FindViewById<TextView>(Resource.Id.tv_from);
            tv_money = _rootView.FindViewById<TextView>(Resource.Id.tv_money);
            tv_name = _rootView.FindViewById<TextView>(Resource.Id.tv_name);
            tv_service = _rootView.FindViewById<TextView>(Resource.Id.tv_service);
            tv_sothe = _rootView.FindViewById<TextView>(Resource.Id.tv_sothe);
            tv_star = _rootView.FindViewById<TextView>(Resource.Id.tv_star);
            tv_timedi = _rootView.FindViewById<TextView>(Resource.Id.tv_timedi);
            tv_timeve = _rootView.FindViewById<TextView>(Resource.Id.tv_timeve);
            tv_title = _rootView.FindViewById<TextView>(Resource.Id.tv_title);
            tv_to = _rootView.FindViewById<TextView>(Resource.Id.tv_to);
            tv_typecar = _rootView.FindViewById<TextView>(Resource.Id.tv_typecar);
            tv_typeservice = _rootView.FindViewById<TextView>(Resource.Id.tv_typeservice);
            linear_2 = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_2);
            linear_3 = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_3);
            linear_call = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_call);
            linear_huy0 = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_huy0);
            linear_huy1 = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_huy1);
            linear_sos0 = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_sos0);
            linear_sos1 = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_sos1);
            linear_timeve = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_timeve);
            linear_car = _rootView.FindViewById<LinearLayout>(Resource.Id.linner_t2);
            linear_money = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_money);
            img_avata = _rootView.FindViewById<ImageView>(Resource.Id.img_avata);
            img_payment = _rootView.FindViewById<ImageView>(Resource.Id.img_payment);
            // GetUserWorker is async void and returns at its first await. SetData therefore runs
            // straight after it, and the worker's name, rating and plate are written later on the
            // UI thread. For a WAITING order the lookup is skipped, so SetData's placeholder text
            // stays.
            GetUserWorker();
            SetData();
            // The map is requested after SetData has filled the labels. OnMapReady runs later and
            // builds the markers and the route from the same order.
            mapFragment.GetMapAsync(this);
            img_back.Click += Back;
            img_info.Click += Info;
            linear_money.Click += ShowBill;
            // Both cancel entries share HuyOrder, which disables both of them while the
            // confirmation is open.
            linear_huy0.Click += HuyOrder;
            linear_huy1.Click += HuyOrder;
            linear_sos0.Click += SOS;
            linear_sos1.Click += SOS;
            linear_call.Click += Call;
            return _rootView;
        }

        /// <summary>
        /// Shows the cancellation terms in a plain dialog, but only when the app language code is
        /// "VN"; for any other language the tap does nothing. Errors while building the dialog are
        /// swallowed.
        /// </summary>
        private void Info(object sender, EventArgs e)
        {
            try
            {
                var asks = new Android.App.AlertDialog.Builder(Activity);
                if (CmmVariable.sysConfig.LangCode == "VN")
                {
                    asks.SetTitle(CmmFunction.getTitle("ORDERCANCEL_LB_TITLE", ""));
                    asks.SetMessage("Hủy trước thời gian cần thực hiện 01 giờ: miễn phí. \n\n Hủy sau thời gian cần thực hiện 01 giờ: quý khách sẽ bị tính phí quản lý và 30% phí dịch vụ ngoại trừ các trường hợp tài xế không đến hoặc đến muộn quá 30 phút mà không được sự đồng ý của quý khách.");
                    asks.SetPositiveButton("Đóng", (senderAlert, args) =>
                    {
                        asks.Dispose();
                    });
                    asks.Show();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Worker details loaded by GetUserWorker. The field stays null until the background lookup
        /// finishes, which is why Call checks it before dialling.
        /// </summary>
        List<BeanUser> lst_User;
        /// <summary>
        /// Loads the assigned worker's profile only for orders in the accepted, confirmed,
        /// job-confirmed or finished states, then writes the name, rating, plate and car type onto
        /// the labels. The server call runs on a pool thread, and only the label writes are sent to
        /// the UI thread. Failures are swallowed and leave the labels as they were.
        /// </summary>
        private async void GetUserWorker()
        {
            try
            {
                if (order.Status == (int)BeanStatusCode.ACCEPTED || order.Status == (int)BeanStatusCode.CONFIRMED || order.Status == (int)BeanStatusCode.JOB_CONFIRMED || order.Status == (int)BeanStatusCode.FINISHED || order.Status == (int)BeanStatusCode.FINISHED_AUTO)
                {
                    ProviderUser pro = new ProviderUser();
                    var lst = new List<string>();
                    lst.Add(order.WorkerId);
                    await Task.Run(() =>
                    {
                        lst_User = pro.GetUsersInfo(lst);
                        if (lst_User != null && lst_User.Count > 0)
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                // The rating is halved for display, so a stored 9 shows as 4.5;
                                // dividing by 2f keeps the half instead of truncating.
                                tv_star.Text = (lst_User[0].Rate / 2f).ToString();
                                tv_bienso.Text = lst_User[0].CarNumberPlates;
                                tv_typecar.Text = lst_User[0].CarTypeName;
                                tv_name.Text = lst_User[0].FullName;
                            });
                        }
                    });
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Opens the dialer with the worker's mobile number, without placing the call. If the
        /// worker details have not arrived yet or the lookup found nobody, the tap does nothing.
        /// </summary>
        private void Call(object sender, EventArgs e)
        {
            try
            {
                if (lst_User != null && lst_User.Count > 0)
                {
                    var uri = Uri.Parse("tel:" + lst_User[0].Mobile);
                    var intent = new Intent(Intent.ActionDial, uri);
                    myActivity.StartActivity(intent);
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Opens the dialer with a fixed number. Unlike Call, it does not depend on the worker
        /// lookup.
        /// </summary>
        private void SOS(object sender, EventArgs e)
        {
            try
            {
                var uri = Uri.Parse("tel:00000000");
                var intent = new Intent(Intent.ActionDial, uri);
                StartActivity(intent);
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Disables both cancel entries so that repeated taps cannot stack confirmations. "No"
        /// re-enables them, and "Yes" hands over to cancelOrder, whose finally block re-enables
        /// them when its work ends.
        /// </summary>
        void HuyOrder(object sender, EventArgs e)
        {
            try
            {
                linear_huy0.Enabled = false;
                linear_huy1.Enabled = false;
                var mss = CmmFunction.getTitle("MESS_CANCEL_ORDER_WAITING", "Bạn thực sự muốn hủy đơn hàng này?");
                var view = new AlertDialog.Builder(_rootView.Context);
                view.SetTitle(mss);
                view.SetNegativeButton(CmmFunction.getTitle("CMM_BUTTON_NO", ""), (senderAlert, args) => { linear_huy0.Enabled = true; linear_huy1.Enabled = true; });
                view.SetPositiveButton(CmmFunction.getTitle("MAIN_LB_YES", ""), (senderAlert, args) =>
                {
                    cancelOrder();
                });
                view.Show();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Handles the confirmed cancel in two ways. A WAITING order is cancelled on the server at
        /// once, with no form. Any other status opens the cancel form, which has a reason box, a
        /// fee label and, for recurring orders, a box to cancel the whole series.
        /// </summary>
        private async void cancelOrder()
        {
            try
            {
                if (order.Status == (int)BeanStatusCode.WAITING)
                {
                    // The processing dialog shown here is hidden by the finally block, after the
                    // server call and the navigation or toast have been queued.
                    CmmDroidFunction.showProcessingDialog(CmmFunction.getTitle("ORDER_NOTICE_WAIT", "Xin đợi..."), Activity, false);
                    var flgCancelOrderWaiting = true;
                    await Task.Run(() =>
                    {
                        ProviderOrder pro = new ProviderOrder();
                        // If the server accepts, the local orders are updated through
                        // UpdateOrder(true, 1000) before returning to the Main fragment. If it
                        // refuses, a toast asks the user to try again and the fragment stays open.
                        flgCancelOrderWaiting = pro.CancelOrderWaiting(order.ID);
                        if (flgCancelOrderWaiting)
                        {
                            pro.UpdateOrder(true, 1000);
                            myActivity.RunOnUiThread(() => {
                                myActivity.BackFragment("Main");
                            });
                        }
                        else
                        {
                            myActivity.RunOnUiThread(() => { Toast.MakeText(myActivity, "Thao tác không thành công. Xin vui lòng thử lại", ToastLength.Long).Show(); });
                        }
                    });
                }
                else
                {
                    // This processing dialog covers the two fee lookups below. The finally block
                    // hides it once the popup is on screen or an error has been reported.
                    CmmDroidFunction.showProcessingDialog("", myActivity, false);
                    var viewPopupVoucher = _inflater.Inflate(Resource.Layout.pop_ordercancel, null);
                    ImageView iconRegMenuLeft = viewPopupVoucher.FindViewById<ImageView>(Resource.Id.iconRegMenuLeft);
                    TextView lblOrderIDCancel = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblOrderIDCancel);
                    TextView lblStartDate = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblStartDate);
                    TextView lblTypeOrder = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblTypeOrder);
                    TextView lblNumOrder = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblNumOrder);
                    TextView lblChargeCancel = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblChargeCancel);
                    EditText txtContentCancel = viewPopupVoucher.FindViewById<EditText>(Resource.Id.txtContentCancel);
                    TextView btnCondiCancel = viewPopupVoucher.FindViewById<TextView>(Resource.Id.btnCondiCancel);
                    viewPopupVoucher.SetOnTouchListener(myActivity);
                    long feeCancel = 0;
                    await Task.Run(() =>
                    {
                        ProviderOrder pro = new ProviderOrder();
                        feeCancel = pro.CheckFeeCusCancelOrder(order.ID);
                    });
                    // The text set in this block is provisional: it is overwritten a few steps
                    // below by the result of WokerCheckCancelJob.
                    if (feeCancel > 0)
                    {
                        lblChargeCancel.Text = CmmFunction.formatNumberInt(m_totalchager) + "đ";
                    }
                    else
                    {
                        lblChargeCancel.Text = "0đ";
                    }
                    // StartDate is nullable, and an order without it shows an empty start date.
                    lblStartDate.Text = order.StartDate?.ToString("dd/MM/yyyy HH:mm") ?? "";
                    CheckBox cbDelAll = viewPopupVoucher.FindViewById<CheckBox>(Resource.Id.cbDelAll);

                    // When WeekDays equals 0, the series box is forced off and disabled, so
                    // CancelOrder cancels only this order. Otherwise, ticking the box switches the
                    // form to the series.
                    if (order.WeekDays == 0)
                    {
                        cbDelAll.Checked = false;
                        cbDelAll.Enabled = false;
                    }
                    else
                    {
                        cbDelAll.CheckedChange += (s, v) =>
                        {
                            if (v.IsChecked)
                            {
                                // When the box is ticked, the handler reads the local SQLite copy
                                // rather than the server. Children with the same ParentID in
                                // status 1 or 2 are counted, and the parent row supplies the order
                                // id and start date shown. The connection is opened and closed
                                // inside the handler on the UI thread.
                                SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                string queryString = string.Format(@"SELECT * FROM BeanOrder WHERE ParentID = ? AND (STATUS = 1 OR STATUS = 2)");
                                var result = db.Query<BeanOrder>(queryString, order.ParentId);

                                string orderServ = string.Format(@"SELECT * FROM BeanOrder WHERE ID = ?");
                                var resultOrder = db.Query<BeanOrder>(orderServ, order.ParentId).FirstOrDefault();
                                db.Close();
                                if (resultOrder != null)
                                {
                                    lblOrderIDCancel.Text = resultOrder.OrderId;
                                    lblStartDate.Text = resultOrder.StartDate.Value.ToString("dd/MM/yyyy HH:mm");
                                }
                                // The series label shows the text calculatorPeriodic builds from
                                // WeekDays, and the count label shows how many child orders
                                // matched the query above.
                                lblTypeOrder.Text = "Định kỳ: " + CmmFunction.calculatorPeriodic(order.WeekDays.Value);
                                lblNumOrder.Text = "Số đơn hủy: " + result.Count;
                                
                                // The fee for the whole series is fetched asynchronously. The
                                // label changes when cancelOrderFee finishes, not at the moment of
                                // the tick.
                                cancelOrderFee(order.ParentId, lblChargeCancel);
                            }
                            else
                            {
                                // Unticking restores the single-order fee kept in m_chager.
                                lblChargeCancel.Text = CmmFunction.formatNumberInt(m_chager) + "đ";
                            }
                        };
                    }
                    Button btnSendCancel = viewPopupVoucher.FindViewById<Button>(Resource.Id.btnSendCancel);
                    if (order != null)
                    {
                        // The order id is set after the tick handler has been attached but before
                        // any tick. The form first shows this order's id, and a later tick
                        // replaces it with the parent's.
                        lblOrderIDCancel.Text = order.OrderId;
                    }
                    txtContentCancel.Text = "";
                    m_chager = 0;
                    await Task.Run(() =>
                    {
                        ProviderOrder pro = new ProviderOrder();
                        // Fee for cancelling this order alone. A result of 0 or less is shown as
                        // "0đ".
                        m_chager = pro.WokerCheckCancelJob(order.ID);
                    });
                    if (m_chager > 0)
                    {
                        lblChargeCancel.Text = CmmFunction.formatNumberInt(m_chager) + "đ";
                    }
                    else
                    {
                        lblChargeCancel.Text = "0đ";
                    }
                    btnCondiCancel.Click += BtnCondiCancel_Click;
                    // The send button passes the controls themselves, so CancelOrder reads the
                    // checkbox and the reason at the moment of the tap.
                    btnSendCancel.Click += (s, v) =>
                    {
                        CancelOrder(cbDelAll, btnSendCancel, txtContentCancel, viewPopupVoucher);
                    };
                    // The value 110 matches neither special mode of SetPopupView (-1 or -2), so
                    // the form is centred at screen width minus 50 px; iconRegMenuLeft becomes its
                    // close button.
                    SetPopupView(viewPopupVoucher, 110, iconRegMenuLeft);
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi hủy đơn hàng");
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                linear_huy0.Enabled = true;
                linear_huy1.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Sends nothing unless a reason has been typed; an empty reason only shows the
        /// reason-required notice. With the series box ticked and a ParentId present, the parent
        /// order read from local SQLite is cancelled instead of this one. The send button stays
        /// disabled for the whole call and is re-enabled in finally, so taps during the request do
        /// not send twice.
        /// </summary>
        private async void CancelOrder(CheckBox cbDelAll, Button btnSendCancel, EditText txtContentCancel, View v)
        {
            btnSendCancel.Enabled = false;
            try
            {
                if (!string.IsNullOrEmpty(txtContentCancel.Text))
                {
                    CmmDroidFunction.showProcessingDialog("", Activity, false);
                    var pro = new ProviderOrder();
                    var result = false;
                    await Task.Run(() =>
                    {
                        if (cbDelAll.Checked && order.ParentId != null)
                        {
                            result = pro.CusCancelOrder(txtContentCancel.Text, GetParentById(order.ParentId));
                        }
                        else result = pro.CusCancelOrder(txtContentCancel.Text, order);
                        // UpdateOrder(true, 1000) runs after either outcome of the cancel request,
                        // still on the pool thread.
                        pro.UpdateOrder(true, 1000);
                    });
                    if (result == true)
                    {
                        // On success, the popup held in dig is closed before the success dialog
                        // appears and the fragment returns to Main.
                        DismissPopup(v, dig);
                        myActivity.RunOnUiThread(() =>
                        {
                            CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("TITLE_ERROR", ""), CmmFunction.getTitle("CMM_MESS_CANCELORDER_SUCCESS", "Bạn đã hủy dịch vụ thành công."));
                            myActivity.BackFragment("Main");
                        });
                    }
                    else
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""),
                            CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDERCANCEL_LB_REASON", ""),
                        CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ee)
            {
                CmmFunction.logErr(ee, "Lỗi hủy đơn hàng");
            }
            finally
            {
                btnSendCancel.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        /// <summary>
        /// Returns the first local row with the given ID, or null when there is none or any error
        /// occurs. CancelOrder passes that result to CusCancelOrder unchanged.
        /// </summary>
        private BeanOrder GetParentById(string parentId)
        {
            try
            {
                var db = new SQLiteConnection(CmmVariable.M_DataPath, true);
                string queryString = "SELECT * FROM BeanOrder Where ID = ? ";
                List<BeanOrder> list = db.Query<BeanOrder>(queryString, parentId);
                db.Close();
                if (list != null && list.Count > 0)
                {
                    return list[0];
                }
            }
            catch (Exception)
            {

            }
            return null;
        }
        /// <summary>
        /// Shows the longer conditions text, which adds the rule for recurring orders, in a
        /// one-button popup. Its close button goes through OnClick.
        /// </summary>
        private void BtnCondiCancel_Click(object sender, EventArgs e)
        {
            View pop = null;
            pop = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("ORDERCANCEL_LB_TITLE", ""),
                "Hủy trước thời gian cần thực hiện 01 giờ: miễn phí.\n\nHủy sau thời gian cần thực hiện 01 giờ: quý khách sẽ bị tính phí quản lý và 30% phí dịch vụ ngoại trừ các trường hợp công nhân không đến hoặc đến muộn quá 30 phút mà không được sự đồng ý của quý khách. \n\n Đối với dịch vụ đặt định kỳ, quý khách có thể hủy một phần hoặc toàn bộ các buổi chưa thực hiện miễn phí với điều kiện buổi gần nhất phải được báo trước tối thiểu 01 giờ trước giờ thực hiện."
                , CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick, _rootView.Context, Resources.DisplayMetrics);
        }
        /// <summary>
        /// Callback handed to GetPopup1Button; it closes that popup's own dialog, not the one held
        /// in dig.
        /// </summary>
        private void OnClick(View v, Dialog dig2)
        {
            DismissPopup(v, dig2);
        }
        /// <summary>
        /// Wraps a view in a borderless dialog that ignores outside taps but closes with Back, and
        /// stores that dialog in dig. The heigth argument is a mode flag, not a pixel size: -2 pins
        /// the dialog to the top at full height, -1 pins it to the bottom at full width, and any
        /// other value centres it at screen width minus 50 px.
        /// </summary>
        private void SetPopupView(View v, int heigth, View close)
        {
            try
            {
                if (v != null)
                {
                    dig = new Dialog(_rootView.Context);
                    var window = dig.Window;
                    dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    window.SetGravity(global::Android.Views.GravityFlags.Center);
                    var metrics = Resources.DisplayMetrics;
                    var p = v.LayoutParameters;
                    var w = (int)(metrics.WidthPixels - (50));

                    dig.SetContentView(v);
                    // The window attributes are read and reassigned after Show, so the size and
                    // gravity changes below apply to the displayed window.
                    dig.Show();
                    var lp = window.Attributes;
                    // With -2, the next if still takes its else branch. On a 1080 px wide screen
                    // the width therefore ends at 1030, while the height stays at full screen.
                    if (heigth == -2)
                    {
                        lp.Gravity = GravityFlags.Top;
                        lp.Height = metrics.HeightPixels;
                        lp.Width = metrics.WidthPixels;
                    }
                    if (heigth == -1)
                    {
                        lp.Gravity = GravityFlags.Bottom;
                        lp.VerticalWeight = (float)0.57;
                        lp.Width = metrics.WidthPixels;
                    }
                    else lp.Width = (int)(metrics.WidthPixels - 50);
                    window.Attributes = lp;
                    // A transparent window background leaves only the popup layout itself visible.
                    window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));

                    // This handler reads the dig field when tapped, so it closes whichever dialog
                    // dig holds at that moment.
                    close.Click += (t, y) =>
                    {
                        DismissPopup(v, dig);
                    };
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Closes and disposes the dialog, then detaches the view from its parent so the same View
        /// can be placed in another container. Android refuses a child that already has a parent. A
        /// null dialog makes this a no-op, and errors are swallowed.
        /// </summary>
        private void DismissPopup(View v, Dialog dig)
        {
            try
            {
                if (dig != null)
                {
                    dig.Dismiss();
                    dig.Dispose();
                    var parentView = (ViewGroup)v.Parent;
                    if (parentView != null)
                        parentView.RemoveView(v);

                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Looks up the cancel fee for the given id, which is the parent id when called from the
        /// series checkbox. The lookup runs on a pool thread, the result goes to m_totalchager, and
        /// the label shows the formatted amount followed by "đ", or "0đ" when the fee is not
        /// positive. The processing dialog is hidden even if the lookup throws.
        /// </summary>
        private async void cancelOrderFee(string orderId, TextView lblChargeCancel)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                await Task.Run(() =>
                {
                    ProviderOrder pro = new ProviderOrder();
                    m_totalchager = pro.CheckFeeCusCancelOrder(orderId);
                });
                if (m_totalchager > 0)
                {
                    lblChargeCancel.Text = CmmFunction.formatNumberInt(m_totalchager) + "đ";
                }
                else
                {
                    lblChargeCancel.Text = "0đ";
                }
            }
            catch (Exception)
            { }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        /// <summary>
        /// Builds the price breakdown popup from the order and the local categories. linear_money
        /// stays disabled while the popup is open and is re-enabled by the dialog's DismissEvent,
        /// by its back image or by an error, so one tap opens at most one bill.
        /// </summary>
        private void ShowBill(object sender, EventArgs e)
        {
            try
            {
                linear_money.Enabled = false;
                View pop = _inflater.Inflate(Resource.Layout.pop_payment, null);
                // This local img_back hides the field of the same name and refers to the popup's
                // own back image.
                ImageView img_back = pop.FindViewById<ImageView>(Resource.Id.img_back);
                TextView tv_loaidv = pop.FindViewById<TextView>(Resource.Id.tv_loaidv);
                TextView tv_dvuop = pop.FindViewById<TextView>(Resource.Id.tv_dvuop);
                TextView tv_km = pop.FindViewById<TextView>(Resource.Id.tv_km);
                TextView tv_tienxe = pop.FindViewById<TextView>(Resource.Id.tv_tienxe);
                TextView tv_qbk = pop.FindViewById<TextView>(Resource.Id.tv_qbk);
                TextView tv_deal = pop.FindViewById<TextView>(Resource.Id.tv_deal);
                TextView tv_ck = pop.FindViewById<TextView>(Resource.Id.tv_ck);
                TextView tv_type = pop.FindViewById<TextView>(Resource.Id.tv_type);
                TextView tv_qbk_t = pop.FindViewById<TextView>(Resource.Id.tv_qbk_t);
                TextView tv_deal_t = pop.FindViewById<TextView>(Resource.Id.tv_deal_t);
                TextView tv_ck_t = pop.FindViewById<TextView>(Resource.Id.tv_ck_t);
                TextView tv_tong = pop.FindViewById<TextView>(Resource.Id.tv_tong);
                TextView tv_thanhtien = pop.FindViewById<TextView>(Resource.Id.tv_thanhtien);
                TextView tv_notes = pop.FindViewById<TextView>(Resource.Id.tv_notes);
                LinearLayout linear_notes = pop.FindViewById<LinearLayout>(Resource.Id.linear_notes);
                SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath, true);
                // Only category rows with Status 0 are read. The service description comes from
                // the order's category and the title from that category's parent, and a missing
                // row leaves the layout's text in place.
                string queryString = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                List<BeanServiceCategory> liServiceCategory = db.Query<BeanServiceCategory>(queryString, order.ServiceCategoryId);
                if (liServiceCategory != null && liServiceCategory.Count > 0)
                {
                    tv_dvuop.Text = liServiceCategory[0].Description;
                    queryString = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                    List<BeanServiceCategory> lisser = db.Query<BeanServiceCategory>(queryString, liServiceCategory[0].ParentCategoryId);
                    if (lisser != null && lisser.Count > 0)
                    {
                        tv_loaidv.Text = lisser[0].Title;
                    }
                }
                db.Close();
                if (string.IsNullOrEmpty(order.Notes))
                {
                    linear_notes.Visibility = ViewStates.Gone;
                }
                else
                {
                    linear_notes.Visibility = ViewStates.Visible;
                    tv_notes.Text = order.Notes;
                }
                RelativeLayout linear_img = pop.FindViewById<RelativeLayout>(Resource.Id.linear_img);
                ImageView img_bien = pop.FindViewById<ImageView>(Resource.Id.img_bien);
                // Payment methods 0 and 1 share one drawable and 2 uses the other; any other value
                // keeps the layout's image.
                if (order.PaymentMethodId == 1 || order.PaymentMethodId == 0)
                {
                    img_bien.SetImageResource(Resource.Drawable.payment_new);
                }
                else if (order.PaymentMethodId == 2)
                {
                    img_bien.SetImageResource(Resource.Drawable.payment_new_b);
                }
                if (order.CarRouteLong != null)
                {
                    // CarRouteLong may already have been overwritten by OnMapReady with the length
                    // of the drawn route.
                    tv_km.Text = "(" + order.CarRouteLong + "km)";
                }
                tv_tienxe.Text = CmmFunction.formatNumberInt(order.PriceService);
                if (order.CarOrverLongWay != null)
                {
                    tv_qbk.Text = "(" + order.CarOrverLongWay + "km)";
                }
                // The over-distance charge is the kilometres over the limit times the price per
                // km, with nulls counted as 0; for example, 3 km at 5000 gives 15000.
                tv_qbk_t.Text = CmmFunction.formatNumberInt((long)(order.CarOrverLongWay ?? 0) * (long)(order.CarPriceOver ?? 0));
                tv_deal.Text = "- " + CmmFunction.formatNumberInt(order.TotalPriceDiscount);
                tv_ck.Text = CmmFunction.formatNumberInt(order.CustomerBonus);
                if (order.PromotionValue != null)
                {
                    tv_ck_t.Text = CmmFunction.formatNumberInt(order.PromotionValue.Value);
                }
                // The total is Price plus CustomerBonus; for example, 200000 + 10000 gives 210000
                // followed by "đ". SetData uses the same sum for tv_money.
                tv_thanhtien.Text = CmmFunction.formatNumberInt(order.Price + order.CustomerBonus) + "đ";
                if (pop != null)
                {
                    dig = new Dialog(_rootView.Context);
                    var window = dig.Window;
                    dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    window.SetGravity(global::Android.Views.GravityFlags.Center);
                    var metrics = Resources.DisplayMetrics;
                    var p = pop.LayoutParameters;
                    // DismissEvent fires for any dismissal, including Back, because the dialog is
                    // cancelable.
                    dig.DismissEvent += (ds, de) => { linear_money.Enabled = true; };

                    dig.SetContentView(pop);
                    dig.Show();
                    var lp = window.Attributes;
                    lp.Width = (int)(metrics.WidthPixels - 10);
                    window.Attributes = lp;
                }
                img_back.Click += (vv, ee) =>
                {
                    linear_money.Enabled = true;
                    dig.Dismiss();
                };
            }
            catch (Exception)
            {
                linear_money.Enabled = true;
            }
        }
        /// <summary>
        /// Removes the map fragment from the FragmentManager it was found in, then returns to the
        /// Main fragment.
        /// </summary>
        private void Back(object sender, EventArgs e)
        {
            if (mapFragment != null)
            {
                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            }
            myActivity.BackFragment("Main");
        }
        /// <summary>
        /// Fills the header with the order's service category description and its parent's title.
        /// Both outcomes of the CAR_LOCAL comparison fill the same two labels. int.Parse throws on
        /// a non-numeric setting, and the outer catch then skips the rest of this method, leaving
        /// the status panels unset.
        /// </summary>
        private void SetData()
        {
            try
            {
                SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath, true);
                string queryString = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                List<BeanServiceCategory> liServiceCategory = db.Query<BeanServiceCategory>(queryString, order.ServiceCategoryId);
                if (liServiceCategory != null && liServiceCategory.Count > 0)
                {
                    if(int.Parse(CmmFunction.getAppSetting("CAR_LOCAL")) == liServiceCategory[0].ParentCategoryId)
                    {
                        tv_typeservice.Text = liServiceCategory[0].Description;
                        queryString = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                        List<BeanServiceCategory> lisser = db.Query<BeanServiceCategory>(queryString, liServiceCategory[0].ParentCategoryId);
                        if (lisser != null && lisser.Count > 0)
                        {
                            tv_service.Text = lisser[0].Title;
                        }
                    }
                    else
                    {
                        tv_typeservice.Text = liServiceCategory[0].Description;
                        queryString = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                        List<BeanServiceCategory> lisser = db.Query<BeanServiceCategory>(queryString, liServiceCategory[0].ParentCategoryId);
                        if (lisser != null && lisser.Count > 0)
                        {
                            tv_service.Text = lisser[0].Title;
                        }
                    }
                }
                db.Close();
                // A WAITING order shows linear_2 with placeholder name and rating text, and hides
                // linear_3, the car panel and the return-time row.
                if (order.Status == (int)BeanStatusCode.WAITING)
                {
                    linear_3.Visibility = ViewStates.Gone;
                    linear_2.Visibility = ViewStates.Visible;
                    linear_car.Visibility = ViewStates.Gone;
                    tv_name.Text = "Đang kết nối tới xe phù hợp";
                    tv_star.Text = "-----";
                    linear_timeve.Visibility = ViewStates.Gone;
                    tv_from.Text = order.CarAddress;
                    tv_to.Text = order.Address;
                    // A non-reminder order shows its StartDate, while a reminder order shows the
                    // current time. Any other combination leaves the layout's text.
                    if(order.StartDate != null && order.IsReminder == false)
                    {
                        tv_timedi.Text = order.StartDate.Value.ToString("dd/MM/yyyy-HH:mm");
                    }
                    if (order.IsReminder == true)
                    {
                        tv_timedi.Text = DateTime.Now.ToString("dd/MM/yyyy-HH:mm");
                    }
                    tv_money.Text = CmmFunction.formatNumberInt(order.Price + order.CustomerBonus) + "đ";
                    tv_title.Text = "Đang tìm xe";
                    if (order.PaymentMethodId == 1 || order.PaymentMethodId == 0)
                    {
                        img_payment.SetImageResource(Resource.Drawable.payment_new);
                        tv_sothe.Text = "Tiền mặt";
                    }
                    else if (order.PaymentMethodId == 2)
                    {
                        img_payment.SetImageResource(Resource.Drawable.payment_new_b);
                        tv_sothe.Text = "Alnefen pay";
                    }
                }
                else
                {
                    // Other statuses show linear_3 and the car panel. Go-now orders show "Bây giờ"
                    // whether or not StartDate is set, and scheduled orders show the date.
                    // StartDate null with CarIsGoNow false leaves the label unchanged.
                    tv_title.Text = "Đặt xe thành công";
                        linear_2.Visibility = ViewStates.Gone;
                        linear_3.Visibility = ViewStates.Visible;
                        linear_car.Visibility = ViewStates.Visible;
                        linear_timeve.Visibility = ViewStates.Gone;
                        tv_from.Text = order.CarAddress;
                        tv_to.Text = order.Address;
                        if (order.StartDate != null && order.CarIsGoNow == false)
                        {
                            tv_timedi.Text = order.StartDate.Value.ToString("dd/MM/yyyy-HH:mm");
                            tv_timedi.SetTextColor(Color.ParseColor("#000000"));
                        }
                        else if (order.StartDate == null && order.CarIsGoNow == true)
                        {
                            tv_timedi.Text = "Bây giờ";
                            tv_timedi.SetTextColor(Color.ParseColor("#000000"));
                        }
                        else if (order.StartDate != null && order.CarIsGoNow == true)
                        {
                            tv_timedi.Text = "Bây giờ";
                            tv_timedi.SetTextColor(Color.ParseColor("#000000"));
                        }
                        tv_money.Text = CmmFunction.formatNumberInt(order.Price + order.CustomerBonus) + "đ";
                        // The worker avatar is only requested in this branch, because a WAITING
                        // order has no worker to show.
                        SetAvata(order.WorkerId);
                }
                // This payment block runs after both status branches, so the icon and the payment
                // label are set for every status.
                if (order.PaymentMethodId == 1 || order.PaymentMethodId == 0)
                {
                    img_payment.SetImageResource(Resource.Drawable.payment_new);
                    tv_sothe.Text = "Tiền mặt";
                }
                else if (order.PaymentMethodId == 2)
                {
                    img_payment.SetImageResource(Resource.Drawable.payment_new_b);
                    tv_sothe.Text = "Alnefen pay";
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Shows the worker avatar from a cache file named after workerId in M_Folder_Avatar. The
        /// file is downloaded with the authenticated client only when it is missing, so an existing
        /// file is reused and not fetched again. The bitmap is scaled by LoadAndResizeBitmap to
        /// 150×150 on the UI thread. A failed download leaves the image unchanged, and an empty id
        /// does nothing.
        /// </summary>
        private async void SetAvata(string workerId)
        {
            if (!string.IsNullOrEmpty(workerId))
            {
                try
                {
                    string url = CmmVariable.sysConfig.Domain + "/Data/Users/" + workerId + @"/avatar.jpg";
                    ProviderBase pro = new ProviderBase();
                    bool result = true;
                    string localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, workerId + ".jpg");
                    if (!File.Exists(localpath))
                    {
                        await Task.Run(() => result = pro.DownloadFile(url, localpath, CmmVariable.M_AuthenticatedHttpClient));
                        if (result == true)
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                Bitmap bitmap = null;
                                bitmap = Code.Class.BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);
                                img_avata.SetImageBitmap(bitmap);
                            });
                        }
                    }
                    else
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            Bitmap bitmap = null;
                            bitmap = Code.Class.BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);
                            img_avata.SetImageBitmap(bitmap);
                        });
                    }
                }
                catch (Exception)
                {

                }
            }
        }
        /// <summary>
        /// Clears the map, applies the raw style, places both markers and frames them, then fetches
        /// driving directions and draws the first route. Exceptions from the background request,
        /// including those wrapped by .Result, surface at the await and reach the catch, which
        /// shows the route error dialog. The processing dialog is hidden in finally once the
        /// request has ended.
        /// </summary>
        public async void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", Activity, false);
                googleMap.Clear();
                googleMap.SetMapStyle(MapStyleOptions.LoadRawResourceStyle(myActivity, Resource.Raw.map_style_config));
                mMap = googleMap;
                mMap.UiSettings.MyLocationButtonEnabled = false;
                mMap.MapClick += Show;
                LatLngBounds.Builder b = new LatLngBounds.Builder();
                // CarAdLat and CarAdLong are read with .Value, so an order without pickup
                // coordinates throws here and goes to the catch before any marker is added.
                var url = this.makeURL(order.CarAdLat.Value, order.CarAdLong.Value, order.AdLat, order.AdLong);
                DiemDi = new LatLng((double)order.CarAdLat, (double)order.CarAdLong);
                DiemDen = new LatLng((double)order.AdLat, (double)order.AdLong);
                b.Include(DiemDi); b.Include(DiemDen);
                bound = b.Build();
                // The padding is derived from the root view height. For a 1200 px view it is 200
                // px left and right and 400 px top and bottom. The bounds camera below adds 0
                // padding, so the map padding alone keeps the markers off the edges.
                mMap.SetPadding(_rootView.Height / 6, _rootView.Height / 3, _rootView.Height / 6, _rootView.Height / 3);
                markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle("Điểm đón KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.marker_start)));
                markerden = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDen).SetTitle("Điểm đến KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.marker_end)));
                mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                mMap.MyLocationEnabled = true;
                if (!string.IsNullOrEmpty(url))
                {
                    HttpClient hc = new HttpClient();
                    await Task.Run(() =>
                    {
                        // .Result blocks the pool thread started by Task.Run, not the UI thread.
                        var content = hc.GetStringAsync(url).Result;
                        if (!string.IsNullOrEmpty(content.ToString()))
                        {
                            GetListLatLng(content.ToString());
                            if (listLatLng != null && listLatLng.Length > 0)
                            {
                                myActivity.RunOnUiThread(() =>
                                {
                                    if (polyline != null) { polyline.Remove(); }
                                    // Distinct drops repeated points before the line is drawn and
                                    // measured.
                                    var arrayll = listLatLng.Distinct().ToArray();
                                    polyline = mMap.AddPolyline(new PolylineOptions().Add(arrayll));
                                    // ComputeLength returns metres, and the value is rounded up to
                                    // whole kilometres. For example, 12,345 m gives 12.345, which
                                    // becomes 13 and is stored in order.CarRouteLong for ShowBill
                                    // to display.
                                    var leng = SphericalUtil.ComputeLength(arrayll);
                                    order.CarRouteLong = short.Parse(Math.Ceiling(leng / 1000).ToString());
                                    string s = JsonConvert.SerializeObject(arrayll.Select(ll => new { latitude = ll.Latitude, longitude = ll.Longitude }), Formatting.Indented);
                                });
                            }
                            else
                            {
                                myActivity.RunOnUiThread(() => { CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAP_LB_ERROR", ""), CmmFunction.getTitle("MAIN_ERROR_NOTICE", "")); });
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi tải tuyến đường");
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAP_LB_ERROR", ""), CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""));
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        private void Show(object sender, GoogleMap.MapClickEventArgs e)
        {

        }
        /// <summary>
        /// Parses the Directions response with Newtonsoft, then hands the re-serialized text to
        /// Org.Json to read routes[0].overview_polyline.points. The URL asks for alternatives, but
        /// only the first route is used. Results go to listLatLng, which is also returned, and that
        /// field stays null when there are no routes.
        /// </summary>
        private LatLng[] GetListLatLng(string content)
        {
            listLatLng = null;
            object obj = JsonConvert.DeserializeObject(content);
            Org.Json.JSONObject json = new Org.Json.JSONObject(obj.ToString());
            Org.Json.JSONArray routeArray = json.GetJSONArray("routes");
            int lengtharray = routeArray.Length();
            if (lengtharray > 0)
            {
                Org.Json.JSONObject routes = routeArray.GetJSONObject(0);
                Org.Json.JSONObject overviewPolylines = routes.GetJSONObject("overview_polyline");
                string encodedString = overviewPolylines.GetString("points");
                listLatLng = decodePoly(encodedString).ToArray();
            }
            return listLatLng;
        }
        /// <summary>
        /// Decodes Google's encoded polyline format. Each character minus 63 gives a 6-bit chunk:
        /// the low 5 bits are data, added least-significant first, and 0x20 means another chunk
        /// follows. The lowest bit of the assembled value marks a negative number. Each decoded
        /// value is a delta added to the running latitude or longitude.
        /// </summary>
        private List<LatLng> decodePoly(string encoded)
        {
            List<LatLng> poly = new List<LatLng>();
            int index = 0, len = encoded.Length;
            int lat = 0, lng = 0;
            while (index < len)
            {
                int b, shift = 0, result = 0;
                do
                {
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
                // For example, "A" gives 65 - 63 = 2 with no continuation, which is even, so dlat
                // is 1, or +0.00001 degrees. "@" gives 1, which is odd, so dlat is ~0 = -1. A
                // string cut off in mid-value indexes past its end and throws, and OnMapReady's
                // catch turns that into the route error dialog.
                int dlat = ((result & 1) != 0 ? ~(result >> 1) : (result >> 1));
                lat += dlat;

                shift = 0;
                result = 0;
                do
                {
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
                int dlng = ((result & 1) != 0 ? ~(result >> 1) : (result >> 1));
                lng += dlng;
                // The running integers are scaled by 1e5 and rounded to 5 decimals, so a running
                // latitude of 3845000 becomes 38.45.
                LatLng p = new LatLng(Math.Round(((double)lat / Convert.ToDouble(1E5)), 5), Math.Round(((double)lng / Convert.ToDouble(1E5)), 5));
                poly.Add(p);
            }
            return poly;
        }
        /// <summary>
        /// Builds a Directions request for driving between the two points, with alternatives
        /// enabled. Each coordinate goes through ToGBString, so "lat,lng" uses a dot as the decimal
        /// separator whatever the device culture.
        /// </summary>
        public string makeURL(double sourcelat, double sourcelog, double destlat, double destlog)
        {
            String urlString = "";

            urlString += MainActivity.GoogleApi + "/maps/api/directions/json";
            urlString += "?origin=";// from
            urlString += ToGBString(sourcelat);
            urlString += ",";
            urlString += ToGBString(sourcelog);
            urlString += "&destination=";// to
            urlString += ToGBString(destlat);
            urlString += ",";
            urlString += ToGBString(destlog);
            urlString += "&sensor=false&mode=driving&alternatives=true";
            urlString += "&key=YOUR_GOOGLE_MAPS_API_KEY";
            return urlString;
        }
        /// <summary>
        /// Formats with en-GB number rules, so 21.0285 becomes "21.0285". Under a culture such as
        /// vi-VN, the default ToString would write "21,0285", which would merge with the comma
        /// between latitude and longitude.
        /// </summary>
        public String ToGBString(double value)
        {
            return value.ToString(CultureInfo.GetCultureInfo("en-GB").NumberFormat);
        }
    }
}
