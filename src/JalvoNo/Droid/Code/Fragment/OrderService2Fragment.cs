/*
 * Second step of placing an order: it shows the pending order's address, schedule, price breakdown
 * and voucher over a Google map, lets the user add a note, a bonus and photo attachments, and then
 * submits the order. OnCreateView binds the layout, calls SetData and requests the map. SetData
 * fetches the order details (and, on first display, a voucher) in the background, then fills the
 * labels on the UI thread; OnMapReady plots the home marker and the workers. The order object is
 * shared by every handler: SetData replaces it with the server's detailed copy, the note popup and
 * map editing write into it, and NEXT sends it. Attachments live in the static
 * MainActivity.lstFile list, filled by camera or gallery results and listed in the note popup's
 * RecyclerView. Every SetPopupView call stores its dialog in the single dig field, so a
 * DismissPopup that passes that field closes whichever popup was opened last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Provider;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Adapter;
using JalvoNo.Droid.Code.Class;
using Xamarin.Android.GestureImageView;
using Refractored.Controls;
using Java.IO;
using SQLite;
using Android.App;
using Android.Runtime;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// The fragment is its own callback for map readiness and camera moves. It is also the click
    /// listener for the camera/gallery chooser, through OnClick(IDialogInterface, int), and the
    /// text watcher that reformats the bonus amount field.
    /// </summary>
    public class OrderService2Fragment : Android.App.Fragment, IOnMapReadyCallback, IDialogInterfaceOnClickListener, Android.Gms.Maps.GoogleMap.IOnCameraChangeListener,ITextWatcher
    {
        /// <summary>
        /// Assigned in OnCreateView and nulled in OnDestroyView. It is used to post work to the UI
        /// thread, to navigate between fragments, and as the touch listener of every popup view.
        /// </summary>
        MainActivity myActivity;
        private View _rootView;
        View viewPopupPromotion;
        LayoutInflater _inflater;
        /// <summary>
        /// Holds the dialog most recently opened by SetPopupView or ShowSuccessPromotionCode.
        /// Button handlers pass this field to DismissPopup, so opening a second popup makes the
        /// first one unreachable through it.
        /// </summary>
        Dialog dig;
        /// <summary>
        /// Map child looked up in OnCreateView; OnDestroyView removes it with a transaction on the
        /// same FragmentManager.
        /// </summary>
        MapFragment mapFragment;
        /// <summary>
        /// Toggle state for ShowDetail: 0 means the summary is collapsed and the next call expands
        /// it, 1 means expanded. OnDestroyView resets it to 0.
        /// </summary>
        int showHide = 0;

        #region "Code behine"
        /// <summary>
        /// Parsed once when the instance is constructed; int.Parse throws if the "T1" setting is
        /// not a plain integer.
        /// </summary>
        private int countOrder = int.Parse(CmmFunction.getAppSetting("T1").ToString());
        /// <summary>
        /// Gate for SetData. At 0 the next SetData fetches a voucher first and may show the voucher
        /// notice. Every SetData UI pass sets it to 1, so a later recalculation (for example after
        /// BonusClick) reuses the voucher already loaded. OnCreateView resets it to 0.
        /// </summary>
        int tinhtoanorder = 1;
        /// <summary>
        /// Chooser entries for attachments: index 0 opens the camera and index 1 the gallery,
        /// matched by position in OnClick(IDialogInterface, int).
        /// </summary>
        String[] option = new string[] { CmmFunction.getTitle("REGISTER_AUTHEN_WORKER2", ""), CmmFunction.getTitle("REGISTER_AUTHEN_WORKER3", "") };
        /// <summary>
        /// Last formatted bonus amount without its currency suffix, written and compared by
        /// OnTextChanged.
        /// </summary>
        string current = "";

        /// <summary>
        /// Receives the detailed order from GetOrderDelail through ref; SetData swaps it into order
        /// when that call reports success.
        /// </summary>
        BeanOrder suborder = new BeanOrder();
        BeanOrder order;
        /// <summary>
        /// Filled by OfferOrder through ref in NEXT; its OrderObject is what the waiting screen
        /// receives.
        /// </summary>
        BeanSubOrder sub = new BeanSubOrder();
        ImageItem photoActtach = new ImageItem();
        /// <summary>
        /// Raw note text from the note popup. NEXT copies it into order.Notes when it is non-empty;
        /// OnDestroyView clears it.
        /// </summary>
        string tempNote = "";
        /// <summary>
        /// Raw bonus text as typed, including separators and currency sign. RemoveFormat strips it
        /// to digits before it is parsed into order.CustomerBonus.
        /// </summary>
        string tempBonus = "";
        string tempPromotion = "";
        #endregion

        #region "Control"
        GoogleMap mMap;
        ImageView imgReg2;
        ImageView imgInfoOrde2r, imgDesCosManO, imgDesDisCountO, imgDesCosTranO;
        LinearLayout btnShowDetail, layoutNoteex, layoutPromotionOrder, layoutDiscount, layout_additional_Info, layout_BT_Next, linear_lydotanggia;
        LinearLayout layoutTopp, btnShowDetailTemp, layoutcontent3, layoutcontent4, layoutAlpha, layoutBeta;
        Button btnRegNext;
        TextView lblStatusCount;
        RecyclerView recyclerFile;
        ImageView imgCenterMap;
        TextView lblServicesDetailTemp, lblDay, lblMonth,
                lblDayofWeek, lblHour, lblServicesDetail, lblPriceServices, lblPerioricValue, lblWorkDatesValue, lblCountDown,
                lblServicesPriceD, lblCostManage, lblCostTransport, lblTotalPer, lblDiscountValue, lblDiscountPirce, lblTotalFinal,
                lblTotalFinalValue, lblBOnusCUssValue, txtPromotionEx1, lblPromotionValueOrder2, tv_voucher, tv_lydotanggia;
        EditText txtNoteEx,txtAddressDetail;

        System.Threading.Timer timeCheck2;
        string ID, VUID, code;
        #endregion

        long tempPromotionValue = 0;
        long lnTempBonus = 0;

        private Marker currentPOSMarker;
        private LatLng NewPOSMarker;
        /// <summary>
        /// Static, so shared by every instance. OnClick(IDialogInterface, int) sets it to the new
        /// camera output file before starting the capture, and OnActivityResult reads it back for
        /// request code 0.
        /// </summary>
        public static Java.IO.File _file;
        /// <summary>
        /// Static folder for camera output. It is only created when a camera app exists (see
        /// OnCreateView), and OnClick(IDialogInterface, int) names new photos inside it.
        /// </summary>
        public static Java.IO.File _dir;
        /// <summary>
        /// True while the user is choosing a new address by panning the map. Map taps toggle it in
        /// MMap_MapClick, and OnCameraChange only reverse-geocodes while it is true.
        /// </summary>
        bool isShowMap;
        ProviderOrder voucherOrder = new ProviderOrder();
        /// <summary>
        /// Voucher applied to this order. Its remaining uses, ApplyNumMax minus ApplyNum, cap how
        /// many sessions get its Value deducted in SetData and ShowDetail.
        /// </summary>
        BeanVourcherUser vourcherUser = new BeanVourcherUser();
        /// <summary>
        /// Voucher discount last computed by ShowDetail: Value times the smaller of the session
        /// count and the remaining uses.
        /// </summary>
        long giamgia = 0;

        /// <summary>
        /// Parameterless constructor for fragment re-instantiation; it assigns no order, and every
        /// view method reads order.
        /// </summary>
        public OrderService2Fragment()
        {
        }

        public OrderService2Fragment(BeanOrder order)
        {
            this.order = order;
        }
        /// <summary>
        /// Any non-zero value stops OnActivityCreated from reopening a saved outcome popup.
        /// OnDestroyView resets it to 0.
        /// </summary>
        int isNew = 0;
        /// <summary>
        /// When true, NEXT offers the order only to the worker justOneID and OnMapReady plots only
        /// that worker. RandomOrder clears it to offer the order to everyone.
        /// </summary>
        bool justOne = false;
        string justOneID = null;
        /// <summary>
        /// Chains to the order constructor, then stores the service category (used by the info
        /// screen and the voucher notice) and the single-worker options.
        /// </summary>
        public OrderService2Fragment(BeanOrder order, BeanServiceCategory obj, int _isNew = 0, bool _justOne = false, string _justOneID = null)
            : this(order)
        {
            this.obj = obj;
            this.isNew = _isNew;
            this.justOne = _justOne;
            this.justOneID = _justOneID;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Runs after OnCreateView, so _inflater and _rootView already exist for the popups. The
        /// "waitting" string in MainActivity's saved bundle picks one of three outcome popups for
        /// an earlier submission; any other value, or a non-zero isNew, shows nothing.
        /// </summary>
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            Bundle mBundle = myActivity.getSavedMainFragmentState();
            if (mBundle != null && this.isNew == 0)
            {
                // "-1" opens the no-result popup for the saved order ID. That popup offers to
                // resubmit, to wait (WaitingOrders), to change the time, or to close.
                if (mBundle.GetString("waitting") == "-1")
                {
                    //Hết người nhận việc
                    ShowNoResult(mBundle.GetString("ID"));
                }
                else if (mBundle.GetString("waitting") == "-2")
                {
                    //không đủ người làm
                    int count = 0;
                    // Only a positive worker count is passed on; zero or a negative value leaves
                    // count at 0 for the message.
                    if (int.Parse(mBundle.GetInt("countWorker").ToString()) > 0)
                    {
                        count = mBundle.GetInt("countWorker");
                    }
                    ShowNotEnough(count);
                }
                else if (mBundle.GetString("waitting") == "-3")
                {
                    // "-3" reports that the favourite worker declined; the popup is skipped when
                    // no worker name was saved.
                    if (!string.IsNullOrEmpty(mBundle.GetString("nameWorker")))
                    {
                        ShowNotFoundFav(mBundle.GetString("nameWorker"));
                    }
                }
            }
        }

        /// <summary>
        /// Binds every control, wires the handlers, fills the order data and requests the map. Any
        /// exception is logged and the method returns null, leaving the fragment without a view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                #region "Control createview"
                _inflater = inflater;
                myActivity = (MainActivity)base.Activity;
                vourcherUser = new BeanVourcherUser();
                // A new view always recomputes from scratch: SetData will fetch a voucher and may
                // show the voucher notice again.
                tinhtoanorder = 0;
                // Inflated without a parent; the fragment manager attaches the returned view.
                _rootView = inflater.Inflate(Resource.Layout.OrderService2Layout, null);
                #region "Control"
                imgReg2 = _rootView.FindViewById<ImageView>(Resource.Id.imgReg2);
                imgInfoOrde2r = _rootView.FindViewById<ImageView>(Resource.Id.imgInfoOrde2r); ;
                imgCenterMap = _rootView.FindViewById<ImageView>(Resource.Id.imgCenterMap);
                // The centre crosshair stays hidden until a map tap enters address-picking mode.
                imgCenterMap.Visibility = Android.Views.ViewStates.Invisible;
                imgInfoOrde2r.Click += ImgInfoOrde2r_Click;
                btnShowDetail = _rootView.FindViewById<LinearLayout>(Resource.Id.btnShowDetail);
                layoutTopp = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutTopp);
                layoutcontent4 = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutcontent4);
                layoutcontent3 = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutcontent3);
                layoutAlpha = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutAlpha);
                layout_additional_Info = _rootView.FindViewById<LinearLayout>(Resource.Id.layout_additional_Info);
                layout_BT_Next = _rootView.FindViewById<LinearLayout>(Resource.Id.layout_BT_Next);

                btnShowDetailTemp = _rootView.FindViewById<LinearLayout>(Resource.Id.btnShowDetailTemp);
                lblServicesDetailTemp = _rootView.FindViewById<TextView>(Resource.Id.lblServicesDetailTemp);
                // Start in the collapsed state that ShowDetail expects when showHide is 0.
                layoutAlpha.Visibility = ViewStates.Gone;
                layoutTopp.Visibility = ViewStates.Gone;
                btnShowDetailTemp.Visibility = ViewStates.Gone;

                // Found through the fragment manager rather than the inflated view; OnDestroyView
                // removes it through the same manager.
                mapFragment = FragmentManager.FindFragmentById<MapFragment>(Resource.Id.mapNewOrderS2);

                btnRegNext = _rootView.FindViewById<Button>(Resource.Id.btnRegNext);
                layoutNoteex = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutNoteex2);
                layoutPromotionOrder = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutPromotionOrder2);
                txtNoteEx = _rootView.FindViewById<EditText>(Resource.Id.txtNoteEx2);
                #region
                // Not focusable, so a tap opens the note popup through the click handler instead
                // of the keyboard.
                txtNoteEx.Focusable = false;
                #endregion
                txtAddressDetail = _rootView.FindViewById<EditText>(Resource.Id.txtAddressDetail);
                // Also not focusable: a tap on the address runs Layoutcontent3_Click, which goes
                // back instead of editing. Address changes come from map picking.
                txtAddressDetail.Focusable = false;
                lblDay = _rootView.FindViewById<TextView>(Resource.Id.lblDay);
                lblMonth = _rootView.FindViewById<TextView>(Resource.Id.lblMonth);
                lblDayofWeek = _rootView.FindViewById<TextView>(Resource.Id.lblDayofWeek);
                lblHour = _rootView.FindViewById<TextView>(Resource.Id.lblHour);
                lblServicesDetail = _rootView.FindViewById<TextView>(Resource.Id.lblServicesDetail);
                lblPriceServices = _rootView.FindViewById<TextView>(Resource.Id.lblPriceServices);
                lblPerioricValue = _rootView.FindViewById<TextView>(Resource.Id.lblPerioricValue);
                lblWorkDatesValue = _rootView.FindViewById<TextView>(Resource.Id.lblWorkDatesValue);
                lblCountDown = _rootView.FindViewById<TextView>(Resource.Id.lblCountDown);
                lblStatusCount = _rootView.FindViewById<TextView>(Resource.Id.lblStatusCount);
                layoutBeta = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutBeta);

                lblServicesPriceD = _rootView.FindViewById<TextView>(Resource.Id.lblServicesPriceD);
                lblCostManage = _rootView.FindViewById<TextView>(Resource.Id.lblCostManage);
                lblCostTransport = _rootView.FindViewById<TextView>(Resource.Id.lblCostTransport);
                lblTotalPer = _rootView.FindViewById<TextView>(Resource.Id.lblTotalPer);
                lblDiscountValue = _rootView.FindViewById<TextView>(Resource.Id.lblDiscountValue);
                lblDiscountPirce = _rootView.FindViewById<TextView>(Resource.Id.lblDiscountPirce);
                lblTotalFinal = _rootView.FindViewById<TextView>(Resource.Id.lblTotalFinal);
                lblTotalFinalValue = _rootView.FindViewById<TextView>(Resource.Id.lblTotalFinalValue);
                layoutDiscount = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutDiscount);
                #region
                imgDesCosManO = _rootView.FindViewById<ImageView>(Resource.Id.imgDesCosManO);
                imgDesCosManO.Click += ImgDesCosManO_Click;
                imgDesDisCountO = _rootView.FindViewById<ImageView>(Resource.Id.imgDesDisCountO);
                imgDesDisCountO.Click += ImgDesDisCountO_Click;
                imgDesCosTranO = _rootView.FindViewById<ImageView>(Resource.Id.imgDesCosTranO);
                imgDesCosTranO.Click += ImgDesCosTranO_Click;
                #endregion
                lblBOnusCUssValue = _rootView.FindViewById<TextView>(Resource.Id.lblBOnusCUssValue);
                tv_lydotanggia = _rootView.FindViewById<TextView>(Resource.Id.tv_lydotanggia);
                linear_lydotanggia = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_lydotanggia);
                // The reason row stays hidden until SetData finds a negative TotalPriceDiscount,
                // meaning a surcharge.
                linear_lydotanggia.Visibility = ViewStates.Gone;
                lblPromotionValueOrder2 = _rootView.FindViewById<TextView>(Resource.Id.lblPromotionValueOrder2);
                #endregion

                #region "Event"
                // The top panel, the temporary button and the detail button all toggle the same
                // summary through ShowDetail.
                layoutTopp.Click += delegate
                {
                    ShowDetail(txtAddressDetail, layoutNoteex, btnShowDetail, btnShowDetailTemp, layoutTopp, layoutcontent3, layoutcontent4, lblBOnusCUssValue, lblPromotionValueOrder2, lblTotalFinalValue, lblPriceServices);
                };
                btnShowDetailTemp.Click += delegate
                {
                    ShowDetail(txtAddressDetail, layoutNoteex, btnShowDetail, btnShowDetailTemp, layoutTopp, layoutcontent3, layoutcontent4, lblBOnusCUssValue, lblPromotionValueOrder2, lblTotalFinalValue, lblPriceServices);
                };
                btnShowDetail.Click += delegate
                {
                    ShowDetail(txtAddressDetail, layoutNoteex, btnShowDetail, btnShowDetailTemp, layoutTopp, layoutcontent3, layoutcontent4, lblBOnusCUssValue, lblPromotionValueOrder2, lblTotalFinalValue, lblPriceServices);
                };
                txtNoteEx.Click += (ss, vv) =>
                {
                    LayoutNoteex_Click(txtNoteEx, tv_voucher, lblTotalFinalValue, lblPriceServices);
                };
                // tv_voucher is bound here, after the note handler above; that handler only reads
                // it when clicked, by which time it is set.
                tv_voucher = _rootView.FindViewById<TextView>(Resource.Id.tv_voucher);
                tv_voucher.Click += (ss, vv) =>
                {
                    ShowPromotionCode_Click();
                };
                // Tapping the address or the schedule panels returns to the previous step and
                // drops the attachments.
                txtAddressDetail.Click += Layoutcontent3_Click;
                layoutcontent3.Click += Layoutcontent3_Click;
                layoutcontent4.Click += Layoutcontent3_Click;

                imgReg2.Click += ImgReg2_Click;
                btnRegNext.Click += (ots, s) =>
                {
                    NEXT();
                };


                // layoutcontent4 holds the repeat schedule and only matters for recurring orders
                // (WeekDays > 0). Invisible keeps its space in the layout.
                if (order.WeekDays > 0)
                {
                    layoutcontent4.Visibility = ViewStates.Visible;
                }
                else
                {
                    layoutcontent4.Visibility = ViewStates.Invisible;
                }
                // SetData is async void: it returns at its first await, so the labels are filled
                // later on the UI thread, after this method has returned the view.
                SetData(txtAddressDetail, lblDay, lblMonth, lblDayofWeek, lblHour, lblServicesDetailTemp, lblServicesDetail,
                        lblPriceServices, lblPerioricValue, lblWorkDatesValue, lblServicesPriceD, lblCostManage, lblCostTransport,
                        lblTotalPer, lblDiscountValue, lblDiscountPirce, lblTotalFinal, lblTotalFinalValue, layoutDiscount, lblBOnusCUssValue);
                #endregion

                // OnMapReady is called back later with the map instance.
                mapFragment.GetMapAsync(this);
                // The picture folder is only created when some activity can handle image capture.
                if (IsThereAnAppToTakePictures())
                {
                    CreateDirectoryForPictures();
                }
                CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
                #endregion
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "OrderService2Fragment - OnCreateView", ex.ToString());
            }
            return null;
        }

        private void ViewConfiguration()
        {

        }

        private void HandleAction()
        {

        }

        /// <summary>
        /// Returns to the previous fragment and clears the shared attachment list, so photos added
        /// here do not carry over.
        /// </summary>
        private void Layoutcontent3_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment(null);
                    MainActivity.lstFile = null;
                });

            }
            catch (Exception ee)
            {
            }
        }

        /// <summary>
        /// Opens the popup for the note, the bonus amount and the attachments. The popup's OK
        /// button hands its fields to BonusClick, which writes them into order and recomputes the
        /// prices.
        /// </summary>
        private void LayoutNoteex_Click(EditText noteEx, TextView promotionCode, TextView lblTotalFinalValue, TextView lblPriceServices)
        {
            try
            {

                View viewPopupVoucher = _inflater.Inflate(Resource.Layout.CmmNoteOrderLayout, null);
                EditText txtNoteB = viewPopupVoucher.FindViewById<EditText>(Resource.Id.txtNoteFav);
                #region
                txtNoteB.SetHint(Resource.String.cmm_order_notehintb);
                // The saved temporary note goes in first, but any non-null order.Notes then
                // overwrites it.
                if (!string.IsNullOrEmpty(tempNote))
                {
                    txtNoteB.Text = tempNote;
                }
                if (order.Notes != null)
                {
                    txtNoteB.Text = order.Notes;
                }

                // Kept in a field because OnTextChanged rewrites this box's text.
                txtBonusCustomer = viewPopupVoucher.FindViewById<EditText>(Resource.Id.txtnBonusCustomer);
                // The fragment reformats the amount on each change; see OnTextChanged.
                txtBonusCustomer.AddTextChangedListener(this);

                if (order.CustomerBonus != 0)
                {
                    // A zero bonus leaves the box empty; otherwise it shows the formatted amount
                    // with the dong suffix.
                    txtBonusCustomer.Text = CmmFunction.formatNumberInt(order.CustomerBonus, "") + "đ";

                }

                EditText txtCamera = viewPopupVoucher.FindViewById<EditText>(Resource.Id.etCamera);
                recyclerFile = viewPopupVoucher.FindViewById<RecyclerView>(Resource.Id.rcFile);

                // Not focusable, so a tap opens the camera/gallery chooser instead of the
                // keyboard.
                txtCamera.Focusable = false;
                txtCamera.Click += TxtCamera_Click;
                Button btnBonus = viewPopupVoucher.FindViewById<Button>(Resource.Id.btnOk);

                btnBonus.Click += delegate
                {
                    BonusClick(viewPopupVoucher, btnBonus, txtBonusCustomer, txtNoteB, noteEx);
                };
                // Requires recyclerFile, assigned just above from this popup; it lists any
                // attachments already in MainActivity.lstFile.
                SetDataRecyclerView();
                // -2 sizes the dialog to the screen height minus 300 px and the width minus 50 px.
                SetPopupView(viewPopupVoucher, -2, null);
                #endregion
            }
            catch (Exception ee)
            {

            }

        }

        /// <summary>
        /// Opens the voucher picker with mode 1, the current order and the parsed voucher ID.
        /// </summary>
        void ShowPromotionCode_Click()
        {
            try
            {
                VoucherFragment vourcher = new VoucherFragment(1, order, ID);
                myActivity.ShowFragment(FragmentManager, vourcher, "Voucher");

            }
            catch (Exception ee) { }
        }
        /// <summary>
        /// Looks up the code currently shown in tv_voucher in the local BeanPromotionCode table and
        /// shows it in a centred dialog. The dialog is stored in dig and closed by its button.
        /// </summary>
        void ShowSuccessPromotionCode()
        {
            View popupVoucherSuccess = _inflater.Inflate(Resource.Layout.CmmChooseVoucherSuccessLayout, null);

            TextView tvPopupVoucherSuccess = popupVoucherSuccess.FindViewById<TextView>(Resource.Id.tvCode);
            TextView tvDescriptionVoucherSuccess = popupVoucherSuccess.FindViewById<TextView>(Resource.Id.tvDescription);
            Button btnPopupVoucherSuccess = popupVoucherSuccess.FindViewById<Button>(Resource.Id.btnChooseVoucher);
            List<BeanPromotionCode> promocode = new List<BeanPromotionCode>();


            // A local SQLite connection opened for one query and closed right after.
            SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath, true);
            string spa = tv_voucher.Text;
            string spaq = string.Format("SELECT * FROM BeanPromotionCode WHERE PromotionCode = ?");


            // The code is bound as the ? parameter rather than pasted into the SQL. Only the first
            // matching row is used; with no match the dialog keeps the layout's default text.
            promocode = db.Query<BeanPromotionCode>(spaq, spa);
            db.Close();
            if (promocode.Count > 0)
            {
                if (!string.IsNullOrEmpty(promocode[0].PromotionCode))
                {
                    tvPopupVoucherSuccess.Text = promocode[0].PromotionCode;
                }
                if (!string.IsNullOrEmpty(promocode[0].Description))
                {
                    tvDescriptionVoucherSuccess.Text = promocode[0].Description;
                }
            }

            if (popupVoucherSuccess != null)
            {

                dig = new Dialog(_rootView.Context);
                Window window = dig.Window;
                dig.RequestWindowFeature(1);
                dig.SetCanceledOnTouchOutside(false);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);

                DisplayMetrics display = Resources.DisplayMetrics;
                ViewGroup.LayoutParams layoutParams = popupVoucherSuccess.LayoutParameters;
                dig.SetContentView(popupVoucherSuccess);
                dig.Show();

                WindowManagerLayoutParams wlp = window.Attributes;
                // The window is resized after Show: screen height minus 650 px and width minus 50
                // px.
                wlp.Height = display.HeightPixels - 650;
                wlp.Width = display.WidthPixels - 50;
                window.Attributes = wlp;

                window.SetBackgroundDrawable((Drawable)new ColorDrawable(Color.Transparent));
                if (btnPopupVoucherSuccess != null)
                {
                    btnPopupVoucherSuccess.Click += delegate
                    {
                        DismissPopup(popupVoucherSuccess, dig);
                    };
                }
                popupVoucherSuccess.SetOnTouchListener(myActivity);
            }
        }

        /// <summary>
        /// Shows v in a borderless, transparent-backed dialog and records it in dig. heigth is a
        /// size code, not pixels: -1 bottom-aligned with the width minus 50 px, -2 the height minus
        /// 300 and the width minus 50, -3 full screen; any other value keeps the dialog's default
        /// size. An optional close view dismisses it.
        /// </summary>
        void SetPopupView(View v, int heigth, View close)
        {
            if (v != null)
            {
                // Overwrites dig, so later DismissPopup calls that pass dig reach this dialog
                // only.
                dig = new Dialog(_rootView.Context);
                Window window = dig.Window;
                dig.RequestWindowFeature(1);
                dig.SetCanceledOnTouchOutside(false);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);

                DisplayMetrics display = Resources.DisplayMetrics;
                ViewGroup.LayoutParams layoutParams = v.LayoutParameters;
                dig.SetContentView(v);
                dig.Show();

                WindowManagerLayoutParams wlp = window.Attributes;

                if (heigth == -1)
                {
                    wlp.Gravity = GravityFlags.Bottom;
                    wlp.VerticalWeight = 0.77f;
                    wlp.Width = display.WidthPixels - 50;
                }

                if (heigth == -3)
                {
                    wlp.Height = display.HeightPixels;
                    wlp.Width = display.WidthPixels;
                }

                if (heigth == -2)
                {
                    wlp.Height = display.HeightPixels - 300;
                    wlp.Width = display.WidthPixels - 50;
                }

                // Attributes are applied after Show, once the window exists.
                window.Attributes = wlp;

                window.SetBackgroundDrawable((Drawable)new ColorDrawable(Color.Transparent));
                if (close != null)
                {
                    close.Click += delegate
                    {
                        DismissPopup(v, dig);
                    };
                }

                // The activity receives the popup view's touch events.
                v.SetOnTouchListener(myActivity);
            }
        }

        /// <summary>
        /// Dismisses and disposes the dialog, then detaches v from its parent so the inflated view
        /// is no longer held by the dialog's window. A null dialog leaves everything untouched.
        /// </summary>
        void DismissPopup(View v, Dialog dig)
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
        /// Like SetPopupView but with a local dialog, not stored in dig: the height is the screen
        /// height minus 850 px, the width minus 10 px, and only the cancel control is wired to
        /// close it.
        /// </summary>
        void SetPopupViewpromotion(View viewPopupPro, RelativeLayout imgOkVoucher, RelativeLayout imgCancelVoucher)
        {
            if (viewPopupPro != null)
            {
                Dialog digs = new Dialog(_rootView.Context);
                Window window = digs.Window;
                digs.RequestWindowFeature(1);
                digs.SetCanceledOnTouchOutside(false);
                digs.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);

                DisplayMetrics display = Resources.DisplayMetrics;
                ViewGroup.LayoutParams layoutParams = viewPopupPro.LayoutParameters;
                digs.SetContentView(viewPopupPro);
                digs.Show();

                WindowManagerLayoutParams wlp = window.Attributes;
                wlp.Height = display.HeightPixels - 850;
                wlp.Width = display.WidthPixels - 10;
                window.Attributes = wlp;

                window.SetBackgroundDrawable((Drawable)new ColorDrawable(Color.Transparent));

                if (imgCancelVoucher != null)
                {
                    imgCancelVoucher.Click += delegate
                    {
                        DismissPopup(viewPopupPro, digs);
                    };
                }

            }
        }
        #region "Event"
        /// <summary>
        /// Service category passed in through the constructor. The info screen receives it, and its
        /// Title fills the voucher notice.
        /// </summary>
        BeanServiceCategory obj;

        /// <summary>
        /// Reads the order's service from the local database by ServiceId and opens its description
        /// screen; with no match nothing happens.
        /// </summary>
        void ImgInfoOrde2r_Click(object sender, EventArgs e)
        {
            try
            {
                BeanService service = new BeanService();
                SQLiteConnection conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
                String sql = "SELECT * FROM BeanService where BeanService.ID = ? ";
                List<BeanService> services = conn.Query<BeanService>(sql, order.ServiceId);
                conn.Close();
                if (services != null && services.Count > 0)
                {
                    DescriptionServiceFragment dr = new DescriptionServiceFragment(null, obj, services[0], true);
                    myActivity.ShowFragment(FragmentManager, dr, "descriptionService");
                }
            }
            catch (Exception ee) { }
        }
        private void ImgDesCosTranO_Click(object sender, EventArgs e)
        {
            View _popupViews = null;
            // Shows a one-button explanation of the travel cost. The OnClick(View, Dialog)
            // callback dismisses it.
            _popupViews = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("CMM_TEXT_21", "Phí đi lại"), CmmFunction.getTitle("CMM_PHIDILAI_QUESTION", "Phí đi lại là mức phí Alnefen đề nghị khách hàng hỗ trợ người lao động. Tuy nhiên, tại thời điểm hiện nay, Alnefen sẽ hỗ trợ người lao động chi phí này và miễn phí hoàn toàn cho khách hàng."), CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick, _rootView.Context, Resources.DisplayMetrics);
        }

        private void ImgDesDisCountO_Click(object sender, EventArgs e)
        {
            View _popupViews = null;
            // A non-negative TotalPriceDiscount is explained as a discount, a negative one as a
            // surcharge, the same sign rule SetData uses.
            if (order.TotalPriceDiscount >= 0)
            {
                _popupViews = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá"), CmmFunction.getTitle("CMM_GIAMGIAM_QUESTION", "Đây là mức giảm giá hỗ trợ khách hàng từ Alnefen"), CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick, _rootView.Context, Resources.DisplayMetrics);
            }
            else
            {
                _popupViews = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá"), CmmFunction.getTitle("CMM_TANGGIA_QUESTION", "Đây là mức phí phát sinh khi đơn hàng đặt vào ngày thường ngoài giờ hành chính hoặc ngày Thứ 7, Chủ Nhật"), CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick, _rootView.Context, Resources.DisplayMetrics);
            }
        }

        private void ImgDesCosManO_Click(object sender, EventArgs e)
        {
            View _popupViews = null;
            _popupViews = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("CMM_TEXT_20", "Phí quản lý"), CmmFunction.getTitle("CMM_PHIQUANLY_QUESTION", "Đây là mức phí nhỏ Alnefen thu của khách hàng để duy trì hệ thống và để bù đắp chi phí trong một số trường hợp đặc biệt ví dụ như giờ cao điểm hoặc các ngày lễ Tết."), CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick, _rootView.Context, Resources.DisplayMetrics);

        }

        void OnClick(View v, Dialog dig2)
        {
            DismissPopup(v, dig2);
        }

        /// <summary>
        /// Creates a CameraApp folder under the public Pictures directory if it does not exist yet;
        /// photo files are later created inside it.
        /// </summary>
        void CreateDirectoryForPictures()
        {
            _dir = new Java.IO.File(
                Android.OS.Environment.GetExternalStoragePublicDirectory(
                    Android.OS.Environment.DirectoryPictures), "CameraApp");
            if (!_dir.Exists())
            {
                _dir.Mkdirs();
            }
        }

        /// <summary>
        /// true hides the action button and detail panels and shows the disabled layoutAlpha
        /// overlay; false restores them. The recurring panel is only touched when WeekDays &gt; 0.
        /// </summary>
        void ChangeLayout(Boolean status, LinearLayout layoutAlpha, Button btnRegNext, LinearLayout layoutcontent3, LinearLayout layoutcontent4, LinearLayout layoutTopp, LinearLayout layoutBeta)
        {
            if (status)
            {
                btnRegNext.Visibility = ViewStates.Invisible;
                layoutcontent3.Visibility = ViewStates.Invisible;
                layoutTopp.Visibility = ViewStates.Gone;
                btnShowDetailTemp.Visibility = ViewStates.Gone;
                if (order.WeekDays > 0)
                {
                    layoutcontent4.Visibility = ViewStates.Invisible;
                }
                layoutAlpha.Visibility = ViewStates.Visible;
                layoutAlpha.Enabled = false;
                layoutAlpha.Focusable = false;
                layoutBeta.Enabled = false;
            }
            else
            {
                btnRegNext.Visibility = ViewStates.Visible;
                layoutcontent3.Visibility = ViewStates.Visible;
                if (order.WeekDays > 0)
                {
                    layoutcontent4.Visibility = ViewStates.Visible;
                }
                layoutAlpha.Visibility = ViewStates.Invisible;
                layoutBeta.Enabled = true;
                layoutAlpha.Enabled = true;
            }
        }

        /// <summary>
        /// Recomputes and displays the order. It clears ID, VUID and code, optionally loads a
        /// voucher (the auto voucher if MainActivity.chooseVoucher is empty, otherwise the chosen
        /// one), fetches details into suborder, then fills every label on the UI thread. Both
        /// branches share the same display steps; only the first can show the voucher notice. A
        /// spinner blocks input until the UI pass runs.
        /// </summary>
        async void SetData(EditText txtAddressDetail, TextView lblDay, TextView lblMonth,
                        TextView lblDayofWeek, TextView lblHour, TextView lblServicesDetailTemp, TextView lblServicesDetail, TextView lblPriceServices, 
                        TextView lblPerioricValue, TextView lblWorkDatesValue,
                        TextView lblServicesPriceD, TextView lblCostManage, TextView lblCostTransport, TextView lblTotalPer,
                        TextView lblDiscountValue, TextView lblDiscountPirce, TextView lblTotalFinal, TextView lblTotalFinalValue, LinearLayout layoutDiscount, TextView lblBOnusCUssValue)
        {
            ProgressDialog _progressing = null;
            try
            {
                TextView lblSumTime = _rootView.FindViewById<TextView>(Resource.Id.lblSumTime);
                LinearLayout promotion = _rootView.FindViewById<LinearLayout>(Resource.Id.promotion2);

                voucherOrder = new ProviderOrder();
                bool result = false;

                ID = null;
                VUID = null;
                code = null;

                // Empty means no voucher was picked on the voucher screen, so the service's
                // automatic voucher is requested instead.
                string voucher = MainActivity.chooseVoucher;
                if (string.IsNullOrEmpty(voucher))
                {
                    _progressing = new ProgressDialog(myActivity);
                    _progressing.Indeterminate = true;
                    _progressing.SetProgressStyle(ProgressDialogStyle.Spinner);
                    _progressing.SetMessage(CmmFunction.getTitle("MESS_PLEASE_WAIT", ""));
                    _progressing.SetCancelable(false);
                    _progressing.Show();

                    // Network calls run off the UI thread; every view update is posted back
                    // through RunOnUiThread.
                    await Task.Run(() =>
                    {
                        if (tinhtoanorder == 0)
                        {
                            // Only on the first computation (tinhtoanorder 0). A returned ID of 0
                            // means no voucher applies, and VoucherId and VUID are left unset.
                            vourcherUser = voucherOrder.GetVoucherAuto(order.ServiceId.ToString());
                            if (vourcherUser.ID != 0)
                            {
                                order.VoucherId = vourcherUser.ID;
                                VUID = vourcherUser.ID.ToString();
                            }
                        }


                        // Fills suborder through ref; the result decides later whether order is
                        // replaced.
                        result = voucherOrder.GetOrderDelail(order, ref suborder);

                        myActivity.RunOnUiThread(() =>
                        {
                            if (_progressing != null)
                            {
                                _progressing.Dismiss();
                            }

                            // A voucher ID sets the code in green; otherwise the placeholder text
                            // in grey. Later checks compare tv_voucher.Text with that placeholder
                            // to decide whether a voucher is applied.
                            if (vourcherUser.ID != 0)
                            {
                                tv_voucher.SetTextColor(Color.ParseColor("#4BC784"));
                                tv_voucher.Text = vourcherUser.VoucherCode;
                            }
                            else
                            {
                                tv_voucher.Text = "Mã khuyến mãi";
                                tv_voucher.SetTextColor(Color.ParseColor("#afafaf"));
                            }
                            #region "Wayen"
                            // bonus value customer 
                            if (order.CustomerBonus > 0)
                            {
                                // The label shows the bonus per session, for example 60,000 over 3
                                // sessions gives 20,000; it uses the order as it was before the
                                // swap below.
                                lblBOnusCUssValue.Text = CmmFunction.formatNumberInt(order.CustomerBonus / order.ServiceNum, "");
                            }
                            else
                            {
                                lblBOnusCUssValue.Text = "0";
                            }

                            txtAddressDetail.Text = order.Address;

                            lblDay.Text = order.StartDate.Value.ToString("dd");
                            lblHour.Text = order.StartDate.Value.ToString("HH:mm");

                            // Month and weekday names are formatted with the Vietnamese culture.
                            lblMonth.Text = order.StartDate.Value.ToString("MMMM", CultureInfo.CreateSpecificCulture("vi-VN")).getTextFromStr().Trim();
                            lblDayofWeek.Text = order.StartDate.Value.ToString("dddd", CultureInfo.CreateSpecificCulture("vi-VN"));

                            // The periodic pattern and end date are shown only for recurring
                            // orders that have a DueDate.
                            if (order.WeekDays > 0)
                            {
                                if (order.DueDate != null)
                                {
                                    lblPerioricValue.Text = CmmFunction.calculatorPeriodic((int)order.WeekDays);
                                    lblWorkDatesValue.Text = order.DueDate.Value.Date.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);

                                }
                            }

                            lblServicesDetailTemp.Text = order.ServiceTitle;
                            lblServicesDetail.Text = order.ServiceTitle + " x " + order.ServiceNum + " buổi";

                            if (result)
                            {
                                // From here on, order is the server's detailed copy, so its price
                                // fields feed the breakdown and every later handler.
                                order = suborder;

                            }


                            // A negative TotalPriceDiscount is a surcharge: the reason row is
                            // shown and the amounts below are negated for display.
                            if (order.TotalPriceDiscount < 0)
                            {
                                linear_lydotanggia.Visibility = ViewStates.Visible;
                                tv_lydotanggia.Text = CmmFunction.getTitle("CMM_TANGGIA_QUESTION", "Tăng giá");
                            }
                            if (order.TotalPriceDiscount >= 0)
                            {
                                // Without a ParentId the label shows a bare "(%)"; with one it
                                // includes PercentDiscount.
                                if (order.ParentId == null)
                                {
                                    lblDiscountPirce.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá") + " (%)";
                                }
                                else
                                {
                                    lblDiscountPirce.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá") + " (" + order.PercentDiscount + "%)";
                                }
                                if (order.PriceDiscount != 0)
                                {
                                    lblDiscountValue.Text = CmmFunction.formatNumberInt(order.TotalPriceDiscount / order.ServiceNum, "");
                                    // phi_tanggiam keeps the negated PriceDiscount for ShowDetail.
                                    // When PriceDiscount is 0 in this branch, it keeps its
                                    // previous value.
                                    phi_tanggiam = order.PriceDiscount * -1;
                                }

                            }
                            else
                            {
                                if (order.ParentId == null)
                                {
                                    lblDiscountPirce.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá") + " (%)";
                                }
                                else
                                {
                                    lblDiscountPirce.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá") + " (" + order.PercentDiscount * -1 + "%)";
                                }
                                // The surcharge is negated and divided per session, for example
                                // TotalPriceDiscount -90,000 over 3 sessions displays 30,000.
                                lblDiscountValue.Text = CmmFunction.formatNumberInt(order.TotalPriceDiscount * -1 / order.ServiceNum, "");
                                phi_tanggiam = order.PriceDiscount * -1;
                            }

                            long cost = ((order.PriceService + order.CostTransport + order.CostManage + (long)phi_tanggiam) * order.PersonNum);

                            int sobuoi;

                            // A one-off order counts as one session; a recurring one counts
                            // sessions between StartDate and DueDate with CalculateSoBuoi.
                            if (order.WeekDays == null || order.WeekDays == 0)
                            {
                                sobuoi = 1;
                            }
                            else
                            {
                                sobuoi = CalculateSoBuoi((int)order.WeekDays);
                            }

                            long total_price = 0;
                            // The voucher is deducted only while tv_voucher shows a real code, not
                            // the placeholder.
                            if (vourcherUser != null && !tv_voucher.Text.Equals("Mã khuyến mãi"))
                            {
                                // The deduction covers the smaller of sobuoi and the remaining
                                // uses. Example: Price 600,000, bonus 20,000 × 3 sessions, Value
                                // 50,000, ApplyNumMax 5, ApplyNum 3 → 2 uses remain and sobuoi is
                                // 3, so the next branch gives 600,000 + 60,000 − 100,000 =
                                // 560,000.
                                if (sobuoi < vourcherUser.ApplyNumMax - vourcherUser.ApplyNum)
                                {
                                    total_price = order.Price + (order.CustomerBonus * order.ServiceNum) - vourcherUser.Value * sobuoi;
                                }
                                if (sobuoi >= vourcherUser.ApplyNumMax - vourcherUser.ApplyNum)
                                {

                                    total_price = order.Price + (order.CustomerBonus * order.ServiceNum) - vourcherUser.Value * (vourcherUser.ApplyNumMax - vourcherUser.ApplyNum);
                                }
                            }
                            else
                            {
                                total_price = order.Price + (order.CustomerBonus * order.ServiceNum);
                            }

                            lblSumTime.Text = CmmFunction.getTitle("ORDERFINISH_LB_SUMTIMEPER", "") + " x " + order.PersonNum + " " + CmmFunction.getTitle("ORDER_LB_PERSIONAL", "");
                            lblTotalFinal.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SUM", "") + " " + sobuoi + " " + CmmFunction.getTitle("ORDER_LB_SPELL", "");
                            // The total label excludes the voucher: Price plus CustomerBonus times
                            // ServiceNum, with the dong suffix; lblPriceServices copies it below.
                            lblTotalFinalValue.Text = CmmFunction.formatNumberInt(order.Price + (order.CustomerBonus * order.ServiceNum), "") + "đ";
                            lblServicesPriceD.Text = CmmFunction.formatNumberInt(order.PriceService, "");
                            lblCostTransport.Text = CmmFunction.formatNumberInt(order.CostTransport, "");
                            lblCostManage.Text = CmmFunction.formatNumberInt(order.CostManage, "");
                            long cost_p = order.Price / order.ServiceNum + order.CustomerBonus;
                            // The per-session label uses the voucher-adjusted total, for example
                            // 560,000 / 3.
                            lblTotalPer.Text = CmmFunction.formatNumberInt(total_price / order.ServiceNum, "");
                            lblPriceServices.Text = lblTotalFinalValue.Text;

                            // The notice only appears for an automatic voucher, on the first
                            // computation, and shows the category title with the remaining use
                            // count.
                            if (string.IsNullOrEmpty(voucher))
                            {
                                if (vourcherUser.ID != 0)
                                {
                                    if (tinhtoanorder == 0)
                                    {
                                        string notice_string = CmmFunction.getTitle("CMM_CUS_MESS1", @"Xin chào bạn được khuyến mại: 


{ 0}

                                    Số lượt còn lại: { 1}

                                    Cám ơn bạn đã tin tưởng sử dụng dịch vụ!
                                    ");
                                        int count = vourcherUser.ApplyNumMax - vourcherUser.ApplyNum;
                                        string mess = string.Format(notice_string, obj.Title, count.ToString());
                                        AlertDialog.Builder builder = new AlertDialog.Builder(myActivity);
                                        builder.SetTitle("Thông báo");
                                        builder.SetMessage(mess);
                                        builder.SetPositiveButton("OK", (s, a) => { });
                                        builder.Create();
                                        builder.Show();
                                    }
                                }
                            }
                            #endregion
                            // Later SetData calls keep the current voucher and skip the notice.
                            tinhtoanorder = 1;
                        });
                    });
                }
                else
                {
                    _progressing = new ProgressDialog(myActivity);
                    _progressing.Indeterminate = true;
                    _progressing.SetProgressStyle(ProgressDialogStyle.Spinner);
                    _progressing.SetMessage(CmmFunction.getTitle("MESS_PLEASE_WAIT", ""));
                    _progressing.SetCancelable(false);
                    _progressing.Show();
                    // The chosen voucher string is split on '='. Pieces 2 and 3 are cut at their
                    // first '&' to give ID and VUID, and piece 4 is the code. Example:
                    // "a=b=12&c=34&d=XY" gives ID "12", VUID "34", code "XY". An empty fourth
                    // piece becomes "FREE".
                    string[] voucher1 = voucher.Split('=');
                    ID = voucher1[2].Remove(voucher1[2].IndexOf("&"));
                    VUID = voucher1[3].Remove(voucher1[3].IndexOf("&"));

                    if (!string.IsNullOrEmpty(voucher1[4]))
                    {
                        code = voucher1[4];
                    }
                    else
                    {
                        code = "FREE";
                    }

                    await Task.Run(() =>
                    {
                        if (tinhtoanorder == 0)
                        {
                            // Loads the chosen voucher by VUID on the first computation; an ID of
                            // 0 leaves VoucherId unchanged.
                            vourcherUser = voucherOrder.GetVoucherByID(VUID);
                            if (vourcherUser.ID != 0)
                            {
                                order.VoucherId = vourcherUser.ID;
                                VUID = vourcherUser.ID.ToString();
                            }
                        }


                        result = voucherOrder.GetOrderDelail(order, ref suborder);

                        myActivity.RunOnUiThread(() =>
                        {
                            if (_progressing != null)
                            {
                                _progressing.Dismiss();
                            }

                            if (vourcherUser.ID != 0)
                            {
                                tv_voucher.SetTextColor(Color.ParseColor("#4BC784"));
                                tv_voucher.Text = vourcherUser.VoucherCode;
                            }
                            else
                            {
                                tv_voucher.Text = "Mã khuyến mãi";
                                tv_voucher.SetTextColor(Color.ParseColor("#afafaf"));
                            }
                            #region "Wayen"
                            // bonus value customer 
                            if (order.CustomerBonus > 0)
                            {
                                lblBOnusCUssValue.Text = CmmFunction.formatNumberInt(order.CustomerBonus / order.ServiceNum, "");
                            }
                            else
                            {
                                lblBOnusCUssValue.Text = "0";
                            }

                            txtAddressDetail.Text = order.Address;

                            lblDay.Text = order.StartDate.Value.ToString("dd");
                            lblHour.Text = order.StartDate.Value.ToString("HH:mm");

                            lblMonth.Text = order.StartDate.Value.ToString("MMMM", CultureInfo.CreateSpecificCulture("vi-VN")).getTextFromStr().Trim();
                            lblDayofWeek.Text = order.StartDate.Value.ToString("dddd", CultureInfo.CreateSpecificCulture("vi-VN"));

                            if (order.WeekDays > 0)
                            {
                                if (order.DueDate != null)
                                {
                                    lblPerioricValue.Text = CmmFunction.calculatorPeriodic((int)order.WeekDays);
                                    lblWorkDatesValue.Text = order.DueDate.Value.Date.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);

                                }
                            }

                            lblServicesDetailTemp.Text = order.ServiceTitle;
                            lblServicesDetail.Text = order.ServiceTitle + " x " + order.ServiceNum + " buổi";

                            if (result)
                            {
                                order = suborder;

                            }


                            if (order.TotalPriceDiscount < 0)
                            {
                                linear_lydotanggia.Visibility = ViewStates.Visible;
                                tv_lydotanggia.Text = CmmFunction.getTitle("CMM_TANGGIA_QUESTION", "Tăng giá");
                            }
                            if (order.TotalPriceDiscount >= 0)
                            {
                                if (order.ParentId == null)
                                {
                                    lblDiscountPirce.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá") + " (%)";
                                }
                                else
                                {
                                    lblDiscountPirce.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá") + " (" + order.PercentDiscount + "%)";
                                }
                                if (order.PriceDiscount != 0)
                                {
                                    lblDiscountValue.Text = CmmFunction.formatNumberInt(order.TotalPriceDiscount / order.ServiceNum, "");
                                    phi_tanggiam = order.PriceDiscount * -1;
                                }

                            }
                            else
                            {
                                if (order.ParentId == null)
                                {
                                    lblDiscountPirce.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá") + " (%)";
                                }
                                else
                                {
                                    lblDiscountPirce.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá") + " (" + order.PercentDiscount * -1 + "%)";
                                }
                                lblDiscountValue.Text = CmmFunction.formatNumberInt(order.TotalPriceDiscount * -1 / order.ServiceNum, "");
                                phi_tanggiam = order.PriceDiscount * -1;
                            }

                            long cost = ((order.PriceService + order.CostTransport + order.CostManage + (long)phi_tanggiam) * order.PersonNum);

                            int sobuoi;

                            if (order.WeekDays == null || order.WeekDays == 0)
                            {
                                sobuoi = 1;
                            }
                            else
                            {
                                sobuoi = CalculateSoBuoi((int)order.WeekDays);
                            }

                            long total_price = 0;
                            if (vourcherUser != null && !tv_voucher.Text.Equals("Mã khuyến mãi"))
                            {
                                if (sobuoi < vourcherUser.ApplyNumMax - vourcherUser.ApplyNum)
                                {
                                    total_price = order.Price + (order.CustomerBonus * order.ServiceNum) - vourcherUser.Value * sobuoi;
                                }
                                if (sobuoi >= vourcherUser.ApplyNumMax - vourcherUser.ApplyNum)
                                {

                                    total_price = order.Price + (order.CustomerBonus * order.ServiceNum) - vourcherUser.Value * (vourcherUser.ApplyNumMax - vourcherUser.ApplyNum);
                                }
                            }
                            else
                            {
                                total_price = order.Price + (order.CustomerBonus * order.ServiceNum);
                            }

                            lblSumTime.Text = CmmFunction.getTitle("ORDERFINISH_LB_SUMTIMEPER", "") + " x " + order.PersonNum + " " + CmmFunction.getTitle("ORDER_LB_PERSIONAL", "");
                            lblTotalFinal.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SUM", "") + " " + sobuoi + " " + CmmFunction.getTitle("ORDER_LB_SPELL", "");
                            lblTotalFinalValue.Text = CmmFunction.formatNumberInt(order.Price + (order.CustomerBonus * order.ServiceNum), "") + "đ";
                            lblServicesPriceD.Text = CmmFunction.formatNumberInt(order.PriceService, "");
                            lblCostTransport.Text = CmmFunction.formatNumberInt(order.CostTransport, "");
                            lblCostManage.Text = CmmFunction.formatNumberInt(order.CostManage, "");
                            long cost_p = order.Price / order.ServiceNum + order.CustomerBonus;
                            lblTotalPer.Text = CmmFunction.formatNumberInt(total_price / order.ServiceNum, "");
                            lblPriceServices.Text = lblTotalFinalValue.Text;
                            tinhtoanorder = 1;
                            #endregion
                        });
                    });
                }
            }
            catch (Exception ee)
            {
                Log.WriteLine(LogPriority.Error, "OrderService2Fragment - SetData", ee.ToString());
                if (_progressing != null)
                {
                    _progressing.Dismiss();
                }
            }
        }

        /// <summary>
        /// Counts the sessions of a recurring order. StartDate itself is session 1, and each later
        /// day up to DueDate counts when its weekday bit is set in the mask. Example: mask 10
        /// (Monday 2 + Wednesday 8), start on a Monday, due the next Monday → Wednesday and Monday
        /// add 2, giving 3.
        /// </summary>
        int CalculateSoBuoi(int weekday)
        {
            int weekDays = weekday;
            int sobuoi = 1;
            int h = order.StartDate.Value.Hour;
            int m = order.DueDate.Value.Minute;
            for (DateTime jumpDate = order.StartDate.Value.Date.AddDays(1); jumpDate <= order.DueDate.Value.Date; jumpDate = jumpDate.Date.AddDays(1))
            {
                // Weekday bit: 2 raised to DayOfWeek, so Sunday is 1, Monday 2, up to Saturday 64.
                int weekDay = (int)Math.Pow(2, (int)jumpDate.DayOfWeek);
                if ((weekDay & weekDays) > 0)
                {
                    sobuoi = sobuoi + 1;
                }
            }
            return sobuoi;
        }



        /// <summary>
        /// The surcharge sign-flipped for cost sums: SetData stores the negated PriceDiscount, so a
        /// discount enters as a negative amount and a surcharge as a positive one.
        /// </summary>
        float phi_tanggiam;
        /// <summary>
        /// Toggles the price summary panel. Expanding (showHide 0) refreshes the bonus, voucher
        /// discount and total labels, then hides the note row, the detail button and the content
        /// panels. Collapsing reverses the visibility and the slide.
        /// </summary>
        void ShowDetail(EditText txtAddressDetail, LinearLayout txtNoteEx, LinearLayout btnShowDetail, LinearLayout btnShowDetailTemp, LinearLayout layoutTopp, LinearLayout conten3, LinearLayout conten4, TextView lblBOnusCUssValue, TextView lblPromotionValueOrder2, TextView lblTotalFinalValue, TextView lblPriceServices)
        {
            if (showHide == 0)
            {
                //Bonus cus
                long tempBonus2 = 0;
                string bo = RemoveFormat(tempBonus);
                if (!string.IsNullOrEmpty(bo))
                {
                    tempBonus2 = long.Parse(bo);
                    lblBOnusCUssValue.Text = CmmFunction.formatNumberInt(tempBonus2, "");
                }
                else
                {
                    lblBOnusCUssValue.Text = "0";
                }
                // Overwrites the value set just above, so the label always ends up showing
                // order.CustomerBonus.
                lblBOnusCUssValue.Text = CmmFunction.formatNumberInt(order.CustomerBonus, "");

                //Promotion
                string pro = RemoveFormat(tempPromotion);

                int sobuoi;

                if (order.WeekDays == null || order.WeekDays == 0)
                {
                    sobuoi = 1;
                }
                else
                {
                    sobuoi = CalculateSoBuoi((int)order.WeekDays);
                }


                // With a voucher applied, the promotion label shows Value times the smaller of
                // sobuoi and the remaining uses, the same cap SetData uses. vourcherUser must be
                // set here.
                if (!tv_voucher.Text.Equals("Mã khuyến mãi"))
                {
                    if (sobuoi < vourcherUser.ApplyNumMax - vourcherUser.ApplyNum)
                    {
                        giamgia = vourcherUser.Value * sobuoi;
                        lblPromotionValueOrder2.Text = CmmFunction.formatNumberInt(vourcherUser.Value * sobuoi, "");
                    }
                    if (sobuoi >= vourcherUser.ApplyNumMax - vourcherUser.ApplyNum)
                    {
                        giamgia = vourcherUser.Value * (vourcherUser.ApplyNumMax - vourcherUser.ApplyNum);
                        lblPromotionValueOrder2.Text = CmmFunction.formatNumberInt((vourcherUser.Value * (vourcherUser.ApplyNumMax - vourcherUser.ApplyNum)), "");
                    }

                    var cost = (order.PriceService + order.CostTransport + order.CostManage + (long)phi_tanggiam) * order.PersonNum;
                    var total_pricea = (cost + tempBonus2 + (System.Convert.ToInt32(order.PromotionValue))) * sobuoi - giamgia;
                    lblTotalFinalValue.Text = CmmFunction.formatNumberInt(order.Price + (order.CustomerBonus * order.ServiceNum), "");
                }
                else
                {
                    lblPromotionValueOrder2.Text = "0";
                    long cost = (order.PriceService + order.CostTransport + order.CostManage + (long)phi_tanggiam) * order.PersonNum;
                    var total_pricea = (cost + tempBonus2 + (System.Convert.ToInt32(order.PromotionValue))) * sobuoi;
                    lblTotalFinalValue.Text = CmmFunction.formatNumberInt(order.Price + (order.CustomerBonus * order.ServiceNum), "");
                }

                // Dims the address box while the summary covers the screen; collapsing restores
                // full opacity.
                txtAddressDetail.Background.Alpha = 180;
                txtNoteEx.Visibility = ViewStates.Gone;
                btnShowDetail.Visibility = ViewStates.Gone;
                // The panel slides to its resting position as it becomes visible; collapsing
                // slides it down by its own height.
                layoutTopp.Animate().TranslationY(0);
                layoutTopp.Visibility = ViewStates.Visible;
                btnShowDetailTemp.Visibility = ViewStates.Visible;
                if (order.WeekDays > 0)
                {
                    conten4.Visibility = ViewStates.Invisible;
                }
                conten3.Visibility = ViewStates.Invisible;
                linear_lydotanggia.Visibility = ViewStates.Gone;
                showHide = 1;

            }
            else
            {
                txtAddressDetail.Background.Alpha = 255;
                txtNoteEx.Visibility = ViewStates.Visible;
                btnShowDetail.Visibility = ViewStates.Visible;
                layoutTopp.Animate().TranslationY(layoutTopp.Height);
                layoutTopp.Visibility = ViewStates.Gone;
                btnShowDetailTemp.Visibility = ViewStates.Gone;
                if (order.WeekDays > 0)
                {
                    conten4.Visibility = ViewStates.Visible;
                };
                conten3.Visibility = ViewStates.Visible;
                linear_lydotanggia.Visibility = ViewStates.Visible;
                showHide = 0;
            }

        }

        void TxtCamera_Click(object sender, EventArgs e)
        {
            ChooseTakeImage();
        }

        Android.App.AlertDialog.Builder builder;
        EditText txtBonusCustomer;
        private void ChooseTakeImage()
        {
            // Offers the option entries; a selection arrives in OnClick(IDialogInterface, int)
            // because the fragment is passed as the listener.
            builder = new AlertDialog.Builder(_rootView.Context);
            builder.SetItems(option, this);
            builder.SetNegativeButton(CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), (s, e) => { });
            builder.Show();
        }

        #region Code upload image 
        /// <summary>
        /// Path lookup for API 19 and later. Non-document URIs fall back to the API 11–18 loader.
        /// Document URIs carry an ID such as "image:42", whose part after ':' (42) is looked up in
        /// the external image store for its _data column. Returns "" when no row matches.
        /// </summary>
        private string GetRealPathFromURI_API19(OrderService2Fragment workerAuthenInfoFragment, Android.Net.Uri data)
        {
            string filePath = "";
            if (!DocumentsContract.IsDocumentUri(_rootView.Context, data))
            {
                return GetRealPathFromURI_API11to18(workerAuthenInfoFragment, data);
            }
            string wholeID = DocumentsContract.GetDocumentId(data);

            // Split at colon, use second item in the array
            string id = wholeID.Split(':')[1];

            string[] column = { "_data" };
            string sel = "_id=?";

            // Queries the MediaStore image table for the _data column of that _id.
            ICursor cursor = _rootView.Context.ContentResolver.Query(MediaStore.Images.Media.ExternalContentUri, column, sel, new string[] { id }, null);

            int columnIndex = cursor.GetColumnIndex(column[0]);

            if (cursor.MoveToFirst())
            {
                filePath = cursor.GetString(columnIndex);
            }
            cursor.Close();
            return filePath;
        }

        /// <summary>
        /// Resolves the file path through a CursorLoader, run synchronously with LoadInBackground.
        /// Returns null when no cursor comes back.
        /// </summary>
        private string GetRealPathFromURI_API11to18(OrderService2Fragment workerAuthenInfoFragment, Android.Net.Uri data)
        {
            string[] proj = { "_data" };
            string result = null;
            CursorLoader cursorLoader = new CursorLoader(_rootView.Context, data, proj, null, null, null);
            ICursor cursor = (ICursor)cursorLoader.LoadInBackground();
            if (cursor != null)
            {
                int column_index = cursor.GetColumnIndexOrThrow("_data");
                cursor.MoveToFirst();
                result = cursor.GetString(column_index);
                cursor.Close();
            }
            return result;
        }

        /// <summary>
        /// Path lookup for SDK versions below 11, through a direct ContentResolver query on the
        /// URI.
        /// </summary>
        private string GetRealPathFromURI_BelowAPI11(OrderService2Fragment workerAuthenInfoFragment, Android.Net.Uri data)
        {
            string[] proj = { "_data" };
            ICursor cursor = _rootView.Context.ContentResolver.Query(data, proj, null, null, null);
            int column_index = cursor.GetColumnIndexOrThrow("_data");
            cursor.MoveToFirst();
            string result = cursor.GetString(column_index);
            cursor.Close();
            return result;
        }

        /// <summary>
        /// Chooses the path lookup by SDK level (below 11, 11–18, 19 and up) and returns null when
        /// any of them throws.
        /// </summary>
        public string getRealPathFromURI(int reqCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                string realPathFromURI;
                if ((int)Build.VERSION.SdkInt < 11)
                {
                    realPathFromURI = GetRealPathFromURI_BelowAPI11(this, data.Data);
                }

                // SDK >= 11 && SDK < 19
                else if ((int)Build.VERSION.SdkInt < 19)
                {
                    realPathFromURI = GetRealPathFromURI_API11to18(this, data.Data);
                }

                // SDK >= 19 (Android 4.4)
                else
                {
                    realPathFromURI = GetRealPathFromURI_API19(this, data.Data);
                }
                return realPathFromURI;
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "getRealPathFromURI", ex.ToString());
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Broadcasts a media-scan request so the system indexes the file.
        /// </summary>
        private void SetImage(Java.IO.File file)
        {
            Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
            Android.Net.Uri contentUri = Android.Net.Uri.FromFile(file);
            mediaScanIntent.SetData(contentUri);
            Activity.SendBroadcast(mediaScanIntent);
        }
        Java.IO.File file;
        /// <summary>
        /// Same choice as OnClick(IDialogInterface, int) by position: 0 captures to "Acttach.jpg"
        /// inside the file field's directory, 1 opens the gallery, and anything else disposes the
        /// builder.
        /// </summary>
        void Builder_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (e.Position == 0)
            {
                Intent intent = new Intent(MediaStore.ActionImageCapture);
                Java.IO.File _file = new Java.IO.File(file, string.Format("Acttach.jpg"));
                intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
                StartActivityForResult(intent, 0);

            }
            else if (e.Position == 1)
            {
                Intent intent = new Intent();
                intent.SetType("image/*");
                intent.SetAction(Intent.ActionGetContent);
                StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), 1);
            }
            else
            {

                builder.Dispose();
            }

        }
        #region Dispose event
        /// <summary>
        /// Resets the per-view state so the next OnCreateView starts clean, removes the map child
        /// from the fragment manager, and drops the view and activity references.
        /// </summary>
        public override void OnDestroyView()
        {
            isNew = 0;
            _inflater = null;
            tempPromotionValue = 0;


            lblCountDown = null;
            lblStatusCount = null;
            layoutAlpha = null;
            btnRegNext = null;
            layoutcontent3 = null;
            layoutcontent4 = null;
            layoutTopp = null;
            btnShowDetailTemp = null;
            layoutBeta = null;

            _rootView = null;
            recyclerFile = null;
            showHide = 0;
            dig = null;

            if (mapFragment != null)
            {
                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            }
            myActivity = null;
            mMap = null;

            // Set to 1 so no SetData still pending from this view fetches a voucher or shows the
            // notice.
            tinhtoanorder = 1;
           
            tempBonus = "";
            tempNote = "";
            tempPromotion = "";
           
            builder = null;
            txtBonusCustomer = null;
            base.OnDestroyView();
        }
        #endregion

        /// <summary>
        /// Full-screen popup for an order no worker took. Its four callbacks resubmit (OnClick),
        /// change the time, close, or wait with WaitingOrders for the given ID.
        /// </summary>
        void ShowNoResult(string ID)
        {
            View v = null;
            Button btn1 = new Button(_rootView.Context);
            Button btn2 = new Button(_rootView.Context);
            v = CmmDroidFunction.GetPopup22Button(_inflater, OnClick, OnClickChangeTime, OnClickClose, WaitingOrders, ID);
            SetPopupView(v, -3, null);
        }

        
        /// <summary>
        /// Full-screen popup telling how many workers have not yet accepted. Find again resubmits
        /// through OnClick, close only dismisses, cancel calls CancleOrders, and imgCloseRe also
        /// closes.
        /// </summary>
        void ShowNotEnough(int count)
        {
            View v = _inflater.Inflate(Resource.Layout.NotEnoughFragmentLayout, null);
            TextView lblDetail = v.FindViewById<TextView>(Resource.Id.lblDetail);

            Button btnFindAgain = v.FindViewById<Button>(Resource.Id.btnFindAgain);
            Button btnClosePop = v.FindViewById<Button>(Resource.Id.btnClosePop);
            Button btnCancelOrders = v.FindViewById<Button>(Resource.Id.btnCancelOrders);
            ImageView imgCloseRe = v.FindViewById<ImageView>(Resource.Id.imgCloseRe);

            lblDetail.Text = "Còn " + count + " người làm chưa nhận việc, Quý khách có thể tiếp tục tìm tiếp.";

            btnFindAgain.Click += (ss, vv) =>
            {
                OnClick(v);
            };
            btnClosePop.Click += (ss, vv) =>
            {
                OnClickClose(v);
            };
            btnCancelOrders.Click += (ss, vv) =>
            {
                CancleOrders(btnCancelOrders);
            };
            SetPopupView(v, -3, imgCloseRe);
        }

        /// <summary>
        /// Popup for a favourite worker who declined. Continue resubmits (still to that worker),
        /// change goes back to edit the time, and btnCl offers the order to everyone through
        /// RandomOrder.
        /// </summary>
        void ShowNotFoundFav(string name)
        {
            View v = _inflater.Inflate(Resource.Layout.NotFoundFavLayout, null);
            TextView lblDetail = v.FindViewById<TextView>(Resource.Id.lblDetail1);

            Button btnC = v.FindViewById<Button>(Resource.Id.btnContinueFav);
            Button btnCl = v.FindViewById<Button>(Resource.Id.btnClosePopFav);
            Button btnChange = v.FindViewById<Button>(Resource.Id.btnChange);
            Button btnImgCloseRe = v.FindViewById<Button>(Resource.Id.imgCloseRe);

            lblDetail.Text = "Rất tiếc! Hiện người làm " + name + " không nhận yêu cầu của Quý khách.";

            btnC.Click += (ss, vv) =>
            {
                OnClick(v);
            };
            btnChange.Click += (ss, vv) =>
            {
                OnClickChangeTime(v);
            };
            btnCl.Click += (ss, vv) =>
            {
                RandomOrder(v);
            };
            SetPopupView(v, -3, btnImgCloseRe);
        }

        /// <summary>
        /// Cancels the order on the server in the background with the button disabled. On success
        /// it returns to the "Main" fragment; otherwise it shows an error. The finally block always
        /// hides the spinner and re-enables the button.
        /// </summary>
        async void CancleOrders(Button btn)
        {
            btn.Enabled = false;
            try
            {
                ProviderOrder pro = new ProviderOrder();
                bool result = false;
                CmmDroidFunction.showProcessingDialog("", this.Activity, false);

                await Task.Run(() =>
                {
                    result = pro.CancelOrder(order);
                });

                if (result)
                {
                    myActivity.RunOnUiThread(() =>
                    {
                        myActivity.BackFragment("Main");
                    });
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ee)
            {
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
                btn.Enabled = true;
            }
        }

        /// <summary>
        /// Puts the order ID back into waiting on the server. On success it refreshes orders with
        /// UpdateOrder(true, 1000), still off the UI thread, then closes the popup held in dig and
        /// opens the order detail screen.
        /// </summary>
        async void WaitingOrders(View v, Button btn, string ID)
        {
            btn.Enabled = false;
            try
            {
                bool result = false;
                CmmDroidFunction.showProcessingDialog(CmmFunction.getTitle("ORDER_NOTICE_WAIT", "Xin đợi..."), this.Activity, false);

                await Task.Run(() =>
                {
                    ProviderOrder pro = new ProviderOrder();

                    result = pro.OrderWaiting(ID);

                    if (result)
                    {
                        pro.UpdateOrder(true,1000);
                    }
                });
                CmmDroidFunction.hideProcessingDialog();
                if (result)
                {
                    DismissPopup(v, dig);
                    DetailServiceFragment detailServiceFragment = new DetailServiceFragment(order);
                    myActivity.ShowFragment(FragmentManager, detailServiceFragment, "detailServices");
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ee)
            {
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
                btn.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the single-worker flag so NEXT offers the order to all workers.
        /// </summary>
        void RandomOrder(View v)
        {
            justOne = false;
            NEXT();
        }
        /// <summary>
        /// Closes the popup held in dig and submits the order again.
        /// </summary>
        void OnClick(View v)
        {
            DismissPopup(v, dig);
            NEXT();
        }
        void OnClickChangeTime(View v)
        {
            try
            {
                DismissPopup(v, dig);
                myActivity.BackFragment(null);
            }
            catch (Exception)
            {
            }
        }
        void OnClickClose(View v)
        {
            DismissPopup(v, dig);
        }

        /// <summary>
        /// Submits the order. It first copies the voucher ID, bonus, note and promotion code/value
        /// into order and collects the attachments as "AVATAR" key–path pairs. It then calls
        /// OfferOrder in the background, for justOneID only or for everyone. Success opens the
        /// waiting screen with sub.OrderObject. Every path re-enables the button, and finally hides
        /// the spinner.
        /// </summary>
        async void NEXT()
        {
            try
            {
                btnRegNext.Enabled = false;
                // ParseInt throws on a non-numeric VUID; the catch below then reports an error.
                if (!string.IsNullOrEmpty(VUID))
                {
                    order.VoucherId = Java.Lang.Integer.ParseInt(VUID);
                }

                ProviderOrder pro = new ProviderOrder();
                bool result = false;
                CmmDroidFunction.showProcessingDialog("", this.Activity, false);

                if (!string.IsNullOrEmpty(tempBonus))
                {
                    // The typed bonus, for example "50.000đ", reaches order as 50000 after
                    // RemoveFormat.
                    order.CustomerBonus = long.Parse(RemoveFormat(tempBonus));
                }
                if (!string.IsNullOrEmpty(tempNote))
                {
                    order.Notes = tempNote;

                }
                // The promotion code and value are only sent when a voucher ID exists.
                if (!string.IsNullOrEmpty(VUID))
                {
                    order.PromotionCode = vourcherUser.VoucherCode;
                    order.PromotionValue = vourcherUser.Value;
                }

                // Save File
                var setting = new JsonSerializerSettings();
                setting.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;
                List<KeyValuePair<string, string>> lstFiles = new List<KeyValuePair<string, string>>();

                if (MainActivity.lstFile != null && MainActivity.lstFile.Count > 0)
                {
                    foreach (BeanFile File in MainActivity.lstFile)
                    {
                        var fileupload = new KeyValuePair<string, string>("AVATAR", File.Path);
                        lstFiles.Add(fileupload);
                    }
                }

                await Task.Run(() =>
                {
                    if (justOne)
                    {
                        List<BeanUser> lstOne = new List<BeanUser>();
                        BeanUser user = new BeanUser();
                        user.ID = justOneID;
                        lstOne.Add(user);
                        // sub is passed by ref and receives the created order used by the waiting
                        // screen.
                        result = pro.OfferOrder(order, ref this.sub, lstFiles, lstOne);
                    }
                    else
                    {
                        result = pro.OfferOrder(order, ref this.sub, lstFiles, null);
                    }
                });
                CmmDroidFunction.hideProcessingDialog();

                if (result)
                {
                    btnRegNext.Enabled = true;
                    layoutTopp.Visibility = ViewStates.Gone;
                    btnShowDetailTemp.Visibility = ViewStates.Gone;
                    WaittingWorkerFragment waittingWorkerFragment = new WaittingWorkerFragment(sub.OrderObject, justOne);
                    myActivity.ShowFragment(FragmentManager, waittingWorkerFragment, "waiting");
                }
                else
                {
                    btnRegNext.Enabled = true;
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ee)
            {
                Log.WriteLine(LogPriority.Error, "OrderService2Fragment - NEXT", ee.ToString());
                btnRegNext.Enabled = true;
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Keeps only the ASCII digits, in order: "1.500.000đ" becomes "1500000". Null, empty or
        /// digit-free input gives "", which callers check before long.Parse.
        /// </summary>
        string RemoveFormat(string outs)
        {
            string sReturn = "";
            if (!string.IsNullOrEmpty(outs))
            {
                string sNumber = "0123456789";
                string data = outs;
                foreach (char vAR in data)
                {
                    if (sNumber.IndexOf(vAR) >= 0)
                    {
                        sReturn += vAR;
                    }
                }
            }

            return sReturn.Trim();
        }

        /// <summary>
        /// Clears the map and adds the home marker at the order's coordinates. It then loads
        /// workers off the UI thread (only justOneID when single-worker, otherwise those around the
        /// order) and marks each with a normal or busy icon, and finally centres the camera on the
        /// home at zoom 15.
        /// </summary>
        public async void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                googleMap.Clear();
                mMap = googleMap;
                // Taps toggle address-picking mode, and camera moves reverse-geocode while that
                // mode is on.
                mMap.MapClick += MMap_MapClick;
                mMap.SetOnCameraChangeListener(this);

                LatLng current = new LatLng(order.AdLat, order.AdLong);

                LatLngBounds.Builder boundsBuilder = new LatLngBounds.Builder();

                currentPOSMarker = mMap.AddMarker(new MarkerOptions()
                    .SetPosition(current)
                    .SetTitle(order.CustomerName)
                    .InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Mipmap.ic_home)));

                boundsBuilder.Include(currentPOSMarker.Position);
                ProviderUser proUer = new ProviderUser();

                List<BeanUser> lst = new List<BeanUser>();
                if (justOne)
                {
                    List<string> lstUser = new List<string>();
                    lstUser.Add(justOneID);
                    await Task.Run(() =>
                    {
                        lst = proUer.GetUsersInfo(lstUser);
                    });
                }
                else
                {
                    await Task.Run(() =>
                    {
                        lst = proUer.GetWorkersRoundLocation(order);
                    });
                }

                // get List workers
                if (lst != null && lst.Count > 0)
                {
                    foreach (BeanUser a in lst)
                    {
                        LatLng b = new LatLng(a.AdLat, a.AdLong);
                        Marker c = mMap.AddMarker(new MarkerOptions()
                     .SetPosition(b)
                     .SetTitle(a.FullName)
                     .InvokeIcon(a.UserBusy == false ? BitmapDescriptorFactory.FromResource(Resource.Mipmap.normal_man) : BitmapDescriptorFactory.FromResource(Resource.Mipmap.busy_man)));
                    }
                }

                LatLngBounds bounds = boundsBuilder.Build();
                // The camera uses a fixed zoom on the home position; the bounds built above do not
                // affect it.
                CameraUpdate cu = CameraUpdateFactory.NewLatLngZoom(current, 15);
                mMap.MoveCamera(cu);
            }
            catch (System.Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi thông tin Map- Mapinfo", "");
            }
            finally
            {
                // Pauses the calling thread for 500 ms before hiding the processing dialog,
                // whether or not loading succeeded.
                System.Threading.Thread.Sleep(500);
                CmmDroidFunction.hideProcessingDialog();
            }

        }
        /// <summary>
        /// In address-picking mode it records the camera target as the new position and replaces
        /// the address text with the first formatted address the geocoding service returns for it.
        /// </summary>
        public async void OnCameraChange(CameraPosition cameraPos)
        {
            try
            {
                if (this.isShowMap == true)
                {
                    NewPOSMarker = new LatLng(cameraPos.Target.Latitude, cameraPos.Target.Longitude);

                    #region

                    // Culture-dependent ToString may use a comma as decimal separator, for example
                    // "10,77"; it is changed to "10.77" for the query string.
                    string lat1 = cameraPos.Target.Latitude.ToString();
                    lat1 = lat1.Replace(',', '.');
                    string lon1 = cameraPos.Target.Longitude.ToString();
                    lon1 = lon1.Replace(',', '.');
                    string requestUri = string.Format(MainActivity.GoogleApi + "/maps/api/geocode/json?latlng={0},{1}&sensor=true", lat1, lon1);

                    WebRequest request = WebRequest.Create(requestUri);
                    string json;
                    using (WebResponse response = await request.GetResponseAsync())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        json = reader.ReadToEnd();
                    }

                    GoogleGeoCodeResponse result = JsonConvert.DeserializeObject<GoogleGeoCodeResponse>(json);
                    // With no results the address text keeps its previous value.
                    if (result.results.Count() > 0)
                    {
                        txtAddressDetail.Text = result.results[0].formatted_address;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }

        /// <summary>
        /// A map tap toggles address-picking mode. Entering hides the home marker and panels and
        /// shows the centre crosshair. Leaving either moves the marker to the picked position (when
        /// geocoding changed the address text) or restores it at the order's saved coordinates.
        /// </summary>
        private void MMap_MapClick(object sender, GoogleMap.MapClickEventArgs e)
        {
            try
            {
                if (isShowMap)
                {
                    this.isShowMap = false;

                    // A differing text means OnCameraChange geocoded a new place, so the marker,
                    // address and coordinates are all taken from the picked position.
                    if (txtAddressDetail.Text != order.Address)
                    {
                        currentPOSMarker.Remove();
                        currentPOSMarker = mMap.AddMarker(new MarkerOptions()
                        .SetPosition(NewPOSMarker)
                        .SetTitle(order.CustomerName)
                        .InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Mipmap.ic_home)));
                        currentPOSMarker.Visible = true;

                        order.Address = txtAddressDetail.Text;

                        // Coordinates are narrowed to float to fit the order's fields.
                        order.AdLat = (float)NewPOSMarker.Latitude;
                        order.AdLong = (float)NewPOSMarker.Longitude;

                    }
                    else
                    {
                        currentPOSMarker.Remove();
                        LatLng pos1 = new LatLng(order.AdLat, order.AdLong);
                        currentPOSMarker = mMap.AddMarker(new MarkerOptions()
                        .SetPosition(pos1)
                        .SetTitle(order.CustomerName)
                        .InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Mipmap.ic_home)));
                        currentPOSMarker.Visible = true;
                    }

                    imgCenterMap.Visibility = Android.Views.ViewStates.Invisible;
                    layoutcontent3.Visibility = ViewStates.Visible;
                    layout_additional_Info.Visibility = ViewStates.Visible;
                    layout_BT_Next.Visibility = ViewStates.Visible;

                    if (order.WeekDays > 0)
                    {
                        layoutcontent4.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    this.isShowMap = true;
                    currentPOSMarker.Visible = false;
                    imgCenterMap.Visibility = Android.Views.ViewStates.Visible;
                    layoutcontent3.Visibility = ViewStates.Invisible;
                    layout_additional_Info.Visibility = ViewStates.Invisible;
                    layout_BT_Next.Visibility = ViewStates.Invisible;
                    if (order.WeekDays > 0)
                    {
                        layoutcontent4.Visibility = ViewStates.Invisible;
                    }
                }
            }
            catch (Java.Lang.Exception ex)
            {
                Android.Util.Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }

        #region "Camera - Library"
        /// <summary>
        /// True when at least one installed activity answers the image-capture intent.
        /// </summary>
        private bool IsThereAnAppToTakePictures()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            IList<ResolveInfo> availableActivities =
                Activity.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            return availableActivities != null && availableActivities.Count > 0;
        }

        /// <summary>
        /// Handles camera (code 0) and gallery (code 1) results by adding a BeanFile to
        /// MainActivity.lstFile, then refreshes the attachment list. Exceptions are swallowed, so a
        /// failed result simply adds nothing.
        /// </summary>
        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            try
            {
                Android.Net.Uri fileuri = null;
                if (requestCode == 0 && resultCode == Result.Ok)
                {
                    Android.Graphics.BitmapFactory.Options options = new Android.Graphics.BitmapFactory.Options();
                    // Sample size 16 decodes the photo at 1/16 of its width and height for the
                    // preview bitmap.
                    options.InSampleSize = 16;
                    Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                    fileuri = Android.Net.Uri.FromFile(_file);
                    Android.Graphics.Bitmap resizedBitmap = BitmapFactory.DecodeFile(_file.AbsolutePath, options);

                    if (MainActivity.lstFile == null)
                    {
                        MainActivity.lstFile = new List<BeanFile>();
                    }

                    BeanFile _Avatar = new BeanFile();
                    // The full-size file path is what NEXT uploads; the bitmap is only for
                    // display.
                    _Avatar.Path = _file.Path;
                    _Avatar.Type = "jpg";
                    _Avatar.Title = _file.Name;
                    _Avatar.Data = resizedBitmap;
                    MainActivity.lstFile.Add(_Avatar);
                }

                if (resultCode == Result.Ok)
                {
                    #region 
                    if (MainActivity.lstFile == null)
                    {
                        MainActivity.lstFile = new List<BeanFile>();
                    }
                    if (requestCode == 0 && data != null && fileuri == null)
                    {
                        string pathImge1 = data.Data.Path;

                        Android.Graphics.Bitmap resizedBitmap = (Android.Graphics.Bitmap)data.Extras.Get("data");
                        if (resizedBitmap != null && !string.IsNullOrEmpty(pathImge1))
                        {
                            BeanFile _BeanFile = new BeanFile();
                            _BeanFile.Path = fileuri.ToString();
                            _BeanFile.Type = "jpg";
                            _BeanFile.Title = pathImge1.Substring(pathImge1.LastIndexOf("/") + 1);
                            _BeanFile.Data = resizedBitmap;
                            MainActivity.lstFile.Add(_BeanFile);
                        }
                    }

                    else if (requestCode == 1)
                    {
                        // Gallery results are resolved to a file path and loaded as a preview of
                        // at most 300 × 300.
                        string realPath = getRealPathFromURI(requestCode, resultCode, data);
                        Android.Graphics.Bitmap resizedBitmap = BitmapHelpers.LoadAndResizeBitmap(realPath, 300, 300);
                        if (!string.IsNullOrEmpty(data.Data.Path) && resizedBitmap != null)
                        {
                            BeanFile _BeanFile = new BeanFile();
                            _BeanFile.Path = realPath;
                            // Type is the text after the last '.', and Title is the file name up
                            // to its first '.': "/x/photo.v2.png" gives type "png" and title
                            // "photo".
                            _BeanFile.Type = realPath.Substring(realPath.LastIndexOf(".") + 1);
                            string s = realPath.Substring(realPath.LastIndexOf("/") + 1);
                            _BeanFile.Title = s.Split('.')[0];
                            _BeanFile.Data = resizedBitmap;
                            MainActivity.lstFile.Add(_BeanFile);
                        }
                        else
                        {
                            // A path that cannot be loaded shows an error dialog in the configured
                            // language instead of adding a file.
                            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                            if (CmmVariable.sysConfig.LangCode == "VN")
                            {
                                builder.SetTitle("Lỗi");
                                builder.SetMessage("Vui lòng Chọn file khác!");
                                builder.SetNegativeButton("Đóng", (s, e) => { });
                            }
                            else
                            {
                                builder.SetTitle("Error");
                                builder.SetMessage("Please try other files!");
                                builder.SetNegativeButton("Close", (s, e) => { });
                            }
                            builder.Show();
                        }
                    }
                    #endregion
                }
                // Runs even when the result was cancelled, so the list always matches
                // MainActivity.lstFile.
                SetFile();
            }
            catch (Exception ex)
            {

            }
        }

        public void SetFile()
        {
            SetDataRecyclerView();
        }
        /// <summary>
        /// Rebuilds the attachment list from MainActivity.lstFile. It needs recyclerFile from the
        /// note popup; any exception, such as a missing list view, is swallowed. An empty or null
        /// list clears the adapter.
        /// </summary>
        private void SetDataRecyclerView()
        {
            try
            {
                if (MainActivity.lstFile != null && MainActivity.lstFile.Count > 0)
                {
                    // A one-row grid laid out horizontally, so attachments scroll sideways.
                    RecyclerView.LayoutManager mLayoutManagers = new GridLayoutManager(_rootView.Context, 1, LinearLayoutManager.Horizontal, false);
                    recyclerFile.SetLayoutManager(mLayoutManagers);
                    FileAdapter iteyems = new FileAdapter(MainActivity.lstFile, _rootView.Context);
                    iteyems.ItemClick += OnItemClick;
                    iteyems.ItemDelClick += Adapter_ItemDelClick;
                    recyclerFile.SetAdapter(iteyems);
                    recyclerFile.Invalidate();
                }
                else
                {
                    recyclerFile.SetAdapter(null);
                }
            }
            catch (Exception ee) { }
        }


        public void AfterTextChanged(IEditable s)
        {
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        /// <summary>
        /// Chooser callback for the option entries: 0 starts a camera capture into a new GUID-named
        /// JPEG inside _dir, 1 opens a gallery chooser, any other index disposes the builder.
        /// Results arrive in OnActivityResult under the same request codes.
        /// </summary>
        public void OnClick(IDialogInterface dialog, int which)
        {
            try
            {
                if (which == 0)
                {
                    Intent intent = new Intent(MediaStore.ActionImageCapture);
                    // The GUID keeps each capture from overwriting an earlier photo in the folder.
                    _file = new Java.IO.File(_dir, string.Format("Image_{0}.jpg", System.Guid.NewGuid()));
                    intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(_file));
                    StartActivityForResult(intent, 0);
                }
                else if (which == 1)
                {
                    Intent intent = new Intent();
                    intent.SetType("image/*");
                    intent.SetAction(Intent.ActionGetContent);
                    StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), 1);
                }
                else
                {
                    builder.Dispose();
                }
            }
            catch (Exception ee) { }
        }

        /// <summary>
        /// Removes the attachment at the adapter position and rebuilds the list, so the indexes
        /// stay in line with the adapter.
        /// </summary>
        private void Adapter_ItemDelClick(object sender, int e)
        {
            MainActivity.lstFile.RemoveAt(e);
            SetDataRecyclerView();
        }
        #endregion
        #endregion

        /// <summary>
        /// Switches lblStatusCount between two backgrounds by the parity of count, so successive
        /// counts alternate; posted to the UI thread, so it can be called from a timer thread.
        /// </summary>
        private void Flicker(TextView lblStatusCount, int count)
        {
            if (count % 2 == 0)
            {
                myActivity.RunOnUiThread(()=> {
                    lblStatusCount.SetBackgroundResource(Resource.Drawable.alnefen08);
                });
            }
            else
            {
               
                myActivity.RunOnUiThread(() => {
                    lblStatusCount.SetBackgroundResource(Resource.Drawable.alnefen09);
                });
            }
        }

        /// <summary>
        /// Clears the chosen voucher so it is not parsed again on the next visit, then goes back.
        /// </summary>
        private void ImgReg2_Click(object sender, EventArgs e)
        {
            try
            {
                MainActivity.chooseVoucher = null;
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment(null);
                });
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// OK handler of the note popup. It copies the bonus digits and note into order, puts a
        /// short form of the note in the screen's note box, recalculates with SetData (no voucher
        /// refetch, since tinhtoanorder is already 1) and closes the popup held in dig.
        /// </summary>
        void BonusClick(View v, Button btn, EditText txtBonus, EditText txtNote, EditText th)
        {
            btn.Enabled = false;
            try
            {
                if (!string.IsNullOrEmpty(txtBonus.Text))
                {
                    tempBonus = txtBonus.Text;
                    string outBonus = RemoveFormat(tempBonus);
                    // A bonus with no digits leaves order.CustomerBonus unchanged.
                    if (!String.IsNullOrEmpty(outBonus))
                    {
                        lnTempBonus = long.Parse(outBonus);
                        order.CustomerBonus = lnTempBonus;
                    }
                }
                if (!string.IsNullOrEmpty(txtNote.Text))
                {
                    tempNote = txtNote.Text;
                    order.Notes = tempNote;

                    // Notes longer than 28 characters are shown as their first 25 plus "...", for
                    // example 30 characters become 25 + "..."; notes of 28 or fewer are shown
                    // whole.
                    if (tempNote.Length > 28)
                    {
                        th.Text = tempNote.Substring(0, 25) + "...";
                    }
                    else
                    {
                        th.Text = tempNote;
                    }
                }

                else
                {
                    // An empty note clears only the preview; tempNote and order.Notes keep their
                    // earlier values.
                    th.Text = "";
                }
                SetData(txtAddressDetail, lblDay, lblMonth, lblDayofWeek, lblHour, lblServicesDetailTemp, lblServicesDetail,
                      lblPriceServices, lblPerioricValue, lblWorkDatesValue, lblServicesPriceD, lblCostManage, lblCostTransport,
                      lblTotalPer, lblDiscountValue, lblDiscountPirce, lblTotalFinal, lblTotalFinalValue, layoutDiscount, lblBOnusCUssValue);



                DismissPopup(v, dig);
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(LogPriority.Error, "OrderService2Fragment - BonusClick", ex.ToString());
            }
            finally
            {
                btn.Enabled = true;
            }
        }

        private void OnItemClick(object sender, int position)
        {
            #region show file
            try
            {
                Android.Net.Uri path = Android.Net.Uri.Parse("file://" + MainActivity.lstFile[position].Path);
                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(path, "image/*");
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);
                Activity.StartActivity(intent);
            }
            catch (Exception ex)
            {
                CmmDroidFunction.showDialog(Activity, " Non support for format this file !",
                    CmmFunction.getTitle("cmm_title_error", ""));
            }
            #endregion 
        }

        /// <summary>
        /// Reformats the bonus box as the user types: it strips '.' separators and the currency
        /// suffix, parses the digits, formats them with formatNumberInt and writes the result back
        /// with the suffix. current holds the last formatted value.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            try
            {
                if (!s.ToString().Equals(current))
                {
                    // The listener is detached while the text is rewritten, so setting Text does
                    // not call this method again.
                    txtBonusCustomer.RemoveTextChangedListener(this);

                    string cleanString = s.ToString().Replace(".", string.Empty).Trim();
                    cleanString = cleanString.Replace(CmmFunction.getTitle("CMM_TEXT_15", "đ"), string.Empty);
                    long parsed = 0;
                    cleanString = cleanString.Trim();
                    if (!string.IsNullOrEmpty(cleanString))
                    {
                        // A value that still holds other characters or exceeds long range makes
                        // long.Parse throw; the catch below logs it and reattaches the listener.
                        parsed = long.Parse(cleanString);
                    }
                    var formatted = CmmFunction.formatNumberInt(parsed, "");
                    current = formatted;

                    txtBonusCustomer.Text = current + CmmFunction.getTitle("CMM_TEXT_15", "đ");

                    // The cursor goes after the number, before the currency suffix.
                    txtBonusCustomer.SetSelection(current.Length);
                    txtBonusCustomer.AddTextChangedListener(this);
                }

            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(LogPriority.Error, "OrderServices2Fragment - OnTextChanged", ex.ToString());
                txtBonusCustomer.AddTextChangedListener(this);
            }
        }

        /// <summary>
        /// Returns the currency symbol for an ISO code such as "VND", formatted for the device's
        /// configured locale.
        /// </summary>
        public string getCurrencySymbol(String currencyCode)
        {
            Java.Util.Currency currency = Java.Util.Currency.GetInstance(currencyCode);
            Java.Util.Locale locale = Resources.Configuration.Locale;
            return currency.GetSymbol(locale);
        }
    }
}
