/*
 * Runs the ride-booking screen: a map on top and a form of pickup, destination, start time, note,
 * payment, voucher and per-service price cards below. The map fragment calls back into OnMapReady,
 * which places markers from the shared BeanOrder, fetches a driving route to set CarRouteLong in
 * whole kilometres, and then calls SetData to fill the form. SetData and later edits (time, bonus,
 * payment, voucher, service choice) lead to CheckMoney, which fetches base prices per service
 * category on a worker thread into lst_checkmoney, lst_checkmoney1 and money. Either
 * CreatViewCarProvince (RecyclerView, when iD equals the CAR_LOCAL setting) or ReloadViewPager
 * (ViewPager) then rebuilds the cards, and ReloadViewPager first runs CheckMoneyLocal to stamp the
 * current discount, bonus and voucher onto every cached entry. The order given to the constructor
 * is edited in place, passed on to the address, voucher and waiting screens, and submitted by
 * DatXe.
 */
namespace JalvoNo.Droid.Code.Fragment
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Gms.Common;
    using Android.Gms.Maps;
    using Android.Gms.Maps.Model;
    using Android.Graphics;
    using Android.Locations;
    using Android.OS;
    using Android.Support.V4.View;
    using Android.Support.V7.Widget;
    using Android.Text;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using Com.Google.Maps.Android;
    using Newtonsoft.Json;
    using Alnefen.Bean;
    using Alnefen.Class;
    using Alnefen.DataProvider;
    using Alnefen.Droid.Code.Class;
    using JalvoNo.Droid.Code.Adapter;
    using SQLite;
    /// <summary>
    /// Implements IOnMapReadyCallback so that GetMapAsync in OnCreateView can deliver the map to
    /// OnMapReady. The layout-listener interface is satisfied by an empty OnGlobalLayout.
    /// </summary>
    public class CarOrderServiceFragment : Android.App.Fragment, IOnMapReadyCallback, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// iD is the parent service category: SetData loads the child categories whose
        /// ParentCategoryId equals it, and every view-building branch compares it with the
        /// CAR_LOCAL app setting. order is kept by reference, so each change made here is seen by
        /// the caller and by the fragments it is passed on to.
        /// </summary>
        public CarOrderServiceFragment(int iD, BeanOrder order)
        {
            this.iD = iD;
            this.order = order;
        }
        /// <summary>
        /// Leaves iD at 0 and order null. Nearly every handler below reads order, so this form only
        /// works if the fields are filled some other way.
        /// </summary>
        public CarOrderServiceFragment()
        {
        }
        private View _rootView, PopupBill;
        private MainActivity myActivity;
        private MapFragment mapFragment;
        private ImageView img_back, img_info, img_payment, img_location;
        private TextView tv_title, tv_from, tv_to, tv_timego, tv_note, tv_thanhtoan, tv_voucher, tv_datxe, tv_bound, tv_timeve;
        private LinearLayout linear_from, linear_to, linear_choosetimego, linear_khuhoi, linear_note, linear_thahtoan, linear_voucher, linear_bottom, linear_top, linear_timedi, linear_timeve;
        private GoogleMap mMap;
        /// <summary>
        /// Static, so the values are shared by all instances. getGPS writes them and OnMapReady
        /// reads them when neither address is set.
        /// </summary>
        public static double lat;
        public static double lon;
        /// <summary>
        /// Pickup (DiemDi) and destination (DiemDen) positions, built from order coordinates in
        /// OnMapReady.
        /// </summary>
        private LatLng DiemDi, DiemDen;
        private Marker markerdi, markerden;
        /// <summary>
        /// Pieces of the chosen time: gio holds "HH:mm" and ngay holds "dd/MM/yyyy-". Chon
        /// concatenates them and parses them with the matching format.
        /// </summary>
        private string gio = "", ngay = "";
        private LatLng[] listLatLng;
        /// <summary>
        /// Camera bounds of the markers, set in OnMapReady and reused by Zoom for the location
        /// button.
        /// </summary>
        private LatLngBounds bound;
        private SQLiteConnection conn;
        private int size;
        /// <summary>
        /// Voucher id as text. GetVoucher parses it from MainActivity.chooseVoucher and
        /// ChooseVoucher passes it to VoucherFragment.
        /// </summary>
        private string VUID = "";
        private IList<string> providers;
        /// <summary>
        /// moneyTK is the account balance parsed in GetMoneyCus and compared with the price in
        /// ChoosePayment. voucherValue is the voucher amount that CheckMoneyLocal copies into every
        /// price entry.
        /// </summary>
        private long moneyTK, voucherValue;
        private int iD;
        private ViewPager mCardsViewPager;
        private Code.Adapter.PagerAdapter pageradapter;
        private DatePicker date;
        private TimePicker time;
        private LayoutInflater _inflater;
        private Dialog dig;
        private DateTime timego, timeve;
        /// <summary>
        /// checkTimeChange records whether the time picker moved since the popup opened. khuhoi
        /// selects whether ChooseTime, Chon and Huy work on the second time row (timeve) instead of
        /// the start time. to tells the address picker which end is being edited.
        /// </summary>
        private bool checkTimeChange = false, dingay = false, reload = false, khuhoi = false, to = false;
        private BeanOrder order;
        /// <summary>
        /// Filled by GetOrderDelail for the current selection in CheckMoney. ChoosePayment checks
        /// its Price against the balance, and DatXe refills and submits it.
        /// </summary>
        private BeanOrder orderCheckMoney;
        /// <summary>
        /// Working copy of order used for the price queries, so that changing its category,
        /// service, payment and voucher never touches the real order.
        /// </summary>
        private BeanOrder orderLocal;
        private Android.Widget.Switch swit;
        /// <summary>
        /// Departure and arrival station ids, parsed in SetData from order.WorkerName written as
        /// "from|to". They key the BeanCarRouting lookups.
        /// </summary>
        private int fromID, toID;
        public Polyline polyline;
        private int provinceTo, provinceFrom;
        private List<BeanServiceCategory> lst_service;
        /// <summary>
        /// checkloading tracks whether this fragment's processing dialog is showing, so that
        /// OnMapReady and CheckMoney do not stack or double-hide it. showbill blocks a second bill
        /// popup while one is open. fullmap tracks the panel toggle in Show.
        /// </summary>
        private bool checkKeyBroad, fullmap, showbill, checkloading;
        private EditText edt_bound;
        /// <summary>
        /// Price text per service, one entry per lst_service item. In the ViewPager mode each entry
        /// holds the child prices joined with '|'.
        /// </summary>
        private List<string> money;
        private RecyclerView recycle;
        private CarServiceAdapter adapter;
        private bool click;
        /// <summary>
        /// Starts as an empty object rather than null, so the ID comparison in ChooseService works
        /// on the first selection.
        /// </summary>
        private BeanServiceCategory servicecategory = new BeanServiceCategory();
        /// <summary>
        /// Outer list is indexed like lst_service, inner list holds one priced order per child
        /// category. lst_checkmoney1 is the flat list used in the CAR_LOCAL mode and is read by
        /// Detail.
        /// </summary>
        private List<List<BeanOrder>> lst_checkmoney;
        private List<BeanOrder> lst_checkmoney1;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        /// <summary>
        /// The two Events members are static, so the handlers added in OnCreateView are removed
        /// here; otherwise the events would keep reaching this fragment after its views are gone.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            JalvoNo.Droid.Code.Adapter.Events.ChooseService -= ChooseService;
            JalvoNo.Droid.Code.Adapter.Events.DetailBill -= DetailBill;
            _rootView = null;
            if (mapFragment != null)
            {
                // The map fragment lives in FragmentManager rather than inside _rootView, so it is
                // removed explicitly when the view goes.
                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            }
            if (mCardsViewPager != null)
            {
                pageradapter = null;
            }
        }
        /// <summary>
        /// Wires the view and its handlers. The map callback arrives later through GetMapAsync, and
        /// OnMapReady is what first fills the form through SetData.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The host must be a MainActivity: ShowFragment, BackFragment and RunOnUiThread are
            // all called through this field.
            myActivity = (MainActivity)Activity;
            _inflater = inflater;
            _rootView = inflater.Inflate(Resource.Layout.Ride, container, false);
            // Looked up by id in FragmentManager, not from _rootView; ChooseAdress, Back and
            // OnDestroyView remove it from that same manager.
            mapFragment = (MapFragment)FragmentManager.FindFragmentById(Resource.Id.map);
            img_back = _rootView.FindViewById<ImageView>(Resource.Id.img_back);
            img_info = _rootView.FindViewById<ImageView>(Resource.Id.img_info);
            tv_datxe = _rootView.FindViewById<TextView>(Resource.Id.tv_datxe);
            tv_from = _rootView.FindViewById<TextView>(Resource.Id.tv_from);
            tv_note = _rootView.FindViewById<TextView>(Resource.Id.tv_note);
            tv_thanhtoan = _rootView.FindViewById<TextView>(Resource.Id.tv_thanhtoan);
            tv_timego = _rootView.FindViewById<TextView>(Resource.Id.tv_timego);
            tv_title = _rootView.FindViewById<TextView>(Resource.Id.tv_title);
            tv_to = _rootView.FindViewById<TextView>(Resource.Id.tv_to);
            tv_voucher = _rootView.FindViewById<TextView>(Resource.Id.tv_voucher);
            linear_from = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_from);
            linear_khuhoi = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_khuhoi);
            linear_note = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_note);
            linear_thahtoan = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_thahtoan);
            linear_choosetimego = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_choosetimego);
            linear_to = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_to);
            linear_voucher = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_voucher);
            swit = _rootView.FindViewById<Switch>(Resource.Id.swit);
            linear_bottom = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_bottom);
            linear_top = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_top);
            mCardsViewPager = _rootView.FindViewById<ViewPager>(Resource.Id.viewPager);
            tv_timeve = _rootView.FindViewById<TextView>(Resource.Id.tv_timeve);
            linear_timeve = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_timeve);
            linear_timedi = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_timedi);
            recycle = _rootView.FindViewById<RecyclerView>(Resource.Id.recycle);
            img_payment = _rootView.FindViewById<ImageView>(Resource.Id.img_payment);
            img_location = _rootView.FindViewById<ImageView>(Resource.Id.img_location);
            mapFragment.GetMapAsync(this);


            // Each OnCreateView adds one subscription and OnDestroyView removes one, so the counts
            // stay paired across view re-creation.
            JalvoNo.Droid.Code.Adapter.Events.ChooseService += ChooseService;
            JalvoNo.Droid.Code.Adapter.Events.DetailBill += DetailBill;
            img_back.Click += Back;
            img_info.Click += Info;
            // linear_timedi and linear_choosetimego both open the same start-time picker; SetData
            // decides which of the two rows is visible.
            linear_timedi.Click += ChooseTimeDi;
            linear_from.Click += ChooseAdressFrom;
            linear_to.Click += ChooseAdressTo;
            linear_choosetimego.Click += ChooseTimeDi;
            linear_note.Click += Note;
            tv_datxe.Click += DatXe;
            swit.CheckedChange += ChooseTimeVe;
            linear_voucher.Click += ChooseVoucher;
            linear_timeve.Click += LinearChooseTimeVe;
            linear_thahtoan.Click += ChoosePayment;
            img_location.Click += Zoom;
            return _rootView;
        }

        /// <summary>
        /// bound stays null until OnMapReady has built it; until then MoveCamera throws, the catch
        /// swallows it, and the button does nothing.
        /// </summary>
        private void Zoom(object sender, EventArgs e)
        {
            try
            {
                mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Opens a popup choosing between cash and the second payment option. The choice is kept in
        /// the local okiafpay flag and written to order only when tv_chon is pressed.
        /// </summary>
        private void ChoosePayment(object sender, EventArgs e)
        {
            try
            {
                View popup = _inflater.Inflate(Resource.Layout.popup_payment, null);
                RelativeLayout relaytienmat = popup.FindViewById<RelativeLayout>(Resource.Id.relaytienmat);
                RelativeLayout relayokiafpay = popup.FindViewById<RelativeLayout>(Resource.Id.relayokiafpay);
                TextView tv_okiafpay = popup.FindViewById<TextView>(Resource.Id.tv_okiafpay);
                TextView tv_chon = popup.FindViewById<TextView>(Resource.Id.tv_chon);
                TextView tv_nap = popup.FindViewById<TextView>(Resource.Id.tv_nap);
                ImageView img_tienmat = popup.FindViewById<ImageView>(Resource.Id.img_tienmat);
                ImageView img_okiafpay = popup.FindViewById<ImageView>(Resource.Id.img_okiafpay);
                // okiafpay starts false, so confirming without tapping either row stores
                // PaymentMethodId 1.
                img_okiafpay.Visibility = ViewStates.Invisible;
                bool okiafpay = false;
                // Loads the balance asynchronously; until it returns, moneyTK keeps its earlier
                // value (0 on first use), so the balance check below can refuse too early.
                GetMoneyCus(tv_okiafpay);
                relayokiafpay.Click += (ee, vv) =>
                {
                    // Needs a priced order from an earlier CheckMoney. Price must not exceed the
                    // balance: a price of 120000 against a balance of 100000 is refused with a
                    // toast and the selection is unchanged.
                    if (orderCheckMoney != null && orderCheckMoney.Price <= moneyTK)
                    {
                        okiafpay = true;
                        img_okiafpay.Visibility = ViewStates.Visible;
                        img_tienmat.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        Toast.MakeText(myActivity, "Tiền trong tài khoản AlneFen không đủ! Vui lòng chọn lại phương thức thanh toán", ToastLength.Long).Show();
                    }
                };
                relaytienmat.Click += (ee, vv) =>
                {
                    okiafpay = false;
                    img_okiafpay.Visibility = ViewStates.Invisible;
                    img_tienmat.Visibility = ViewStates.Visible;
                };
                tv_nap.Click += (ee, vv) =>
                {
                    PaymentInfoFragment f = new PaymentInfoFragment();
                    myActivity.ShowFragment(FragmentManager, f, "payment");
                    dig.Dismiss();
                };
                // Writes 2 or 1 to PaymentMethodId, then ReloadViewPager recomputes the per-entry
                // discounts through CheckMoneyLocal, which applies them only for method 2.
                tv_chon.Click += (ee, vv) =>
                {
                    if (okiafpay)
                    {
                        order.PaymentMethodId = 2;
                    }
                    else
                    {
                        order.PaymentMethodId = 1;
                    }

                    dig.Dismiss();
                    ReloadViewPager(servicecategory);
                };
                // Window feature 1 is the platform's no-title feature. Width is set after Show so
                // that it applies to the created window: screen width minus 10 px, e.g. 1080 gives
                // 1070.
                if (popup != null)
                {
                    dig = new Dialog(_rootView.Context);
                    Window window = dig.Window;
                    dig.RequestWindowFeature(1);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    window.SetGravity(GravityFlags.Center);
                    var metrics = Resources.DisplayMetrics;
                    var width = metrics.WidthPixels;
                    var l = popup.LayoutParameters;
                    dig.SetContentView(popup);
                    dig.Show();
                    WindowManagerLayoutParams l1 = window.Attributes;
                    l1.Width = width - 10;
                    window.Attributes = l1;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Rewrites every entry of lst_checkmoney in place from the current order, voucherValue and
        /// payment method, so the cards show final amounts without new price queries. Before the
        /// first CheckMoney the list is null, Count throws, and the catch leaves nothing changed.
        /// </summary>
        private void CheckMoneyLocal()
        {
            try
            {
                if (order.PaymentMethodId == 2)
                {
                    for (int i = 0; i < lst_checkmoney.Count; i++)
                    {
                        for (int j = 0; j < lst_checkmoney[i].Count; j++)
                        {
                            // Discount is PriceService times the entry's payment-discount
                            // percentage divided by 100 in integer arithmetic, then passed to
                            // RoundThousand; e.g. 255500 at 7 gives 1788500 / 100 = 17885 before
                            // rounding. A null percentage makes .Value throw, which ends the pass
                            // with later entries untouched.
                            long lx = (long)((long)lst_checkmoney[i][j].PriceService * (long)lst_checkmoney[i][j].DiscountPaymentByAlnefenPay.Value / 100);
                            long lxx = CmmFunction.RoundThousand((long)lx);
                            lst_checkmoney[i][j].TotalPriceDiscount = lxx;
                        }
                    }
                }
                else
                {
                    // Any method other than 2 clears the discount, so switching back to cash
                    // removes it from all entries.
                    for (int i = 0; i < lst_checkmoney.Count; i++)
                    {
                        for (int j = 0; j < lst_checkmoney[i].Count; j++)
                        {
                            lst_checkmoney[i][j].TotalPriceDiscount = 0;
                        }
                    }
                }
                // The bonus is copied into every entry so each card's total includes it; zero or
                // negative writes 0.
                if(order.CustomerBonus>0)
                {
                    for (int i = 0; i < lst_checkmoney.Count; i++)
                    {
                        for (int j = 0; j < lst_checkmoney[i].Count; j++)
                        {
                            lst_checkmoney[i][j].CustomerBonus = order.CustomerBonus;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < lst_checkmoney.Count; i++)
                    {
                        for (int j = 0; j < lst_checkmoney[i].Count; j++)
                        {
                            lst_checkmoney[i][j].CustomerBonus = 0;
                        }
                    }
                }
                // Same rule for the voucher: a positive voucherValue goes into every entry,
                // anything else writes 0.
                if (voucherValue > 0)
                {
                    for (int i = 0; i < lst_checkmoney.Count; i++)
                    {
                        for (int j = 0; j < lst_checkmoney[i].Count; j++)
                        {
                            lst_checkmoney[i][j].PromotionValue = voucherValue;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < lst_checkmoney.Count; i++)
                    {
                        for (int j = 0; j < lst_checkmoney[i].Count; j++)
                        {
                            lst_checkmoney[i][j].PromotionValue = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Fetches the balance on a worker thread and shows it in the popup label. The response is
        /// split on commas and its first field is the balance, e.g. "150000,..." sets moneyTK to
        /// 150000 and shows it formatted with "đ". An empty first field shows "0đ" but keeps the
        /// old moneyTK; a null or empty response changes nothing.
        /// </summary>
        private async void GetMoneyCus(TextView tv_okiafpay)
        {
            try
            {
                string obj = null;
                ProviderUser pro = new ProviderUser();
                CmmDroidFunction.showProcessingDialog("", Activity, false);
                await Task.Run(() =>
                {
                    obj = pro.getMoneyOfUser();
                    if (!string.IsNullOrEmpty(obj))
                    {
                        string[] stringJsons = obj.Split(',');
                        if (stringJsons.Length > 0)
                        {
                            // Label writes are posted to the UI thread because this code runs
                            // inside Task.Run.
                            myActivity.RunOnUiThread(() =>
                            {
                                if (!string.IsNullOrEmpty(stringJsons[0]))
                                {
                                    moneyTK = long.Parse(stringJsons[0]);
                                    tv_okiafpay.Text = CmmFunction.formatNumberInt((long.Parse(stringJsons[0])), "") + "đ";
                                }
                                else
                                {
                                    tv_okiafpay.Text = "0đ";
                                }
                            });
                        }
                        else
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                tv_okiafpay.Text = "0đ";
                            });
                        }
                    }
                });
            }
            catch (Exception ex)
            {


            }
            finally
            {
                // Runs after the await completes, so the dialog shown above stays up for the whole
                // request.
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Shows the cancellation-fee notice only when the language code is "VN"; for any other
        /// code the tap does nothing.
        /// </summary>
        private void Info(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder asks = new AlertDialog.Builder(Activity);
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
            catch (Exception ex)
            {


            }

        }

        private void ChooseVoucher(object sender, EventArgs e)
        {
            try
            {
                // SetData later reads the chosen voucher from MainActivity.chooseVoucher and
                // applies it through GetVoucher.
                VoucherFragment voucher = new VoucherFragment(1, order, VUID);
                myActivity.ShowFragment(FragmentManager, voucher, "Voucher");
            }
            catch (Exception ex)
            {


            }
        }

        private void ChooseAdressTo(object sender, EventArgs e)
        {
            try
            {
                // to = true makes the address picker edit the destination; ChooseAdressFrom sets
                // false for the pickup.
                to = true;
                ChooseAdress();
            }
            catch (Exception ex)
            {


            }
        }

        private void ChooseAdressFrom(object sender, EventArgs e)
        {
            try
            {
                to = false;
                ChooseAdress();
            }
            catch (Exception ex)
            {


            }
        }

        private void LinearChooseTimeVe(object sender, EventArgs e)
        {
            try
            {
                // khuhoi = true makes ChooseTime, Chon and Huy work on the second time row;
                // ChooseTimeDi sets it false for the start time.
                khuhoi = true;
                ChooseTime();
            }
            catch (Exception ex)
            {


            }
        }

        private void ChooseTimeDi(object sender, EventArgs e)
        {
            try
            {
                khuhoi = false;
                ChooseTime();
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Turning the switch on only shows a notice, and its close button turns the switch back
        /// off. That reset raises CheckedChange again with IsChecked false, which does nothing.
        /// With a language code other than "VN" no notice appears and the switch stays on.
        /// </summary>
        private void ChooseTimeVe(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                AlertDialog.Builder asks = new AlertDialog.Builder(Activity);
                if (CmmVariable.sysConfig.LangCode == "VN")
                {
                    asks.SetTitle("Thông báo");
                    asks.SetMessage("Tính năng sẽ được cập nhật thời gian tới");
                    asks.SetPositiveButton("Đóng", (senderAlert, args) =>
                    {
                        swit.Checked = false;
                        asks.Dispose();
                    });
                    asks.Show();
                }
            }
        }

        /// <summary>
        /// Shows the fare breakdown popup for a priced entry raised through Events.DetailBill. Only
        /// the entry of the currently selected category opens it; any other category clears
        /// showbill and does nothing. A price of 0 shows a not-available notice instead.
        /// </summary>
        private void DetailBill(object sender, JalvoNo.Droid.Code.Adapter.Events.service e)
        {
            try
            {
                if (!showbill)
                {
                    showbill = true;
                    if (order.ServiceCategoryId != e.order.ServiceCategoryId)
                    {
                        showbill = false;
                    }
                    else if (e.order.Price != 0)
                    {
                        // Local variable shadowing the PopupBill field; the field is never
                        // assigned.
                        View PopupBill = _inflater.Inflate(Resource.Layout.popup_bill, null);
                        ImageView close = PopupBill.FindViewById<ImageView>(Resource.Id.close);
                        TextView loaixe = PopupBill.FindViewById<TextView>(Resource.Id.loaixe);
                        TextView ten = PopupBill.FindViewById<TextView>(Resource.Id.ten);
                        TextView mobile = PopupBill.FindViewById<TextView>(Resource.Id.mobile);
                        TextView km1 = PopupBill.FindViewById<TextView>(Resource.Id.km1);
                        TextView km2 = PopupBill.FindViewById<TextView>(Resource.Id.km2);
                        TextView phi = PopupBill.FindViewById<TextView>(Resource.Id.phi);
                        TextView phiduong = PopupBill.FindViewById<TextView>(Resource.Id.phiduong);
                        TextView vuotduong = PopupBill.FindViewById<TextView>(Resource.Id.vuotduong);
                        TextView phivuotduong = PopupBill.FindViewById<TextView>(Resource.Id.phivuotduong);
                        TextView giamgia = PopupBill.FindViewById<TextView>(Resource.Id.giamgia);
                        TextView thuong = PopupBill.FindViewById<TextView>(Resource.Id.thuong);
                        TextView km = PopupBill.FindViewById<TextView>(Resource.Id.km);
                        TextView tt = PopupBill.FindViewById<TextView>(Resource.Id.tt);
                        LinearLayout sao = PopupBill.FindViewById<LinearLayout>(Resource.Id.sao);
                        ImageView img_type = PopupBill.FindViewById<ImageView>(Resource.Id.img_type);
                        // Icon follows the payment method, with 0 treated like cash as in SetData.
                        if (order.PaymentMethodId == 1 || order.PaymentMethodId == 0)
                        {
                            img_type.SetImageResource(Resource.Drawable.ic_032_Cash);
                        }
                        else if (order.PaymentMethodId == 2)
                        {
                            img_type.SetImageResource(Resource.Drawable.OKIAFPAY_bg);
                        }
                        sao.Visibility = ViewStates.Gone;
                        RelativeLayout relafee = PopupBill.FindViewById<RelativeLayout>(Resource.Id.relafee);
                        // Two lookups: the selected category supplies the description, and its
                        // parent category supplies the title above it.
                        conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                        string queryServiceCategory = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                        List<BeanServiceCategory> serviceCategory = conn.Query<BeanServiceCategory>(queryServiceCategory, order.ServiceCategoryId);
                        if (serviceCategory != null && serviceCategory.Count > 0)
                        {
                            ten.Text = serviceCategory[0].Description;
                            queryServiceCategory = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                            List<BeanServiceCategory> serviceCategory1 = conn.Query<BeanServiceCategory>(queryServiceCategory, serviceCategory[0].ParentCategoryId);
                            if (serviceCategory1 != null && serviceCategory1.Count > 0)
                            {
                                loaixe.Text = serviceCategory1[0].Title;
                            }
                        }
                        if (e.order.CarRouteLong.HasValue)
                        {
                            mobile.Text = "(" + e.order.CarRouteLong.Value + "km)";
                        }
                        phiduong.Text = CmmFunction.formatNumberInt(e.order.PriceService, "");
                        if (e.order.CarOrverLongWay.HasValue)
                        {
                            km2.Text = "(" + e.order.CarOrverLongWay.Value + "km)";
                        }
                        // Overage fee is distance over the limit times the per-km price, with
                        // nulls counted as 0; e.g. 12 km at 5000 gives 60000.
                        phivuotduong.Text = CmmFunction.formatNumberInt((e.order.CarOrverLongWay.GetValueOrDefault() * e.order.CarPriceOver.GetValueOrDefault()), "");
                        giamgia.Text = "-" + CmmFunction.formatNumberInt(e.order.TotalPriceDiscount, "");
                        thuong.Text = CmmFunction.formatNumberInt(e.order.CustomerBonus, "");
                        if (e.order.PromotionValue.HasValue)
                        {
                            km.Text = CmmFunction.formatNumberInt(e.order.PromotionValue.Value, "");
                        }
                        // Total = Price + CustomerBonus - PromotionValue - TotalPriceDiscount,
                        // e.g. 300000 + 20000 - 50000 - 30000 = 240000, formatted with "đ". The
                        // last three terms are the values CheckMoneyLocal wrote into the entry.
                        tt.Text = CmmFunction.formatNumberInt(e.order.Price + e.order.CustomerBonus - e.order.PromotionValue.GetValueOrDefault() - e.order.TotalPriceDiscount, "") + "đ";
                        if (PopupBill != null)
                        {
                            dig = new Dialog(_rootView.Context);
                            Window window = dig.Window;
                            dig.RequestWindowFeature(1);
                            dig.SetCanceledOnTouchOutside(false);
                            dig.SetCancelable(true);
                            window.SetGravity(GravityFlags.Center);
                            var metrics = Resources.DisplayMetrics;
                            var width = metrics.WidthPixels;
                            var l = PopupBill.LayoutParameters;
                            dig.SetContentView(PopupBill);
                            dig.Show();
                            WindowManagerLayoutParams l1 = window.Attributes;
                            l1.Width = width - 10;
                            window.Attributes = l1;
                        }
                        // Closing rebuilds the pager and clears showbill so another popup can
                        // open.
                        close.Click += (vv, ee) =>
                        {
                            ReloadViewPager(servicecategory);
                            showbill = false;
                            dig.Dismiss();
                        };
                    }
                    else
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(myActivity);
                        alert.SetTitle("Thông báo");
                        alert.SetMessage("Dịch vụ hiện chưa sẵn sàng");
                        alert.SetPositiveButton("Đóng", (senderAlert, args) =>
                        {
                            alert.Dispose();
                        });
                        Dialog dialog = alert.Create();
                        dialog.Show();
                    }
                }
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Opens the note and driver-bonus popup. edt_bound and tv_bound are kept in fields because
        /// AddBound, CloseKeyBroad and ShowKeyBroad work on them; each opening inflates new views
        /// and attaches new handlers to them.
        /// </summary>
        private void Note(object sender, EventArgs e)
        {
            try
            {
                View popup = _inflater.Inflate(Resource.Layout.popup_note, null);
                EditText edt_note = popup.FindViewById<EditText>(Resource.Id.edt_note);
                edt_bound = popup.FindViewById<EditText>(Resource.Id.edt_bound);
                tv_bound = popup.FindViewById<TextView>(Resource.Id.tv_bound);
                LinearLayout linear_close = popup.FindViewById<LinearLayout>(Resource.Id.linear_close);
                Button add = popup.FindViewById<Button>(Resource.Id.add);


                edt_bound.EditorAction += HideBoard;
                edt_bound.TextChanged += AddBound;

                if (!string.IsNullOrEmpty(order.Notes))
                    edt_note.Text = order.Notes;
                // The current bonus is shown both as raw digits for editing and formatted with "đ"
                // as a preview.
                if (order.CustomerBonus > 0)
                {
                    edt_bound.Text = order.CustomerBonus.ToString();
                    tv_bound.Text = CmmFunction.formatNumberInt((long)order.CustomerBonus, "") + "đ";
                }

                if (popup != null)
                {
                    dig = new Dialog(_rootView.Context);
                    Window window = dig.Window;
                    dig.RequestWindowFeature(1);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    window.SetGravity(GravityFlags.Center);
                    var metrics = Resources.DisplayMetrics;
                    var width = metrics.WidthPixels;
                    var l = popup.LayoutParameters;
                    dig.SetContentView(popup);
                    dig.Show();
                    WindowManagerLayoutParams l1 = window.Attributes;
                    l1.Width = width - 5;
                    window.Attributes = l1;
                }

                tv_bound.Click += ThemPhatSinh;
                linear_close.Click += Close;

                // Saves the note (empty restores the grey placeholder) and the bonus. long.Parse
                // throws on non-digits; the catch then stops here, before Dismiss, and the popup
                // stays open.
                add.Click += (ee, vv) =>
                {
                    long customerBonus = 0;
                    if (!string.IsNullOrEmpty(edt_note.Text))
                    {
                        order.Notes = edt_note.Text;
                        tv_note.Text = order.Notes;
                        tv_note.SetTextColor(Color.ParseColor("#000000"));
                    }
                    else
                    {
                        order.Notes = "";
                        tv_note.Text = "Ghi chú";
                        tv_note.SetTextColor(Color.ParseColor("#5e5e5e"));
                    }
                    if (!string.IsNullOrEmpty(edt_bound.Text))
                    {
                        customerBonus = long.Parse(edt_bound.Text);
                    }
                    else
                    {
                        customerBonus = 0;
                    }
                    // Reloads only when the bonus changed, e.g. 0 to 20000; ReloadViewPager reruns
                    // CheckMoneyLocal, which copies the new bonus into every price entry.
                    if (customerBonus != order.CustomerBonus)
                    {
                        order.CustomerBonus = customerBonus;
                        ReloadViewPager(servicecategory);
                    }
                    CloseKeyBroad();
                    dig.Dismiss();
                };
            }
            catch (Exception ex)
            {


            }

        }

        /// <summary>
        /// Live preview of the typed bonus; text that long.Parse rejects throws and the catch keeps
        /// the previous preview.
        /// </summary>
        private void AddBound(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(edt_bound.Text))
                {
                    tv_bound.Text = CmmFunction.formatNumberInt(long.Parse(edt_bound.Text), "") + "đ";
                }
                else
                {
                    tv_bound.Text = "";
                    tv_bound.Hint = "Thưởng thêm cho tài xế";
                }
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Delegates to ShowKeyBroad, which toggles: it closes the keyboard when checkKeyBroad says
        /// it is open and opens it otherwise.
        /// </summary>
        private void Close(object sender, EventArgs e)
        {
            ShowKeyBroad();
        }

        /// <summary>
        /// Done and Next both only close the keyboard; no other IME action is handled.
        /// </summary>
        private void HideBoard(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                CloseKeyBroad();
            }
            if (e.ActionId == ImeAction.Next)
            {
                CloseKeyBroad();
            }
        }

        /// <summary>
        /// CloseKeyBroad sets checkKeyBroad to false, so the following ShowKeyBroad always opens
        /// the keyboard on edt_bound.
        /// </summary>
        private void ThemPhatSinh(object sender, EventArgs e)
        {
            CloseKeyBroad();
            ShowKeyBroad();
        }

        //cờ đóng bàn phím
        private void CloseKeyBroad()
        {
            // Makes the field non-focusable before hiding the keyboard, so taps on it do not bring
            // the keyboard back until ShowKeyBroad restores focusability.
            try
            {
                edt_bound.ImeOptions = ImeAction.Done;
                edt_bound.FocusableInTouchMode = false;
                edt_bound.Focusable = false;
                edt_bound.RequestFocus();
                InputMethodManager imm = ((InputMethodManager)myActivity.GetSystemService(Context.InputMethodService));
                imm.HideSoftInputFromWindow(edt_bound.WindowToken, HideSoftInputFlags.None);
                checkKeyBroad = false;
                edt_bound.ClearFocus();
            }
            catch (Exception ex)
            {


            }
        }

        //cờ mở bàn phím
        private void ShowKeyBroad(object sender = null, EventArgs e = null)
        {
            // Uses checkKeyBroad as the only record of keyboard state; it is not read back from
            // the system, so it stays correct only while these two methods are the only ones
            // changing the keyboard.
            try
            {
                if (!checkKeyBroad)
                {
                    edt_bound.Focusable = true;
                    edt_bound.FocusableInTouchMode = true;
                    edt_bound.RequestFocus();
                    // AdjustPan keeps the popup in place and pans the window so the focused field
                    // stays visible.
                    myActivity.Window.SetSoftInputMode(SoftInput.AdjustPan);
                    InputMethodManager keyboard = myActivity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                    keyboard.ToggleSoftInput(ShowFlags.Forced, 0);
                    checkKeyBroad = true;
                }
                else
                {
                    CloseKeyBroad();
                }
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Submits the booking. It requires orderCheckMoney from an earlier CheckMoney, and does
        /// nothing when its Price is 0 apart from showing and hiding the processing dialog.
        /// </summary>
        private async void DatXe(object sender, EventArgs e)
        {
            try
            {
                bool result = false;
                bool justOne = false;
                BeanSubOrder sub = new BeanSubOrder();
                ProviderOrder pro = new ProviderOrder();
                order.ServiceNum = 1;
                order.PersonNum = 1;
                List<KeyValuePair<string, string>> lstFiles = new List<KeyValuePair<string, string>>();
                CmmDroidFunction.showProcessingDialog("", Activity, false);
                if (orderCheckMoney.Price != 0)
                {
                    await Task.Run(() =>
                    {
                        // Refreshes orderCheckMoney from order by reference, then clears
                        // WorkerName, which carries the "from|to" station ids, before OfferOrder.
                        // The second call's result replaces the first, so only OfferOrder decides
                        // success.
                        result = pro.GetOrderDelail(order, ref orderCheckMoney);
                        orderCheckMoney.WorkerName = "";
                        result = pro.OfferOrder(orderCheckMoney, ref sub, lstFiles, null);
                    });
                    if (result)
                    {
                        // Start date and category are copied from order onto the returned order
                        // before it is handed to WaitingCarFragment.
                        sub.OrderObject.StartDate = order.StartDate;
                        sub.OrderObject.ServiceCategoryId = order.ServiceCategoryId;
                        WaitingCarFragment fragment = new WaitingCarFragment(sub.OrderObject, justOne);
                        myActivity.ShowFragment(FragmentManager, fragment, "WaitingCar");
                    }
                    else
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
            }
            catch (Exception ex)
            {


            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }

        }

        /// <summary>
        /// Reacts to a new service category. With both addresses and station ids known, it sets
        /// order.ServiceId from the first BeanCarRouting row matching arrival, departure and
        /// category, then rebuilds the cards without fetching new prices. When the addresses are
        /// set but a station id or the category is missing, nothing is rebuilt.
        /// </summary>
        private void Service()
        {
            try
            {
                if (!string.IsNullOrEmpty(order.WorkerName) && !string.IsNullOrEmpty(order.Address)
                    && !string.IsNullOrEmpty(order.CarAddress))
                {
                    if (fromID != 0 && toID != 0 && !string.IsNullOrEmpty(order.ServiceCategoryId))
                    {
                        SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                        var query = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                        // Argument order follows the placeholders: toID fills ArrivalStationId and
                        // fromID fills DepartureStationId. With no matching row, ServiceId keeps
                        // its earlier value.
                        var list = conn.Query<BeanCarRouting>(query, toID, fromID, order.ServiceCategoryId);
                        if (list != null && list.Count > 0)
                        {
                            order.ServiceId = list[0].ID;
                        }
                        // The app setting is parsed on every check; a missing or non-numeric value
                        // throws and is caught, and then no view is built.
                        if (iD == int.Parse(CmmFunction.getAppSetting("CAR_LOCAL")))
                        {
                            CreatViewCarProvince();
                        }
                        else
                        {
                            ReloadViewPager(servicecategory);
                        }
                    }
                }
                else if (iD == int.Parse(CmmFunction.getAppSetting("CAR_LOCAL")))
                {
                    CreatViewCarProvince();

                }
                else
                {
                    ReloadViewPager(servicecategory);
                }

            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Forward-geocodes a place name and stores the matching province id: check true writes
        /// provinceFrom, false writes provinceTo. The first result's AdminArea is used, else its
        /// Locality. An empty result makes addresses[0] throw and leaves both ids unchanged.
        /// </summary>
        private void GetProvinceId(string state, bool check)
        {
            try
            {
                Geocoder coder = new Geocoder(_rootView.Context);
                IList<Address> addresses = coder.GetFromLocationName(state, 1);
                string id = addresses[0].GetAddressLine(0);
                if (addresses[0].AdminArea != null)
                {
                    state = addresses[0].AdminArea;
                }
                else
                {
                    state = addresses[0].Locality;
                }

                if (!string.IsNullOrEmpty(state))
                {
                    SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                    var query = "SELECT * FROM BeanProvince";
                    var province = conn.Query<BeanProvince>(query);
                    if (province != null && province.Count > 0 && !string.IsNullOrEmpty(state))
                    {
                        // Both titles pass through DecodeString, so the match ignores case,
                        // surrounding spaces and whatever removeSignVietnamese strips.
                        var prov = province.Find((BeanProvince o) => DecodeString(o.Title) == DecodeString(state));
                        if (prov != null)
                        {
                            if (check)
                            {
                                provinceFrom = prov.ID;
                            }
                            else
                            {
                                provinceTo = prov.ID;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {


            }

        }

        /// <summary>
        /// Normalises text for comparison: trim, lower-case, then removeSignVietnamese, so " Ha Noi
        /// " and "ha noi" reach that call as the same string. Null or empty input is returned as
        /// is.
        /// </summary>
        private string DecodeString(string strValue)
        {
            if (!string.IsNullOrEmpty(strValue))
            {
                strValue = strValue.Trim().ToLower();
                strValue = CmmFunction.removeSignVietnamese(strValue);
            }
            return strValue;
        }

        /// <summary>
        /// Fills the form from order once the map is ready and starts the first price check. The
        /// CAR_LOCAL comparison picks the RecyclerView or the ViewPager for the cards.
        /// </summary>
        private void SetData()
        {
            try
            {
                if (iD == int.Parse(CmmFunction.getAppSetting("CAR_LOCAL")))
                {
                    mCardsViewPager.Visibility = ViewStates.Gone;
                    recycle.Visibility = ViewStates.Visible;
                }
                else
                {
                    mCardsViewPager.Visibility = ViewStates.Visible;
                    recycle.Visibility = ViewStates.Gone;
                }
                money = new List<string>();
                // Customer fields come from the signed-in user's config on every call, overwriting
                // whatever order held.
                order.CustomerName = CmmVariable.sysConfig.DisplayName;
                order.CustomerId = CmmVariable.sysConfig.UserId;
                order.CustomerMobile = CmmVariable.sysConfig.Mobile;
                order.IsCar = true;
                if (!string.IsNullOrEmpty(order.Notes))
                {
                    tv_note.Text = order.Notes;
                }
                if (!string.IsNullOrEmpty(order.CarAddress))
                {
                    tv_from.Text = order.CarAddress;
                }
                if (!string.IsNullOrEmpty(order.Address))
                {
                    tv_to.Text = order.Address;
                }
                // Four start-time cases: a date without go-now shows that date; go-now without a
                // date shows the now label and leaves StartDate null; go-now with a date resets
                // StartDate to the current time; neither sets go-now at the current time. In each
                // case only linear_timedi stays visible.
                if (order.StartDate != null && !order.CarIsGoNow)
                {
                    linear_choosetimego.Visibility = ViewStates.Gone;
                    linear_timedi.Visibility = ViewStates.Visible;
                    tv_timego.Text = order.StartDate.Value.ToString("dd/MM/yyyy-HH:mm");
                    tv_timego.SetTextColor(Color.ParseColor("#000000"));
                }
                else if (order.StartDate == null && order.CarIsGoNow == true)
                {
                    linear_choosetimego.Visibility = ViewStates.Gone;
                    linear_timedi.Visibility = ViewStates.Visible;
                    tv_timego.Text = "Bây giờ";
                    tv_timego.SetTextColor(Color.ParseColor("#000000"));
                    order.StartDate = null;
                }
                else if (order.StartDate != null && order.CarIsGoNow == true)
                {
                    linear_choosetimego.Visibility = ViewStates.Gone;
                    linear_timedi.Visibility = ViewStates.Visible;
                    tv_timego.Text = "Bây giờ";
                    tv_timego.SetTextColor(Color.ParseColor("#000000"));
                    order.StartDate = DateTime.Now;
                }
                else if (order.StartDate == null && order.CarIsGoNow == false)
                {
                    linear_choosetimego.Visibility = ViewStates.Gone;
                    linear_timedi.Visibility = ViewStates.Visible;
                    order.CarIsGoNow = true;
                    order.StartDate = DateTime.Now;
                    tv_timego.Text = "Bây giờ";
                    tv_timego.SetTextColor(Color.ParseColor("#000000"));
                }
                conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                string queryServiceCategory = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ? AND Status = 0 ";

                lst_service = new List<BeanServiceCategory>();
                // Child categories of iD with Status 0; these are the cards, and their order sets
                // the page indexes used by ReloadViewPager, ChooseCar and Detail.
                lst_service = conn.Query<BeanServiceCategory>(queryServiceCategory, iD);

                // WorkerName "12|34" gives fromID 12 and toID 34. Any other shape keeps the
                // earlier ids, and non-numeric parts throw and end SetData in the catch.
                if (!string.IsNullOrEmpty(order.WorkerName) && !string.IsNullOrEmpty(order.Address) && !string.IsNullOrEmpty(order.CarAddress) && order.WorkerName.Contains("|"))
                {
                    string[] array = order.WorkerName.Split('|');
                    if (array != null && array.Length == 2)
                    {
                        fromID = int.Parse(array[0]);
                        toID = int.Parse(array[1]);
                    }
                }
                // Method 0 is normalised to 1 and shown as cash; any other value is shown as the
                // second option.
                if (order.PaymentMethodId == 0 || order.PaymentMethodId == 1)
                {
                    order.PaymentMethodId = 1;
                    tv_thanhtoan.Text = "Tiền mặt";
                    tv_thanhtoan.SetTextColor(Color.ParseColor("#000000"));
                    img_payment.SetImageResource(Resource.Drawable.ic_032_Cash);

                }
                else
                {
                    tv_thanhtoan.Text = "Alnefen Pay";
                    tv_thanhtoan.SetTextColor(Color.ParseColor("#000000"));
                    img_payment.SetImageResource(Resource.Drawable.OKIAFPAY_bg);
                }
                //chọn voucher
                if (!string.IsNullOrEmpty(MainActivity.chooseVoucher))
                {
                    GetVoucher();
                }
                else
                {
                    voucherValue = 0;
                    VUID = "";
                    order.PromotionCode = "";
                    order.VoucherId = 0;
                    tv_voucher.Text = "Mã khuyến mãi";
                    tv_voucher.SetTextColor(Color.ParseColor("#5e5e5e"));
                    if (!string.IsNullOrEmpty(order.ServiceCategoryId) && (order.StartDate != null || order.CarIsGoNow == true) && !string.IsNullOrEmpty(order.Address)
                        && !string.IsNullOrEmpty(order.CarAddress) && order.CarRouteLong != 0 && !string.IsNullOrEmpty(order.ServiceCategoryId) && order.ServiceId != 0)
                    {
                        CheckMoney();
                    }
                }

            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Parses MainActivity.chooseVoucher by splitting on '='. For
        /// "a=b=CODE&amp;x=ID&amp;y=NAME" the parts are a, b, "CODE&amp;x", "ID&amp;y", NAME, so
        /// the code is "CODE", VUID is "ID" and the shown name is "NAME". An empty last part shows
        /// "FREE". Fewer than five parts, or a part missing '&amp;', throws and leaves the voucher
        /// unapplied.
        /// </summary>
        private async void GetVoucher()
        {
            try
            {
                string[] url = MainActivity.chooseVoucher.Split('=');
                string voucherCode = url[2].Remove(url[2].IndexOf("&"));
                VUID = url[3].Remove(url[3].IndexOf("&"));
                string TenVC = "";
                if (!string.IsNullOrEmpty(url[4]))
                {
                    TenVC = url[4];
                    tv_voucher.Text = TenVC;
                    order.PromotionCode = TenVC;
                    tv_voucher.SetTextColor(Color.ParseColor("#4BC784"));
                }
                else
                {
                    TenVC = "FREE";
                    order.PromotionCode = TenVC;
                    tv_voucher.Text = TenVC;
                    tv_voucher.SetTextColor(Color.ParseColor("#4BC784"));
                }
                ProviderOrder pro = new ProviderOrder();
                await Task.Run(() =>
                {
                    // Looks the voucher up on a worker thread. ID 0 counts as not found:
                    // order.VoucherId and voucherValue keep their old values while VUID keeps the
                    // parsed text.
                    BeanVourcherUser obj = pro.GetVoucherByID(VUID);
                    if (obj.ID != 0)
                    {
                        order.VoucherId = obj.ID;
                        voucherValue = obj.Value;
                        VUID = obj.ID.ToString();
                    }
                    // The price check is posted to the UI thread because CheckMoney shows a dialog
                    // and rebuilds views.
                    myActivity.RunOnUiThread(() =>
                    {
                        if (!string.IsNullOrEmpty(order.ServiceCategoryId) && (order.StartDate != null || order.CarIsGoNow == true)
                            && !string.IsNullOrEmpty(order.Address) && !string.IsNullOrEmpty(order.CarAddress)
                            && order.CarRouteLong != 0 && !string.IsNullOrEmpty(order.ServiceCategoryId) && order.ServiceId != 0)
                        {
                            CheckMoney();
                        }
                    });
                });
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Raised by the card adapters through a static event. Selecting the already chosen
        /// category is ignored, so repeated taps start no new lookups.
        /// </summary>
        private void ChooseService(object sender, JalvoNo.Droid.Code.Adapter.Events.service1 e)
        {
            try
            {
                if (servicecategory.ID != e.TutorMess.ID)
                {
                    servicecategory = e.TutorMess;
                    if (servicecategory != null)
                    {
                        order.ServiceCategoryId = servicecategory.ID.ToString();
                        Service();
                    }
                }
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Rebuilds the ViewPager cards from lst_checkmoney after stamping current discounts onto
        /// it. The parameter shadows the field of the same name, so assigning it changes only the
        /// local copy.
        /// </summary>
        private void ReloadViewPager(BeanServiceCategory servicecategory)
        {
            try
            {
                CheckMoneyLocal();
                var metrics = Resources.DisplayMetrics;
                // Card width is screen width minus 30 px, e.g. 1080 gives 1050;
                // CreatViewCarProvince uses the same rule.
                size = metrics.WidthPixels - 30;
                conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                string queryServiceCategory = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                List<BeanServiceCategory> serviceCategory = conn.Query<BeanServiceCategory>(queryServiceCategory, order.ServiceCategoryId);
                if (serviceCategory != null && serviceCategory.Count > 0)
                {
                    servicecategory = serviceCategory[0];
                    // Page to show is the position of the selected category's parent in
                    // lst_service; -1 when the parent is not among the loaded services.
                    int index = lst_service.FindIndex((o) => o.ID == servicecategory.ParentCategoryId);
                    // Pads money to one empty string per service when the counts differ, e.g. 3
                    // services and an empty list give ["", "", ""].
                    if (lst_service.Count != money.Count)
                    {
                        money = new List<string>();
                        for (int i = 0; i < lst_service.Count; i++)
                        {
                            money.Add("");
                        }
                    }
                    pageradapter = new Code.Adapter.PagerAdapter(myActivity.FragmentManager, lst_service, myActivity, size, int.Parse(order.ServiceCategoryId), lst_checkmoney);
                    mCardsViewPager.Adapter = pageradapter;
                    mCardsViewPager.CurrentItem = index;
                    // Turns off view state saving so the pager does not restore an earlier page
                    // over the index set here.
                    mCardsViewPager.SaveEnabled = false;
                }
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Opens the date and time picker for the start time, or for the second time when khuhoi is
        /// set. Only the hour is preset (to the current hour); checkTimeChange is reset so that
        /// Chon can tell whether the user moved the time at all.
        /// </summary>
        private void ChooseTime()
        {
            try
            {
                View popup = _inflater.Inflate(Resource.Layout.popup_choosetime, null);
                time = popup.FindViewById<TimePicker>(Resource.Id.timePicker);
                time.SetIs24HourView(Java.Lang.Boolean.True);
                var current = Java.Util.Calendar.Instance.Get(Java.Util.CalendarField.HourOfDay);
                time.CurrentHour = Java.Lang.Integer.ValueOf(current.ToString());
                date = popup.FindViewById<DatePicker>(Resource.Id.datePicker);
                TextView tv_title = popup.FindViewById<TextView>(Resource.Id.tv_title);
                TextView tv_huy = popup.FindViewById<TextView>(Resource.Id.tv_huy);
                TextView tv_chon = popup.FindViewById<TextView>(Resource.Id.tv_chon);
                TextView tv_ngay = popup.FindViewById<TextView>(Resource.Id.tv_ngay);
                LinearLayout linear_chon = popup.FindViewById<LinearLayout>(Resource.Id.linear_chon);
                LinearLayout linear_huy = popup.FindViewById<LinearLayout>(Resource.Id.linear_huy);
                RadioGroup group = popup.FindViewById<RadioGroup>(Resource.Id.group);
                RadioButton later = popup.FindViewById<RadioButton>(Resource.Id.later);
                RadioButton now = popup.FindViewById<RadioButton>(Resource.Id.now);

                // Choosing the "now" radio button calls Huy, which closes the popup without
                // changing the time.
                group.CheckedChange += (bb, cc) =>
                {
                    var checkedId = cc.CheckedId;
                    if (checkedId == Resource.Id.now)
                    {
                        Huy(null, null);
                    }
                };
                checkTimeChange = false;
                // Return mode shows only linear_chon and start mode shows only linear_huy, so each
                // mode gets its own button row.
                if (khuhoi)
                {
                    linear_huy.Visibility = ViewStates.Gone;
                    linear_chon.Visibility = ViewStates.Visible;
                    tv_title.Text = "CHỌN NGÀY GIỜ VỀ";
                }
                else
                {
                    linear_huy.Visibility = ViewStates.Visible;
                    linear_chon.Visibility = ViewStates.Gone;
                    tv_title.Text = "CHỌN NGÀY GIỜ BẠN MUỐN TÀI XẾ ĐẾN ĐÓN";
                }
                checkTimeChange = false;

                if (popup != null)
                {
                    dig = new Dialog(_rootView.Context);
                    Window window = dig.Window;
                    dig.RequestWindowFeature(1);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    // Anchored to the bottom of the screen, 5 px narrower than the screen.
                    window.SetGravity(GravityFlags.Bottom);
                    var metrics = Resources.DisplayMetrics;
                    var width = metrics.WidthPixels;
                    var l = popup.LayoutParameters;
                    dig.SetContentView(popup);
                    dig.Show();
                    WindowManagerLayoutParams l1 = window.Attributes;
                    l1.Width = width - 5;
                    window.Attributes = l1;
                }

                // Switches to go-now at the current time and refetches prices right away, without
                // going through Chon.
                tv_ngay.Click += (ee, vv) =>
                {
                    dingay = true;
                    order.CarIsGoNow = true;
                    order.StartDate = DateTime.Now;
                    linear_choosetimego.Visibility = ViewStates.Gone;
                    linear_timedi.Visibility = ViewStates.Visible;
                    tv_timego.Text = "Bây giờ";
                    tv_timego.SetTextColor(Color.ParseColor("#000000"));
                    dig.Dismiss();
                    CheckMoney();
                };
                // The handlers go on this popup's new views, so earlier popups do not receive
                // them.
                time.TimeChanged += Change;
                tv_huy.Click += Huy;
                tv_chon.Click += Chon;
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Fetches base prices for every service when the order has a start time, both addresses, a
        /// route length, a category and a service id; otherwise it only rebuilds the cards.
        /// orderLocal is a copy forced to cash and no voucher, so discounts come only from
        /// CheckMoneyLocal later. Async void, so callers carry on before prices arrive.
        /// </summary>
        private async void CheckMoney()
        {
            try
            {
                if ((order.StartDate != null || order.CarIsGoNow == true) && !string.IsNullOrEmpty(order.Address)
                && !string.IsNullOrEmpty(order.CarAddress) && order.CarRouteLong != 0 && !string.IsNullOrEmpty(order.ServiceCategoryId) && order.ServiceId != 0)
                {
                    ProviderOrder pro = new ProviderOrder();
                    BeanOrder suborder = new BeanOrder();
                    orderLocal = new BeanOrder();
                    lst_checkmoney = new List<List<BeanOrder>>();
                    lst_checkmoney1 = new List<BeanOrder>();
                    CmmFunction.MapData(order, orderLocal);
                    orderLocal.PaymentMethodId = 1;
                    orderLocal.VoucherId = 0;
                    bool result1 = false;
                    money = new List<string>();
                    // The dialog may already be up from OnMapReady; the flag prevents a second
                    // one, and finally hides it once.
                    if (!checkloading)
                    {
                        CmmDroidFunction.showProcessingDialog("", Activity, false);
                        checkloading = true;
                    }
                    await Task.Run(() =>
                    {
                        // First fills orderCheckMoney for the current selection, which
                        // ChoosePayment and DatXe read.
                        result1 = pro.GetOrderDelail(orderLocal, ref orderCheckMoney);
                        if (iD == int.Parse(CmmFunction.getAppSetting("CAR_LOCAL")))
                        {
                            // CAR_LOCAL mode: each service is priced as its own category, results
                            // go to lst_checkmoney1 and money, and lst_checkmoney is left empty. A
                            // failed call adds nothing, so later entries shift to lower indexes.
                            money = new List<string>();
                            for (int i = 0; i < lst_service.Count; i++)
                            {
                                orderLocal.ServiceCategoryId = lst_service[i].ID.ToString();
                                var query = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                // Uses the conn field opened earlier by SetData or
                                // ReloadViewPager. Without a routing row, orderLocal keeps the
                                // previous service's ServiceId.
                                var list = conn.Query<BeanCarRouting>(query, toID, fromID, orderLocal.ServiceCategoryId);
                                if (list != null && list.Count > 0)
                                {
                                    orderLocal.ServiceId = list[0].ID;
                                }
                                result1 = pro.GetOrderDelail(orderLocal, ref suborder);
                                if (result1)
                                {
                                    suborder.ServiceCategoryId = orderLocal.ServiceCategoryId;
                                    lst_checkmoney1.Add(suborder);
                                    money.Add(suborder.Price.ToString());
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < lst_service.Count; i++)
                            {
                                string moneys = "";
                                // Children are queried without a Status filter, unlike SetData and
                                // ReloadViewPager.
                                conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                string queryServiceCategory = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ?";
                                List<BeanServiceCategory> serviceCategory = conn.Query<BeanServiceCategory>(queryServiceCategory, lst_service[i].ID);
                                if (serviceCategory != null && serviceCategory.Count > 0)
                                {
                                    // A new inner list is made only when the service has children;
                                    // for a service without children the list added is the one
                                    // left from the previous service, or the empty list created
                                    // above for the first.
                                    lst_checkmoney1 = new List<BeanOrder>();
                                    for (int j = 0; j < serviceCategory.Count; j++)
                                    {
                                        orderLocal.ServiceCategoryId = serviceCategory[j].ID.ToString();
                                        var query = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                        var list = conn.Query<BeanCarRouting>(query, toID, fromID, orderLocal.ServiceCategoryId);
                                        if (list != null && list.Count > 0)
                                        {
                                            orderLocal.ServiceId = list[0].ID;
                                        }
                                        result1 = pro.GetOrderDelail(orderLocal, ref suborder);
                                        if (result1)
                                        {
                                            suborder.ServiceCategoryId = orderLocal.ServiceCategoryId;
                                            lst_checkmoney1.Add(suborder);
                                            // Prices are joined with a trailing '|', e.g. 150000
                                            // and 180000 give "150000|180000|".
                                            moneys = moneys + suborder.Price.ToString() + "|";
                                        }
                                    }
                                }
                                lst_checkmoney.Add(lst_checkmoney1);
                                money.Add(moneys);
                            }
                        }

                    });
                    // After the await, execution is back on the calling context, so the views are
                    // rebuilt with the new prices.
                    if (iD == int.Parse(CmmFunction.getAppSetting("CAR_LOCAL")))
                    {
                        CreatViewCarProvince();
                    }
                    else
                    {
                        ReloadViewPager(servicecategory);
                    }
                }
                else
                {
                    if (iD == int.Parse(CmmFunction.getAppSetting("CAR_LOCAL")))
                    {
                        CreatViewCarProvince();
                    }
                    else
                    {
                        ReloadViewPager(servicecategory);
                    }
                }
            }
            catch (Exception ex)
            {


            }
            finally
            {
                if (checkloading)
                {
                    CmmDroidFunction.hideProcessingDialog();
                    checkloading = false;
                }
            }
        }

        /// <summary>
        /// Builds the horizontal single-row card list for CAR_LOCAL mode with the money texts.
        /// Posted to the UI thread so it can be called from anywhere; a new adapter and new click
        /// handlers are created on every call.
        /// </summary>
        private void CreatViewCarProvince()
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    var metrics = Resources.DisplayMetrics;
                    size = metrics.WidthPixels - 30;
                    GridLayoutManager mLayoutManager = new GridLayoutManager(_rootView.Context, 3, GridLayoutManager.Horizontal, false);
                    StaggeredGridLayoutManager layoutManagerr = new StaggeredGridLayoutManager(1, StaggeredGridLayoutManager.Horizontal);
                    recycle.SetLayoutManager(layoutManagerr);
                    adapter = new CarServiceAdapter(lst_service, _rootView.Context, size, int.Parse(order.ServiceCategoryId), money);
                    recycle.SetAdapter(adapter);
                    recycle.ScrollBarSize = 0;
                    adapter.ItemClick += ChooseCar;
                    adapter.ItemClick1 += Detail;
                });
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Raises Events.detail with the priced entry at the tapped position. This assumes
        /// lst_checkmoney1 lines up with lst_service, which holds only when every price call in
        /// CheckMoney succeeded; an index out of range is caught.
        /// </summary>
        private void Detail(object sender, int e)
        {
            try
            {
                int view = e;
                Events.detail?.Invoke(null, new Events.service(lst_checkmoney1[e]));
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Re-raises the tapped service through Events.baocaomet so the selection goes through the
        /// shared event path.
        /// </summary>
        private void ChooseCar(object sender, int e)
        {
            try
            {
                int view = e;
                Events.baocaomet?.Invoke(null, new Events.service1(lst_service[e]));
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Applies the picked date and time. DatePicker months are zero-based, hence Month + 1: day
        /// 5 and month 2 give "05/03/&lt;year&gt;-". If the time was never moved, gio becomes the
        /// current HH:mm.
        /// </summary>
        private void Chon(object sender, EventArgs e)
        {
            try
            {
                if (dig != null)
                {
                    dig.Dismiss();
                    order.CarIsGoNow = false;
                    if (!khuhoi)
                    {
                        linear_choosetimego.Visibility = ViewStates.Gone;
                        linear_timedi.Visibility = ViewStates.Visible;
                        if (checkTimeChange)
                        {
                            ngay = (date.DayOfMonth).ToString().PadLeft(2, '0') + "/" + (date.Month + 1).ToString().PadLeft(2, '0') + "/" + date.Year.ToString() + "-";
                        }
                        else
                        {
                            gio = DateTime.Now.Hour.ToString().PadLeft(2, '0') + ":" + DateTime.Now.Minute.ToString().PadLeft(2, '0');
                            ngay = (date.DayOfMonth).ToString().PadLeft(2, '0') + "/" + (date.Month + 1).ToString().PadLeft(2, '0') + "/" + date.Year.ToString() + "-";
                        }
                        timego = DateTime.ParseExact(ngay + gio, "dd/MM/yyyy-HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                        // The picked minute must be later than one minute ago, so choosing the
                        // current minute is accepted. Prices are refetched only when the time
                        // differs from StartDate.
                        if (DateTime.Compare(timego, DateTime.Now.AddMinutes(-1)) == 1)
                        {
                            if ((order.StartDate != null && !order.StartDate.Value.Equals(timego))
                                ||
                                order.StartDate == null)
                            {
                                tv_timego.Text = ngay + gio;
                                tv_timego.SetTextColor(Color.ParseColor("#000000"));
                                order.StartDate = timego;
                                CheckMoney();
                            }
                        }
                        else
                        {
                            Toast.MakeText(myActivity, "Thời gian đi phải lớn hơn thời gian hiện tại", ToastLength.Long).Show();
                        }
                    }
                    else
                    {
                        // The return branch also writes its time into order.StartDate, replacing
                        // the start time, and shows it in tv_timeve.
                        linear_khuhoi.Visibility = ViewStates.Gone;
                        linear_timeve.Visibility = ViewStates.Visible;
                        if (checkTimeChange)
                        {
                            ngay = (date.DayOfMonth).ToString().PadLeft(2, '0') + "/" + (date.Month + 1).ToString().PadLeft(2, '0') + "/" + date.Year.ToString() + "-";
                        }
                        else
                        {
                            gio = DateTime.Now.Hour.ToString().PadLeft(2, '0') + ":" + DateTime.Now.Minute.ToString().PadLeft(2, '0');
                            ngay = (date.DayOfMonth).ToString().PadLeft(2, '0') + "/" + (date.Month + 1).ToString().PadLeft(2, '0') + "/" + date.Year.ToString() + "-";
                        }
                        timeve = DateTime.ParseExact(ngay + gio, "dd/MM/yyyy-HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                        if (DateTime.Compare(timeve, DateTime.Now.AddMinutes(-1)) == 1)
                        {
                            if ((order.StartDate != null && !order.StartDate.Value.Equals(timeve)) || order.StartDate == null)
                            {
                                order.StartDate = timeve;
                                CheckMoney();
                                tv_timeve.Text = ngay + gio;
                                tv_timeve.SetTextColor(Color.ParseColor("#000000"));
                            }
                        }
                        else
                        {
                            Toast.MakeText(myActivity, "Thời gian về phải lớn hơn thời gian hiện tại", ToastLength.Long).Show();
                        }
                    }

                }
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Closes the picker. In return mode it also turns the switch off and shows linear_khuhoi
        /// again in place of the time row.
        /// </summary>
        private void Huy(object sender, EventArgs e)
        {
            try
            {
                if (dig != null)
                {
                    dig.Dismiss();
                }
                if (khuhoi)
                {
                    swit.Checked = false;
                    linear_khuhoi.Visibility = ViewStates.Visible;
                    linear_timeve.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Keeps the picked time padded to two digits, e.g. 9:05 becomes "09:05", and marks it as
        /// changed for Chon.
        /// </summary>
        private void Change(object sender, TimePicker.TimeChangedEventArgs e)
        {
            try
            {
                gio = e.HourOfDay.ToString().PadLeft(2, '0') + ":" + e.Minute.ToString().PadLeft(2, '0');
                checkTimeChange = true;
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Removes the map fragment before opening the address picker, then passes order, iD and
        /// the to flag so the picker edits the right end.
        /// </summary>
        private void ChooseAdress()
        {
            try
            {
                if (mapFragment != null)
                {
                    FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
                }
                CarChooseAdressFragment ChooseAdress = new CarChooseAdressFragment(order, iD, to);
                myActivity.ShowFragment(FragmentManager, ChooseAdress, "CarChooseAdress");
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Clears the destination, voucher, bonus, notes, payment, category, service and station
        /// ids, but keeps the pickup fields, then returns to the fragment tagged
        /// "CarChooseAdressB1".
        /// </summary>
        private void Back(object sender, EventArgs e)
        {
            if (mapFragment != null)
            {
                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            }
            order.Address = "";
            order.AdLat = 0;
            order.AdLong = 0;
            order.PromotionCode = "";
            order.VoucherId = 0;
            order.CustomerBonus = 0;
            order.Notes = "";
            order.PaymentMethodId = 1;
            order.ServiceCategoryId = "";
            order.ServiceId = 0;
            order.WorkerName = "";
            // Clearing the static voucher stops the next SetData from applying it again.
            MainActivity.chooseVoucher = null;
            myActivity.BackFragment("CarChooseAdressB1");
        }

        private void ChangePager(object sender, ViewPager.PageScrolledEventArgs e)
        {
            try
            {
                // Reads the scrolled position into a local only; nothing else uses it.
                int current = e.Position;
            }
            catch (Exception ex)
            {


            }

        }

        /// <summary>
        /// Sets up the map and decides from which addresses are set: none centres on the last known
        /// GPS fix, one shows that point's marker, both draw markers and fetch a route. SetData
        /// runs at the end of each path, and in the two-address case only after a route was found.
        /// Any exception goes to logErr.
        /// </summary>
        public async void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                if (!checkloading)
                {
                    CmmDroidFunction.showProcessingDialog("", Activity, false);
                    checkloading = true;
                }
                googleMap.Clear();
                googleMap.SetMapStyle(MapStyleOptions.LoadRawResourceStyle(myActivity, Resource.Raw.mapstyle));
                mMap = googleMap;
                mMap.UiSettings.MyLocationButtonEnabled = false;
                // Map taps toggle full-map mode through Show.
                mMap.MapClick += Show;

                if (string.IsNullOrEmpty(order.CarAddress) && string.IsNullOrEmpty(order.Address))
                {
                    // getGPS writes the static lat and lon; if no provider has a fix they keep
                    // earlier values, 0 at first.
                    getGPS();
                    LatLngBounds.Builder builder1 = new LatLngBounds.Builder();
                    LatLng sydney1 = new LatLng(lat, lon);
                    builder1.Include(sydney1);
                    bound = builder1.Build();
                    mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                    // ZoomTo(15) is animated after the bounds move, because bounds around one
                    // point fix the position but not a usable zoom.
                    var zoomBy = CameraUpdateFactory.ZoomTo(15);
                    mMap.AnimateCamera(zoomBy);
                    mMap.MyLocationEnabled = true;
                    CmmDroidFunction.hideProcessingDialog();
                    checkloading = false;
                    SetData();
                }
                else if (string.IsNullOrEmpty(order.CarAddress) && !string.IsNullOrEmpty(order.Address))
                {

                    LatLngBounds.Builder builder1 = new LatLngBounds.Builder();
                    DiemDen = new LatLng(order.AdLat, order.AdLong);
                    builder1.Include(DiemDen);
                    bound = builder1.Build();
                    mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                    markerden = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDen).SetTitle("Điểm đến KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.Icons_ic_end_point)));
                    var zoomBy = CameraUpdateFactory.ZoomTo(15);
                    mMap.AnimateCamera(zoomBy);
                    mMap.MyLocationEnabled = true;
                    CmmDroidFunction.hideProcessingDialog();
                    checkloading = false;
                    SetData();
                }
                else if (!string.IsNullOrEmpty(order.CarAddress) && string.IsNullOrEmpty(order.Address))
                {
                    LatLngBounds.Builder builder1 = new LatLngBounds.Builder();
                    // The pickup coordinates are nullable here; .Value throws when they are
                    // missing, and the exception is logged.
                    DiemDi = new LatLng(order.CarAdLat.Value, order.CarAdLong.Value);
                    builder1.Include(DiemDi);
                    bound = builder1.Build();
                    mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                    markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle("Điểm đón KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.Icons_ic_dropoff_point)));
                    var zoomBy = CameraUpdateFactory.ZoomTo(15);
                    mMap.AnimateCamera(zoomBy);
                    mMap.MyLocationEnabled = true;
                    CmmDroidFunction.hideProcessingDialog();
                    checkloading = false;
                    SetData();
                }
                else
                {
                    LatLngBounds.Builder builder = new LatLngBounds.Builder();
                    string url = makeURL(order.CarAdLat.Value, order.CarAdLong.Value, order.AdLat, order.AdLong);
                    DiemDi = new LatLng(order.CarAdLat.Value, order.CarAdLong.Value);
                    DiemDen = new LatLng(order.AdLat, order.AdLong);
                    builder.Include(DiemDi);
                    builder.Include(DiemDen);
                    bound = builder.Build();
                    // Padding keeps both markers in the middle of the view: a 1080x1920 view gets
                    // 180 px on each side and 640 px top and bottom.
                    mMap.SetPadding(_rootView.Width / 6, _rootView.Height / 3, _rootView.Width / 6, _rootView.Height / 3);
                    markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle("Điểm đón KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.Icons_ic_dropoff_point)));
                    markerden = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDen).SetTitle("Điểm đến KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.Icons_ic_end_point)));
                    mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                    mMap.MyLocationEnabled = true;
                    if (!string.IsNullOrEmpty(url))
                    {
                        var hc = new System.Net.Http.HttpClient();
                        await Task.Run(() =>
                        {
                            // .Result blocks, which is allowed here because it runs on a pool
                            // thread.
                            var content = hc.GetStringAsync(url).Result;
                            if (!string.IsNullOrEmpty(content.ToString()))
                            {
                                GetListLatLng(content.ToString());
                                if (listLatLng != null && listLatLng.Length != 0) {
                                    myActivity.RunOnUiThread(() => {
                                        if (polyline != null) {
                                            polyline.Remove();
                                        }
                                        // Duplicate points are removed before measuring;
                                        // SphericalUtil returns metres and the distance is rounded
                                        // up to whole km, e.g. 12345 m gives 13.
                                        LatLng[] array = (from x in listLatLng
                                                          select x).Distinct().ToArray();
                                        var dis = SphericalUtil.ComputeLength(array);
                                        order.CarRouteLong = short.Parse(Math.Ceiling(dis / 1000).ToString());
                                        var json = JsonConvert.SerializeObject(from ll in array select new {lat = ll.Latitude, lng = ll.Longitude}, Formatting.Indented);
                                        if (checkloading) {
                                            CmmDroidFunction.hideProcessingDialog();
                                            checkloading = false;
                                        }
                                        // SetData runs only after CarRouteLong is set, which is
                                        // what lets the price check pass its route-length test.
                                        SetData();
                                    });
                                }
                                else {
                                    // No route: the dialog is hidden and an error shown, and
                                    // SetData is not called, so the form is left unfilled.
                                    myActivity.RunOnUiThread(() => {
                                        if (checkloading) {
                                            CmmDroidFunction.hideProcessingDialog();
                                            checkloading = false;
                                        }
                                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAP_LB_ERROR", ""), CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""));
                                    });
                                }
                            }
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi OnMapReady trên trang OrderInfoNewFragment", "");
            }

        }

        /// <summary>
        /// Each map tap flips fullmap and hides or shows the top and bottom panels together.
        /// </summary>
        private void Show(object sender, GoogleMap.MapClickEventArgs e)
        {
            try
            {

                if (fullmap)
                {
                    fullmap = false;
                    linear_bottom.Visibility = ViewStates.Visible;
                    linear_top.Visibility = ViewStates.Visible;
                }
                else
                {
                    fullmap = true;
                    linear_bottom.Visibility = ViewStates.Gone;
                    linear_top.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Builds a Directions request from the given origin and destination as "lat,lng" pairs, in
        /// driving mode with alternatives. GetListLatLng reads only the first route.
        /// </summary>
        public string makeURL(double sourcelat, double sourcelog, double destlat, double destlog)
        {
            string urlString = "";

            urlString += MainActivity.GoogleApi + "/maps/api/directions/json";
            urlString += "?origin=";// from
            urlString += ToGBString(sourcelat);// from
            urlString += ",";
            urlString += ToGBString(sourcelog);// from
            urlString += "&destination=";// to
            urlString += ToGBString(destlat);
            urlString += ",";
            urlString += ToGBString(destlog);
            urlString += "&sensor=false&mode=driving&alternatives=true";
            urlString += "&key=YOUR_GOOGLE_MAPS_API_KEY";
            return urlString;
        }

        /// <summary>
        /// Formats with en-GB so the decimal separator is always '.', e.g. 10.5 is never written as
        /// "10,5" on a device with a comma culture.
        /// </summary>
        public string ToGBString(double value)
        {
            return value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-GB"));
        }

        /// <summary>
        /// Reads routes[0].overview_polyline.points and decodes it. No routes leaves listLatLng
        /// null. The result is both stored in the field and returned, and OnMapReady reads the
        /// field.
        /// </summary>
        private LatLng[] GetListLatLng(string content)
        {
            listLatLng = null;
            object jsonObject = JsonConvert.DeserializeObject<object>(content);
            var getObject = new Org.Json.JSONObject(jsonObject.ToString());

            var routes = getObject.GetJSONArray("routes");
            var length = routes.Length();
            if (length > 0)
            {
                var obj = routes.GetJSONObject(0);
                var overView = obj.GetJSONObject("overview_polyline");
                var polylineAdapter = overView.GetString("points");
                listLatLng = decodePoly(polylineAdapter).ToArray();
            }
            return listLatLng;
        }

        /// <summary>
        /// Fades pager pages by distance from the centre: pages more than one width away are
        /// hidden, the centred page is fully opaque and a page half off gets 0.3 + 0.7 x 0.5 =
        /// 0.65.
        /// </summary>
        public class FadeTransformer1 : Java.Lang.Object, ViewPager.IPageTransformer
        {
            float MinAlpha = 0.3f;

            public void TransformPage(View view, float position)
            {
                if (position < -1 || position > 1)
                {
                    view.Alpha = 0;
                    return;
                }

                var absolutePos = Java.Lang.Math.Abs(position);
                float extraAlpha = 1.0f - absolutePos;
                float amount = MinAlpha + (1.0f - MinAlpha) * extraAlpha;
                view.Alpha = amount;
            }
        }

        /// <summary>
        /// Decodes an encoded polyline. Each character minus 63 gives 5 data bits plus a
        /// continuation bit (0x20). The lowest bit of the collected value marks a negative delta,
        /// and the deltas accumulate into lat and lng in units of 1e-5 degrees.
        /// </summary>
        private List<LatLng> decodePoly(String encoded)
        {
            List<LatLng> listPoints = new List<LatLng>();
            int index = 0, len = encoded.Length;
            int lat = 0, lng = 0;
            while (index < len)
            {
                int b, shift = 0, result = 0;
                do
                {
                    // E.g. 'A' (65) gives b = 2, no continuation, so the delta is 2 >> 1 = 1, i.e.
                    // +0.00001; '@' (64) gives b = 1, odd, so ~(0) = -1, i.e. -0.00001.
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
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

                // Rounding to 5 decimals removes floating error from the division, so equal
                // encoded points give equal LatLng values for the Distinct in OnMapReady.
                LatLng p = new LatLng(Math.Round((double)lat / (double)1E5, 5), Math.Round((double)lng / (double)1E5, 5));

                listPoints.Add(p);
            }

            return listPoints;
        }

        /// <summary>
        /// Takes the last known location from the enabled providers, trying them from the end of
        /// the list and stopping at the first one that has a fix. Results go to the static lat and
        /// lon; OnMapReady ignores the returned array.
        /// </summary>
        private double[] getGPS()
        {
            LocationManager lm = (LocationManager)_rootView.Context.GetSystemService(Context.LocationService);
            providers = lm.GetProviders(true);
            Android.Locations.Location l = null;
            for (int i = providers.Count - 1; i >= 0; i--)
            {
                l = lm.GetLastKnownLocation(providers[i]);
                if (l != null)
                    break;
            }
            double[] gps = new double[2];
            if (l != null)
            {
                lat = l.Latitude;
                lon = l.Longitude;
            }
            return gps;
        }

        /// <summary>
        /// Required by the layout-listener interface; it does nothing.
        /// </summary>
        public void OnGlobalLayout()
        {

        }
    }
}
