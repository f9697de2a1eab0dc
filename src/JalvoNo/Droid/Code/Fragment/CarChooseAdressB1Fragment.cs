/*
 * Shows a Google map screen for choosing a car's pickup and destination addresses for a BeanOrder.
 * Startup runs OnCreateView (views and handlers), then the map callback OnMapReady. If the order
 * has no car address yet, OnMapReady takes the device's last known location, reverse-geocodes it
 * and writes it into the order. Otherwise it centres on the coordinates already stored in the
 * order. A Timer then redraws ten simulated driver markers every ten seconds on the UI thread
 * until OnDestroyView disposes it. Tapping either address row or the save text removes the map
 * fragment and opens CarChooseAdressB2Fragment with the same order object.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Alnefen.Droid.Code.Class;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Alnefen.Bean;
using Alnefen.Class;
using Newtonsoft.Json;
using Android.Graphics;
using System.Threading;
using Android.OS.Storage;
using Plugin.CurrentActivity;
using Android.Runtime;
using Refractored.Controls;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace JalvoNo.Droid.Code.Fragment
{
    public class CarChooseAdressB1Fragment : Android.App.Fragment, IOnMapReadyCallback
    {
        View _rootView;
        MainActivity myActivity;
        ImageView img_back, img_info;
        GoogleMap mMap;
        LinearLayout linear_from, linear_to, linear_xoafrom, linear_xoato;
        TextView tv_title, tv_luu;
        TextView tv_from, tv_to;
        MapFragment mapFragment;
        /// <summary>
        /// Passed unchanged to CarChooseAdressB2Fragment.
        /// </summary>
        int iD;
        /// <summary>
        /// Shared with the next screen: OnMapReady and Adressto change it in place before it is
        /// handed on.
        /// </summary>
        BeanOrder order;
        /// <summary>
        /// Device coordinates set by getGPS; they stay 0 when no provider has a last known
        /// location.
        /// </summary>
        double latcar, loncar;
        LatLngBounds bound;
        /// <summary>
        /// Pickup point; initSimulatorDriver scatters the simulated drivers around it.
        /// </summary>
        LatLng DiemDi;
        /// <summary>
        /// Pickup marker; replaced (removed and disposed) whenever a new one is drawn, so at most
        /// one stays on the map.
        /// </summary>
        Marker markerdi;
        LatLngBounds.Builder boundsBuilderFrom;
        IList<string> providers;
        List<BeanUser> lst_driver;
        /// <summary>
        /// Filled by getAddress with the first geocoded address line; stays empty if geocoding did
        /// not run or failed.
        /// </summary>
        string caraddress = "";
        public CarChooseAdressB1Fragment()
        {
        }

        /// <summary>
        /// The order is kept by reference, so edits made here are visible to the caller and to the
        /// B2 screen.
        /// </summary>
        public CarChooseAdressB1Fragment(int iD, BeanOrder order)
        {
            this.iD = iD;
            this.order = order;
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            myActivity = (MainActivity)base.Activity;
            _rootView = inflater.Inflate(Resource.Layout.CarChooseAdress_B1, container, false);
            // The map is looked up in the fragment manager rather than in _rootView; every
            // navigation handler removes it from that same manager before leaving.
            mapFragment = base.FragmentManager.FindFragmentById<MapFragment>(Resource.Id.map);
            img_back = _rootView.FindViewById<ImageView>(Resource.Id.img_backmap);
            linear_from = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_choosefrom);
            linear_to = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_chooseto);
            tv_luu = _rootView.FindViewById<TextView>(Resource.Id.txt_luumap);
            tv_from = _rootView.FindViewById<TextView>(Resource.Id.tv_from);
            tv_to = _rootView.FindViewById<TextView>(Resource.Id.tv_to);
            linear_xoafrom = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_xoafrom);
            linear_xoato = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_xoato);
            img_info = _rootView.FindViewById<ImageView>(Resource.Id.img_ordernew_infocancel);

            // Runs OnMapReady later, once the map is ready.
            mapFragment.GetMapAsync(this);
            // The labels are filled from the order here, before the map is ready; OnMapReady may
            // overwrite tv_from after geocoding.
            SetData();
            //sự kiện
            img_back.Click += Back;
            img_info.Click += Info;
            linear_from.Click += Adressfrom;
            linear_to.Click += Adressto;
            tv_luu.Click += Luu;
            return _rootView;
        }

        /// <summary>
        /// Shows the cancellation-fee notice only when the language code is "VN"; for any other
        /// code nothing happens, and any exception is swallowed.
        /// </summary>
        private void Info(object sender, EventArgs e)
        {
            try
            {
                AlertDialog.Builder Asks = new AlertDialog.Builder(Activity);

                if (CmmVariable.sysConfig.LangCode == "VN")
                {
                    Asks.SetTitle(CmmFunction.getTitle("ORDERCANCEL_LB_TITLE", ""));
                    Asks.SetMessage("Hủy trước thời gian cần thực hiện 01 giờ: miễn phí. \n\n Hủy sau thời gian cần thực hiện 01 giờ: quý khách sẽ bị tính phí quản lý và 30% phí dịch vụ ngoại trừ các trường hợp tài xế không đến hoặc đến muộn quá 30 phút mà không được sự đồng ý của quý khách.");
                    Asks.SetPositiveButton("Đóng", (senderAlert, args) =>
                    {
                        Asks.Dispose();
                    });
                    Asks.Show();
                }



            }
            catch (Exception)
            {

            }
        }
        #region [Tạo tài xế giả lập]
        /// <summary>
        /// Builds ten fake drivers near DiemDi; when getGPS found no location on a fresh fragment,
        /// DiemDi is still null and the list stays empty.
        /// </summary>
        private void initSimulatorDriver()
        {
            lst_driver = new List<BeanUser>();

            if (DiemDi != null && DiemDi != null)
            {
                Random r = new Random();
                Random rand = new Random();
                for (int i = 0; i < 10; i++)
                {
                    // Next(1, 5) returns 1 to 4, so exactly one of the four branches below runs
                    // for each driver.
                    int c = rand.Next(1, 5);
                    double tlat = 0;
                    double tlong = 0;

                    if (c == 1) //north
                    {
                        // Offsets scale with the coordinate itself; for latitude 10.8 and
                        // longitude 106.7 this branch moves up to 0.00432 degrees down in latitude
                        // and up to 0.032 degrees up in longitude.
                        tlat = DiemDi.Latitude - (r.NextDouble() * ((DiemDi.Latitude * 0.0004)));
                        tlong = r.NextDouble() * ((DiemDi.Longitude * 0.0003)) + DiemDi.Longitude;
                    }
                    else if (c == 2) // east
                    {
                        tlat = r.NextDouble() * ((DiemDi.Latitude * 0.0003)) + DiemDi.Latitude;
                        // The longitude factor here is much smaller: at longitude 106.7 the shift
                        // is at most about 0.00043 degrees.
                        tlong = DiemDi.Longitude - (r.NextDouble() * ((DiemDi.Longitude * 0.000004)));
                    }
                    else if (c == 3) // south
                    {
                        tlat = r.NextDouble() * ((DiemDi.Latitude * 0.0004)) + DiemDi.Latitude;
                        tlong = r.NextDouble() * ((DiemDi.Longitude * 0.0003)) + DiemDi.Longitude;
                    }
                    else if (c == 4)  // west
                    {
                        tlat = DiemDi.Latitude - (r.NextDouble() * ((DiemDi.Latitude * 0.0004)));
                        tlong = DiemDi.Longitude - (r.NextDouble() * ((DiemDi.Longitude * 0.0004)));
                    }

                    BeanUser biWaitting = new BeanUser();
                    // The loop index is appended to a fixed prefix, so the ten drivers get
                    // distinct IDs.
                    biWaitting.ID = "2c042943-b56b-475a-b407-3e0092e764f" + i;
                    biWaitting.FullName = $"ALNEFEN - HCM-Driver {i}";
                    // Coordinates are narrowed to float, the type BeanUser stores them in.
                    biWaitting.AdLat = (float)tlat;
                    biWaitting.AdLong = (float)tlong;
                    biWaitting.Address = "Địa chỉ " + i + " , Hồ Chí Minh, Vietnam";
                    lst_driver.Add(biWaitting);
                }
            }
        }
        /// <summary>
        /// Options and markers for the simulated drivers; SetCar replaces both lists on every call.
        /// </summary>
        List<MarkerOptions> lst_markerop;
        List<Marker> lst_marker;
        Timer timer1;
        /// <summary>
        /// Timer due time and period in milliseconds: the first refresh fires 10 s after the map is
        /// ready, then every 10 s.
        /// </summary>
        private static int DelayRefresh = 10000;
        /// <summary>
        /// Holds the last driver marker added or removed; the marker list is the full set.
        /// </summary>
        Marker driver_marker = null;
        #endregion [Tạo tài xế giả lập]
        /// <summary>
        /// CarAddress fills tv_from and decides whether linear_xoato is visible; Address fills
        /// tv_to and decides linear_xoafrom. An empty value hides the matching control and leaves
        /// the label text as it was.
        /// </summary>
        private void SetData()
        {
            if (!string.IsNullOrEmpty(order.CarAddress))
            {
                tv_from.Text = order.CarAddress;
                linear_xoato.Visibility = ViewStates.Visible;
            }
            else
            {
                linear_xoato.Visibility = ViewStates.Gone;
            }
            if (!string.IsNullOrEmpty(order.Address))
            {
                tv_to.Text = order.Address;
                linear_xoafrom.Visibility = ViewStates.Visible;
            }
            else
            {
                linear_xoafrom.Visibility = ViewStates.Gone;
            }

        }
        private void Luu(object sender, EventArgs e)
        {
            // Each exit path removes the map fragment from the fragment manager before the next
            // screen is shown.
            if (mapFragment != null)
                this.FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            // Same target as Adressto; the third argument is true here and false only in
            // Adressfrom.
            CarChooseAdressB2Fragment frag = new CarChooseAdressB2Fragment(order, iD, true);
            myActivity.ShowFragment(this.FragmentManager, frag, "CarChooseAdressB2", 0);
        }

        private void Adressto(object sender, EventArgs e)
        {
            // The destination is cleared before the B2 screen opens, so it starts without the old
            // destination.
            order.Address = "";
            if (mapFragment != null)
                this.FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            CarChooseAdressB2Fragment frag = new CarChooseAdressB2Fragment(order, iD, true);
            myActivity.ShowFragment(this.FragmentManager, frag, "CarChooseAdressB2", 0);
        }

        private void Adressfrom(object sender, EventArgs e)
        {
            if (mapFragment != null)
                this.FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            CarChooseAdressB2Fragment frag = new CarChooseAdressB2Fragment(order, iD, false);
            myActivity.ShowFragment(this.FragmentManager, frag, "CarChooseAdressB2", 0);
        }

        private void Back(object sender, EventArgs e)
        {
            // Disabled while navigating so repeated taps are ignored, then re-enabled.
            img_back.Enabled = false;

            if (mapFragment != null)
                this.FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            myActivity.BackFragment("Main");

            img_back.Enabled = true;


        }

        /// <summary>
        /// Either locates the device and fills the order's car address, or shows the address
        /// already stored; both paths draw one pickup marker at zoom 15 and start the refresh
        /// timer.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                // The dialog is closed in the finally block, so it is dismissed even when an
                // exception is logged.
                CmmDroidFunction.showProcessingDialog("", Activity, false);
                googleMap.Clear();
                googleMap.SetMapStyle(MapStyleOptions.LoadRawResourceStyle(myActivity, Resource.Raw.mapstyle_night));
                mMap = googleMap;
                if (string.IsNullOrEmpty(order.CarAddress))
                {
                    // Must run first: it sets latcar, loncar and DiemDi, which the driver
                    // simulation, geocoding and marker below all read.
                    getGPS();
                    //giả lập tài xế trên map
                    initSimulatorDriver();
                    // hiển thị tài xế 
                    SetCar();

                    // Sets tv_from and caraddress as a side effect; with no location both
                    // coordinates are 0 and geocoding is skipped, so CarAddress becomes empty.
                    getAddress(latcar, loncar);
                    order.CarAddress = caraddress;
                    // Coordinates go through a string round trip to become floats for the order.
                    order.CarAdLat = float.Parse(latcar.ToString());
                    order.CarAdLong = float.Parse(loncar.ToString());

                    boundsBuilderFrom = new LatLngBounds.Builder();
                    DiemDi = new LatLng(latcar, loncar);
                    boundsBuilderFrom.Include(DiemDi);
                    // A bounds holding one point: NewLatLngBounds with padding 0 centres on it,
                    // and ZoomTo(15) then sets a usable zoom.
                    bound = boundsBuilderFrom.Build();

                    mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                    // getGPS may already have drawn a green marker; it is replaced here with the
                    // markerGo icon.
                    if (markerdi != null)
                    {
                        markerdi.Remove();
                        markerdi.Dispose();
                    }

                    markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle($"Điểm đón KH :").SetSnippet($"KH: {order.CustomerName}").InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.markerGo)));

                    CameraUpdate zoom = CameraUpdateFactory.ZoomTo(15);
                    mMap.AnimateCamera(zoom);
                    mMap.MyLocationEnabled = true;  // Nếu muốn hiển thị marker của vị trí tôi đang đứng thì để true

                }
                else
                {
                    boundsBuilderFrom = new LatLngBounds.Builder();
                    // Uses the stored coordinates; .Value requires CarAdLat and CarAdLong to be
                    // set whenever CarAddress is non-empty.
                    DiemDi = new LatLng(order.CarAdLat.Value, (double)order.CarAdLong.Value);
                    boundsBuilderFrom.Include(DiemDi);
                    bound = boundsBuilderFrom.Build();

                    mMap.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bound, 0));
                    if (markerdi != null)
                    {
                        markerdi.Remove();
                        markerdi.Dispose();
                    }

                    markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle($"Điểm đón KH :").SetSnippet($"KH: {order.CustomerName}").InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.markerGreen)));

                    CameraUpdate zoom = CameraUpdateFactory.ZoomTo(15);
                    mMap.AnimateCamera(zoom);
                    mMap.MyLocationEnabled = true;  // Nếu muốn hiển thị marker của vị trí tôi đang đứng thì để true
                }
                //bắt đầu chạy thực thi đồng bộ hóa lại vị trí tài xế
                timer1 = new Timer(SyncData, null, DelayRefresh, DelayRefresh);

            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi OnMapReady trên trang OrderInfoNewFragment", "");
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        public override void OnDestroyView()
        {
            // Disposing the timer stops further SyncData callbacks once the view, and the map in
            // it, are gone.
            if (timer1 != null)
            {
                timer1.Dispose();
                timer1 = null;
            }
            base.OnDestroyView();
        }
        /// <summary>
        /// Adds one rotated car marker per entry in lst_driver and records it in fresh lists.
        /// Next(180) gives 0 to 179, so one of the three ranges always matches. Example: 75 picks
        /// marker13, and then a new draw, say 140, sets the rotation.
        /// </summary>
        private void SetCar()
        {
            try
            {
                Random r = new Random();
                lst_markerop = new List<MarkerOptions>();
                lst_marker = new List<Marker>();
                foreach (var item in lst_driver)
                {

                    // default 
                    float f = r.Next(180);
                    // Both outer ranges use marker5; only the middle range uses marker13.
                    if (f >= 0 && f < 60)
                    {
                        f = r.Next(180);
                        LatLng postiondriver = new LatLng(item.AdLat, (double)item.AdLong);
                        var optionsDri = new MarkerOptions().SetPosition(postiondriver).SetRotation(f).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.marker5));
                        driver_marker = mMap.AddMarker(optionsDri);
                        lst_markerop.Add(optionsDri);
                        lst_marker.Add(driver_marker);
                    }
                    else if (f >= 60 && f < 120)
                    {
                        f = r.Next(180);
                        LatLng postiondriver = new LatLng(item.AdLat, (double)item.AdLong);
                        var optionsDri = new MarkerOptions().SetPosition(postiondriver).SetRotation(f).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.marker13));
                        driver_marker = mMap.AddMarker(optionsDri);
                        lst_markerop.Add(optionsDri);
                        lst_marker.Add(driver_marker);
                    }
                    else if (f >= 120 && f < 180)
                    {
                        f = r.Next(180);
                        LatLng postiondriver = new LatLng(item.AdLat, (double)item.AdLong);
                        var optionsDri = new MarkerOptions().SetPosition(postiondriver).SetRotation(f).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.marker5));
                        driver_marker = mMap.AddMarker(optionsDri);
                        lst_markerop.Add(optionsDri);
                        lst_marker.Add(driver_marker);
                    }
                }
            }
            catch (Exception ex)
            {


            }
        }
        /// <summary>
        /// Removes every current driver marker and redraws them through SetCar. lst_driver is not
        /// changed, so positions stay the same and only icons and rotations are drawn again. On the
        /// path where SetCar never ran, lst_marker is null and the removal loop is skipped.
        /// </summary>
        private void SyncData(object state)
        {
            try
            {
                if (myActivity != null)
                {
                    // Map objects may only be changed on the UI thread, so the removal and redraw
                    // run together there.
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
                        SetCar();

                    });
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Tries enabled providers from the last one back to the first and stops at the first with
        /// a last known location. Results go into latcar, loncar, DiemDi, bound and markerdi;
        /// OnMapReady ignores the returned array.
        /// </summary>
        private double[] getGPS()
        {
            LocationManager lm = (LocationManager)_rootView.Context.GetSystemService(Android.Content.Context.LocationService);

            providers = lm.GetProviders(true);

            Location l = null;

            for (int i = providers.Count - 1; i >= 0; i--)
            {
                l = lm.GetLastKnownLocation(providers[i]);
                if (l != null) break;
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
                // Requires mMap, so this may only be called after OnMapReady has assigned it.
                markerdi = mMap.AddMarker(new MarkerOptions().SetPosition(DiemDi).SetTitle($"Điểm đón KH").SetSnippet($"KH: {order.CustomerName}").InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.markerGreen)));

            }

            return gps;
        }
        /// <summary>
        /// Asks the platform Geocoder for at most one address and copies its first line into
        /// tv_from and caraddress. Exactly (0, 0) is skipped. An empty result makes the [0] index
        /// throw; that exception, like any geocoder failure, is swallowed and leaves the label
        /// unchanged.
        /// </summary>
        public IList<Address> getAddress(double latitude, double longitude)
        {
            IList<Address> addressList = null;
            try
            {
                Geocoder geocoder = new Geocoder(myActivity);

                if (latitude != 0 || longitude != 0)
                {
                    addressList = geocoder.GetFromLocation(latitude, longitude, 1);
                    tv_from.Text = addressList[0].GetAddressLine(0);
                    caraddress = addressList[0].GetAddressLine(0);

                }
            }
            catch (Exception ex)
            {
            }
            return addressList;
        }
    }
}
