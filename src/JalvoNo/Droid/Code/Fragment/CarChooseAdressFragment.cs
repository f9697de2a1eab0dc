/*
 * Runs a map screen where the customer picks a pickup point and a destination for a car booking,
 * and writes both into the BeanOrder passed to the constructor. Typed text is geocoded through
 * GetAPI and SearchAddress. Either those results or stations of type 3, converted into the same
 * results shape, fill the list, and tapping a row runs ChooseAddress. ChooseAddress stores the
 * point and redraws the marker; FindStation and GetProvinceId then map each address to a province
 * and to the nearest station within its radius, and if none is found, to the province's first
 * type-1 station. GetServiceIdNew then looks up a routing row in the local SQLite database; on
 * success the order gets ServiceId and WorkerName, and the screen closes. OnMapReady fills the
 * pickup from the last known GPS fix and places ten simulated cars, which a timer redraws every 10
 * seconds.
 */
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Locations;
using JalvoNo.Droid.Code.Adapter;
using Alnefen.Class;
using System;
using System.Collections.Generic;
using Android.Text;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using JalvoNo.Droid.Code.Class;
using Alnefen.Droid.Code.Class;
using Android.Support.V4.App;
using Java.IO;
using Alnefen.Bean;
using SQLite;
using Org.Json;
using Android.Content.Res;
using Android.Graphics;
using System.Linq;
using Android.Views.InputMethods;
using Android.Support.V4.Content;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Receives the map through IOnMapReadyCallback. Most state lives in fields that click
    /// handlers, the timer callback and the map callback all share. Every SQLite query first
    /// assigns a new SQLiteConnection on CmmVariable.M_DataPath to con.
    /// </summary>
    public class CarChooseAdressFragment : Android.App.Fragment, IOnMapReadyCallback
    {
        private View _rootView;
        /// <summary>
        /// Set in OnCreateView by casting Activity; RunOnUiThread, BackFragment, GetSystemService
        /// and the dialogs all go through it, so it must be a MainActivity.
        /// </summary>
        private MainActivity myActivity;
        private ImageView img_back, img_info;
        private GoogleMap mMap;
        /// <summary>
        /// Coordinates of the last chosen destination result; the pickup equivalents are latcar and
        /// loncar below.
        /// </summary>
        private double lat;
        private double lon;
        /// <summary>
        /// Pickup coordinates, taken from the last known GPS fix in getGPS or from a chosen result
        /// in ChooseAddress; both stay 0 when no fix exists.
        /// </summary>
        private double latcar;
        private double loncar;
        /// <summary>
        /// Text of the last chosen destination (address) and pickup (caraddress); caraddress is
        /// also filled by getAddress from reverse geocoding.
        /// </summary>
        private string address = "";
        private string caraddress = "";
        /// <summary>
        /// Nearest stations matched by FindStation. They keep the last match and are not cleared
        /// when no station lies within radius, and GetServiceIdNew reads their StationTypeId.
        /// </summary>
        private BeanCarStation from = new BeanCarStation();
        private BeanCarStation to = new BeanCarStation();
        /// <summary>
        /// Camera bounds, rebuilt from a single point before each camera move.
        /// </summary>
        private LatLngBounds bound;
        PlaceAdapter placeadapter;
        private IList<string> providers;
        LatLng[] listLatLng;
        public Polyline polyline;
        MapFragment mapFragment;
        LinearLayout linear_from, linear_to, linear_lv, linear_xoafrom, linear_xoato, linear_choosefrom, linear_chooseto;
        TextView tv_title, tv_luu;
        EditText edt_to, edt_from;
        /// <summary>
        /// True once FindStation has matched a station for that side. ChooseAddress clears only the
        /// flag of the side being chosen, so the other side's flag carries over from earlier
        /// matches.
        /// </summary>
        bool checkcarstationfrom, checkcarstationto;
        /// <summary>
        /// True while the pickup (edt_from) is being chosen and false for the destination (edt_to).
        /// ChooseAddress, CloseKeyBroad and ShowKeyBroad all branch on it.
        /// </summary>
        bool to_or_from;
        /// <summary>
        /// fromID and toID are the station IDs used in the routing query, with 0 meaning none
        /// found. The *stationcarid fields hold the matched station's StationTypeId, also 0 when
        /// none. provinceFrom and provinceTo come from GetProvinceId, and idparentcatagory is the
        /// service category passed in.
        /// </summary>
        int fromID, toID, fromstationcarid, tostationcarid, provinceTo, provinceFrom, idparentcatagory;
        /// <summary>
        /// Map positions of the pickup (DiemDi) and destination (DiemDen); DiemDi also centres the
        /// simulated cars.
        /// </summary>
        LatLng DiemDi, DiemDen;
        /// <summary>
        /// One marker shared by both points, so placing the destination marker removes the pickup
        /// marker and the reverse.
        /// </summary>
        Marker markerdi;
        ListView lv;
        BeanOrder order;
        /// <summary>
        /// checkKeyBroad is true while ShowKeyBroad has the keyboard up, and makes the next list
        /// tap only close it. showlist, when false, makes From ignore one text change. check_to
        /// chooses which field opens first.
        /// </summary>
        bool checkKeyBroad, showlist, check_to;
        LatLngBounds.Builder boundsBuilderFrom;
        /// <summary>
        /// Rows currently bound to the list; lv.ItemClick indexes it by position, so it must be the
        /// list TaoList built the adapter from.
        /// </summary>
        List<results> tam;
        List<BeanUser> lst_driver;
        List<MarkerOptions> lst_markerop;
        /// <summary>
        /// Markers currently drawn for simulated cars; null until SetCar runs, and SyncData removes
        /// them all before redrawing.
        /// </summary>
        List<Marker> lst_marker;
        System.Threading.Timer timer1;
        /// <summary>
        /// Used both as the first delay and as the period of timer1.
        /// </summary>
        static int DelayRefresh = 10000; // in milliseconds
        Marker driver_marker;
        SQLiteConnection _con;
        SQLiteConnection con
        {
            get { return _con; }
            set
            {
                if (_con != null && _con != value)
                {
                    _con.Close();
                }
                _con = value;
            }
        }
        private static readonly HttpClient searchClient = new HttpClient();

        /// <summary>
        /// The order is filled in place. id is the service category the routing lookup and the
        /// station-list behaviour depend on, and check_to true makes SetData open in destination
        /// mode.
        /// </summary>
        public CarChooseAdressFragment()
        {
        }

        public CarChooseAdressFragment(BeanOrder order, int id, bool check_to)
        {
            this.order = order;
            this.idparentcatagory = id;
            this.check_to = check_to;

        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnDestroyView()
        {
            if (timer1 != null)
            {
                timer1.Dispose();
                timer1 = null;
            }
            con = null;
            base.OnDestroyView();
        }

        /// <summary>
        /// Inflates the layout, wires the views and event handlers, and starts the car refresh
        /// timer. The map arrives later through OnMapReady, so nothing here may touch mMap.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            myActivity = (MainActivity)Activity;
            _rootView = inflater.Inflate(Resource.Layout.ChooseAdressCarFragmentView, container, false);

            // The map fragment is looked up through the activity's FragmentManager rather than
            // this fragment's view; Back and a successful ChooseAddress remove it explicitly
            // before leaving.
            mapFragment = FragmentManager.FindFragmentById<MapFragment>(Resource.Id.r_reservation_googlemap);
            img_back = _rootView.FindViewById<ImageView>(Resource.Id.r_reservation_back);
            linear_lv = _rootView.FindViewById<LinearLayout>(Resource.Id.r_carmove_linear_listview);
            edt_from = _rootView.FindViewById<EditText>(Resource.Id.r_carmove_edt_from);
            edt_to = _rootView.FindViewById<EditText>(Resource.Id.r_carmove_edt_to);
            linear_from = _rootView.FindViewById<LinearLayout>(Resource.Id.r_carmove_linear_from);
            linear_to = _rootView.FindViewById<LinearLayout>(Resource.Id.r_carmove_linear_to);
            lv = _rootView.FindViewById<ListView>(Resource.Id.r_placeAC_lv_searchresults);
            linear_xoafrom = _rootView.FindViewById<LinearLayout>(Resource.Id.r_carmove_linear_xoafrom);
            linear_xoato = _rootView.FindViewById<LinearLayout>(Resource.Id.r_carmove_linear_xoato);
            linear_choosefrom = _rootView.FindViewById<LinearLayout>(Resource.Id.r_carmove_linear_choosefrom);
            linear_chooseto = _rootView.FindViewById<LinearLayout>(Resource.Id.r_carmove_linear_chooseto);
            img_info = _rootView.FindViewById<ImageView>(Resource.Id.r_reservation_info);
            mapFragment.GetMapAsync(this);

            // Tìm trạm xe
            FindStation();

            SetData();
            // Handlers are attached after SetData, so the texts SetData writes into edt_from and
            // edt_to fire neither From nor To.
            img_back.Click += Back;
            linear_from.Click += Adressfrom;
            linear_to.Click += Adressto;
            edt_from.TextChanged += From;
            img_info.Click += Info;
            edt_to.TextChanged += To;
            linear_xoafrom.Click += XoaFrom;
            linear_xoato.Click += XoaTo;

            // The tapped row's position indexes tam directly; pickup or destination mode is
            // decided inside ChooseAddress by to_or_from.
            lv.ItemClick += (ee, vv) =>
            {
                ChooseAddress(tam[vv.Position]);
            };

            // The first tick comes 10 000 ms after creation and later ticks every 10 000 ms, on a
            // thread-pool thread; SyncData moves the work to the UI thread.
            timer1 = new System.Threading.Timer(SyncData, null, DelayRefresh, DelayRefresh);
            return _rootView;
        }

        /// <summary>
        /// Shows the cancellation-policy dialog. When the language code is anything other than
        /// "VN", nothing is shown.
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
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Timer callback that redraws the simulated cars. All map work is posted to the UI thread
        /// because Marker and GoogleMap calls cannot run on the timer's thread.
        /// </summary>
        private void SyncData(object state)
        {
            try
            {
                if (myActivity != null)
                {


                    myActivity.RunOnUiThread(() =>
                    {

                        // lst_marker stays null when OnMapReady took the branch for an existing
                        // pickup (no cars were simulated), so each tick then does nothing.
                        if (lst_marker != null && lst_marker.Count > 0)
                        {
                            for (int i = 0; i < lst_marker.Count; i++)
                            {
                                if (lst_marker[i] != null)
                                {
                                    driver_marker = lst_marker[i];
                                    driver_marker.Remove();

                                }

                            }

                            // SetCar reuses the same lst_driver positions, so each tick only
                            // changes rotation and icon and may drop cars whose random angle falls
                            // on a boundary.
                            SetCar();

                        }
                    });

                }


            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Clears the destination field and hides the list and its clear button; writing an empty
        /// Text also fires To, which hides them again.
        /// </summary>
        private void XoaTo(object sender, EventArgs e)
        {
            try
            {
                linear_lv.Visibility = ViewStates.Gone;
                linear_xoato.Visibility = ViewStates.Gone;
                edt_to.Text = "";
                edt_to.Hint = "Chọn điểm đến";
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Searches on every change to the destination text. Unlike From there is no showlist gate,
        /// so any non-empty change, including ones made by code, starts a geocoding request.
        /// </summary>
        private void To(object sender, Android.Text.TextChangedEventArgs e)
        {
            try
            {


                if (!string.IsNullOrEmpty(edt_to.Text))
                {
                    linear_xoato.Visibility = ViewStates.Visible;
                    string tam = edt_to.Text;
                    // Each change builds a new URL and starts its own request; SearchAddress does
                    // not cancel earlier ones, so the list shows whichever OK response completes
                    // last.
                    string url = GetAPI(tam);
                    SearchAddress(url);
                    linear_lv.Visibility = ViewStates.Visible;
                }
                else
                {
                    linear_xoato.Visibility = ViewStates.Gone;
                    linear_lv.Visibility = ViewStates.Gone;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Clears the pickup field and hides the list; the empty Text fires From, which hides the
        /// list again if showlist is true.
        /// </summary>
        private void XoaFrom(object sender, EventArgs e)
        {
            try
            {
                linear_lv.Visibility = ViewStates.Gone;
                linear_xoafrom.Visibility = ViewStates.Gone;
                edt_from.Text = "";
                edt_from.Hint = "Chọn điểm đón";
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Builds ten simulated drivers scattered around DiemDi. Offsets are proportional to the
        /// coordinates themselves: at latitude 10.8 a factor of 0.0004 gives up to 0.00432 degrees,
        /// and at longitude 106.7 a factor of 0.0003 gives up to 0.032 degrees.
        /// </summary>
        void initSimulatorDriver()
        {
            lst_driver = new List<BeanUser>();


            // DiemDi is set by getGPS only when a last known location exists; otherwise lst_driver
            // stays empty and SetCar draws nothing.
            if (DiemDi != null)
            {


                Random rd = new Random();
                Random rd1 = new Random();
                for (int i = 0; i < 10; i++)
                {
                    // Next(1, 5) returns 1 to 4, so exactly one of the four direction cases below
                    // always runs and toadox and toadoy are always overwritten.
                    int id = rd1.Next(1, 5);
                    double toadox = 0, toadoy = 0;

                    if (id == 1)
                    {
                        // Moves south and east (for positive coordinates). Because the offset is
                        // scaled by the coordinate itself, negative latitudes or longitudes
                        // reverse the direction.
                        toadox = DiemDi.Latitude - (rd.NextDouble() * (DiemDi.Latitude * 0.0004));
                        toadoy = (rd.NextDouble() * (DiemDi.Longitude * 0.0003)) + DiemDi.Longitude;
                    }
                    else if (id == 2)
                    {
                        toadox = (rd.NextDouble() * (DiemDi.Latitude * 0.0003)) + DiemDi.Latitude;
                        // The longitude factor here is 0.000004, so at longitude 106.7 the
                        // westward shift is at most about 0.000427 degrees, far smaller than in
                        // the other cases.
                        toadoy = DiemDi.Longitude - (rd.NextDouble() * (DiemDi.Longitude * 0.000004));
                    }
                    else if (id == 3)
                    {
                        toadox = (rd.NextDouble() * (DiemDi.Latitude * 0.0004)) + DiemDi.Latitude;
                        toadoy = (rd.NextDouble() * (DiemDi.Longitude * 0.0003)) + DiemDi.Longitude;
                    }
                    else if (id == 4)
                    {
                        toadox = DiemDi.Latitude - (rd.NextDouble() * (DiemDi.Latitude * 0.0004));
                        toadoy = DiemDi.Longitude - (rd.NextDouble() * (DiemDi.Longitude * 0.0004));
                    }
                    // Each simulated user gets an ID made of a fixed prefix plus its index 0–9.
                    // Coordinates are narrowed to float to fit AdLat and AdLong.
                    BeanUser user = new BeanUser()
                    {
                        ID = "2c042943-b56b-475a-b407-3e0092e764f" + i.ToString(),
                        FullName = "ALNEFEN - HCM-Driver " + i.ToString(),
                        AdLat = (float)toadox,
                        AdLong = (float)toadoy,
                        Address = "Địa chỉ " + i.ToString() + " , Hồ Chí Minh, Vietnam"
                    };
                    lst_driver.Add(user);
                }

            }


        }

        /// <summary>
        /// Resets the list UI, copies the signed-in customer's name, ID and mobile into the order,
        /// shows any addresses already in it, and opens the mode chosen by check_to.
        /// </summary>
        private void SetData()
        {
            try
            {
                showlist = false;
                linear_lv.Visibility = ViewStates.Gone;
                linear_xoafrom.Visibility = ViewStates.Gone;
                linear_xoato.Visibility = ViewStates.Gone;



                order.CustomerName = CmmVariable.sysConfig.DisplayName;
                order.CustomerId = CmmVariable.sysConfig.UserId;
                order.CustomerMobile = CmmVariable.sysConfig.Mobile;

                if (!string.IsNullOrEmpty(order.Address))
                {
                    edt_to.Text = order.Address;
                }
                else
                {
                    edt_to.Text = "";

                }
                if (!string.IsNullOrEmpty(order.CarAddress))
                {
                    edt_from.Text = order.CarAddress;
                }
                else
                {
                    edt_from.Text = "";
                }

                // Adressto and Adressfrom are called with null sender and args, which they ignore,
                // so they serve as plain mode switches here.
                if (check_to)
                {
                    Adressto(null, null);

                }
                else
                {
                    Adressfrom(null, null);
                }

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Searches on changes to the pickup text, but only while showlist is true.
        /// </summary>
        private void From(object sender, Android.Text.TextChangedEventArgs e)
        {
            try
            {
                // The first change after SetData, or after a successful ChooseAddress resets
                // showlist, only sets showlist to true. An example is the reverse-geocoded address
                // that OnMapReady writes through getAddress.
                if (showlist)
                {
                    if (!string.IsNullOrEmpty(edt_from.Text))
                    {
                        linear_xoafrom.Visibility = ViewStates.Visible;
                        string tam = edt_from.Text;
                        string url = GetAPI(tam);
                        SearchAddress(url);
                        linear_lv.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        linear_xoafrom.Visibility = ViewStates.Gone;
                        linear_lv.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    showlist = true;
                }


            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Fetches geocoding JSON off the UI thread and, on status "OK", replaces tam and rebuilds
        /// the list on the UI thread. Any other status, an empty body or an exception leaves the
        /// current list untouched.
        /// </summary>
        private async void SearchAddress(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                    HttpClient hc = searchClient;
                    // GetStringAsync(...).Result blocks a thread-pool thread inside Task.Run, not
                    // the UI thread; failures surface as exceptions that the surrounding catch
                    // swallows.
                    await Task.Run(() =>
                    {

                        string jsonrp = hc.GetStringAsync(url).Result;
                        if (!String.IsNullOrEmpty((jsonrp).ToString()))
                        {
                            GoogleGeoCodeResponse response = JsonConvert.DeserializeObject<GoogleGeoCodeResponse>(jsonrp);

                            if (response.status == "OK")
                            {
                                // tam is reassigned on the UI thread together with TaoList, so it
                                // matches the rows the adapter is showing.
                                List<results> newResults = response.results.ToList();
                                myActivity.RunOnUiThread(() =>
                                {
                                    tam = newResults;
                                    TaoList();


                                });
                            }
                        }

                    });
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Rebinds the list to a new PlaceAdapter over tam; it must run on the UI thread, which is
        /// why SearchAddress posts it.
        /// </summary>
        private void TaoList()
        {
            try
            {
                placeadapter = new PlaceAdapter(_rootView.Context, tam);
                lv.Adapter = placeadapter;
                placeadapter.NotifyDataSetChanged();
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Resolves the order's ServiceCategoryId and ServiceId for the current fromID/toID pair
        /// and returns whether a route exists. ChooseAddress calls it once both addresses are set.
        /// When the direct route is missing and one side's station has StationTypeId 3, it swaps
        /// the other side for its province's first active type-1 station and retries.
        /// </summary>
        private bool GetServiceIdNew()
        {
            try
            {

                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                String sqlServiceCategories = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ? AND Status = 0 ";
                var dtServiceCategories = con.Query<BeanServiceCategory>(sqlServiceCategories, idparentcatagory);

                string strinsert = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ?";
                List<BeanServiceCategory> dt = new List<BeanServiceCategory>();
                // int.Parse throws when the CAR_LOCAL setting is missing or not numeric; the catch
                // then makes the whole lookup return false.
                if (idparentcatagory == int.Parse(CmmFunction.getAppSetting("CAR_LOCAL")))
                {
                    // An empty result from the first query makes [0] throw, which also ends in the
                    // catch and returns false.
                    order.ServiceCategoryId = dtServiceCategories[0].ID.ToString();
                }
                else
                {
                    // For other categories, the service category is the first child of the first
                    // active category under idparentcatagory. If it has no children,
                    // ServiceCategoryId keeps its previous value.
                    dt = con.Query<BeanServiceCategory>(strinsert, dtServiceCategories[0].ID);

                    if (dt != null && dt.Count > 0)
                    {
                        order.ServiceCategoryId = dt[0].ID.ToString();
                    }
                }

                // A route needs both station IDs and a category. fromID or toID stays 0 when
                // FindStation and the fallbacks in ChooseAddress found no station.
                if (fromID != 0 && toID != 0 && !string.IsNullOrEmpty(order.ServiceCategoryId))
                {
                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    String sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                    // Arguments follow the placeholder order: arrival is toID and departure is
                    // fromID.
                    var dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                    if (dtCarRouting != null && dtCarRouting.Count > 0)
                    {
                        order.ServiceId = dtCarRouting[0].ID;
                        return true;
                    }
                    else
                    {
                        // from and to are the last stations FindStation matched, so a stale
                        // station from an earlier choice can select this branch.
                        if (from.StationTypeId == 3)
                        {
                            con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                            String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            var dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                            if (dtCarStation != null && dtCarStation.Count > 0)
                            {
                                // The replacement toID stays in the field even when the retry
                                // fails, so later lookups start from it.
                                toID = dtCarStation[0].ID;
                                sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                if (dtCarRouting != null && dtCarRouting.Count > 0)
                                {
                                    order.ServiceId = dtCarRouting[0].ID;
                                    // WorkerName records the pair actually used as "from|to"; for
                                    // example, stations 12 and 34 give "12|34".
                                    order.WorkerName = fromID + "|" + toID;

                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }

                        }
                        else if (to.StationTypeId == 3)
                        {
                            con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                            String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            var dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceFrom);
                            if (dtCarStation != null && dtCarStation.Count > 0)
                            {
                                fromID = dtCarStation[0].ID;
                                sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                if (dtCarRouting != null && dtCarRouting.Count > 0)
                                {
                                    order.ServiceId = dtCarRouting[0].ID;
                                    order.WorkerName = fromID + "|" + toID;

                                    return true;
                                }
                                else
                                {
                                    return false;
                                }

                            }
                            else
                            {
                                return false;
                            }

                        }
                        else
                        {
                            // When neither station is type 3, a missing direct route means no
                            // service, with no fallback.
                            return false;
                        }

                    }

                }
                else
                {
                    return false;
                }


            }
            catch (System.Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Applies a tapped result to the active side. It updates the order, the text field and the
        /// marker, re-runs station matching, and fills in fallback stations. When both addresses
        /// are set, it either closes the screen or shows a "route unavailable" alert.
        /// </summary>
        private void ChooseAddress(results results)
        {
            try
            {
                // While the keyboard is up, a row tap only closes it; the user must tap the row
                // again to choose it.
                if (!checkKeyBroad)
                {

                    if (to_or_from == true)
                    {
                        edt_from.Enabled = true;
                        // Writing the text fires From, which (with showlist true) starts another
                        // search for the chosen address; the list is hidden again further down.
                        edt_from.Text = results.formatted_address;
                        if (!string.IsNullOrEmpty(edt_from.Text))
                        {
                            linear_xoafrom.Visibility = ViewStates.Visible;
                        }


                        // Cleared before FindStation so that a pickup outside every station's
                        // radius does not keep the flag from the previous pickup.
                        checkcarstationfrom = false;
                        caraddress = results.formatted_address; ;
                        latcar = results.geometry.location.lat;
                        loncar = results.geometry.location.lng;

                        order.CarAddress = results.formatted_address;
                        order.CarAdLat = results.geometry.location.lat;
                        order.CarAdLong = results.geometry.location.lng;



                        // Rebuilt from the order's stored values, so the map shows the coordinates
                        // as stored in the order.
                        DiemDi = new LatLng((double)order.CarAdLat, (double)order.CarAdLong);



                        boundsBuilderFrom = new LatLngBounds.Builder();

                        boundsBuilderFrom.Include(DiemDi);

                        bound = boundsBuilderFrom.Build();
                        // The shared marker is removed first, so only the newly chosen point stays
                        // marked.
                        if (markerdi != null)
                        {
                            markerdi.Remove();
                            markerdi.Dispose();
                        }
                        markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle("Điểm đón KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.pin_start)));

                        // A bounds of a single point only centres the camera; the following
                        // ZoomTo(15) sets the zoom level.
                        mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                        CameraUpdate zoom = CameraUpdateFactory.ZoomTo(15);

                        mMap.AnimateCamera(zoom);
                        mMap.MyLocationEnabled = true;

                    }
                    else
                    {
                        // In this branch edt_to keeps the text the user typed; only the order and
                        // the address, lat and lon fields receive the chosen result.
                        edt_to.Enabled = true;
                        if (!string.IsNullOrEmpty(edt_to.Text))
                        {
                            linear_xoato.Visibility = ViewStates.Visible;
                        }
                        checkcarstationto = false;

                        address = results.formatted_address;
                        lat = results.geometry.location.lat;
                        lon = results.geometry.location.lng;
                        order.Address = results.formatted_address;
                        order.AdLat = results.geometry.location.lat;
                        order.AdLong = results.geometry.location.lng;


                        DiemDen = new LatLng((double)order.AdLat, (double)order.AdLong);

                        boundsBuilderFrom = new LatLngBounds.Builder();

                        boundsBuilderFrom.Include(DiemDen);

                        bound = boundsBuilderFrom.Build();

                        if (markerdi != null)
                        {
                            markerdi.Remove();
                            markerdi.Dispose();
                        }
                        markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDen).SetTitle("Điểm đến KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.pin_end)));
                        mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                        CameraUpdate zoom = CameraUpdateFactory.ZoomTo(15);
                        mMap.AnimateCamera(zoom);
                        mMap.MyLocationEnabled = true;

                    }
                    linear_lv.Visibility = ViewStates.Gone;
                    // Re-matches provinces and stations for both addresses, using the coordinates
                    // just stored in the order.
                    FindStation();

                    // Fills in whichever side has no matched station with the first active type-1
                    // station of its province. WorkerName is then written as "fromID|toID", or
                    // left unchanged when that query finds nothing.
                    if (checkcarstationfrom && checkcarstationto)
                    {
                        order.WorkerName = fromID + "|" + toID;
                    }
                    else if (!checkcarstationfrom && checkcarstationto)
                    {
                        con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                        String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                        var dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceFrom);
                        if (dtCarStation != null && dtCarStation.Count > 0)
                        {
                            fromID = dtCarStation[0].ID;
                            order.WorkerName = fromID + "|" + toID;
                        }



                    }
                    else if (checkcarstationfrom && !checkcarstationto)
                    {
                        con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                        String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                        var dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                        if (dtCarStation != null && dtCarStation.Count > 0)
                        {
                            toID = dtCarStation[0].ID;
                            order.WorkerName = fromID + "|" + toID;
                        }

                    }
                    else
                    {
                        // When neither side matched, both fallbacks must succeed; if either
                        // province has no type-1 station, both IDs keep their old values.
                        con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                        String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                        var dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceFrom);

                        String sqlCarStation1 = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                        var dtCarStation1 = con.Query<BeanCarStation>(sqlCarStation1, provinceTo);

                        if (dtCarStation != null && dtCarStation.Count > 0 && dtCarStation1 != null && dtCarStation1.Count > 0)
                        {
                            fromID = dtCarStation[0].ID;
                            toID = dtCarStation1[0].ID;
                            order.WorkerName = fromID + "|" + toID;
                        }

                    }

                    // The route check runs only once both pickup and destination addresses are
                    // present, so choosing the first of the two just updates the map.
                    if (!string.IsNullOrEmpty(order.CarAddress) && !string.IsNullOrEmpty(order.Address))
                    {
                        bool check = GetServiceIdNew();
                        if (check)
                        {
                            if (mapFragment != null)
                            {
                                // Removes the map fragment found through FragmentManager, so it is
                                // not left attached when this screen goes back.
                                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
                            }
                            showlist = false;
                            // showlist false makes From ignore its next change. Clearing edt_to
                            // fires To with empty text, which hides the list, while order.Address
                            // keeps the chosen destination.
                            edt_to.Text = "";
                            myActivity.BackFragment();
                        }
                        else
                        {
                            // On failure the screen stays open and the chosen addresses remain in
                            // the order, so the user can pick another point.
                            AlertDialog.Builder alert = new AlertDialog.Builder(myActivity);
                            alert.SetTitle("Thông báo");
                            alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                            alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                            {
                                alert.Dispose();
                            });
                            Dialog dialog = alert.Create();
                            dialog.Show();
                        }

                    }

                }
                else
                {
                    // The selection is discarded; only the keyboard is closed.
                    CloseKeyBroad();



                }

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Alternative route lookup keyed on which sides FindStation matched rather than on station
        /// type. Each branch replaces one side with its province's first active type-1 station,
        /// retries, and then replaces the other side too. Every replaced ID persists in the fields
        /// even when the method returns false.
        /// </summary>
        private bool GetServiceId()
        {
            try
            {

                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                String sqlServiceCategories = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ? AND Status = 0 ";
                var dtServiceCategories = con.Query<BeanServiceCategory>(sqlServiceCategories, idparentcatagory);

                string strinsert = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ?";
                List<BeanServiceCategory> dt = new List<BeanServiceCategory>();
                if (idparentcatagory == int.Parse(CmmFunction.getAppSetting("CAR_LOCAL")))
                {
                    order.ServiceCategoryId = dtServiceCategories[0].ID.ToString();
                }
                else
                {
                    dt = con.Query<BeanServiceCategory>(strinsert, dtServiceCategories[0].ID);

                    if (dt != null && dt.Count > 0)
                    {
                        order.ServiceCategoryId = dt[0].ID.ToString();
                    }
                }

                if (fromID != 0 && toID != 0 && !string.IsNullOrEmpty(order.ServiceCategoryId))
                {
                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    String sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                    var dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                    if (dtCarRouting != null && dtCarRouting.Count > 0)
                    {
                        order.ServiceId = dtCarRouting[0].ID;

                        return true;
                    }
                    else
                    {
                        // Pickup unmatched: replace fromID first. If the route is still missing,
                        // also replace toID while keeping the new fromID. If provinceFrom has no
                        // type-1 station, try replacing toID alone.
                        if (!checkcarstationfrom && checkcarstationto)
                        {
                            con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                            String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            var dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceFrom);
                            if (dtCarStation != null && dtCarStation.Count > 0)
                            {
                                fromID = dtCarStation[0].ID;
                                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                if (dtCarRouting != null && dtCarRouting.Count > 0)
                                {
                                    order.ServiceId = dtCarRouting[0].ID;
                                    order.WorkerName = fromID + "|" + toID;

                                    return true;
                                }
                                else
                                {
                                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                    sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                    dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                                    if (dtCarStation != null && dtCarStation.Count > 0)
                                    {
                                        toID = dtCarStation[0].ID;
                                        con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                        sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                        dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                        if (dtCarRouting != null && dtCarRouting.Count > 0)
                                        {
                                            order.ServiceId = dtCarRouting[0].ID;
                                            order.WorkerName = fromID + "|" + toID;
                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }


                                }
                            }
                            else
                            {
                                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                                if (dtCarStation != null && dtCarStation.Count > 0)
                                {
                                    toID = dtCarStation[0].ID;
                                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                    sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                    dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                    if (dtCarRouting != null && dtCarRouting.Count > 0)
                                    {
                                        order.ServiceId = dtCarRouting[0].ID;
                                        order.WorkerName = fromID + "|" + toID;
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }


                            }
                        }
                        else if (checkcarstationfrom && !checkcarstationto)
                        {
                            con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                            String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            var dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                            if (dtCarStation != null && dtCarStation.Count > 0)
                            {
                                toID = dtCarStation[0].ID;
                                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                if (dtCarRouting != null && dtCarRouting.Count > 0)
                                {
                                    order.ServiceId = dtCarRouting[0].ID;
                                    order.WorkerName = fromID + "|" + toID;

                            
                                    return true;
                                }
                                else
                                {
                                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                    sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                    dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceFrom);
                                    if (dtCarStation != null && dtCarStation.Count > 0)
                                    {
                                        fromID = dtCarStation[0].ID;
                                        con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                        sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                        dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                        if (dtCarRouting != null && dtCarRouting.Count > 0)
                                        {
                                            order.ServiceId = dtCarRouting[0].ID;
                                            order.WorkerName = fromID + "|" + toID;
                                    

                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceFrom);
                                if (dtCarStation != null && dtCarStation.Count > 0)
                                {
                                    fromID = dtCarStation[0].ID;
                                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                    sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                    dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                    if (dtCarRouting != null && dtCarRouting.Count > 0)
                                    {
                                        order.ServiceId = dtCarRouting[0].ID;
                                        order.WorkerName = fromID + "|" + toID;

                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }


                        }
                        else if (!checkcarstationfrom && !checkcarstationto)
                        {
                            con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                            String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            var dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceFrom);
                            if (dtCarStation != null && dtCarStation.Count > 0)
                            {
                                fromID = dtCarStation[0].ID;
                                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                if (dtCarRouting != null && dtCarRouting.Count > 0)
                                {
                                    order.ServiceId = dtCarRouting[0].ID;
                                    order.WorkerName = fromID + "|" + toID;
                                

                                    return true;
                                }
                                else
                                {
                                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                    sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                    dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                                    if (dtCarStation != null && dtCarStation.Count > 0)
                                    {
                                        toID = dtCarStation[0].ID;
                                        con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                        sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                        dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                        if (dtCarRouting != null && dtCarRouting.Count > 0)
                                        {
                                            order.ServiceId = dtCarRouting[0].ID;
                                            order.WorkerName = fromID + "|" + toID;
                                   

                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                                if (dtCarStation != null && dtCarStation.Count > 0)
                                {
                                    toID = dtCarStation[0].ID;
                                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                    sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                    dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                    if (dtCarRouting != null && dtCarRouting.Count > 0)
                                    {
                                        order.ServiceId = dtCarRouting[0].ID;
                                        order.WorkerName = fromID + "|" + toID;
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else if (checkcarstationfrom && checkcarstationto)
                        {
                            con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                            String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            var dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceFrom);
                            if (dtCarStation != null && dtCarStation.Count > 0)
                            {
                                fromID = dtCarStation[0].ID;
                                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                if (dtCarRouting != null && dtCarRouting.Count > 0)
                                {
                                    order.ServiceId = dtCarRouting[0].ID;
                                    order.WorkerName = fromID + "|" + toID;
                                    return true;
                                }
                                else
                                {
                                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                    sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                    dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                                    if (dtCarStation != null && dtCarStation.Count > 0)
                                    {
                                        toID = dtCarStation[0].ID;
                                        con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                        sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                        dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                        if (dtCarRouting != null && dtCarRouting.Count > 0)
                                        {
                                            order.ServiceId = dtCarRouting[0].ID;
                                            order.WorkerName = fromID + "|" + toID;
                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                dtCarStation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                                if (dtCarStation != null && dtCarStation.Count > 0)
                                {
                                    toID = dtCarStation[0].ID;
                                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                    sqlCarRouting = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                    dtCarRouting = con.Query<BeanCarRouting>(sqlCarRouting, toID, fromID, order.ServiceCategoryId);
                                    if (dtCarRouting != null && dtCarRouting.Count > 0)
                                    {
                                        order.ServiceId = dtCarRouting[0].ID;
                                        order.WorkerName = fromID + "|" + toID;
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }

                    }
                }
                else
                {
                    return false;
                }

            }
            catch (System.Exception)
            {

            }
            // Reached only after an exception; every non-throwing path returns inside the branches
            // above.
            return false;
        }

        /// <summary>
        /// Builds a Geocoding API request for free text, restricted to Vietnam by
        /// components=country:VN. For example, "Ben Thanh" becomes address=Ben+Thanh followed by
        /// the country filter and the key parameter.
        /// </summary>
        private string GetAPI(string tam)
        {
            string strFullPath = "";
            string tempURL = MainActivity.GoogleApi + "/maps/api/geocode/json?address=";
            string constraints = "&components=country:VN";
            string key = "&key=YOUR_GOOGLE_MAPS_API_KEY";
            // URLEncoder turns spaces into '+' and non-ASCII letters into UTF-8 percent escapes,
            // so Vietnamese input stays a valid query value.
            string str_cityNoSignVN = Java.Net.URLEncoder.Encode(tam, "utf8");

            strFullPath = tempURL + str_cityNoSignVN + constraints + key;
            return strFullPath;
        }

        /// <summary>
        /// Switches to destination mode (to_or_from false) and closes the keyboard. For category 70
        /// it then either opens free-text entry or shows a fixed station list, depending on the
        /// pickup station's type.
        /// </summary>
        void Adressto(object sender, EventArgs e)
        {
            try
            {
                linear_from.Visibility = ViewStates.Visible;
                linear_to.Visibility = ViewStates.Gone;
                edt_from.Enabled = true;
                placeadapter = null;
                to_or_from = false;
                CloseKeyBroad();
                if (idparentcatagory == 70)
                {
                    // When the matched pickup station has type 3, the destination is typed freely,
                    // so the keyboard is opened and the list area kept invisible but laid out.
                    if (fromstationcarid == 3)
                    {
                        edt_to.Enabled = true;
                        ShowKeyBroad(null, null);
                        linear_lv.Visibility = ViewStates.Invisible;

                    }
                    else if (fromstationcarid != 3 && !string.IsNullOrEmpty(order.CarAddress))
                    {
                        edt_to.Enabled = false;
                        linear_lv.Visibility = ViewStates.Visible;
                        con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                        String sqlCarStation = "SELECT * FROM BeanCarStation WHERE StationTypeId = 3 AND Status = 1  ";
                        var dtCarStation = con.Query<BeanCarStation>(sqlCarStation);
                        tam = new List<results>();
                        if (dtCarStation != null && dtCarStation.Count > 0)
                        {
                            for (int i = 0; i < dtCarStation.Count; i++)
                            {
                                // Stations without an address or either coordinate are skipped,
                                // because ChooseAddress and SortList need both.
                                if (!string.IsNullOrEmpty(dtCarStation[i].Address))
                                {
                                    if (dtCarStation[i].AdLat != null)
                                    {
                                        if (dtCarStation[i].AdLong != null)
                                        {
                                            // Each station is wrapped in the geocoding result
                                            // shape so the same PlaceAdapter and ChooseAddress
                                            // handle it. Its Title goes in as the only address
                                            // component, and its coordinates are narrowed to
                                            // float.
                                            results results = new results();
                                            results.formatted_address = dtCarStation[i].Address;
                                            address_component ad = new address_component();
                                            ad.long_name = dtCarStation[i].Title;
                                            results.address_components = new address_component[] { ad };
                                            results.geometry = new geometry(new location((float)dtCarStation[i].AdLat, (float)dtCarStation[i].AdLong));
                                            tam.Add(results);
                                        }
                                    }
                                }
                            }
                        }
                        // Sorting happens before TaoList so the adapter shows the stations nearest
                        // the pickup first.
                        SortAirport();
                        TaoList();
                    }

                }

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sorts the station list by distance only when the pickup has non-null, non-zero
        /// coordinates; otherwise tam keeps the query order.
        /// </summary>
        void SortAirport()
        {
            try
            {
                if (order.CarAdLat != null)
                {
                    if ((float)order.CarAdLat != (float)0)
                    {
                        if (order.CarAdLong != null)
                        {
                            if ((float)order.CarAdLong != (float)0)
                            {
                                SortList();

                            }

                        }

                    }

                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Orders tam by straight-line distance from the pickup, nearest first. For example,
        /// stations 2 000 m and 5 000 m away sort as the 2 000 m one, then the 5 000 m one.
        /// </summary>
        void SortList()
        {
            tam.Sort((results a, results b) =>
            {
                Android.Locations.Location loctam = new Android.Locations.Location("");
                loctam.Latitude = (double)order.CarAdLat;
                loctam.Longitude = (double)order.CarAdLong;

                Android.Locations.Location loca = new Android.Locations.Location("");
                loca.Latitude = (double)a.geometry.location.lat;
                loca.Longitude = (double)a.geometry.location.lng;

                Android.Locations.Location locb = new Android.Locations.Location("");
                locb.Latitude = (double)b.geometry.location.lat;
                locb.Longitude = (double)b.geometry.location.lng;

                float distancea = loctam.DistanceTo(loca);

                float distanceb = loctam.DistanceTo(locb);
                // Equal distances return 0.
                if (distanceb == distancea)
                {
                    return 0;
                }
                if (distanceb > distancea)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            });
        }

        /// <summary>
        /// Switches to pickup mode (to_or_from true). For category 70 it mirrors Adressto, keyed on
        /// the destination station's type instead of the pickup's.
        /// </summary>
        void Adressfrom(object sender, EventArgs e)
        {
            linear_from.Visibility = ViewStates.Gone;
            linear_to.Visibility = ViewStates.Visible;
            edt_to.Enabled = true;

            placeadapter = null;
            to_or_from = true;
            CloseKeyBroad();
            if (idparentcatagory == 70)
            {
                if (tostationcarid == 3)
                {
                    edt_from.Enabled = true;
                    ShowKeyBroad(null, null);
                    linear_lv.Visibility = ViewStates.Invisible;

                }
                else
                {
                    edt_from.Enabled = false;
                    linear_lv.Visibility = ViewStates.Visible;
                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    String sqlCarStation = "SELECT * FROM BeanCarStation WHERE StationTypeId = 3 AND Status = 1  ";
                    var dtCarStation = con.Query<BeanCarStation>(sqlCarStation);
                    tam = new List<results>();
                    if (dtCarStation != null && dtCarStation.Count > 0)
                    {
                        for (int i = 0; i < dtCarStation.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(dtCarStation[i].Address))
                            {
                                if (dtCarStation[i].AdLat != null)
                                {
                                    if (dtCarStation[i].AdLong != null)
                                    {
                                        results results = new results();
                                        results.formatted_address = dtCarStation[i].Address;
                                        address_component ad = new address_component();
                                        ad.long_name = dtCarStation[i].Title;
                                        results.address_components = new address_component[] { ad };
                                        results.geometry = new geometry(new location((float)dtCarStation[i].AdLat, (float)dtCarStation[i].AdLong));
                                        tam.Add(results);
                                    }
                                }
                            }
                        }
                    }
                    SortAirport();
                    TaoList();
                }
            }
        }

        /// <summary>
        /// Hides the soft keyboard and makes both fields non-focusable, so later taps land on the
        /// surrounding layouts' click handlers instead of reopening the keyboard. It also clears
        /// checkKeyBroad so list taps select rows again.
        /// </summary>
        private void CloseKeyBroad()
        {
            try
            {


                if (to_or_from)
                {
                    edt_from.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
                    edt_to.ImeOptions = Android.Views.InputMethods.ImeAction.Done;

                    // Both fields lose focusability in either mode; ShowKeyBroad restores it only
                    // for the active field.
                    edt_from.FocusableInTouchMode = false;
                    edt_from.Focusable = false;
                    edt_to.FocusableInTouchMode = false;
                    edt_to.Focusable = false;
                    edt_from.RequestFocus();
                    // The window token of the field being edited is passed so the input method
                    // manager can close the keyboard attached to that window.
                    Android.Views.InputMethods.InputMethodManager imm_futongcuroi =
                        (Android.Views.InputMethods.InputMethodManager)myActivity.GetSystemService(Android.Content.Context.InputMethodService);
                    imm_futongcuroi.HideSoftInputFromWindow(edt_from.WindowToken,
                            Android.Views.InputMethods.HideSoftInputFlags.None);
                    checkKeyBroad = false;
                    edt_from.ClearFocus();
                    linear_from.Visibility = ViewStates.Visible;
                }
                else
                {
                    edt_to.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
                    edt_from.ImeOptions = Android.Views.InputMethods.ImeAction.Done;
                    edt_to.FocusableInTouchMode = false;
                    edt_to.Focusable = false;
                    edt_from.FocusableInTouchMode = false;
                    edt_from.Focusable = false;
                    edt_to.RequestFocus();
                    Android.Views.InputMethods.InputMethodManager imm_futongcuroi =
                        (Android.Views.InputMethods.InputMethodManager)myActivity.GetSystemService(Android.Content.Context.InputMethodService);
                    imm_futongcuroi.HideSoftInputFromWindow(edt_to.WindowToken,
                            Android.Views.InputMethods.HideSoftInputFlags.None);
                    checkKeyBroad = false;
                    edt_to.ClearFocus();
                    linear_from.Visibility = ViewStates.Visible;
                }

            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Opens the keyboard on the active field and sets checkKeyBroad, so the next list tap in
        /// ChooseAddress only closes the keyboard.
        /// </summary>
        private void ShowKeyBroad(object sender, EventArgs e)
        {
            try
            {
                if (to_or_from)
                {
                    edt_from.Focusable = true;
                    edt_from.FocusableInTouchMode = true;
                    edt_from.RequestFocus();
                    // Select-all on focus means the first keystroke replaces the existing address
                    // instead of appending to it.
                    edt_from.SetSelectAllOnFocus(true);
                    edt_from.SelectAll();
                    myActivity.Window.SetSoftInputMode(Android.Views.SoftInput.AdjustPan);
                    Android.Views.InputMethods.InputMethodManager imm = myActivity.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;

                    // ToggleSoftInput flips the keyboard's current state with a forced show flag,
                    // which is why this path is taken only right after CloseKeyBroad has hidden
                    // it.
                    imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, 0);
                    checkKeyBroad = true;
                    linear_from.Visibility = ViewStates.Gone;
                }
                else
                {
                    edt_to.Focusable = true;
                    edt_to.FocusableInTouchMode = true;
                    edt_to.RequestFocus();
                    edt_to.SetSelectAllOnFocus(true);
                    edt_to.SelectAll();
                    myActivity.Window.SetSoftInputMode(Android.Views.SoftInput.AdjustPan);
                    Android.Views.InputMethods.InputMethodManager imm = myActivity.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;

                    imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, 0);
                    checkKeyBroad = true;
                    linear_to.Visibility = ViewStates.Gone;
                }
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// For each address present in the order, resolves its province and then the nearest active
        /// station in that province within the station's radius. The result is stored in
        /// from/fromID/fromstationcarid or to/toID/tostationcarid, and the matching check flag is
        /// set.
        /// </summary>
        void FindStation()
        {
            try
            {
                if (!string.IsNullOrEmpty(order.CarAddress))
                {
                    // Runs first because the station query filters on provinceFrom. If geocoding
                    // fails, provinceFrom keeps its previous value, which is 0 on first use.
                    GetProvinceId(order.CarAddress, true);
                    float distance = -1;
                    // Reset so that a pickup with no station in range leaves fromID at 0; the from
                    // field itself is not reset.
                    fromID = 0;
                    Android.Locations.Location kc5 = new Android.Locations.Location("");
                    kc5.Latitude = (double)order.CarAdLat;
                    kc5.Longitude = (double)order.CarAdLong;
                    fromstationcarid = 0;
                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1  ";
                    var dtSation = con.Query<BeanCarStation>(sqlCarStation, provinceFrom);
                    if (dtSation != null && dtSation.Count > 0)
                    {
                        foreach (var item in dtSation)
                        {
                            if (!string.IsNullOrEmpty(item.Address))
                            {
                                if (item.AdLat != null)
                                {
                                    if (item.AdLong != null)
                                    {
                                        Android.Locations.Location kc6 = new Android.Locations.Location("");
                                        kc6.Latitude = double.Parse(item.AdLat.ToString());
                                        kc6.Longitude = double.Parse(item.AdLong.ToString());
                                        // DistanceTo returns metres, while Radius is compared
                                        // after multiplying by 1000, so Radius is in kilometres
                                        // here.
                                        float xa = kc6.DistanceTo(kc5);
                                        // For example, Radius 5 allows up to 5000 m, so a station
                                        // 3200 m away qualifies and one 5200 m away does not.
                                        if (xa <= item.Radius * 1000)
                                        {
                                            // A distance of -1 marks that no station has been taken
                                            // yet. Later stations replace the current one only
                                            // when they are strictly closer.
                                            if (distance < 0)
                                            {
                                                distance = kc6.DistanceTo(kc5);
                                                from = item;
                                                fromID = from.ID;
                                                checkcarstationfrom = true;
                                                fromstationcarid = from.StationTypeId;
                                            }
                                            else if (distance > kc6.DistanceTo(kc5))
                                            {
                                                distance = kc6.DistanceTo(kc5);
                                                from = item;
                                                fromID = from.ID;
                                                checkcarstationfrom = true;
                                                fromstationcarid = from.StationTypeId;

                                            }
                                        }

                                    }

                                }
                            }

                        }

                    }

                }







                // Same matching for the destination, using provinceTo and the order's AdLat and
                // AdLong.
                if (!string.IsNullOrEmpty(order.Address))
                {
                    GetProvinceId(order.Address, false);
                    float distance = -1;
                    toID = 0;
                    Android.Locations.Location kc5 = new Android.Locations.Location("");
                    kc5.Latitude = (double)order.AdLat;
                    kc5.Longitude = (double)order.AdLong;
                    tostationcarid = 0;
                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    String sqlCarStation = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1  ";
                    var dtSation = con.Query<BeanCarStation>(sqlCarStation, provinceTo);
                    if (dtSation != null && dtSation.Count > 0)
                    {
                        foreach (var item in dtSation)
                        {
                            if (!string.IsNullOrEmpty(item.Address))
                            {
                                if (item.AdLat != null)
                                {
                                    if (item.AdLong != null)
                                    {
                                        Android.Locations.Location kc6 = new Android.Locations.Location("");
                                        kc6.Latitude = double.Parse(item.AdLat.ToString());
                                        kc6.Longitude = double.Parse(item.AdLong.ToString());
                                        float xa = kc6.DistanceTo(kc5);
                                        if (xa <= item.Radius * 1000)
                                        {
                                            if (distance < 0)
                                            {
                                                distance = kc6.DistanceTo(kc5);
                                                to = item;
                                                toID = to.ID;
                                                tostationcarid = to.StationTypeId;
                                                checkcarstationto = true;

                                            }
                                            else if (distance > kc6.DistanceTo(kc5))
                                            {

                                                distance = kc6.DistanceTo(kc5);

                                                to = item;
                                                toID = to.ID;
                                                tostationcarid = to.StationTypeId;
                                                checkcarstationto = true;
                                            }
                                        }

                                    }

                                }
                            }

                        }

                    }
                }





            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Finds the province for an address string and stores its ID in provinceFrom (also
        /// order.ProvinceId) when check is true, or in provinceTo when it is false. Failures leave
        /// the previous values.
        /// </summary>
        private void GetProvinceId(string state, bool check)
        {
            try
            {
                Geocoder gc = new Geocoder(_rootView.Context);
                // Forward geocoding asks for at most one result. An empty list makes ls[0] throw,
                // so the catch leaves the province unchanged.
                IList<Android.Locations.Address> ls = gc.GetFromLocationName(state, 1);

                string address = ls[0].GetAddressLine(0);

                // Uses the administrative area when present and falls back to the locality; the
                // state parameter is reused to hold that name.
                if (ls[0].AdminArea != null)
                {
                    state = ls[0].AdminArea;
                }
                else
                {
                    state = ls[0].Locality;
                }
                if (!string.IsNullOrEmpty(state))
                {
                    // Normalises the area name through removeSignVietnamese, strips all spaces and
                    // lower-cases it, so matching does not depend on case or spacing in the
                    // geocoder's text.
                    string str_cityNoSignVN = CmmFunction.removeSignVietnamese(state);
                    str_cityNoSignVN = str_cityNoSignVN.Replace(" ", "").ToLower();
                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    string sqlA = "SELECT * FROM BeanProvince";
                    List<BeanProvince> dtA = con.Query<BeanProvince>(sqlA);

                    // Takes the first province in query order whose normalised TitleCommon appears
                    // inside the normalised area name; matching is by substring, not equality.
                    BeanProvince provincename = dtA.Find(o => str_cityNoSignVN.Contains(DecodeString(o.TitleCommon)));

                    if (provincename != null)
                    {
                        if (check)
                        {
                            provinceFrom = provincename.ID;
                            order.ProvinceId = provincename.ID;
                        }
                        else
                        {
                            provinceTo = provincename.ID;
                        }

                    }
                }
            }
            catch (System.Exception)
            {

            }

        }

        /// <summary>
        /// Trims, lower-cases and passes the value through removeSignVietnamese. Null or empty
        /// input is returned unchanged.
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
        /// Fetches a Directions API response and replaces the drawn route polyline with the first
        /// route's overview path. Parsing runs off the UI thread, and drawing is posted to it.
        /// </summary>
        private async void DraLine(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                    HttpClient hc = new HttpClient();
                    await Task.Run(() =>
                    {

                        string jsonrp = hc.GetStringAsync(url).Result;
                        if (!String.IsNullOrEmpty((jsonrp).ToString()))
                        {
                            // GetListLatLng stores its result in listLatLng as well as returning
                            // it; the check below reads the field.
                            GetListLatLng(jsonrp.ToString());
                            if (listLatLng != null && listLatLng.Length > 0)
                            {
                                myActivity.RunOnUiThread(() =>
                                {

                                    // Only one route line is kept; the previous polyline is
                                    // removed before a new one is added.
                                    if (polyline != null)
                                    {
                                        polyline.Remove();
                                    }

                                    // Points pass through Distinct before the line is built, and
                                    // the width is 12 px.
                                    LatLng[] points = listLatLng.Distinct().ToArray();
                                    PolylineOptions op = new PolylineOptions().Add(points);

                                    polyline = mMap.AddPolyline(op);
                                    polyline.Width = 12;
                                    polyline.Color = Android.Graphics.Color.ParseColor("#05b1fb");
                                    polyline.Geodesic = false;
                                });


                            }
                            else
                            {
                                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAP_LB_ERROR", ""), CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""));
                            }
                        }
                    });
                }
            }
            catch (System.Exception)
            {

            }


        }

        /// <summary>
        /// Disables the button during the transaction so a second tap cannot run it again, removes
        /// the map fragment, then returns through the activity.
        /// </summary>
        void Back(object sender, EventArgs e)
        {
            img_back.Enabled = false;
            if (mapFragment != null)
            {
                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();

            }
            myActivity.BackFragment();
            img_back.Enabled = true;

        }

        /// <summary>
        /// Stores the map and positions it. With no pickup in the order, it takes the last GPS fix
        /// as the pickup, simulates and draws cars, and reverse-geocodes the address into the
        /// order. Otherwise it marks and centres the existing pickup.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                // The processing dialog is always closed in the finally block, even when a step
                // below throws.
                CmmDroidFunction.showProcessingDialog("", Activity, false);
                googleMap.Clear();
                // mMap must be set before getGPS, which adds the pickup marker through it.
                mMap = googleMap;
                if (string.IsNullOrEmpty(order.CarAddress))
                {
                    // getGPS fills latcar, loncar and DiemDi; initSimulatorDriver depends on
                    // DiemDi, so the order of these two calls matters.
                    getGPS();
                    initSimulatorDriver();
                    SetCar();
                    // getAddress writes edt_from and caraddress; with no GPS fix both coordinates
                    // are 0 and it does nothing, leaving caraddress unchanged.
                    getAddress(latcar, loncar);
                    order.CarAddress = caraddress;
                    // The coordinates are narrowed to float, so only about seven significant
                    // digits survive; for example, 106.700123 is stored as roughly 106.7001.
                    order.CarAdLat = float.Parse(latcar.ToString());
                    order.CarAdLong = float.Parse(loncar.ToString());
                    boundsBuilderFrom = new LatLngBounds.Builder();

                    DiemDi = new LatLng(latcar, loncar);

                    boundsBuilderFrom.Include(DiemDi);
                    bound = boundsBuilderFrom.Build();
                    mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                    CameraUpdate zoom = CameraUpdateFactory.ZoomTo(15);



                    mMap.AnimateCamera(zoom);
                    mMap.MyLocationEnabled = true;
                }
                else
                {
                    // Existing pickup: no cars are simulated on this path, so the refresh timer
                    // finds no markers and draws nothing.
                    DiemDi = new LatLng((double)order.CarAdLat, (double)order.CarAdLong);

                    boundsBuilderFrom = new LatLngBounds.Builder();

                    boundsBuilderFrom.Include(DiemDi);
                    bound = boundsBuilderFrom.Build();
                    if (markerdi != null)
                    {
                        markerdi.Remove();
                        markerdi.Dispose();
                    }
                    markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle("Điểm đón KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.pin_start)));

                    mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                    CameraUpdate zoom = CameraUpdateFactory.ZoomTo(15);
                    mMap.AnimateCamera(zoom);
                    mMap.MyLocationEnabled = true;
                }

            }
            catch (System.Exception ex)
            {
                // Errors are logged rather than shown, and the screen stays without a pickup
                // marker.
                CmmFunction.logErr(ex, "Lỗi OnMapReady trên trang OrderInfoNewFragment");
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Draws one car marker per simulated driver, with a random rotation and one of two icons,
        /// and records the options and markers in new lists.
        /// </summary>
        void SetCar()
        {
            try
            {


                // The lists are replaced, not cleared; SyncData removes the old markers before
                // calling here, so none remain on the map.
                lst_markerop = new List<MarkerOptions>();
                lst_marker = new List<Marker>();
                foreach (BeanUser item in lst_driver)
                {
                    Random rd1 = new Random();
                    // Next(180) gives 0–179. Exactly 0, 60 and 120 match no branch, so that driver
                    // gets no marker on this pass; the first and last ranges use icon c001 and the
                    // middle range c002.
                    float angle = rd1.Next(180);
                    if (angle > 0 && angle < 60)
                    {
                        // The rotation is drawn again, so the angle that chose the icon is not the
                        // angle the marker shows.
                        angle = rd1.Next(180);
                        LatLng drivem = new LatLng((double)item.AdLat, (double)item.AdLong);
                        MarkerOptions drive = new MarkerOptions().SetPosition(drivem).SetRotation(angle).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.c001));
                        driver_marker = mMap.AddMarker(drive);
                        lst_markerop.Add(drive);
                        lst_marker.Add(driver_marker);
                    }
                    else if (angle > 60 && angle < 120)
                    {
                        angle = rd1.Next(180);
                        LatLng drivem = new LatLng((double)item.AdLat, (double)item.AdLong);
                        MarkerOptions drive = new MarkerOptions().SetPosition(drivem).SetRotation(angle).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.c002));
                        driver_marker = mMap.AddMarker(drive);
                        lst_markerop.Add(drive);
                        lst_marker.Add(driver_marker);
                    }
                    else if (angle > 120 && angle < 180)
                    {
                        angle = rd1.Next(180);
                        LatLng drivem = new LatLng((double)item.AdLat, (double)item.AdLong);
                        MarkerOptions drive = new MarkerOptions().SetPosition(drivem).SetRotation(angle).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.c001));
                        driver_marker = mMap.AddMarker(drive);
                        lst_markerop.Add(drive);
                        lst_marker.Add(driver_marker);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Has the GoogleMap.MapClick handler signature and only hides the keyboard.
        /// </summary>
        private void Close(object sender, GoogleMap.MapClickEventArgs e)
        {
            CloseKeyBroad();
        }

        /// <summary>
        /// Extracts the first route's encoded overview_polyline from a Directions response and
        /// decodes it into listLatLng. With no routes it returns null, and a missing key throws an
        /// org.json exception to the caller.
        /// </summary>
        private LatLng[] GetListLatLng(string content)
        {
            listLatLng = null;

            // The text is parsed by Newtonsoft and re-serialised before org.json parses it, so
            // both parsers must accept it.
            var jsonObj = Newtonsoft.Json.JsonConvert.DeserializeObject<object>(content);
            JSONObject jsonRespRouteList1 = new JSONObject(jsonObj.ToString());
            JSONArray routesArray = jsonRespRouteList1.GetJSONArray("routes");

            int routes_length = routesArray.Length();

            if (routes_length > 0)
            {

                JSONObject routes = routesArray.GetJSONObject(0);
                JSONObject overviewPolylines = routes.GetJSONObject("overview_polyline");
                String encodedString = overviewPolylines.GetString("points");

                listLatLng = decodePoly(encodedString).ToArray();
            }

            return listLatLng;
        }

        /// <summary>
        /// Decodes the Google encoded polyline format. Each value is a run of 5-bit chunks offset
        /// by 63, with 0x20 meaning "more chunks follow", and each decoded value is a delta added
        /// to the running latitude or longitude in units of 1e-5 degrees.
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
                    // No bounds check is made inside the loop, so truncated input throws
                    // IndexOutOfRangeException from encoded[index++].
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
                // Zigzag decoding: an odd result is negative. For example, "A@" gives chunk 2
                // (even, +1) for latitude and chunk 1 (odd, ~0 = -1) for longitude, so the point
                // is (0.00001, -0.00001).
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

                // Dividing by 1E5 converts back to degrees; rounding to five places removes
                // floating-point noise from the division.
                LatLng p = new LatLng(System.Math.Round((double)lat / 1E5, 5), System.Math.Round((double)lng / 1E5, 5));
                poly.Add(p);
            }

            return poly;
        }



        /// <summary>
        /// Takes the last known location from the enabled providers, walking the list from its end
        /// and stopping at the first non-null fix. It stores that fix in latcar, loncar and DiemDi
        /// and places the pickup marker, so mMap must already be set.
        /// </summary>
        private double[] getGPS()
        {
            LocationManager lm = (LocationManager)_rootView.Context.GetSystemService(Context.LocationService);
            providers = lm.GetProviders(true);

            /* Loop over the array backwards, and if you get an accurate location, then break out the loop*/
            Android.Locations.Location l = null;

            // Providers are tried from the end of GetProviders' list; with none enabled, or no
            // cached fix, l stays null and nothing changes.
            for (int i = providers.Count - 1; i >= 0; i--)
            {
                l = lm.GetLastKnownLocation(providers[i]);
                if (l != null)
                    break;
            }

            double[] gps = new double[2];

            if (l != null)
            {
                latcar = l.Latitude;
                loncar = l.Longitude;






                DiemDi = new LatLng(latcar, loncar);

                boundsBuilderFrom = new LatLngBounds.Builder();

                boundsBuilderFrom.Include(DiemDi);

                bound = boundsBuilderFrom.Build();
                if (markerdi != null)
                {
                    markerdi.Remove();
                    markerdi.Dispose();
                }

                markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle("Điểm đón KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.pin_start)));

            }

            // The returned array is never filled and is always two zeros; callers get the
            // coordinates through latcar, loncar and DiemDi.
            return gps;
        }

        /// <summary>
        /// Reverse-geocodes one point into the pickup field and caraddress and returns the
        /// geocoder's list, or null when it is skipped or fails.
        /// </summary>
        public IList<Android.Locations.Address> getAddress(double latitude, double longitude)
        {

            IList<Android.Locations.Address> addresses = null;
            try
            {
                Geocoder geocoder = new Geocoder(myActivity);

                // Skipped only when both coordinates are 0, the value latcar and loncar keep when
                // no GPS fix was found.
                if (latitude != 0 || longitude != 0)
                {
                    addresses = geocoder.GetFromLocation(latitude, longitude, 1);
                    // Setting the text fires From. Right after SetData that first change only arms
                    // showlist; an empty address list makes [0] throw into the catch.
                    edt_from.Text = addresses[0].GetAddressLine(0);
                    if (!string.IsNullOrEmpty(edt_from.Text))
                    {
                        linear_xoafrom.Visibility = ViewStates.Visible;
                    }

                    caraddress = addresses[0].GetAddressLine(0);

                }
            }
            catch (System.Exception)
            {

            }



            return addresses;


        }



        /// <summary>
        /// Builds a Directions API URL for a driving route between two points, asking for
        /// alternative routes. DraLine's parser reads only the first route.
        /// </summary>
        public string makeURL(double sourcelat, double sourcelog, double destlat, double destlog)
        {

            string constraint = "";
            string urlString = "";
            urlString += MainActivity.GoogleApi + "/maps/api/directions/json";
            urlString += "?origin=";// from
            urlString += ToGBString(sourcelat);
            urlString += ",";
            urlString += ToGBString(sourcelog);
            urlString += "&destination=";// to
            urlString += ToGBString(destlat);
            urlString += ",";
            urlString += ToGBString(destlog);
            // alternatives=true can return several routes, but GetListLatLng reads only routes[0].
            urlString += "&sensor=false&mode=driving&alternatives=true";
            constraint = "&key=YOUR_GOOGLE_MAPS_API_KEY";
            urlString += constraint;
            return urlString;
        }

        /// <summary>
        /// Formats with the en-GB culture so the decimal separator is always '.'. For example, 10.5
        /// becomes "10.5" even on a device whose culture would write "10,5", which would break the
        /// comma-separated coordinate pair.
        /// </summary>
        public string ToGBString(double value)
        {
            return value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-GB"));
        }

    }
}
