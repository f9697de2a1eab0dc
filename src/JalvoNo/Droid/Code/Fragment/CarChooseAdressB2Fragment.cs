/*
 * Runs the address step of a car booking. The rider fills a pick-up box (edt_from, stored as
 * order.CarAddress) and a drop-off box (edt_to, stored as order.Address), either by typing, where
 * each text change goes to the Google Geocoding API and the results are listed, or, for parent
 * category 70, by picking from a list of StationTypeId 3 stations. Picking a result in
 * ChooseAddress writes the coordinates into the shared BeanOrder, moves the single map marker and
 * calls FindStation, which matches each point to the nearest active station in its province whose
 * radius covers it. A side left without a match falls back to the province's first StationTypeId 1
 * station, and once both addresses exist GetServiceIdNew searches BeanCarRouting in the local
 * SQLite database to set order.ServiceId. Success removes the map fragment and opens
 * CarOrderServiceFragment, failure shows an alert, and a timer started in OnMapReady redraws
 * driver markers every DelayRefresh milliseconds.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DK.Ostebaronen.Droid.ViewPagerIndicator;
using Newtonsoft.Json;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Class;
using Refractored.Controls;
using System.Threading;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using SQLite;
using System.Collections.Generic;
using Java.Net;
using JalvoNo.Droid.Code.Adapter;
using System.Linq;
using Android.Text;
using Android.Views.InputMethods;
using Android.App;
using Android.Locations;
using Android.Text.Style;
using Android.Icu.Util;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Implements IOnMapReadyCallback so that mapFragment.GetMapAsync(this) delivers the GoogleMap
    /// to OnMapReady. Until that call arrives mMap is null, so every method that draws on the map
    /// throws a NullReferenceException, and the catch block around it drops the exception.
    /// </summary>
    public class CarChooseAdressB2Fragment : Android.App.Fragment, IOnMapReadyCallback
    {
        /// <summary>
        /// Inflated layout. Its Context is what the Geocoder in GetProvinceId, the PlaceAdapter in
        /// TaoList and the error dialog in DraLine are built with.
        /// </summary>
        private View _rootView;
        /// <summary>
        /// Host activity, set in OnCreateView and cleared in OnDestroyView. SyncData checks it for
        /// null, so timer ticks that come after the view is destroyed do nothing.
        /// </summary>
        private MainActivity myActivity;
        private ImageView img_back, img_info;
        /// <summary>
        /// Assigned only in OnMapReady. ChooseAddress, SetCar, DraLine and getGPS all add markers,
        /// polylines or camera moves to it and depend on it being set.
        /// </summary>
        private GoogleMap mMap;
        /// <summary>
        /// lat/lon hold the most recently chosen drop-off point and latcar/loncar the pick-up
        /// point. ChooseAddress writes them together with the same values in order, and getGPS
        /// overwrites latcar/loncar with the last known device fix.
        /// </summary>
        private double lat, lon, latcar, loncar;
        /// <summary>
        /// Bounds holding just one point, rebuilt for every marker placed. Moving the camera to it
        /// centres the map on that point before the zoom to level 15 is animated.
        /// </summary>
        private LatLngBounds bound;
        private PlaceAdapter placeadapter;
        private IList<string> providers;
        /// <summary>
        /// Written by GetListLatLng from a directions response and read by DraLine. It is null when
        /// the response has no routes.
        /// </summary>
        private LatLng[] listLatLng;
        public Polyline polyline;
        private MapFragment mapFragment;
        private LinearLayout linear_from, 
                            linear_to, linear_lv,
                            linear_xoafrom, linear_xoato,
                            linear_choosefrom, linear_chooseto;
        private TextView tv_title, tv_luu;
        private EditText edt_to, edt_from;
        /// <summary>
        /// True once FindStation has found a station whose radius covers the pick-up point.
        /// ChooseAddress sets it back to false before recomputing, and ReFindRouting sets it to
        /// true when it swaps in a replacement station.
        /// </summary>
        private bool checkcarstationfrom = false;
        /// <summary>
        /// Drop-off counterpart of checkcarstationfrom, with the same reset in ChooseAddress and
        /// the same forced true in ReFindRouting.
        /// </summary>
        private bool checkcarstationto = false;
        /// <summary>
        /// Selects the active side: true for pick-up (edt_from, order.CarAddress, DiemDi) and false
        /// for drop-off (edt_to, order.Address, DiemDen). Adressfrom sets it to true and Adressto
        /// to false, and ChooseAddress, CloseKeyBroad and ShowKeyBroad branch on it.
        /// </summary>
        private bool to_or_from = false;
        /// <summary>
        /// fromID/toID are the BeanCarStation IDs bound to DepartureStationId and ArrivalStationId
        /// in the routing queries, with 0 meaning no station yet. fromstationcarid/tostationcarid
        /// copy the matched station's StationTypeId, which Adressto and Adressfrom compare with 0
        /// and 3.
        /// </summary>
        private int fromID = 0, toID = 0, fromstationcarid = 0, tostationcarid = 0;
        /// <summary>
        /// BeanProvince IDs resolved by GetProvinceId and used to filter every station query. They
        /// keep their previous value when geocoding or the province match fails.
        /// </summary>
        private int provinceTo=0, provinceFrom=0;
        /// <summary>
        /// Parent service category from the constructor. It is compared with 70 and with the
        /// CAR_LOCAL app setting, and handed on to CarOrderServiceFragment.
        /// </summary>
        private int idparentcatagory = 0;
        /// <summary>
        /// Map positions of the chosen pick-up (DiemDi) and drop-off (DiemDen) points. DiemDi also
        /// seeds the generated driver positions in initSimulatorDriver.
        /// </summary>
        private LatLng DiemDi, DiemDen;
        /// <summary>
        /// The only marker kept for a chosen point. Every placement removes and disposes the
        /// previous one first, so only the most recently chosen point is marked on the map.
        /// </summary>
        private Marker markerdi;
        private ListView lv;
        /// <summary>
        /// Order built up on this screen. The constructor replaces it with the object from the
        /// earlier step, SetData fills in the customer, and ChooseAddress fills in addresses,
        /// coordinates, the station pair in WorkerName and the service IDs.
        /// </summary>
        private BeanOrder order = new BeanOrder();
        /// <summary>
        /// checkKeyBroad is true while ShowKeyBroad has forced the keyboard open, and makes
        /// ChooseAddress only close it. When showlist is false, From ignores one text change and
        /// then sets it to true.
        /// </summary>
        private bool checkKeyBroad, showlist;
        /// <summary>
        /// Plain text copies of the chosen drop-off (address) and pick-up (caraddress). FindStation
        /// geocodes address, not order.Address, to find the drop-off province.
        /// </summary>
        private string address = "", caraddress = "";
        /// <summary>
        /// When true the screen opens with the drop-off box active; otherwise it opens with the
        /// pick-up box active (see SetData).
        /// </summary>
        private bool check_to;
        LatLngBounds.Builder boundsBuilderFrom;
        /// <summary>
        /// Current selectable results, shared by the list adapter and the item click handler. Each
        /// geocoding response replaces it, and so does the station list that Adressto and
        /// Adressfrom build.
        /// </summary>
        private List<results> tam;
        /// <summary>
        /// Driver positions that SetCar draws. Only initSimulatorDriver fills this list.
        /// </summary>
        private List<BeanUser> lst_driver;  
        /// <summary>
        /// Created in OnMapReady. It calls SyncData on a thread-pool thread.
        /// </summary>
        private Timer timer1;
        List<MarkerOptions> lst_markerop;
        private Marker driver_marker;
        /// <summary>
        /// Markers added by the latest SetCar run. SyncData removes each of them before the next
        /// run builds a new list.
        /// </summary>
        private List<Marker> lst_marker;
        /// <summary>
        /// Stations matched by FindStation for each side. GetServiceIdNew reads their StationTypeId
        /// and ReFindRouting their Radius; a side with no match keeps the earlier object.
        /// </summary>
        private BeanCarStation from = new BeanCarStation();
        private BeanCarStation to = new BeanCarStation();
        /// <summary>
        /// Given a new SQLiteConnection on M_DataPath before most queries. Setting a new
        /// connection closes the previous one; OnDestroyView sets it to null.
        /// </summary>
        private SQLiteConnection _con;
        private SQLiteConnection con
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
        /// Timer due time and period in milliseconds. Driver markers are first redrawn 10 s after
        /// the map is ready and then every 10 s.
        /// </summary>
        private static int DelayRefresh = 10000;

        /// <summary>
        /// Takes the order carried over from the earlier step, the parent category and which box to
        /// activate first. The order is changed in place by this screen until Back replaces the
        /// field.
        /// </summary>
        public CarChooseAdressB2Fragment(BeanOrder order, int id, bool check_to)
        {
            this.order = order;
            this.idparentcatagory = id;
            this.check_to = check_to;
        }

        public CarChooseAdressB2Fragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                   Bundle savedInstanceState)
        {
            // Cast to MainActivity because ShowFragment and BackFragment are called on it. A host
            // of any other type throws InvalidCastException here.
            myActivity = (MainActivity)base.Activity;
            _rootView = inflater.Inflate(Resource.Layout.CarChooseAdressB2Layout, container, false);
            // The map fragment is looked up by ID through this fragment's FragmentManager. Back
            // and the success paths remove it through the same manager before they leave the
            // screen.
            mapFragment = FragmentManager.FindFragmentById<MapFragment>(Resource.Id.map);
            img_back = _rootView.FindViewById<ImageView>(Resource.Id.img_back);
            linear_lv = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_lv);
            edt_from = _rootView.FindViewById<EditText>(Resource.Id.edt_from);
            edt_to = _rootView.FindViewById<EditText>(Resource.Id.edt_to);
            linear_from = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_from);
            linear_to = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_to);
            lv = _rootView.FindViewById<ListView>(Resource.Id.lv);
            linear_xoafrom = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_xoafrom);
            linear_xoato = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_xoato);
            linear_choosefrom = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_choosefrom);
            linear_chooseto = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_chooseto);
            img_info = _rootView.FindViewById<ImageView>(Resource.Id.img_info);
            // Asynchronous: OnMapReady runs later, so mMap is still null while FindStation and
            // SetData run below.
            mapFragment.GetMapAsync(this);
            // Matches the addresses already in the carried-over order to stations. This means
            // fromstationcarid and tostationcarid are known before SetData calls Adressto or
            // Adressfrom.
            FindStation();
            // Runs before the TextChanged handlers are attached below. Filling the boxes from the
            // order here therefore starts no geocoding search.
            SetData();
            img_back.Click += Back;
            linear_from.Click += Adressfrom;
            linear_to.Click += Adressto;
            // From and To fire on every text change, including changes made in code, such as the
            // assignments in ChooseAddress, XoaFrom, XoaTo and getAddress.
            edt_from.TextChanged += From;
            img_info.Click += Info;
            edt_to.TextChanged += To;
            linear_xoafrom.Click += XoaFrom;
            linear_xoato.Click += XoaTo;
            // The clicked position indexes into tam, the list TaoList handed to the adapter. The
            // row and the result stay in step as long as tam is not replaced between drawing and
            // clicking.
            lv.ItemClick += (ee, vv) =>
            {
                ChooseAddress(tam[vv.Position]);
            };
            return _rootView;
        }

        /// <summary>
        /// Shows an information dialog with a fixed message and a title taken from the
        /// ORDERCANCEL_LB_TITLE resource. The dialog appears only when the configured language code
        /// is VN; for any other language the click does nothing.
        /// </summary>
        private void Info(object sender, EventArgs e)
        {
            try
            {
                Android.App.AlertDialog.Builder asks = new Android.App.AlertDialog.Builder(base.Activity);

                if (Alnefen.Class.CmmVariable.sysConfig.LangCode == "VN")
                {
                    asks.SetTitle(Alnefen.Class.CmmFunction.getTitle("ORDERCANCEL_LB_TITLE", ""));
                    asks.SetMessage("Hủy trước thời gian cần thực hiện 01 giờ: miễn phí. \n\n Hủy sau thời gian cần thực hiện 01 giờ: quý khách sẽ bị tính phí quản lý và 30% phí dịch vụ ngoại trừ các trường hợp tài xế không đến hoặc đến muộn quá 30 phút mà không được sự đồng ý của quý khách.");
                    asks.SetPositiveButton("Đóng", (senderAlert, args) =>
                    {
                        // The button only disposes the builder; the AlertDialog closes itself when
                        // any of its buttons is pressed.
                        asks.Dispose();
                    });
                    asks.Show();
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// After myActivity is cleared, every later SyncData tick returns without touching the map.
        /// </summary>
        public override void OnDestroyView()
        {
            myActivity = null;
            if (timer1 != null)
            {
                timer1.Dispose();
                timer1 = null;
            }
            con = null;
            base.OnDestroyView();
        }

        /// <summary>
        /// Timer callback running on a thread-pool thread. All marker work is posted to the UI
        /// thread, because map objects may only be changed there. Each tick removes every marker
        /// from the previous SetCar run and then lets SetCar add a fresh set with new random icons
        /// and rotations.
        /// </summary>
        private void SyncData(object state)
        {
            try
            {
                if (myActivity != null)
                {
                    myActivity.RunOnUiThread(() =>
                    {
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
                        }
                        // SetCar rebuilds lst_marker from scratch, so the removal loop above
                        // always sees exactly the markers of the previous tick.
                        SetCar();
                    });
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Clear button for the drop-off box. It hides the result list and the clear button and
        /// empties the text; emptying the text also fires To, which takes its empty-text branch.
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
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Drop-off box handler. Unlike From it has no showlist guard, so every non-empty change,
        /// typed or set in code, sends a geocoding request. The list is shown at once and keeps the
        /// previous results until the asynchronous response replaces tam.
        /// </summary>
        private void To(object sender, Android.Text.TextChangedEventArgs e)
        {
            try
            {
                    if (!string.IsNullOrEmpty(edt_to.Text))
                    {
                        linear_xoato.Visibility = ViewStates.Visible;
                        string tam1 = edt_to.Text;
                        // GetAPI only builds the request URL. SearchAddress is async void and
                        // returns before the response arrives.
                        string tam = GetAPI(tam1);
                        SearchAddress(tam);
                        linear_lv.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        linear_xoato.Visibility = ViewStates.Gone;
                        linear_lv.Visibility = ViewStates.Gone;
                    }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Clear button for the pick-up box. Emptying edt_from also passes through From, which
        /// hides the list only when showlist is already true.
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
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds ten BeanUser entries at random positions near DiemDi for SetCar to draw; with
        /// DiemDi null the list stays empty. rand_round.Next(1, 5) returns 1 to 4 and picks one of
        /// four offset directions.
        /// </summary>
        private void initSimulatorDriver()
        {
            lst_driver = new List<BeanUser>();
            if (DiemDi != null)
            {
                Random rnd = new Random();
                Random rand_round = new Random();
                for (int i = 0; i < 10; i++)
                {
                    // The upper bound of Next is exclusive, so every value 1 to 4 has a branch
                    // below and lat/lon never stay at 0 once DiemDi is set.
                    int random = rand_round.Next(1, 5);
                    double lat = 0;
                    double lon = 0;

                    if (random == 1)
                    {
                        // Offsets scale with the coordinate itself rather than a fixed distance.
                        // At latitude 10.8 the factor 0.0004 allows up to 0.00432 degrees, and at
                        // longitude 106.7 the factor 0.0003 allows up to about 0.032 degrees.
                        lat = DiemDi.Latitude - (rnd.NextDouble() * (DiemDi.Latitude * 0.0004));
                        lon = rnd.NextDouble() * (DiemDi.Longitude * 0.0003) + DiemDi.Longitude;
                    }
                    else if (random == 2)
                    {
                        lat = rnd.NextDouble() * (DiemDi.Latitude * 0.0003) + DiemDi.Latitude;
                        lon = DiemDi.Longitude - (rnd.NextDouble() * (DiemDi.Longitude * 0.000004));
                    }
                    else if (random == 3)
                    {
                        lat = rnd.NextDouble() * (DiemDi.Latitude * 0.0004) + DiemDi.Latitude;
                        lon = rnd.NextDouble() * (DiemDi.Longitude * 0.0003) + DiemDi.Longitude;
                    }
                    else if (random == 4)
                    {
                        lat = DiemDi.Latitude - (rnd.NextDouble() * (DiemDi.Latitude * 0.0004));
                        lon = DiemDi.Longitude - (rnd.NextDouble() * (DiemDi.Longitude * 0.0004));
                    }

                    // IDs, names and addresses end in the loop index, so the ten entries differ
                    // only by that digit. Coordinates are narrowed to float to fit AdLat and
                    // AdLong.
                    lst_driver.Add(new BeanUser
                    {
                        ID = "2c042943-b56b-475a-b407-3e0092e764f"+i.ToString(),
                        FullName = "ALNEFEN - HCM-Driver "+i.ToString(),
                        AdLat = (float)lat,
                        AdLong = (float)lon,
                        Address = "Địa chỉ "+i.ToString()+" , Hồ Chí Minh, Vietnam"
                    });
                }
            }
        }

        /// <summary>
        /// Resets the list state and copies the signed-in customer's name, ID and mobile from
        /// sysConfig into the order. It then fills both boxes from any addresses the order already
        /// has and finally activates one box according to check_to.
        /// </summary>
        private void SetData()
        {
            try
            {
                // With showlist false, the first later text change in edt_from skips its search
                // (see From).
                showlist = false;
                linear_lv.Visibility = ViewStates.Gone;
                linear_xoafrom.Visibility = ViewStates.Gone;
                linear_xoato.Visibility = ViewStates.Gone;
                order.CustomerName = Alnefen.Class.CmmVariable.sysConfig.DisplayName;
                order.CustomerId = Alnefen.Class.CmmVariable.sysConfig.UserId;
                order.CustomerMobile = Alnefen.Class.CmmVariable.sysConfig.Mobile;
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
                    // Select-all makes the next keystroke replace the carried-over pick-up text
                    // instead of being appended to it.
                    edt_from.SetSelectAllOnFocus(true);
                    edt_from.SelectAll();
                }
                else
                {
                    edt_from.Text = "";                   
                }
                // Adressto and Adressfrom call CloseKeyBroad, which needs myActivity; OnCreateView
                // has already set it at this point.
                if (check_to)
                {
                    Adressto(null, null);
                }
                else
                {
                    Adressfrom(null, null);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Pick-up box handler. When showlist is false the change is ignored and showlist becomes
        /// true, so exactly one change is skipped after SetData or after a successful route lookup.
        /// The assignments to edt_from.Text in ChooseAddress and getAddress also pass through here
        /// and start a search when showlist is true.
        /// </summary>
        private void From(object sender, Android.Text.TextChangedEventArgs e)
        {
            try
            {
                // Example: SetData leaves showlist false, so the rider's first keystroke only sets
                // it to true, and the second keystroke sends the first request.
                if (showlist)
                {
                    if (!string.IsNullOrEmpty(edt_from.Text))
                    {
                        linear_xoafrom.Visibility = ViewStates.Visible;
                        string tam1 = edt_from.Text;
                        string tam = GetAPI(tam1);
                        SearchAddress(tam);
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
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Downloads the geocoding JSON on a worker thread. When the status is OK it replaces tam
        /// with the results and rebuilds the list on the UI thread. An empty URL does nothing, and
        /// a non-OK status leaves tam and the list as they were. Network or parse errors come back
        /// at the await and are dropped by the catch. Overlapping searches from fast typing each
        /// replace tam when they finish, so the last response to arrive wins.
        /// </summary>
        private async void SearchAddress(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                    var hc = searchClient;
                    await Task.Run(() =>
                    {
                        // .Result blocks the worker thread and not the UI thread, because this
                        // lambda runs inside Task.Run.
                        var json = hc.GetStringAsync(url).Result;
                        if (!string.IsNullOrEmpty(json.ToString()))
                        {
                            Code.Class.GoogleGeoCodeResponse obj = JsonConvert.DeserializeObject<Code.Class.GoogleGeoCodeResponse>(json);
                            if (obj.status == "OK")
                            {
                                // tam is written on the UI thread together with TaoList, so it
                                // matches the rows the adapter is showing.
                                List<results> newResults = obj.results.ToList();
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
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Binds a new PlaceAdapter to the current tam. This keeps the rows on screen matched to
        /// the list that the item click handler indexes.
        /// </summary>
        private void TaoList()
        {
            try
            {
                placeadapter = new PlaceAdapter(_rootView.Context, tam);
                lv.Adapter = placeadapter;
                placeadapter.NotifyDataSetChanged();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Applies one picked result to the active side. It copies the formatted address and
        /// coordinates into the order and fields, marks the point on the map and re-runs
        /// FindStation. It then settles the fromID/toID pair and, once both addresses exist, looks
        /// up a route and either opens CarOrderServiceFragment or shows an alert. It needs mMap, so
        /// a choice made before OnMapReady stops at the first map call.
        /// </summary>
        private void ChooseAddress(results results)
        {
            try
            {
                // While the keyboard is open (checkKeyBroad true), a tap on a row only closes it;
                // the rider taps the row again to pick it.
                if (!checkKeyBroad)
                {
                    if (to_or_from)
                    {
                        edt_from.Enabled = true;
                        // This assignment fires From; with showlist true it sends one more search
                        // for the chosen text.
                        edt_from.Text = results.formatted_address;
                        if (!string.IsNullOrEmpty(edt_from.Text))
                        {
                            linear_xoafrom.Visibility = ViewStates.Visible;
                        }
                        // Cleared before FindStation so the flag reflects only the new point;
                        // FindStation sets it back to true when a station's radius covers the
                        // point.
                        checkcarstationfrom = false;
                        caraddress = results.formatted_address;
                        latcar = results.geometry.location.lat;
                        loncar = results.geometry.location.lng;
                        order.CarAddress = results.formatted_address;
                        order.CarAdLat = results.geometry.location.lat;
                        order.CarAdLong = results.geometry.location.lng;
                        DiemDi = new LatLng(order.CarAdLat.Value, order.CarAdLong.Value);
                        // Single-point bounds centre the camera on the new point with no padding;
                        // the animated zoom to 15 then sets the scale.
                        boundsBuilderFrom = new LatLngBounds.Builder();
                        boundsBuilderFrom.Include(DiemDi);
                        bound = boundsBuilderFrom.Build();
                        if (markerdi != null)
                        {
                            markerdi.Remove();
                            markerdi.Dispose();
                        }
                        // Replaces whichever marker was on the map before, including a drop-off
                        // marker, because both sides share markerdi.
                        markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle("Điểm đón KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.My_Location_48px)));
                        mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                        CameraUpdate cam1 = CameraUpdateFactory.ZoomTo(15);
                        mMap.AnimateCamera(cam1);
                        mMap.MyLocationEnabled = true;
                    }
                    else
                    {
                        edt_to.Enabled = true;
                        // This assignment fires To, which has no guard and sends a search for the
                        // chosen text.
                        edt_to.Text = results.formatted_address;
                        if (!string.IsNullOrEmpty(edt_to.Text))
                        {
                            linear_xoato.Visibility = ViewStates.Visible;
                        }
                        // Cleared before FindStation for the same reason as checkcarstationfrom on
                        // the pick-up side.
                        checkcarstationto = false;
                        address = results.formatted_address;
                        lat = results.geometry.location.lat;
                        lon = results.geometry.location.lng;
                        order.Address = results.formatted_address;
                        order.AdLat = results.geometry.location.lat;
                        order.AdLong = results.geometry.location.lng;
                        DiemDen = new LatLng(order.AdLat, order.AdLong);
                        boundsBuilderFrom = new LatLngBounds.Builder();
                        boundsBuilderFrom.Include(DiemDen);
                        bound = boundsBuilderFrom.Build();
                        if (markerdi != null)
                        {
                            markerdi.Remove();
                            markerdi.Dispose();
                        }
                        markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDen).SetTitle("Điểm đến KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.Flag_48px)));
                        mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                        CameraUpdate cam1 = CameraUpdateFactory.ZoomTo(15);
                        mMap.AnimateCamera(cam1);
                        mMap.MyLocationEnabled = true;
                    }
                    // Hides the result list whichever side was chosen.
                    linear_lv.Visibility = ViewStates.Gone;

                    // Re-matches both points. A side whose address is still empty is skipped and
                    // keeps its previous fromID or toID.
                    FindStation();
                    // Both points matched: WorkerName records the pair as "fromID|toID", so
                    // stations 12 and 45 give "12|45".
                    if (checkcarstationfrom && checkcarstationto)
                    {
                        order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                    }
                    else if (!checkcarstationfrom && checkcarstationto)
                    {
                        // Only the drop-off matched, so the pick-up falls back to the first active
                        // StationTypeId 1 station of provinceFrom. With no such station, fromID
                        // and WorkerName are left unchanged.
                        con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                        string sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                        List<BeanCarStation> lst = con.Query<BeanCarStation>(sql, provinceFrom);
                        if (lst!=null && lst.Count>0)
                        {
                                fromID = lst[0].ID;
                                order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                        }
                    }
                    else if (checkcarstationfrom && !checkcarstationto)
                    {
                        // Only the pick-up matched, so toID falls back to the first active
                        // StationTypeId 1 station of provinceTo, or stays unchanged when there is
                        // none.
                        con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                        string sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                        List<BeanCarStation> lst = con.Query<BeanCarStation>(sql, provinceTo);
                        if (lst != null && lst.Count > 0)
                        {
                            toID = lst[0].ID;
                            order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                        }
                    }
                    else
                    {
                        // Neither point matched, so both sides fall back. The IDs change only when
                        // both provinces have such a station; otherwise nothing changes.
                        con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                        string sql1 = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                        List<BeanCarStation> lst1 = con.Query<BeanCarStation>(sql1, provinceFrom);
                        string sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                        List<BeanCarStation> lst = con.Query<BeanCarStation>(sql, provinceTo);
                        if (lst1 != null && lst1.Count > 0)
                        {
                            if (lst != null && lst.Count > 0)
                            {
                                fromID = lst1[0].ID;
                                toID = lst[0].ID;
                                order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                            }
                        }
                       
                    }
                    //check dia chi
                    if (!string.IsNullOrEmpty(order.CarAddress) && !string.IsNullOrEmpty(order.Address))
                    {
                        //check tuyen tuong ung voi 2 điểm
                        bool fer = GetServiceIdNew();
                        // On success the map fragment is removed, showlist is reset and edt_to is
                        // emptied (its handler takes the empty branch). CarOrderServiceFragment
                        // then takes over with the same order object.
                        if (fer)
                        {
                            if (mapFragment != null)
                            {
                                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
                            }
                            showlist = false;
                            edt_to.Text = "";
                            CarOrderServiceFragment fm = new CarOrderServiceFragment(idparentcatagory, order);
                            myActivity.ShowFragment(FragmentManager, fm, "CarOrderService");
                        }
                        else
                        {
                            // No route exists between the two stations for the resolved category.
                            // An alert asks for another route, and the chosen addresses stay in
                            // the order.
                            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                            alert.SetTitle("Thông báo");
                            alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                            alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                            {
                                alert.Dispose();
                            });
                            Dialog dialg = alert.Create();
                            dialg.Show();
                        }
                    }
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
        /// Retries the route lookup after replacing a matched station that has a Radius with the
        /// first active station in the same province whose Radius is null. It tries the pick-up
        /// side first and, if GetServiceId still fails or no such station exists, the drop-off
        /// side. Each success leaves for CarOrderServiceFragment the same way ChooseAddress does,
        /// and every dead end shows the same route alert.
        /// </summary>
        private void ReFindRouting()
        {
            try
            {
                // Only a pick-up station with a Radius is replaced. from and fromID switch to the
                // replacement, and the side is then counted as matched.
                if (from.Radius!=null)
                {
                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                    string sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND Radius IS NULL ";
                    List<BeanCarStation> lst = con.Query<BeanCarStation>(sql, provinceFrom);
                    if (lst != null && lst.Count > 0)
                    {
                        from = lst[0];
                        fromID = from.ID;
                        checkcarstationfrom = true;
                        // GetServiceId is the longer lookup with its own StationTypeId 1
                        // fallbacks, so it can still change fromID and toID before it returns.
                        bool otr = GetServiceId();
                        if (otr)
                        {
                            if (mapFragment != null)
                            {
                                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
                            }
                            showlist = false;
                            edt_to.Text = "";
                            CarOrderServiceFragment fm = new CarOrderServiceFragment(idparentcatagory, order);
                            myActivity.ShowFragment(FragmentManager, fm, "CarOrderService");
                        }
                        else
                        {
                            //chon lai trạm đến
                            if (to.Radius != null)
                            {
                                // The swapped pick-up station gave no route, so the drop-off
                                // station is now swapped as well, while the replacement pick-up
                                // station is kept.
                                con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND Radius IS NULL ";
                                List<BeanCarStation> lst1 = con.Query<BeanCarStation>(sql, provinceTo);
                                if (lst1 != null && lst1.Count > 0)
                                {
                                    to = lst1[0];
                                    toID = to.ID;
                                    checkcarstationto = true;
                                    bool oki = GetServiceId();
                                    if (oki)
                                    {
                                        if (mapFragment != null)
                                        {
                                            FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
                                        }
                                        showlist = false;
                                        edt_to.Text = "";
                                        CarOrderServiceFragment fm = new CarOrderServiceFragment(idparentcatagory, order);
                                        myActivity.ShowFragment(FragmentManager, fm, "CarOrderService");
                                    }
                                    else
                                    {
                                        Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                                        alert.SetTitle("Thông báo");
                                        alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                                        alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                                        {
                                            alert.Dispose();
                                        });
                                        Dialog dialg = alert.Create();
                                        dialg.Show();
                                    }
                                }
                                else
                                {
                                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                                    alert.SetTitle("Thông báo");
                                    alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                                    alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                                    {
                                        alert.Dispose();
                                    });
                                    Dialog dialg = alert.Create();
                                    dialg.Show();
                                }
                            }
                            else
                            {
                                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                                alert.SetTitle("Thông báo");
                                alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                                alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                                {
                                    alert.Dispose();
                                });
                                Dialog dialg = alert.Create();
                                dialg.Show();
                            }
                        }
                    }
                    else
                    {
                        //chon lai trạm đến
                        if (to.Radius != null)
                        {
                            // provinceFrom has no station with a null Radius, so the pick-up side
                            // is left unchanged and only the drop-off side is retried.
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND Radius IS NULL ";
                            List<BeanCarStation> lst1 = con.Query<BeanCarStation>(sql, provinceTo);
                            if (lst1 != null && lst1.Count > 0)
                            {
                                to = lst1[0];
                                toID = to.ID;
                                checkcarstationto = true;
                                bool oki = GetServiceId();
                                if (oki)
                                {
                                    if (mapFragment != null)
                                    {
                                        FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
                                    }
                                    showlist = false;
                                    edt_to.Text = "";
                                    CarOrderServiceFragment fm = new CarOrderServiceFragment(idparentcatagory, order);
                                    myActivity.ShowFragment(FragmentManager, fm, "CarOrderService");
                                }
                                else
                                {
                                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                                    alert.SetTitle("Thông báo");
                                    alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                                    alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                                    {
                                        alert.Dispose();
                                    });
                                    Dialog dialg = alert.Create();
                                    dialg.Show();
                                }
                            }
                            else
                            {
                                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                                alert.SetTitle("Thông báo");
                                alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                                alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                                {
                                    alert.Dispose();
                                });
                                Dialog dialg = alert.Create();
                                dialg.Show();
                            }
                        }
                        else
                        {
                            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                            alert.SetTitle("Thông báo");
                            alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                            alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                            {
                                alert.Dispose();
                            });
                            Dialog dialg = alert.Create();
                            dialg.Show();
                        }
                    }
                }
                else if (to.Radius != null)
                {
                    // The pick-up station has no Radius, so only the drop-off side can be swapped.
                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                    string sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND Radius IS NULL ";
                    List<BeanCarStation> lst = con.Query<BeanCarStation>(sql, provinceTo);
                    if (lst != null && lst.Count > 0)
                    {
                        to = lst[0];
                        toID = to.ID;
                        checkcarstationto = true;
                        bool oki = GetServiceId();
                        if (oki)
                        {
                            if (mapFragment != null)
                            {
                                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
                            }
                            showlist = false;
                            edt_to.Text = "";
                            CarOrderServiceFragment fm = new CarOrderServiceFragment(idparentcatagory, order);
                            myActivity.ShowFragment(FragmentManager, fm, "CarOrderService");
                        }
                        else
                        {
                            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                            alert.SetTitle("Thông báo");
                            alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                            alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                            {
                                alert.Dispose();
                            });
                            Dialog dialg = alert.Create();
                            dialg.Show();
                        }
                    }
                    else
                    {
                        Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                        alert.SetTitle("Thông báo");
                        alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                        alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                        {
                            alert.Dispose();
                        });
                        Dialog dialg = alert.Create();
                        dialg.Show();
                    }
                }
                else
                {
                    // Neither station has a Radius, so there is nothing to swap and the alert is
                    // shown directly.
                    Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(myActivity);
                    alert.SetTitle("Thông báo");
                    alert.SetMessage("Tuyến đường bạn chọn không có sẵn ! Xin vui lòng chọn lại tuyến đường mới.");
                    alert.SetPositiveButton("Đồng ý", (senderAlert, args) =>
                    {
                        alert.Dispose();
                    });
                    Dialog dialg = alert.Create();
                    dialg.Show();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Resolves order.ServiceCategoryId from the parent category. It then searches
        /// BeanCarRouting for departure fromID and arrival toID in that category, trying fallback
        /// stations when the exact pair has no row. It returns true after setting order.ServiceId
        /// (plus WorkerName when a fallback was used); otherwise, including when any step throws,
        /// it returns false.
        /// </summary>
        private bool GetServiceId()
        {
            try
            {
                con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                // Children of the parent category with Status 0. lst1[0] is read below without a
                // count check, so an empty result throws and the method returns false.
                string sql = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ? AND Status = 0 ";
                List<BeanServiceCategory> lst1 = con.Query<BeanServiceCategory>(sql, idparentcatagory);
                string sql1 = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ?";
                List<BeanServiceCategory> lst = new List<BeanServiceCategory>();
                // For the CAR_LOCAL parent, the first child is itself the service category; for
                // any other parent it is the first child under that child. A missing or
                // non-numeric CAR_LOCAL setting makes int.Parse throw, and the method returns
                // false.
                if (idparentcatagory == int.Parse(Alnefen.Class.CmmFunction.getAppSetting("CAR_LOCAL")))
                {
                    order.ServiceCategoryId = lst1[0].ID.ToString();
                }
                else
                {
                    lst = con.Query<BeanServiceCategory>(sql1, lst1[0].ID);
                    if (lst != null && lst.Count > 0)
                    {
                        order.ServiceCategoryId = lst[0].ID.ToString();
                    }
                }
                // A lookup needs both station IDs and a category; 0 means FindStation and its
                // fallbacks found no station for that side.
                if (fromID != 0 && toID != 0 && !string.IsNullOrEmpty(order.ServiceCategoryId))
                {
                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                    string sql1111 = "SELECT * FROM BeanCarRouting WHERE "+
                                " ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                    // Parameter order matters here: toID binds to ArrivalStationId and fromID to
                    // DepartureStationId, so a route is found only in the chosen direction.
                    List<BeanCarRouting> lst2 = con.Query<BeanCarRouting>(sql1111,toID, fromID, order.ServiceCategoryId);
                    if (lst2 != null && lst2.Count > 0)
                    {
                        order.ServiceId = lst2[0].ID;
                        return true;
                    }
                    else
                    {
                        // Each of the four flag combinations runs the same fallback sequence.
                        // First toID is swapped for the first active StationTypeId 1 station of
                        // provinceTo and the lookup retried; if that fails, fromID is swapped for
                        // the first such station of provinceFrom and the lookup retried again.
                        // Example: 12→45 has no row, provinceTo's station is 40 and 12→40 has no
                        // row either, provinceFrom's station is 10 and 10→40 has row 7, so
                        // ServiceId becomes 7 and WorkerName "10|40".
                        if(!checkcarstationfrom && checkcarstationto)
                        {
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql =  "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            List<BeanCarStation> lst9 = con.Query<BeanCarStation>(sql, provinceTo);
                            if (lst9!=null && lst9.Count > 0)
                            {
                                    toID = lst9[0].ID;
                                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                    string sql211 = "SELECT * FROM BeanCarRouting WHERE " +
                                                    " ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                    List<BeanCarRouting> lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                    if (lst3 != null && lst3.Count > 0)
                                    {
                                        order.ServiceId = lst3[0].ID;
                                        order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                        return true;
                                    }
                                    else
                                    {
                                        con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                        sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                        List<BeanCarStation> lst9999 = con.Query<BeanCarStation>(sql, provinceFrom);
                                        if (lst9999 != null && lst9999.Count > 0)
                                        {
                                            fromID = lst9999[0].ID;
                                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                            sql211 = "SELECT * FROM BeanCarRouting WHERE  ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                            lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                            if (lst3 != null && lst3.Count > 0)
                                            {
                                                order.ServiceId = lst3[0].ID;
                                                order.WorkerName = fromID.ToString() + "|" + toID.ToString();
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
                            // Reached only when provinceTo has no such station: toID keeps its
                            // value and only fromID is swapped.
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            lst9 = con.Query<BeanCarStation>(sql, provinceFrom);
                            if (lst9 != null && lst9.Count > 0)
                            {
                                fromID = lst9[0].ID;
                                con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                lst2 = con.Query<BeanCarRouting>(sql1111, toID, fromID, order.ServiceCategoryId);
                                if (lst2 != null && lst2.Count > 0)
                                {
                                    order.ServiceId = lst2[0].ID;
                                    order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                    return true;
                                }
                                return false;
                            }
                            return false;
                        }
                        else if (checkcarstationfrom && !checkcarstationto)
                        {
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            List<BeanCarStation> lst9 = con.Query<BeanCarStation>(sql, provinceTo);
                            if (lst9 != null && lst9.Count > 0)
                            {
                                    toID = lst9[0].ID;
                                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                    string sql211 = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                    List<BeanCarRouting> lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                    if (lst3 != null && lst3.Count > 0)
                                    {
                                        order.ServiceId = lst3[0].ID;
                                        order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                        return true;
                                    }
                                    else
                                    {
                                        con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                        sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                        List<BeanCarStation> lst9999 = con.Query<BeanCarStation>(sql, provinceFrom);
                                        if (lst9999 != null && lst9999.Count > 0)
                                        {
                                            fromID = lst9999[0].ID;
                                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                            sql211 = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                            lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                            if (lst3 != null && lst3.Count > 0)
                                            {
                                                order.ServiceId = lst3[0].ID;
                                                order.WorkerName = fromID.ToString() + "|" + toID.ToString();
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
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            lst9 = con.Query<BeanCarStation>(sql, provinceFrom);
                            if (lst9 != null && lst9.Count > 0)
                            {
                                fromID = lst9[0].ID;
                                con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                lst2 = con.Query<BeanCarRouting>(sql1111, toID, fromID, order.ServiceCategoryId);
                                if (lst2 != null && lst2.Count > 0)
                                {
                                    order.ServiceId = lst2[0].ID;
                                    order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                    return true;
                                }
                                return false;
                            }
                            return false;
                        }
                        else if(!checkcarstationfrom && !checkcarstationto)
                        {
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            List<BeanCarStation> lst9 = con.Query<BeanCarStation>(sql, provinceTo);
                            if (lst9 != null && lst9.Count > 0)
                            {
                                    toID = lst9[0].ID;
                                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                    string sql211 = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                    List<BeanCarRouting> lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                    if (lst3 != null && lst3.Count > 0)
                                    {
                                        order.ServiceId = lst3[0].ID;
                                        order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                        return true;
                                    }
                                    else
                                    {
                                        con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                        sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                        List<BeanCarStation> lst9999 = con.Query<BeanCarStation>(sql, provinceFrom);
                                        if (lst9999 != null && lst9999.Count > 0)
                                        {
                                            fromID = lst9999[0].ID;
                                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                            sql211 = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                            lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                            if (lst3 != null && lst3.Count > 0)
                                            {
                                                order.ServiceId = lst3[0].ID;
                                                order.WorkerName = fromID.ToString() + "|" + toID.ToString();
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
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            lst9 = con.Query<BeanCarStation>(sql, provinceFrom);
                            if (lst9 != null && lst9.Count > 0)
                            {
                                fromID = lst9[0].ID;
                                con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                lst2 = con.Query<BeanCarRouting>(sql1111, toID, fromID, order.ServiceCategoryId);
                                if (lst2 != null && lst2.Count > 0)
                                {
                                    order.ServiceId = lst2[0].ID;
                                    order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                    return true;
                                }
                                return false;
                            }
                            return false;
                        }
                        else if(checkcarstationfrom && checkcarstationto)
                        {
                            // Same sequence as the branches above, with the provinceFrom-only
                            // retry written as an else branch.
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql =  "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            List<BeanCarStation> lst9 = con.Query<BeanCarStation>(sql, provinceTo);
                            if (lst9 != null && lst9.Count > 0)
                            {
                                    toID = lst9[0].ID;
                                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                    string sql211 = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                    List<BeanCarRouting> lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                    if (lst3 != null && lst3.Count > 0)
                                    {
                                        order.ServiceId = lst3[0].ID;
                                        order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                        return true;
                                    }
                                    else
                                    {
                                        con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                        sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                        List<BeanCarStation> lst9999 = con.Query<BeanCarStation>(sql, provinceFrom);
                                        if (lst9999 != null && lst9999.Count > 0)
                                        {
                                            fromID = lst9999[0].ID;
                                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                            sql211 = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                            lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                            if (lst3 != null && lst3.Count > 0)
                                            {
                                                order.ServiceId = lst3[0].ID;
                                                order.WorkerName = fromID.ToString() + "|" + toID.ToString();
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
                                con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                                lst9 = con.Query<BeanCarStation>(sql, provinceFrom);
                                if (lst9 != null && lst9.Count > 0)
                                {
                                    fromID = lst9[0].ID;
                                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                                    lst2 = con.Query<BeanCarRouting>(sql1111, toID, fromID, order.ServiceCategoryId);
                                    if (lst2 != null && lst2.Count > 0)
                                    {
                                        order.ServiceId = lst2[0].ID;
                                        order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                        return true;
                                    }
                                    return false;
                                }
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // A station or the category is missing, so no route query runs.
                    return false;
                }
            }
            catch(Exception ex)
            {

            }
            // The four flag branches above cover every combination and each one returns, so this
            // line is reached only after an exception.
            return false;
        }

        /// <summary>
        /// Called by ChooseAddress. It resolves the category and tries the exact pair the same way
        /// GetServiceId does, but the fallback depends on the StationTypeId of the stations
        /// FindStation matched. If the pick-up station is type 3, only toID is replaced with
        /// provinceTo's first active StationTypeId 1 station. Otherwise, if the drop-off station is
        /// type 3, only fromID is replaced with provinceFrom's. Any other combination returns false
        /// without a retry.
        /// </summary>
        private bool GetServiceIdNew()
        {
            try
            {
                con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                string sql = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ? AND Status = 0 ";
                List<BeanServiceCategory> lst1 = con.Query<BeanServiceCategory>(sql, idparentcatagory);
                string sql1 = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ?";
                List<BeanServiceCategory> lst = new List<BeanServiceCategory>();
                if (idparentcatagory == int.Parse(Alnefen.Class.CmmFunction.getAppSetting("CAR_LOCAL")))
                {
                    order.ServiceCategoryId = lst1[0].ID.ToString();
                }
                else
                {
                    lst = con.Query<BeanServiceCategory>(sql1, lst1[0].ID);
                    if (lst != null && lst.Count > 0)
                    {
                        order.ServiceCategoryId = lst[0].ID.ToString();
                    }
                }
                if (fromID != 0 && toID != 0 && !string.IsNullOrEmpty(order.ServiceCategoryId))
                {
                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                    string sql1111 = "SELECT * FROM BeanCarRouting WHERE " +
                                " ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                    List<BeanCarRouting> lst2 = con.Query<BeanCarRouting>(sql1111, toID, fromID, order.ServiceCategoryId);
                    if (lst2 != null && lst2.Count > 0)
                    {
                        order.ServiceId = lst2[0].ID;
                        return true;
                    }
                    else
                    {
                        // from is the last station FindStation matched for the pick-up side; if
                        // the current point matched nothing, it still holds an earlier match or
                        // the object the field was created with.
                        if (from.StationTypeId == 3)
                        {
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            List<BeanCarStation> lst9 = con.Query<BeanCarStation>(sql, provinceTo);
                            if (lst9 != null && lst9.Count > 0)
                            {
                                toID = lst9[0].ID;
                                    // The retry reuses the connection opened at the start of the
                                    // method.
                                    string sql211 = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                    List<BeanCarRouting> lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                    if (lst3 != null && lst3.Count > 0)
                                    {
                                        order.ServiceId = lst3[0].ID;
                                        order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                        return true;
                                    }
                                    return false;
                                
                            }
                            return false;
                        }
                        else if(to.StationTypeId==3)
                        {
                            // Mirror of the branch above: the drop-off station is type 3, so the
                            // pick-up side falls back.
                            con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                            sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1 AND StationTypeId = 1 ";
                            List<BeanCarStation> lst9 = con.Query<BeanCarStation>(sql, provinceFrom);
                            if (lst9 != null && lst9.Count > 0)
                            {
                                fromID = lst9[0].ID;
                                string sql211 = "SELECT * FROM BeanCarRouting WHERE ArrivalStationId = ? AND DepartureStationId = ? AND ServiceCategoryId = ? ";
                                List<BeanCarRouting> lst3 = con.Query<BeanCarRouting>(sql211, toID, fromID, order.ServiceCategoryId);
                                if (lst3 != null && lst3.Count > 0)
                                {
                                    order.ServiceId = lst3[0].ID;
                                    order.WorkerName = fromID.ToString() + "|" + toID.ToString();
                                    return true;
                                }
                                return false;
                            }
                            return false;
                        }
                        else
                        {
                            // Neither matched station is type 3, so no fallback is tried.
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch(Exception ex)
            {
                // Any exception, such as an empty category list or an unparsable CAR_LOCAL value,
                // is treated as no route.
                return false;
            }
        }
        /// <summary>
        /// Builds a Google Geocoding request limited to Vietnamese results with
        /// components=country:VN. The text is form-encoded, so a space becomes '+': "Ben Thanh" is
        /// sent as "Ben+Thanh".
        /// </summary>
        private string GetAPI(string tam)
        {
            string url = "";
            string url1 = MainActivity.GoogleApi + "/maps/api/geocode/json?address=";
            string url2 = "&components=country:VN";
            string url3 = "&key=YOUR_GOOGLE_MAPS_API_KEY";
            // Encoding keeps characters such as '&' and '#' in the typed text from breaking the
            // query string.
            string urlkewword = Java.Net.URLEncoder.Encode(tam, "utf8");
            url = url1 + urlkewword + url2 + url3;

            return url;
        }

        /// <summary>
        /// Activates the drop-off side: it shows the pick-up row, hides the drop-off row, clears
        /// order.Address and sets to_or_from to false. For parent category 70 with a matched
        /// pick-up station of a type other than 0 or 3, typing is disabled and the list is filled
        /// with every active StationTypeId 3 station. Otherwise in category 70 the drop-off box is
        /// enabled and the keyboard opened; other categories stop after CloseKeyBroad.
        /// </summary>
        private void Adressto(object sender, EventArgs e)
        {
            try
            {
                linear_from.Visibility = ViewStates.Visible;
                linear_to.Visibility = ViewStates.Gone;
                edt_from.Enabled = true;
                order.Address = "";
                placeadapter = null;
                to_or_from = false;
                // With to_or_from now false, CloseKeyBroad makes linear_to visible again;
                // ShowKeyBroad below hides it again when typing is allowed.
                CloseKeyBroad();
                if (idparentcatagory == 70)
                {
                    // fromstationcarid is 0 when FindStation matched no pick-up station, and in
                    // that case the box stays typeable.
                    if (fromstationcarid != 3 && fromstationcarid != 0)
                    {
                        edt_to.Enabled = false;
                        linear_lv.Visibility = ViewStates.Visible;
                        con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                        string sql = "SELECT * FROM BeanCarStation WHERE StationTypeId = 3 AND Status = 1  ";
                        List<BeanCarStation> lst = con.Query<BeanCarStation>(sql);
                        tam = new List<results>();
                        if (lst!=null && lst.Count > 0)
                        {
                            for (int i = 0; i < lst.Count; i++)
                            {
                                // Stations without an address or without either coordinate are
                                // left out, because ChooseAddress needs a formatted_address and a
                                // geometry for every row.
                                if (!string.IsNullOrEmpty(lst[i].Address))
                                {
                                    if (lst[i].AdLat.HasValue)
                                    {
                                        if (lst[i].AdLong.HasValue)
                                        {
                                            // Wraps a station in the geocoding result shape so
                                            // PlaceAdapter and ChooseAddress handle it like a
                                            // search hit. The station Title goes into the
                                            // long_name of the single address component.
                                            results result = new results();
                                            result.formatted_address = lst[i].Address;
                                            address_component ad = new address_component();
                                            ad.long_name = lst[i].Title;
                                            result.address_components = new address_component[1];
                                            result.address_components[0] = ad;
                                            result.geometry = new geometry(new location(lst[i].AdLat.Value, lst[i].AdLong.Value));
                                            tam.Add(result);
                                        }
                                    }
                                }
                            }
                        }
                        // Sorting runs before TaoList, so row positions match the sorted tam that
                        // the click handler indexes.
                        SortAirport();
                        TaoList();
                    }
                    else
                    {
                        edt_to.Enabled = true;
                        ShowKeyBroad(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sorts tam by distance only when both pick-up coordinates are present and non-zero.
        /// Otherwise tam keeps the order the database returned.
        /// </summary>
        private void SortAirport()
        {
            try
            {
                if (order.CarAdLat.HasValue)
                {
                    if (order.CarAdLat.Value != 0)
                    {
                        if (order.CarAdLong.HasValue)
                        {
                            if (order.CarAdLong.Value != 0)
                            {
                                SortList();
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Orders tam nearest-first from the pick-up point, using Location.DistanceTo in metres.
        /// Example: for a station 2000 m away and one 5000 m away, kc1 is 2000 and kc2 is 5000, so
        /// the comparer returns -1 and the nearer station comes first.
        /// </summary>
        private void SortList()
        {
            tam.Sort((results a, results b) =>
            {
                Location loca = new Location("");
                loca.Latitude = order.CarAdLat.Value;
                loca.Longitude = order.CarAdLong.Value;
                Location locb = new Location("");
                locb.Latitude = a.geometry.location.lat;
                locb.Longitude = a.geometry.location.lng;
                Location locc = new Location("");
                locc.Latitude = b.geometry.location.lat;
                locc.Longitude = b.geometry.location.lng;
                float kc1 = loca.DistanceTo(locb);
                float kc2 = loca.DistanceTo(locc);
                if (kc2 == kc1)
                {
                    return 0;
                }
                if (kc2 > kc1)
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
        /// Pick-up counterpart of Adressto: it sets to_or_from to true and leaves order.CarAddress
        /// in place. For category 70 it offers the StationTypeId 3 station list when the matched
        /// drop-off station's type is neither 0 nor 3; otherwise it opens the keyboard on edt_from.
        /// </summary>
        private void Adressfrom(object sender, EventArgs e)
        {
            edt_to.Enabled = true;
            linear_from.Visibility = ViewStates.Gone;
            linear_to.Visibility = ViewStates.Visible;
            placeadapter = null;
            to_or_from = true;
            CloseKeyBroad();
            if (idparentcatagory == 70)
            {
                // tostationcarid is 0 when FindStation matched no drop-off station, and in that
                // case the box stays typeable.
                if (tostationcarid != 3 && tostationcarid != 0)
                {
                    edt_from.Enabled = false;
                    linear_lv.Visibility = ViewStates.Visible;
                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                    string sql = "SELECT * FROM BeanCarStation WHERE StationTypeId = 3 AND Status = 1  ";
                    List<BeanCarStation> lst = con.Query<BeanCarStation>(sql);
                    tam = new List<results>();
                    if (lst != null && lst.Count > 0)
                    {
                        for (int i = 0; i < lst.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(lst[i].Address))
                            {
                                if (lst[i].AdLat.HasValue)
                                {
                                    if (lst[i].AdLong.HasValue)
                                    {
                                        results result = new results();
                                        result.formatted_address = lst[i].Address;
                                        address_component ad = new address_component();
                                        ad.long_name = lst[i].Title;
                                        result.address_components = new address_component[1];
                                        result.address_components[0] = ad;
                                        result.geometry = new geometry(new location(lst[i].AdLat.Value, lst[i].AdLong.Value));
                                        tam.Add(result);
                                    }
                                }
                            }
                        }
                    }
                    // SortAirport measures from the pick-up coordinates, so if an earlier pick-up
                    // exists the list starts with the stations nearest to it.
                    SortAirport();
                    TaoList();
                }
                else
                {
                    edt_from.Enabled = true;
                    ShowKeyBroad(null, null);
                }
            }
        }

        /// <summary>
        /// Hides the soft keyboard from the active box and makes both boxes non-focusable, so
        /// tapping them does not bring the keyboard back until ShowKeyBroad makes one focusable
        /// again. Setting checkKeyBroad to false lets the next list tap in ChooseAddress pick a
        /// result.
        /// </summary>
        private void CloseKeyBroad()
        {
            try
            {
                if (to_or_from)
                {
                    edt_from.ImeOptions = ImeAction.Done;
                    edt_to.ImeOptions = ImeAction.Done;
                    edt_from.FocusableInTouchMode = false;
                    edt_from.Focusable = false;
                    edt_to.FocusableInTouchMode = false;
                    edt_to.Focusable = false;
                    edt_from.RequestFocus();
                    InputMethodManager imm = (InputMethodManager)myActivity.GetSystemService(Android.Content.Context.InputMethodService);
                    imm.HideSoftInputFromWindow(edt_from.WindowToken, 0);
                    checkKeyBroad = false;
                    edt_from.ClearFocus();
                    // Makes the row for the active side visible again, undoing the hide done in
                    // ShowKeyBroad.
                    linear_from.Visibility = ViewStates.Visible;
                }
                else
                {
                    edt_to.ImeOptions = ImeAction.Done;
                    edt_from.ImeOptions = ImeAction.Done;
                    edt_to.FocusableInTouchMode = false;
                    edt_to.Focusable = false;
                    edt_from.FocusableInTouchMode = false;
                    edt_from.Focusable = false;
                    edt_to.RequestFocus();
                    InputMethodManager imm = (InputMethodManager)myActivity.GetSystemService(Android.Content.Context.InputMethodService);
                    imm.HideSoftInputFromWindow(edt_to.WindowToken, 0);
                    checkKeyBroad = false;
                    edt_to.ClearFocus();
                    linear_to.Visibility = ViewStates.Visible;
                }
            }
            catch(Exception ex)
            {
            }
        }

        /// <summary>
        /// Counterpart of CloseKeyBroad for the active box. It makes the box focusable and focuses
        /// it with its text selected, sets AdjustPan so the window pans rather than resizes, forces
        /// the keyboard open and hides the row for that side. Setting checkKeyBroad to true makes
        /// the next list tap only close the keyboard.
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
                    edt_from.SetSelectAllOnFocus(true);
                    edt_from.SelectAll();
                    // AdjustPan keeps the layout size fixed and shifts the window so the focused
                    // box stays above the keyboard.
                    myActivity.Window.SetSoftInputMode(SoftInput.AdjustPan);
                    InputMethodManager imm = myActivity.GetSystemService(Android.Content.Context.InputMethodService) as InputMethodManager;
                    // ToggleSoftInput flips the keyboard state, so calling it while the keyboard
                    // is already shown hides it.
                    imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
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
                    myActivity.Window.SetSoftInputMode(SoftInput.AdjustPan);
                    InputMethodManager imm = myActivity.GetSystemService(Android.Content.Context.InputMethodService) as InputMethodManager;
                    imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
                    checkKeyBroad = true;
                    linear_to.Visibility = ViewStates.Gone;
                }
            }
            catch(Exception ex)
            {
            }
        }

        /// <summary>
        /// For each side that has an address, resolves its province and then looks at that
        /// province's active stations that have an address and both coordinates. It picks the
        /// nearest one whose Radius, in kilometres, covers the point. The match goes into from/to,
        /// fromID/toID, the type fields and the match flag; with no covering station the ID and
        /// type stay 0 and the flag is left unchanged.
        /// </summary>
        private void FindStation()
        {
            try
            {
                //xử lý định vị station
                if (!string.IsNullOrEmpty(order.CarAddress))
                {
                    // Sets provinceFrom and order.ProvinceId from the pick-up text; if the lookup
                    // fails, provinceFrom keeps its previous value and the stations of that
                    // province are searched.
                    GetProvinceId(order.CarAddress, true);
                    // A distance of -1 means no candidate yet; after that, only a strictly nearer
                    // covering station replaces the current one.
                    float distance = -1;
                    fromID = 0;
                    Location locationFrom = new Location("");
                    locationFrom.Latitude = order.CarAdLat.Value;
                    locationFrom.Longitude = order.CarAdLong.Value;
                    fromstationcarid = 0;
                    //find from nha xe local
                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                    string sql1 = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1  ";
                    List<BeanCarStation> lst1 = con.Query<BeanCarStation>(sql1, provinceFrom);
                    if (lst1 != null && lst1.Count > 0)
                    {
                        foreach(BeanCarStation item in lst1)
                        {
                            if (!string.IsNullOrEmpty(item.Address))
                            {
                                if (item.AdLat.HasValue)
                                {
                                    if (item.AdLong.HasValue)
                                    {
                                        Location loc = new Location("");
                                        loc.Latitude = double.Parse(item.AdLat.ToString());
                                        loc.Longitude = double.Parse(item.AdLong.ToString());
                                        // DistanceTo returns metres, hence the Radius is
                                        // multiplied by 1000. A Radius of 5 accepts stations up to
                                        // 5000 m away, so a station 3200 m off qualifies and one
                                        // 6100 m off does not.
                                        float kc = loc.DistanceTo(locationFrom);
                                        if (kc <= item.Radius * 1000)
                                        {
                                            if (distance < 0)
                                            {
                                                distance = kc;
                                                from = item;
                                                fromID = from.ID;
                                                checkcarstationfrom = true;
                                                fromstationcarid = from.StationTypeId;
                                            }
                                            else if (distance > kc)
                                            {
                                                distance = kc;
                                                from = item;
                                                fromID = from.ID;
                                                checkcarstationfrom = true;
                                                fromstationcarid = from.StationTypeId;
                                            }
                                        }
                                    }
                                }
                            }
                        }//endfor
                    }//endif
                }//endif dia chỉ from
                if (!string.IsNullOrEmpty(order.Address))
                {
                    // The drop-off province is looked up from the address field that ChooseAddress
                    // sets, not from order.Address.
                    GetProvinceId(address, false);
                    float distance = -1;
                    toID = 0;
                    Location locationTo = new Location("");
                    locationTo.Latitude = order.AdLat;
                    locationTo.Longitude = order.AdLong;
                    tostationcarid = 0;
                    //find to nha xe local
                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                    string sql = "SELECT * FROM BeanCarStation WHERE ProvinceId = ? AND Status = 1  ";
                    List<BeanCarStation> lst1 = con.Query<BeanCarStation>(sql, provinceTo);
                    if (lst1 != null && lst1.Count > 0)
                    {
                        foreach (BeanCarStation item in lst1)
                        {
                            if (!string.IsNullOrEmpty(item.Address))
                            {
                                if (item.AdLat.HasValue)
                                {
                                    if (item.AdLong.HasValue)
                                    {
                                        Location loc = new Location("");
                                        loc.Latitude = double.Parse(item.AdLat.ToString());
                                        loc.Longitude = double.Parse(item.AdLong.ToString());
                                        // Same distance rule as the pick-up side: metres compared
                                        // with Radius times 1000.
                                        float kc = loc.DistanceTo(locationTo);
                                        if (kc <= item.Radius * 1000)
                                        {
                                            if (distance < 0)
                                            {
                                                distance = kc;
                                                to = item;
                                                toID = to.ID;
                                                tostationcarid = to.StationTypeId;
                                                checkcarstationto = true;
                                            }
                                            else if (distance > kc)
                                            {
                                                distance = kc;
                                                to = item;
                                                toID = to.ID;
                                                tostationcarid = to.StationTypeId;
                                                checkcarstationto = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }//endfor
                    }//endif
                }//endif to
            }
            catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Geocodes a text address with the platform Geocoder, asking for one result, and takes its
        /// AdminArea or, when that is null, its Locality. It normalizes that name and finds the
        /// first BeanProvince whose normalized TitleCommon occurs inside it. With check true it
        /// writes provinceFrom and order.ProvinceId, with false provinceTo; no result, no match or
        /// a geocoder exception changes nothing.
        /// </summary>
        private void GetProvinceId(string state, bool check)
        {
            try
            {
                Geocoder geocoder = new Geocoder(_rootView.Context);
                IList<Address> addresses = geocoder.GetFromLocationName(state, 1); // Here 1 represent max location result to returned, by documents it recommended 1 to 5
                string address1 = addresses[0].GetAddressLine(0);
                // An empty result list makes addresses[0] throw, which ends the method with both
                // province fields unchanged.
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
                    string str_cityNoSignVN = Alnefen.Class.CmmFunction.removeSignVietnamese(state);
                    // A title matches only when its normalized text occurs inside this lowercased
                    // string with all spaces removed.
                    str_cityNoSignVN = str_cityNoSignVN.Replace(" ", "").ToLower();
                    con = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true);
                    string sql = "SELECT * FROM BeanProvince";
                    List<BeanProvince> lst = con.Query<BeanProvince>(sql);
                    // Find returns the first matching province in table order and null when none
                    // matches.
                    BeanProvince province = lst.Find(o => str_cityNoSignVN.Contains(DecodeString(o.TitleCommon)));
                    if (province != null)
                    {
                        if (check)
                        {
                            provinceFrom = province.ID;
                            order.ProvinceId = province.ID;
                        }
                        else
                        {
                            provinceTo = province.ID;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Normalizes a province title for comparison: trims it, lowercases it and passes it
        /// through removeSignVietnamese. Null or empty input is returned unchanged.
        /// </summary>
        string DecodeString(string strValue)
        {
            if (!string.IsNullOrEmpty(strValue))
            {
                strValue = strValue.Trim().ToLower();
                strValue = Alnefen.Class.CmmFunction.removeSignVietnamese(strValue);
            }
            return strValue;
        }

        /// <summary>
        /// Fetches a directions response for a URL such as one from makeURL and decodes the first
        /// route's overview polyline through GetListLatLng. On the UI thread it then replaces any
        /// earlier polyline with a new one. An empty URL does nothing, and download or parse errors
        /// are dropped by the catch.
        /// </summary>
        private async void DraLine(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(url))
                {
                    var hc = new HttpClient();
                    await Task.Run(() =>
                    {
                        var json = hc.GetStringAsync(url).Result;
                        if (!string.IsNullOrEmpty(json.ToString()))
                        {
                            GetListLatLng(json.ToString());
                            if (listLatLng != null && listLatLng.Length > 0)
                            {
                                myActivity.RunOnUiThread(() =>
                                {
                                    if (polyline != null)
                                    {
                                        polyline.Remove();
                                    }
                                    // Distinct drops repeated points and keeps the first
                                    // occurrence of each, so the line visits each coordinate once.
                                    var data = listLatLng.Distinct().ToArray();

                                    var polyOptions = new PolylineOptions().Add(data);
                                    polyline = mMap.AddPolyline(polyOptions);
                                    // Width is in screen pixels. Geodesic off draws straight
                                    // segments on the map projection.
                                    polyline.Width = 12;
                                    polyline.Color = Android.Graphics.Color.ParseColor("#05b1fb");
                                    polyline.Geodesic = false;
                                });
                            }
                            else
                            {
                                // The response decoded to no points, so an error dialog is shown
                                // with the MAP_LB_ERROR title and the MAIN_ERROR_NOTICE message.
                                Alnefen.Droid.Code.Class.CmmDroidFunction.showDialog(_rootView.Context, Alnefen.Class.CmmFunction.getTitle("MAP_LB_ERROR", ""), Alnefen.Class.CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""));
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Disables the back button while the map fragment is removed and the activity goes back to
        /// the CarChooseAdressB1 screen, then enables it again.
        /// </summary>
        private void Back(object sender, EventArgs e)
        {
            img_back.Enabled = false;
            if (mapFragment != null)
            {
                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            }

            // Only this field is replaced; the object passed to the constructor keeps the data
            // this screen wrote into it.
            order = new BeanOrder();
            myActivity.BackFragment("CarChooseAdressB1");
            img_back.Enabled = true;
        }

        /// <summary>
        /// Receives the map and clears it. If the order already has a pick-up address, it places
        /// the pick-up marker at zoom 15; it then starts timer1 for the driver refresh. Failures
        /// are logged through logErr.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                // The processing dialog is hidden in finally, so it closes whether or not a step
                // below throws.
                Alnefen.Droid.Code.Class.CmmDroidFunction.showProcessingDialog("", Activity, false);
                googleMap.Clear();
                mMap = googleMap;
                if (!string.IsNullOrEmpty(order.CarAddress))
                {
                    DiemDi = new LatLng(order.CarAdLat.Value, order.CarAdLong.Value);
                    boundsBuilderFrom = new LatLngBounds.Builder();
                    boundsBuilderFrom.Include(DiemDi);
                    bound = boundsBuilderFrom.Build();
                    if (markerdi != null)
                    {
                        markerdi.Remove();
                        markerdi.Dispose();
                    }
                    markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle("Điểm đón KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.My_Location_48px)));
                    mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                    CameraUpdate cam1 = CameraUpdateFactory.ZoomTo(15);
                    mMap.AnimateCamera(cam1);
                    mMap.MyLocationEnabled = true;
                }
                // First tick after DelayRefresh ms, then one every DelayRefresh ms; each tick
                // calls SyncData.
                timer1 = new Timer(SyncData, null, DelayRefresh, DelayRefresh);
            }
            catch (System.Exception ex)
            {
                Alnefen.Class.CmmFunction.logErr(ex, "Lỗi OnMapReady trên trang OrderInfoNewFragment", "");
            }
            finally
            {
                Alnefen.Droid.Code.Class.CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Adds one rotated car marker for each entry in lst_driver and records the markers in
        /// lst_marker, which SyncData clears on the next tick. rd.Next(180) returns 0 to 179:
        /// values 61 to 119 choose driver_musiqi2, values 1 to 59 and 121 to 179 choose
        /// driver_musiqi1, and a second draw sets the rotation. A first draw of exactly 0, 60 or
        /// 120 matches no branch, so that driver gets no marker on that tick. If lst_driver is null
        /// the loop throws and lst_marker stays empty.
        /// </summary>
        private void SetCar()
        {
            try
            {
                lst_markerop = new List<MarkerOptions>();
                lst_marker = new List<Marker>();
                foreach (BeanUser item in lst_driver)
                {
                    Random rd = new Random();
                    // The float holds whole degrees 0 to 179, used both to choose the icon and,
                    // after the redraw below, as the marker rotation.
                    float goc = rd.Next(180);
                    if (goc > 0 && goc < 60)
                    {
                        goc = rd.Next(180);
                        LatLng p1 = new LatLng(item.AdLat, item.AdLong);
                        MarkerOptions mk = new MarkerOptions().SetPosition(p1).SetRotation(goc).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.driver_musiqi1));
                        driver_marker = mMap.AddMarker(mk);
                        lst_markerop.Add(mk);
                        lst_marker.Add(driver_marker);
                    }
                    else if (goc > 60 && goc < 120)
                    {
                        goc = rd.Next(180);
                        LatLng p11 = new LatLng(item.AdLat, item.AdLong);
                        MarkerOptions mk1 = new MarkerOptions().SetPosition(p11).SetRotation(goc).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.driver_musiqi2));
                        driver_marker = mMap.AddMarker(mk1);
                        lst_markerop.Add(mk1);
                        lst_marker.Add(driver_marker);
                    }
                    else if (goc > 120 && goc < 180)
                    {
                        goc = rd.Next(180);
                        LatLng p2 = new LatLng(item.AdLat, item.AdLong);
                        MarkerOptions mk2 = new MarkerOptions().SetPosition(p2).SetRotation(goc).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.driver_musiqi1));
                        driver_marker = mMap.AddMarker(mk2);
                        lst_markerop.Add(mk2);
                        lst_marker.Add(driver_marker);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Map-click handler with the GoogleMap.MapClick signature; all it does is close the
        /// keyboard.
        /// </summary>
        private void Close(object sender, GoogleMap.MapClickEventArgs e)
        {
            CloseKeyBroad();
        }

        /// <summary>
        /// Parses a Directions API response, takes routes[0].overview_polyline.points and decodes
        /// it. The result is also stored in listLatLng for DraLine, and the field stays null when
        /// there are no routes. A response without a routes array makes GetJSONArray throw.
        /// </summary>
        private LatLng[] GetListLatLng(string content)
        {
            listLatLng = null;
            // The text goes through Newtonsoft and back to a string before Org.Json parses it into
            // JSONObject.
            object result = JsonConvert.DeserializeObject<object>(content);
            Org.Json.JSONObject json = new Org.Json.JSONObject(result.ToString());
            Org.Json.JSONArray routes = json.GetJSONArray("routes");
            // Only the first route is used, even though makeURL asks for alternatives.
            int allco = routes.Length();
            if (allco > 0)
            {
                Org.Json.JSONObject tam = routes.GetJSONObject(0);
                Org.Json.JSONObject tam1 = tam.GetJSONObject("overview_polyline");
                string polyline = tam1.GetString("points");
                listLatLng = decodePoly(polyline).ToArray();
            }
            return listLatLng;
        }

        /// <summary>
        /// Decodes the encoded polyline format. Each coordinate is a difference from the previous
        /// point, written as 5-bit chunks in characters offset by 63, low chunk first, where 0x20
        /// means another chunk follows. The lowest bit of the assembled value is the sign: odd
        /// values decode as ~(v&gt;&gt;1) and even ones as v&gt;&gt;1. Example: "A@" gives chunks 2
        /// and 1, so dlat = 2&gt;&gt;1 = 1 and dlng = ~(1&gt;&gt;1) = -1, which is the point
        /// (0.00001, -0.00001).
        /// </summary>
        private List<LatLng> decodePoly(string encoded)
        {
            List<LatLng> poly = new List<LatLng>();
            // lat and lng add up the differences over all points, in units of 1e-5 degrees.
            int index = 0, len = encoded.Length;
            int lat = 0, lng = 0;
            while (index < len)
            {
                int b, shift = 0, result = 0;
                do
                {
                    // Input that ends in the middle of a coordinate throws
                    // IndexOutOfRangeException here.
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
                // Example: an assembled value of 5 is odd, so dlat = ~(5>>1) = ~2 = -3; a value of
                // 4 gives 4>>1 = 2.
                int dlat = ((result & 1) > 0) ? ~(result >> 1) : (result >> 1);
                lat += dlat;
                shift = 0;
                result = 0;
                do
                {
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
                int dlng = ((result & 1) > 0) ? ~(result >> 1) : (result >> 1);
                lng += dlng;
                // Dividing by 1E5 turns the summed integers into degrees, rounded to five
                // decimals.
                LatLng p = new LatLng((double)Math.Round((double)lat / 1E5, 5),
                        (double)Math.Round((double)lng / 1E5, 5));
                poly.Add(p);
            }
            return poly;
        }

        /// <summary>
        /// Uses the last known fix from the enabled location providers to set latcar/loncar and
        /// DiemDi and to place the pick-up marker there. mMap must already be set for the marker to
        /// be added.
        /// </summary>
        private double[] getGPS()
        {
            Android.Locations.LocationManager lm = (Android.Locations.LocationManager)_rootView.Context.GetSystemService(Android.Content.Context.LocationService);
            providers = lm.GetProviders(true);

            Android.Locations.Location l = null;
            // Providers are tried from the end of the list backwards, and the first one that has a
            // last known location is used.
            for (int i = providers.Count - 1; i >= 0; i--)
            {
                l = lm.GetLastKnownLocation(providers[i]);
                if (l != null)
                {
                    break;
                }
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
                markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle("Điểm đón KH").SetSnippet("KH: " + order.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.My_Location_48px)));
            }
            return gps;
        }

        /// <summary>
        /// Reverse-geocodes a coordinate to one address and writes its first address line to
        /// edt_from and caraddress. The point (0, 0) is skipped and returns null. A geocoder
        /// exception or an empty result is caught, and the method returns whatever list was
        /// assigned.
        /// </summary>
        public IList<Address> getAddress(double latitude, double longitude)
        {
            IList<Address> addresses = null;
            try
            {
                Geocoder geocoder = new Geocoder(myActivity);
                if (latitude != 0 || longitude != 0)
                {
                    addresses = geocoder.GetFromLocation(latitude, longitude, 1);
                    // Setting edt_from.Text fires From, which sends a search for this text when
                    // showlist is true.
                    edt_from.Text = addresses[0].GetAddressLine(0);
                    if (!string.IsNullOrEmpty(edt_from.Text))
                    {
                        linear_xoafrom.Visibility = ViewStates.Visible;
                    }
                    caraddress = addresses[0].GetAddressLine(0);
                }
            }
            catch (Exception ex)
            {
            }
            return addresses;
        }

        /// <summary>
        /// Builds a Google Directions request for a driving route between two coordinates, asking
        /// for alternatives. Coordinates are printed through ToGBString so the decimal separator is
        /// always a dot: 10.77 stays "10.77" on a device whose culture would print "10,77" and
        /// split the origin pair at the wrong comma.
        /// </summary>
        public string makeURL(double sourcelat, double sourcelog, double destlat, double destlog)
        {
            string urlString = "";
            urlString += MainActivity.GoogleApi + "/maps/api/directions/json";
            urlString += "?origin=";// from
            urlString += (ToGBString(sourcelat));
            urlString += ",";
            urlString += (ToGBString(sourcelog));
            urlString += "&destination=";// to
            urlString += (ToGBString(destlat));
            urlString += ",";
            urlString += (ToGBString(destlog));
            // The mode and alternatives parameters are fixed; only the two coordinate pairs vary
            // between calls.
            urlString += "&sensor=false&mode=driving&alternatives=true";
            urlString += "&key=YOUR_GOOGLE_MAPS_API_KEY";
            return urlString;
        }

        /// <summary>
        /// Uses the default general format with en-GB settings, so 106.70 prints as "106.7" with no
        /// grouping separators.
        /// </summary>
        public string ToGBString(double value)
        {
            return value.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-GB"));
        }
    }
}
