/*
 * Drives the first step of booking a service order, where the user picks an address, a start date
 * and half-hour time slot, a person count and, where the category allows it, a weekly recurrence
 * with an end date. OnCreateView wires the views and fills the address, coordinates and province
 * of the shared BeanOrder through GetLocation or GetLocationFromAddress. The Places autocomplete
 * activity can replace the address, and its result comes back in OnActivityResult. Pressing Next
 * runs ColectData, which validates the form and writes the start, person count, weekday bitmask,
 * due date and service count into the order before OrderService2Fragment receives it. In justOne
 * mode the start comes from the order, and tapping the date or time returns to the calendar
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Location.Places;
using Android.Gms.Location.Places.UI;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Adapter;
using JalvoNo.Droid.Code.Class;
using Android.Graphics.Drawables;
using Android.Graphics;
using Java.Lang.Reflect;
using Android.App;
using Android.Locations;
using System.Net.Http;
using Android.Gms.Common.Apis;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Implements NumberPicker.IOnScrollListener so the time-slot picker can be held at or after
    /// currentPos. Implements IDialogInterfaceOnDismissListener so closing the custom places dialog
    /// toggles the soft keyboard.
    /// </summary>
    public class OrderService1Fragment : Android.App.Fragment, NumberPicker.IOnScrollListener, IDialogInterfaceOnDismissListener
    {
        /// <summary>
        /// Host activity, cast in OnCreateView and used for navigation, system services and as the
        /// touch listener. OnDestroyView sets it to null, and LayoutStartDates_Click,
        /// DateWork_Click and SetTime_Click check for null before navigating.
        /// </summary>
        private MainActivity myActivity;
        /// <summary>
        /// The order being built; every handler writes into this one instance, which NEXT passes on
        /// to OrderService2Fragment.
        /// </summary>
        private BeanOrder order;
        private View _rootView;
        private EditText txtAddress;
        /// <summary>
        /// Service category whose ManyPeople and IsHasRecurrence flags decide whether the person
        /// count and the recurrence section apply.
        /// </summary>
        private BeanServiceCategory obj;
        private LinearLayout layoutPrieoc;
        /// <summary>
        /// Request code given to StartActivityForResult for the Places autocomplete screen and
        /// matched again in OnActivityResult.
        /// </summary>
        private int PLACE_AUTOCOMPLETE_REQUEST_CODE = 1;
        private BeanService obj1;
        int num = 0;
        /// <summary>
        /// Start date last picked in the date dialog. DateTime.MinValue means none has been picked,
        /// and in that case OnScrollStateChange does not clamp the time picker.
        /// </summary>
        private DateTime tempStartDate = DateTime.MinValue;
        /// <summary>
        /// Date the start-date picker opens on. DateWork_Click replaces it with the parsed field
        /// text whenever the field is not empty.
        /// </summary>
        private DateTime tempDateChoosen = DateTime.Now;
        /// <summary>
        /// Date the end-date picker opens on, tomorrow by default. End_Click replaces it with the
        /// parsed field text when there is one.
        /// </summary>
        private DateTime tempDateChoosen2 = DateTime.Now.AddDays(1);
        /// <summary>
        /// Minimum lead time in minutes between now and the order start. It is 180 unless app
        /// setting T18 overrides it in OnCreateView.
        /// </summary>
        private int maxTime = 180;
        /// <summary>
        /// Set by the two-argument constructor; makes ReOrder prefill the form from the existing
        /// order.
        /// </summary>
        private bool isrReOrder = false;
        /// <summary>
        /// When true, the start date and time are taken from the order as it arrives. The date
        /// field, the time field and the start-date row then navigate back to the calendar instead
        /// of opening pickers.
        /// </summary>
        private bool justOne = false;
        /// <summary>
        /// Not read here except to be forwarded unchanged to OrderService2Fragment.
        /// </summary>
        private string justOneID = null;
        LayoutInflater _inflater;
        /// <summary>
        /// Index of the default slot in the time picker, set by SetTime_Click. OnScrollStateChange
        /// uses it as the lowest index the user may scroll to.
        /// </summary>
        int currentPos = 0;
        /// <summary>
        /// Dialog most recently opened by SetPopupView; BtnTimeFinish_Click dismisses this one.
        /// </summary>
        Dialog dig;
        HandlerThread mHandlerThread;
        Handler mThreadHandler;

        /// <summary>
        /// Stores the order, the category and the optional service. The flags control reorder
        /// prefill, whether the start is fixed by the calendar, and the id forwarded to the next
        /// step.
        /// </summary>
        public OrderService1Fragment(BeanOrder order, BeanServiceCategory obj, BeanService obj1 = null, bool _isReOrder = false, bool _isJustOne = false,string _justOneID = null)
        {
            this.order = order;
            this.obj = obj;
            this.obj1 = obj1;
            this.isrReOrder = _isReOrder;
            this.justOne = _isJustOne;
            this.justOneID = _justOneID;
        }
        /// <summary>
        /// Reorder entry point, the same as the main constructor but with no service and _isReOrder
        /// set to true.
        /// </summary>
        public OrderService1Fragment(BeanOrder order, BeanServiceCategory obj) : this(order, obj, null, true)
        {
        }
        /// <summary>
        /// Parameterless constructor, which Android requires when it re-creates a fragment; it
        /// leaves order and obj unset.
        /// </summary>
        public OrderService1Fragment()
        {
        }

        #region GUI
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Inflates the layout, resolves the lead time, fills the address, wires every click
        /// handler and applies the category flags. ReOrder runs last so its prefill lands on fully
        /// configured views. Any exception is logged, and null is returned instead of a view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _inflater = inflater;
                // T18 is read in hours and converted to minutes, so a setting of 4 gives maxTime
                // 240. A non-numeric value makes int.Parse throw, and the outer catch handles it.
                if(CmmFunction.getAppSetting("T18") != null)
                {
                    maxTime = int.Parse(CmmFunction.getAppSetting("T18").ToString())*60;
                }
                else
                {
                    maxTime = 180;
                }
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.fragment_orderService1, null);

                ImageView imgBackOrder = _rootView.FindViewById<ImageView>(Resource.Id.imgBackOrder);
                ImageView imgInfoOrder = _rootView.FindViewById<ImageView>(Resource.Id.imgInfoOrder);
                ImageView imgMap = _rootView.FindViewById<ImageView>(Resource.Id.imgMap);
                TextView titlefragmentCommom = _rootView.FindViewById<TextView>(Resource.Id.titlefragmentCommom);
                imgInfoOrder.Click += ImgInfoOrder_Click;
                Button btnRegNext = _rootView.FindViewById<Button>(Resource.Id.btnRegNext);
                LinearLayout layoutStartDates = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutStartDates);
                txtAddress = _rootView.FindViewById<EditText>(Resource.Id.txtWorkerAdressOrder);
                // With no saved address, the device's last known position is reverse-geocoded.
                // Otherwise the saved address is forward-geocoded to refresh the coordinates and
                // the province.
                if(string.IsNullOrEmpty(order.Address))
                {
                    GetLocation();
                }
                else
                {
                    txtAddress.Text = order.Address;
                    GetLocationFromAddress(txtAddress.Text);
                }
                // The field is not focusable, so a tap runs TxtAddress_Click (autocomplete)
                // instead of opening the keyboard.
                txtAddress.Focusable = false;
                // The map icon only clears the text. ColectData then rejects the empty address
                // until a new one is chosen.
                imgMap.Click += (s, v) =>
                {
                    txtAddress.Text = string.Empty;
                };

                EditText txtDateWork = _rootView.FindViewById<EditText>(Resource.Id.txtWorkerIDDateOrder);
                txtDateWork.Focusable = false;

                EditText txtTimeWork = _rootView.FindViewById<EditText>(Resource.Id.txtWorkerIDTimeOrder);
                txtTimeWork.Focusable = false;
                txtTimeWork.Click += (s, vv) =>
                {
                    SetTime_Click(txtTimeWork);
                };

                // Only in justOne mode does the start-date row react to taps, sending the user
                // back to the calendar.
                if (!justOne)
                {
                    txtTimeWork.Enabled = true;
                    txtDateWork.Enabled = true;

                    layoutStartDates.Click -= LayoutStartDates_Click;
                }
                else
                {
                    layoutStartDates.Click += LayoutStartDates_Click;
                }

                EditText txtEndDate = _rootView.FindViewById<EditText>(Resource.Id.txtWorkerIDEndDateOrder);
                txtEndDate.Focusable = false;

                CheckBox cbMon = _rootView.FindViewById<CheckBox>(Resource.Id.cbMon);
                CheckBox cbTue = _rootView.FindViewById<CheckBox>(Resource.Id.cbTue);
                CheckBox cbWeb = _rootView.FindViewById<CheckBox>(Resource.Id.cbWeb);
                CheckBox cbThu = _rootView.FindViewById<CheckBox>(Resource.Id.cbThu);
                CheckBox cbFri = _rootView.FindViewById<CheckBox>(Resource.Id.cbFri);
                CheckBox cbSat = _rootView.FindViewById<CheckBox>(Resource.Id.cbSat);
                CheckBox cbSun = _rootView.FindViewById<CheckBox>(Resource.Id.cbSun);


                Spinner cbPerNum = _rootView.FindViewById<Spinner>(Resource.Id.cbPerNumOrder);
                CheckBox cbPeriodic = _rootView.FindViewById<CheckBox>(Resource.Id.cbPeriodic);
                layoutPrieoc = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutPrieoc);


                LinearLayout layoutManyPer = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutManyPer);
                LinearLayout layoutRecurrence = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutRecurrence);
                // The person-count row is always hidden here. Its Enabled state still follows
                // obj.ManyPeople below, and ColectData reads the spinner only when ManyPeople is
                // true.
                layoutManyPer.Visibility = ViewStates.Gone;

                try
                {
                    // Uses reflection on the spinner's private mPopup field to cap the dropdown
                    // height at 500 pixels. If the field is missing or holds a different popup
                    // type, the exception is ignored and the default height stays.
                    Java.Lang.Reflect.Field pp = cbPerNum.Class.GetDeclaredField("mPopup");
                    pp.Accessible = true;
                    var list = (Android.Support.V7.Widget.ListPopupWindow)pp.Get(cbPerNum);
                    list.Height = 500;
                }
                catch (Exception) { }

                // The weekday and end-date section starts hidden. CbPeriodic_CheckedChange shows
                // it, and so does ReOrder when the order already has weekdays.
                layoutPrieoc.Visibility = ViewStates.Gone;
                cbPeriodic.CheckedChange += CbPeriodic_CheckedChange;

                int intPos = 0;
                List<string> listData = new List<string>();

                if (justOne)
                {
                    txtTimeWork.Focusable = false;
                    txtDateWork.Focusable = false;
                    // A StartDate of MinValue leaves both fields blank. LangCode VN selects the VN
                    // day and time formats, and any other code selects the default ones.
                    if (order.StartDate != DateTime.MinValue)
                    {
                        txtDateWork.Text = order.StartDate.Value.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);
                        txtTimeWork.Text = order.StartDate.Value.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatTimeVN : CmmVariable.M_WorkDateFormatTime);
                    }
                }
                else
                {
                    txtTimeWork.Focusable = false;
                    txtDateWork.Focusable = false;
                    DateTime? ttt = null;
                    listData = SetDataSpiner2(ref intPos, ttt);
                }

                // Ten entries for one to ten people, so spinner position p means p+1 people.
                // ColectData and ReOrder both rely on this mapping.
                ArrayAdapter adapter = new ArrayAdapter(_rootView.Context, Resource.Drawable.spinerNoneSelectedItem3, SetDataSpiner());
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                cbPerNum.Adapter = adapter;
                if (obj != null && obj.ManyPeople)
                {
                    layoutManyPer.Enabled = true;
                }
                else
                {
                    layoutManyPer.Enabled = false;
                }

                // Recurrence controls are shown and enabled only for categories with
                // IsHasRecurrence; otherwise the whole row is gone.
                if (obj != null && obj.IsHasRecurrence)
                {
                    layoutRecurrence.Enabled = true;
                    layoutRecurrence.Visibility = ViewStates.Visible;
                }
                else
                {
                    layoutRecurrence.Enabled = false;
                    layoutRecurrence.Visibility = ViewStates.Gone;
                }

                txtAddress.Click += TxtAddress_Click;

                imgBackOrder.Click += ImgBackReq_Click;
                // All form controls are passed to NEXT so that validation reads their state at the
                // moment of the tap.
                btnRegNext.Click += (ss, v) =>
                {
                    NEXT(btnRegNext, txtAddress, txtTimeWork, txtDateWork, txtEndDate, cbPerNum, cbPeriodic, cbMon, cbTue, cbWeb, cbThu, cbFri, cbSat, cbSun);
                };

                txtEndDate.Click += (s, v) =>
                {
                    End_Click(txtEndDate);
                };

                txtDateWork.Click += (s, v) =>
                 {
                     DateWork_Click(txtDateWork);
                 };

                CmmDroidFunction.SetTitleToView(_rootView);

                // Runs after every handler is attached, so checking cbPeriodic inside ReOrder also
                // fires CbPeriodic_CheckedChange.
                ReOrder(btnRegNext, txtAddress, txtTimeWork, txtDateWork, txtEndDate, cbPerNum, cbPeriodic, cbMon, cbTue, cbWeb, cbThu, cbFri, cbSat, cbSun);
                _rootView.SetOnTouchListener(myActivity);
                return _rootView;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "OrderService1Fragment - OnCreateView", "");
            }
            return null;
        }
        /// <summary>
        /// Fills the order's coordinates from the last known device location, then reverse-geocodes
        /// them into the address field and a province id. Errors at any stage are swallowed, and
        /// whatever was set before the failure stays.
        /// </summary>
        private void GetLocation()
        {
            try
            {
                LocationManager locationManager = (LocationManager)_rootView.Context.GetSystemService(Context.LocationService);
                global::System.Collections.Generic.IList<string> acceptableLocationProviders = locationManager.GetProviders(true);
                Android.Locations.Location locationResult = null;

                // Enabled providers are tried from the end of the list backwards, and the first
                // one with a cached fix is used. No fresh fix is requested, so without a cached
                // location the order's coordinates stay as they were.
                for (int i = (acceptableLocationProviders.Count - 1); i >= 0; i--)
                {
                    locationResult = locationManager.GetLastKnownLocation(acceptableLocationProviders[i]);
                    if (locationResult != null)
                    {
                        break;
                    }
                }

                var yourLocation = new double[2];
                if (locationResult != null)
                {
                    order.AdLat = float.Parse(locationResult.Latitude.ToString());
                    order.AdLong = float.Parse(locationResult.Longitude.ToString());
                }

                global::System.Collections.Generic.IList<Android.Locations.Address> addresses = null;
                try
                {
                    Geocoder geo = new Geocoder(myActivity);
                    // Coordinates of exactly 0,0 count as unknown and skip geocoding. An empty
                    // geocoder result throws on addresses[0], and the inner catch handles it.
                    if (order.AdLat != 0 || order.AdLong != 0)
                    {
                        addresses = geo.GetFromLocation(Convert.ToDouble(order.AdLat), Convert.ToDouble(order.AdLong), 1);

                        txtAddress.Text = addresses[0].GetAddressLine(0);
                        string state = "";
                        // The province name comes from AdminArea and falls back to Locality.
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
                            // Opens the SQLite database at CmmVariable.M_DataPath and reads every
                            // BeanProvince row, closing the connection before the in-memory
                            // search.
                            SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                            var query = "SELECT * FROM BeanProvince";
                            List<BeanProvince> getListPro = connection.Query<BeanProvince>(query);
                            connection.Close();
                            if (getListPro != null && getListPro.Count > 0)
                            {
                                if (!string.IsNullOrEmpty(state))
                                {
                                    // Both the stored title and the geocoded name go through
                                    // DecodeString before comparison, so letter case, outer spaces
                                    // and whatever removeSignVietnamese strips do not block a
                                    // match. The first matching row sets ProvinceId.
                                    var checkCity = getListPro.Find(o => DecodeString(o.Title) == DecodeString(state));
                                    if (checkCity != null)
                                    {
                                        order.ProvinceId = checkCity.ID;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Receives the Places autocomplete result started by CallPlaceAutocompleteActivityIntent.
        /// On success the formatted address goes into both the order and the field. GetDB2 then
        /// re-geocodes that address for the province, and the place's coordinates replace the
        /// order's.
        /// </summary>
        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == PLACE_AUTOCOMPLETE_REQUEST_CODE)
                {
                    if (resultCode == Result.Ok)
                    {
                        var place = PlaceAutocomplete.GetPlace(_rootView.Context, data);
                        if (place != null && !string.IsNullOrEmpty(place.AddressFormatted.ToString()))
                        {
                            order.Address = place.AddressFormatted.ToString();
                            txtAddress.Text = place.AddressFormatted.ToString();
                        }
                        if (place != null && place.LatLng != null)
                        {
                            GetDB2(place.AddressFormatted.ToString());

                            // Coordinates are written after GetDB2, which only touches ProvinceId.
                            order.AdLat = float.Parse(place.LatLng.Latitude.ToString());
                            order.AdLong = float.Parse(place.LatLng.Longitude.ToString());
                        }
                    }
                    else if (requestCode == 2)
                    {
                        var status = PlaceAutocomplete.GetStatus(_rootView.Context, data);
                    }
                }
            }
            catch (Exception e)
            {
                CmmFunction.logErr(e, "Lỗi lấy địa chỉ google", "");
            }
        }
        /// <summary>
        /// Drops the references to the activity, the root view and the address field. Handlers that
        /// fire later see them as null.
        /// </summary>
        public override void OnDestroyView()
        {
            myActivity = null;
            _rootView = null;
            txtAddress = null;
            num = 0;
            base.OnDestroyView();
        }

        /// <summary>
        /// Uses reflection to replace the picker's private mSelectionDivider drawable with a solid
        /// ColorDrawable parsed from a hex color. If the field is absent, the exception is ignored
        /// and the default divider stays.
        /// </summary>
        private void SetDividerColor(NumberPicker picker)
        {
            try
            {
                Java.Lang.Class pickerClass = Java.Lang.Class.FromType(typeof(NumberPicker));
                Java.Lang.Reflect.Field f = pickerClass.GetDeclaredField("mSelectionDivider");
                f.Accessible = true;
                ColorDrawable colorDrawable = new ColorDrawable(Android.Graphics.Color.ParseColor("#e5e5e5"));
                f.Set(picker, colorDrawable);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Forward-geocodes a typed address to its first match and sets ProvinceId through GetDB,
        /// using AdminArea or Locality. It stores the coordinates and returns true only when both
        /// latitude and longitude are non-zero. If there is no match (an index error on
        /// addresses[0]) or the geocoder fails, it logs, shows a toast asking for a fuller address
        /// and returns false.
        /// </summary>
        private bool GetLocationFromAddress(string _address)
        {
            try
            {
                Geocoder geo = new Geocoder(_rootView.Context);
                var addresses = geo.GetFromLocationName(_address, 1);
                string overAllAddress = addresses[0].GetAddressLine(0);
                if (addresses[0].AdminArea != null)
                {
                    // The province lookup runs before the coordinate check, so a match at 0,0
                    // still updates ProvinceId.
                    GetDB(addresses[0].AdminArea);
                }
                else
                {
                    GetDB(addresses[0].Locality);
                }
                String city = addresses[0].PostalCode;
                String state = addresses[0].FeatureName;
                if (addresses.Count > 0 && addresses[0].Latitude != 0 && addresses[0].Longitude != 0)
                {

                    order.AdLat = float.Parse(addresses[0].Latitude.ToString());
                    order.AdLong = float.Parse(addresses[0].Longitude.ToString());

                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                global::Android.Util.Log.WriteLine(global::Android.Util.LogPriority.Error, "OrderService1Fragment - GetLocationFromAddress", ex.ToString());
                Toast.MakeText(_rootView.Context, CmmFunction.getTitle("REGISTERB1_MESS1", "Địa chỉ của bạn chung tôi không tìm thấy, vui lòng nhập chính xác địa chỉ gồm số đường phố và thành phố."), ToastLength.Short).Show();
                return false;
            }
        }

        #endregion

        #region Logic
        /// <summary>
        /// Outside justOne mode, opens a popup with a NumberPicker of half-hour slots and
        /// preselects the first slot at least maxTime minutes from now. In justOne mode it
        /// navigates back to the calendar instead. The field is disabled while the popup is built
        /// and re-enabled in finally.
        /// </summary>
        private void SetTime_Click(EditText edit)
        {
            try
            {
                if(!justOne) {
                edit.Enabled = false;

                View v = _inflater.Inflate(Resource.Layout.popup_workTime, null);

                NumberPicker picker = v.FindViewById<NumberPicker>(Resource.Id.timePicker_to);
                SetDividerColor(picker);
                Button btnTimeFinish = v.FindViewById<Button>(Resource.Id.btnTimeFinish);
                picker.SetOnScrollListener(this);
                // There are 35 labels, 6:00 to 22:30 every half hour plus 23:00, so indexes run
                // from 0 to 34.
                picker.MaxValue = 34;
                picker.MinValue = 0;

                List<string> list = new List<string>();
                DateTime time = DateTime.Now.AddMinutes(maxTime);
                int minute = time.Minute;
                int hour = time.Hour;
                int num = 0;
                int positon = 0;

                // Labels are unpadded, 6:00 rather than 06:00. For the target hour, minutes up to
                // 30 select that hour's :30 label and later minutes select the next hour's :00.
                // For example, 11:10 with maxTime 180 gives 14:10; 14:00 is index 16, so position
                // 17 selects 14:30, while 14:45 gives 18, selecting 15:00.
                for (int j = 6; j <= 23; j++)
                {
                    list.Add(j + ":00");
                    num++;
                    if (j < 23)
                    {
                        list.Add(j + ":30");
                        num++;
                    }

                    if (j == hour && minute <= 30)
                    {
                        positon = num-1;
                    }
                    else if (j == hour && minute > 30)
                    {
                        // In the after-half-past branch, a counter of 33 or more pins the position
                        // at 32, the 22:00 label. A target hour before 6 matches no iteration, and
                        // the position stays 0.
                        if (num >= 33)
                        {
                            positon = 32;
                        }
                        else
                        {
                            positon = num;
                        }
                    }

                   
                }
                // currentPos keeps this default so OnScrollStateChange can stop the user from
                // scrolling to earlier slots.
                currentPos = positon;
                picker.Value = positon;

               
                picker.DescendantFocusability = DescendantFocusability.BlockDescendants;
                picker.SetDisplayedValues(list.ToArray());
                SetPopupView(v, 100, null);

                // Confirming copies the selected label into the field and closes the popup.
                btnTimeFinish.Click += (s, vv) =>
                   {
                       BtnTimeFinish_Click(picker, v, btnTimeFinish, edit);
                   };
                }
                else
                {
                    if (myActivity != null)
                    {
                        myActivity.BackFragment("calendar");
                        return;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                edit.Enabled = true;
            }
        }


        /// <summary>
        /// Shows v in a centered, title-less dialog with a transparent background, as wide as the
        /// screen minus 160 pixels. Taps outside do not close it, but Back does. The dialog is kept
        /// in dig, and a non-null close view dismisses the popup when tapped.
        /// </summary>
        private void SetPopupView(View v, int heigth, View close)
        {
            if (v != null)
            {
                dig = new Dialog(_rootView.Context);
                Window window = dig.Window;
                dig.RequestWindowFeature((int)WindowFeatures.NoTitle);

                dig.SetCanceledOnTouchOutside(false);
                dig.SetCancelable(true);

                window.SetGravity(GravityFlags.Center);

                DisplayMetrics displayMetrics = Resources.DisplayMetrics;
                ViewGroup.LayoutParams layout_params = v.LayoutParameters;

                dig.SetContentView(v);
                dig.Show();
                WindowManagerLayoutParams wlp = window.Attributes;

                wlp.Width = (int)(displayMetrics.WidthPixels - 160);
                window.Attributes = wlp;
                window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));

                if (close != null)
                {
                    close.Click += (t, y) =>
                    {
                        DismissPopup(v, dig);
                    };
                }
                // Touches on the popup content go to the activity's touch listener, the same as
                // for the root view.
                v.SetOnTouchListener(myActivity);
            }
        }
        /// <summary>
        /// Dismisses and disposes the dialog, then removes v from its parent if it still has one. A
        /// null dialog does nothing.
        /// </summary>
        private void DismissPopup(View v, Dialog dig)
        {
            if (dig != null)
            {
                dig.Dismiss();
                dig.Dispose();
                ViewGroup parentViewGroup = (ViewGroup)v.Parent;
                if (parentViewGroup != null)
                {
                    parentViewGroup.RemoveView(v);
                }
            }
        }

        /// <summary>
        /// When reordering, prefills the form from the existing order: address, start date, person
        /// count, start time and, if the order has weekdays, the recurrence section and end date.
        /// Does nothing unless isrReOrder is set and both order and obj exist.
        /// </summary>
        private void ReOrder(Button btnRegNext, EditText txtAddress, EditText cbTime, EditText txtDateWork, EditText txtEndDate, Spinner cbPerNum,
            CheckBox cbPeriodic, CheckBox cbMon, CheckBox cbTue, CheckBox cbWeb, CheckBox cbThu, CheckBox cbFri, CheckBox cbSat, CheckBox cbSun)
        {
            if (isrReOrder && order != null && obj != null)
            {
                txtAddress.Text = order.Address;
                // If the old start is at or before the current second, today's date is shown
                // instead of the old one.
                if (Math.Round((double)(order.StartDate.Value - DateTime.Now).TotalSeconds, 0) <= 0)
                {
                    txtDateWork.Text = DateTime.Now.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);
                }
                else
                {
                    txtDateWork.Text = order.StartDate.Value.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);
                }
                // PersonNum n maps to spinner position n-1.
                cbPerNum.SetSelection(order.PersonNum - 1);
                int pos = 0;
                // Labels such as 6:00 are padded to 06:00 so they can be compared with the start
                // time formatted by M_WorkDateFormatTime. The last matching label is written to
                // the time field, and a start off the half-hour grid leaves it empty.
                List<string> listData = SetDataSpiner2(ref pos);
                if (listData.Count > 0)
                {
                    for (int i = 0; i < listData.Count; i++)
                    {
                        string st = listData[i];
                        if(st.PadLeft(5, '0') ==  order.StartDate.Value.ToString(CmmVariable.M_WorkDateFormatTime))
                        {
                            pos = i;
                            cbTime.Text = st;
                        }
                    }
                }
                if (obj != null)
                {
                    // Weekday bits are Sunday 1, Monday 2, Tuesday 4, Wednesday 8, Thursday 16,
                    // Friday 32 and Saturday 64, the same layout GetWenken writes and checkDate
                    // reads. For example, 42 checks Monday, Wednesday and Friday.
                    if (order.WeekDays != null && order.WeekDays > 0)
                    {
                        layoutPrieoc.Visibility = ViewStates.Visible;
                        cbPeriodic.Visibility = ViewStates.Visible;
                        cbPeriodic.Checked = true;
                        if ((order.WeekDays & 2) != 0)
                        {
                            cbMon.Checked = true;
                        }
                        if ((order.WeekDays & 4) != 0)
                        {
                            cbTue.Checked = true;
                        }
                        if ((order.WeekDays & 8) != 0)
                        {
                            cbWeb.Checked = true;
                        }
                        if ((order.WeekDays & 16) != 0)
                        {
                            cbThu.Checked = true;
                        }
                        if ((order.WeekDays & 32) != 0)
                        {
                            cbFri.Checked = true;
                        }
                        if ((order.WeekDays & 64) != 0)
                        {
                            cbSat.Checked = true;
                        }
                        if ((order.WeekDays & 1) != 0)
                        {
                            cbSun.Checked = true;
                        }

                        if (order.DueDate != null)
                        {
                            txtEndDate.Text = order.DueDate.Value.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);
                        }
                    }
                }
            }
        }

        private void SetTime(Spinner sp)
        {
            try
            {
                string time = DateTime.Now.ToString("HH:mm");

            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "SetTime", "");
            }
        }

        /// <summary>
        /// Builds the weekday bitmask from the checkboxes. None checked gives 0, which ColectData
        /// treats as no recurrence; all seven give 127.
        /// </summary>
        private int GetWenken(CheckBox mon, CheckBox tue, CheckBox web, CheckBox thu, CheckBox fri, CheckBox sat, CheckBox sun)
        {
            int result = 0;

            if (mon.Checked)
            {
                result = result + 2;
            }
            if (tue.Checked)
            {
                result = result + 4;
            }
            if (web.Checked)
            {
                result = result + 8;
            }
            if (thu.Checked)
            {
                result = result + 16;
            }
            if (fri.Checked)
            {
                result = result + 32;
            }
            if (sat.Checked)
            {
                result = result + 64;
            }
            if (sun.Checked)
            {
                result += 1;
            }
            return result;
        }
        /// <summary>
        /// Joins the date field text and an H:mm slot label into one DateTime, padding hour and
        /// minute to two digits (6:00 becomes 06:00). It parses with M_WorkDateFormatVN in vi-VN
        /// culture, so the date text must fit that format or ParseExact throws. A time without
        /// exactly one colon returns the current time.
        /// </summary>
        private DateTime ConvertStringtoDatetime(String sDate, String sTime)
        {
            DateTime dtTime = DateTime.Now;
            String[] arr = sTime.Split(':');
            if (arr.Length == 2)
            {
                string st = (sDate + " " + arr[0].PadLeft(2, '0') + ":" + arr[1].PadLeft(2, '0'));
                var format = CmmVariable.M_WorkDateFormatVN;
                dtTime = DateTime.ParseExact(st, format, new CultureInfo("vi-VN"));
            }
            return dtTime;
        }

        /// <summary>
        /// Counts the days after startDate, up to and including endDate, whose weekday bit is set
        /// in order.WeekDays, so WeekDays must be written before the call. For example, Monday to
        /// the following Monday with WeekDays 42 matches Wednesday, Friday and Monday, giving 3. An
        /// end on or before the start day gives 0.
        /// </summary>
        private int CalPerNum(DateTime startDate, DateTime endDate)
        {
            int perNum = 0;
            if (endDate.Date > startDate.Date)
            {
                int times = int.Parse(Math.Round((endDate.Date - startDate.Date).TotalDays, 0).ToString());

                for (int i = 1; i <= times; i++)
                {
                    if (checkDate(startDate.AddDays(i)))
                    {
                        perNum++;
                    }
                }
            }
            return perNum;
        }

        /// <summary>
        /// Maps the date's weekday to its bit, from Sunday 1 up to Saturday 64, and tests that bit
        /// against order.WeekDays.
        /// </summary>
        private bool checkDate(DateTime input)
        {
            int selectedDay = 0;
            if (input.Date.DayOfWeek == DayOfWeek.Monday)
            {
                selectedDay = 2;
            }
            else if (input.Date.DayOfWeek == DayOfWeek.Tuesday)
            {
                selectedDay = 4;
            }
            else if (input.Date.DayOfWeek == DayOfWeek.Wednesday)
            {
                selectedDay = 8;
            }
            else if (input.Date.DayOfWeek == DayOfWeek.Thursday)
            {
                selectedDay = 16;
            }
            else if (input.Date.DayOfWeek == DayOfWeek.Friday)
            {
                selectedDay = 32;
            }
            else if (input.Date.DayOfWeek == DayOfWeek.Saturday)
            {
                selectedDay = 64;
            }
            else if (input.Date.DayOfWeek == DayOfWeek.Sunday)
            {
                selectedDay = 1;
            }

            if ((order.WeekDays & selectedDay) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validates the form in a fixed order and writes into order as it goes, so an early
        /// rejection can leave earlier fields, such as Address, already updated. Each failure shows
        /// a localized dialog and returns false. An exception shows a generic error dialog, is
        /// logged and returns false.
        /// </summary>
        private bool ColectData(EditText txtAddresss, EditText txtTimeWork, EditText txtDateWork, EditText txtEndDate, Spinner cbPerNum,
            CheckBox cbPeriodic, CheckBox cbMon, CheckBox cbTue, CheckBox cbWeb, CheckBox cbThu, CheckBox cbFri, CheckBox cbSat, CheckBox cbSun)
        {
            try
            {
                if (string.IsNullOrEmpty(txtAddresss.Text))
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTERB1_MESS1", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                    return false;
                }
                else
                {
                    // Reads the txtAddress field rather than the txtAddresss parameter; NEXT
                    // passes the same view for both.
                    order.Address = txtAddress.Text;
                }

                // In justOne mode StartDate is already set on the order, so only the lead-time
                // check below applies to it.
                if (!justOne)
                {
                    if (string.IsNullOrEmpty(txtDateWork.Text))
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDER1_WARNING_STARDATE", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                        return false;
                    }

                    if (string.IsNullOrEmpty(txtTimeWork.Text))
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDER1_WARNING_STARTIME", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                        return false;
                    }
                    order.StartDate = ConvertStringtoDatetime(txtDateWork.Text, txtTimeWork.Text);
                }

                // The start must be more than maxTime minutes ahead. At 10:00 with maxTime 180, a
                // 13:00 start gives 0 seconds and is rejected, while 13:30 passes.
                if (Math.Round((double)(order.StartDate.Value - DateTime.Now.AddMinutes(maxTime)).TotalSeconds, 0) <= 0)
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("OFFERORDERS_LB_ERROR", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                    return false;
                }

                // Without ManyPeople the count is forced to 1; otherwise spinner position p gives
                // p+1 people.
                if (!obj.ManyPeople)
                {
                    order.PersonNum = 1;
                }
                else
                {
                    order.PersonNum = (short)(cbPerNum.SelectedItemPosition + 1);
                }

                // The end date is parsed in the current language's day format and culture. An
                // empty field leaves DueDate untouched here and is rejected further down.
                if (cbPeriodic.Checked)
                {
                    if (CmmVariable.sysConfig.LangCode == "VN")
                    {
                        if (!string.IsNullOrEmpty(txtEndDate.Text))
                        {
                            var format = CmmVariable.M_WorkDateFormatDayVN;
                            order.DueDate = DateTime.ParseExact(txtEndDate.Text.Trim(), format, new CultureInfo("vi-VN"));
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(txtEndDate.Text))
                        {
                            order.DueDate = DateTime.ParseExact(txtEndDate.Text.Trim(), CmmVariable.M_WorkDateFormatDay, new CultureInfo("en-US"));
                        }
                    }
                    order.WeekDays = GetWenken(cbMon, cbTue, cbWeb, cbThu, cbFri, cbSat, cbSun);
                }
                else
                {
                    // A non-periodic order clears both recurrence fields, so ServiceNum ends up as
                    // 1.
                    order.DueDate = null;
                    order.WeekDays = 0;
                }

                if (obj.IsHasRecurrence)
                {
                    if ((order.WeekDays == null || order.WeekDays <= 0) && cbPeriodic.Checked)
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDER1_WARNING_Preioc", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                        return false;
                    }
                }

                // This check must stay before the DueDate comparison, because that comparison
                // reads DueDate.Value, which may still be null.
                if (cbPeriodic.Checked && string.IsNullOrEmpty(txtEndDate.Text))
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDER1_WARNING_Preioc1", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                    return false;
                }

                if (cbPeriodic.Checked)
                {
                    // DueDate has no time of day, while StartDate does. A start at 08:00 with an
                    // end date on the same day gives about -0.3 days and is rejected; an end date
                    // on the next day gives about 0.7 and passes.
                    if (Math.Round((order.DueDate.Value - order.StartDate.Value).TotalDays, 1) <= 0)
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDER1_WARNING_DUEDATE", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                        return false;
                    }
                }

                // ServiceNum counts the start visit plus each matching weekday up to DueDate
                // through CalPerNum. For example, CalPerNum returning 3 gives 4 visits.
                if (obj.IsHasRecurrence && cbPeriodic.Checked)
                {
                    if (order.WeekDays > 0)
                    {
                        order.ServiceNum = CalPerNum(order.StartDate.Value, order.DueDate.Value) + 1;
                    }
                    else
                    {
                        order.ServiceNum = 1;
                    }
                }
                else
                {
                    order.ServiceNum = 1;
                }

                return true;
            }
            catch (Exception ex)
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                CmmFunction.logErr(ex, "Lỗi khi colect data", "");
            }
            return false;
        }

        /// <summary>
        /// Labels for 1 to 10 people, zero-padded to two digits (01 to 10) and followed by the
        /// localized person label.
        /// </summary>
        private List<string> SetDataSpiner()
        {
            string per = CmmFunction.getTitle("ORDER_LB_PERSIONAL1", "Người");
            List<string> listData = new List<string>();
            for (int i = 1; i < 11; i++)
            {
                if (i < 10)

                {
                    listData.Add("0" + i + " " + per);
                }
                else
                {
                    listData.Add(i + " " + per);
                }
            }
            return listData;
        }

        /// <summary>
        /// Builds 33 half-hour labels from 6:00 to 22:00. It sets pos to the default slot for date,
        /// or for now plus maxTime when date is null. It uses the same rule as SetTime_Click:
        /// minutes up to 30 pick the hour's :30 label, later minutes the next hour's :00, and any
        /// target from 22:00 on gives index 32. pos keeps its incoming value when the hour is
        /// outside 6 to 22.
        /// </summary>
        private List<string> SetDataSpiner2(ref int pos, DateTime? date = null)
        {
            List<string> listData = new List<string>();
            DateTime time = date.HasValue ? date.Value : DateTime.Now.AddMinutes(maxTime);
            int minute = time.Minute;
            int hour = time.Hour;
            int num = 0;
            for (int i = 6; i < 23; i++)
            {
                listData.Add(i + ":00");
                num++;
                if (i < 22)
                {
                    listData.Add(i + ":30");
                    num++;
                }

                if (i == hour && minute <= 30)
                {
                    pos = num - 1;
                }
                else if (i == hour && minute > 30)
                {
                    if(num >= 33)
                    {
                        pos = 32;
                    }
                    else
                    {
                        pos = num;
                    }
                }
            }

            return listData;
        }

        /// <summary>
        /// Checks the address, the start-date text, order.StartDate against the current time and,
        /// when checkPre is set, a positive numPre and a non-empty end date. The first failing
        /// check shows its message and returns false.
        /// </summary>
        private bool Validate(EditText andress, EditText dateStart, EditText dateEnd, bool checkPre, int numPre)
        {
            if (string.IsNullOrEmpty(andress.Text))
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTERB1_MESS1", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                return false;
            }
            if (string.IsNullOrEmpty(dateStart.Text))
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDER1_WARNING_STARDATE", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                return false;
            }
            if (order.StartDate.Value.CompareTo(DateTime.Now) >= 0)
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDER1_WARNING_STARDATE1", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                return false;
            }
            if (checkPre && numPre <= 0)
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDER1_WARNING_Preioc", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                return false;
            }
            if (checkPre && string.IsNullOrEmpty(dateEnd.Text))
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDER1_WARNING_Preioc1", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Handler for the Next button. It shows a processing dialog and disables the button while
        /// ColectData runs, and on success opens OrderService2Fragment with the filled order, the
        /// category, 1, justOne and justOneID. The finally block re-enables the button and hides
        /// the dialog whether validation passed, failed or threw.
        /// </summary>
        private async void NEXT(Button btnRegNext, EditText txtAddresss, EditText txtTimeWork, EditText txtDateWork,
           EditText txtEndDate, Spinner cbPerNum, CheckBox cbPeriodic, CheckBox cbMon, CheckBox cbTue, CheckBox cbWeb, CheckBox cbThu, CheckBox cbFri, CheckBox cbSat, CheckBox cbSun)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", Activity, false);
                btnRegNext.Enabled = false;
                if (ColectData(txtAddresss, txtTimeWork, txtDateWork, txtEndDate, cbPerNum, cbPeriodic, cbMon, cbTue, cbWeb, cbThu, cbFri, cbSat, cbSun))
                {
                    OrderService2Fragment fragment = new OrderService2Fragment(order, obj, 1, justOne,justOneID);
                    myActivity.ShowFragment(FragmentManager, fragment, "orderService2", 0);
                }
            }
            catch (Exception ex)
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                btnRegNext.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Opens the Places autocomplete overlay limited to addresses, using
        /// PLACE_AUTOCOMPLETE_REQUEST_CODE so OnActivityResult receives the choice. The intent is
        /// built and started inside Task.Run, and the processing dialog is hidden when that task
        /// finishes, not when the user returns.
        /// </summary>
        private async void CallPlaceAutocompleteActivityIntent()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                await Task.Run(() =>
                {
                    AutocompleteFilter typeAutoCompleteFilter = new AutocompleteFilter.Builder().SetTypeFilter(AutocompleteFilter.TypeFilterAddress).Build();

                    Intent intent = new PlaceAutocomplete.IntentBuilder(PlaceAutocomplete.ModeOverlay)
                       .SetFilter(typeAutoCompleteFilter)
                        .Build(myActivity);
                    StartActivityForResult(intent, PLACE_AUTOCOMPLETE_REQUEST_CODE);
                });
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
        /// Geocodes a full address to its first match and takes AdminArea or Locality as the region
        /// name. It sets order.ProvinceId when a BeanProvince title matches after DecodeString. All
        /// failures, including no geocoder match, are swallowed and leave ProvinceId unchanged.
        /// </summary>
        private void GetDB2(string state)
        {
            try
            {
                Geocoder geo = new Geocoder(_rootView.Context);
                var addresses = geo.GetFromLocationName(state,1);
                string overAllAddress = addresses[0].GetAddressLine(0);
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
                    SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                    var query = "SELECT * FROM BeanProvince";
                    List<BeanProvince> getListPro = connection.Query<BeanProvince>(query);
                    connection.Close();
                    if (getListPro != null && getListPro.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(state))
                        {
                            var checkCity = getListPro.Find(o => DecodeString(o.Title) == DecodeString(state));
                            if (checkCity != null)
                            {
                                order.ProvinceId = checkCity.ID;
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
        /// Same province lookup for a region name that is already known, reading the whole
        /// BeanProvince table on each call. A null or empty name does nothing, and exceptions
        /// propagate to the caller.
        /// </summary>
        private void GetDB(string state)
        {
            if (!string.IsNullOrEmpty(state))
            {
                SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                var query = "SELECT * FROM BeanProvince";
                List<BeanProvince> getListPro = connection.Query<BeanProvince>(query);
                connection.Close();
                if (getListPro != null && getListPro.Count > 0)
                {
                    if (!string.IsNullOrEmpty(state))
                    {
                        var checkCity = getListPro.Find(o => DecodeString(o.Title) == DecodeString(state));
                        if (checkCity != null)
                        {
                            order.ProvinceId = checkCity.ID;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Normalizes a name for comparison by trimming it, lowercasing it and passing it through
        /// CmmFunction.removeSignVietnamese. Null or empty input is returned as it is.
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
        /// Runs when the dialog from ShowGoogleCustom closes, since that dialog registers this
        /// fragment as its listener. It toggles the soft keyboard for the root view's window.
        /// </summary>
        public void OnDismiss(IDialogInterface dialog)
        {
            if (dialog != null)
            {
                var imm3 = (Android.Views.InputMethods.InputMethodManager)myActivity.GetSystemService(Context.InputMethodService);
                imm3.ToggleSoftInputFromWindow(_rootView.WindowToken, global::Android.Views.InputMethods.ShowSoftInputFlags.Forced, global::Android.Views.InputMethods.HideSoftInputFlags.None);
            }
        }


        /// <summary>
        /// Opens a top-aligned dialog, as wide as the screen minus 50 pixels, with an
        /// AutoCompleteTextView fed by PlacesAutoCompleteAdapter; the field's current text becomes
        /// the hint. When the adapter raises Details, DissmissDiglog applies the chosen address.
        /// The field is re-enabled in finally as soon as the dialog is shown, because Show does not
        /// wait for the user.
        /// </summary>
        public void ShowGoogleCustom(EditText btn)
        {
            try
            {
                btn.Enabled = false;
                View google = _inflater.Inflate(Resource.Layout.dialog_googleplace, null);
                
                AutoCompleteTextView autoCompView = (AutoCompleteTextView)google.FindViewById(Resource.Id.autoCompleteTextView1);
                PlacesAutoCompleteAdapter placesAutoCompleteAdapter = new PlacesAutoCompleteAdapter(google.Context, Resource.Layout.list_address);
                autoCompView.Adapter = placesAutoCompleteAdapter;

                // Focus and a forced soft keyboard are requested before the dialog is shown.
                autoCompView.RequestFocus();
                var imm3 = (Android.Views.InputMethods.InputMethodManager)myActivity.GetSystemService(Context.InputMethodService);
                imm3.ToggleSoftInputFromWindow(_rootView.WindowToken, global::Android.Views.InputMethods.ShowSoftInputFlags.Forced, global::Android.Views.InputMethods.HideSoftInputFlags.None);

                Dialog show = new Dialog(_rootView.Context);
                if (!string.IsNullOrEmpty(btn.Text))
                {
                    autoCompView.Hint = btn.Text;
                }
                show.RequestWindowFeature(1);
                show.SetContentView(google);
                show.SetCancelable(true);
                var lWindowParams = show.Window.Attributes;
                lWindowParams.Gravity = GravityFlags.Top | GravityFlags.CenterHorizontal;
                lWindowParams.Width = Resources.DisplayMetrics.WidthPixels - 50;
                show.Window.Attributes = lWindowParams;

                google.SetOnTouchListener(myActivity);
                show.SetOnDismissListener(this);
                show.Show();
                placesAutoCompleteAdapter.Details += (ss, v) =>
                {
                    DissmissDiglog(show, v, btn, google);
                };
            }
            catch (Exception e)
            {

            }
            finally
            {
                btn.Enabled = true;
            }
           
        }

        /// <summary>
        /// Applies a picked AddressInfo: field text, order address, province through GetDB,
        /// latitude and longitude. It then hides the keyboard and closes the dialog. A null dialog
        /// means nothing is applied.
        /// </summary>
        private void DissmissDiglog(Dialog dig, AddressInfo addressInfo, EditText add, View v)
        {
            if(dig != null)
            {
                add.Text = addressInfo.Address;
                order.Address = addressInfo.Address;
                GetDB(addressInfo.ProvineName);
                order.AdLat = addressInfo.lat;
                order.AdLong = addressInfo.lng;
                myActivity.hideSoftKeyboard(v);
                dig.Dismiss();
                dig.Dispose();

            }
        }

        #region Event
        /// <summary>
        /// Copies the label at the picker's current index into the time field and dismisses the
        /// dialog held in dig. The button is disabled during this and re-enabled in finally.
        /// </summary>
        private void BtnTimeFinish_Click(NumberPicker sender, View e, Button btn, EditText edit)
        {
            btn.Enabled = false;
            try
            {
                // GetDisplayedValues returns the labels set in SetTime_Click, so Value indexes
                // straight into them.
                edit.Text = sender.GetDisplayedValues()[sender.Value];
                DismissPopup(e, dig);
            }
            catch (Exception ex)
            {

            }
            finally
            {
                btn.Enabled = true;
            }
        }

        /// <summary>
        /// A tap on the start-date row in justOne mode returns to the calendar screen.
        /// </summary>
        private void LayoutStartDates_Click(object sender, EventArgs e)
        {
            try
            {
                if (justOne)
                {
                    if (myActivity != null)
                    {
                        myActivity.BackFragment("calendar");
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Loads the BeanService whose ID equals order.ServiceId with a parameterized query and
        /// opens its description fragment. If no row is found or any error occurs, the screen stays
        /// unchanged.
        /// </summary>
        private void ImgInfoOrder_Click(object sender, EventArgs e)
        {
            try
            {
                BeanService service = new BeanService();
                SQLite.SQLiteConnection connection = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                var query = "SELECT * FROM BeanService where BeanService.ID = ? ";
                List<BeanService> getListService = connection.Query<BeanService>(query, new object[] { order.ServiceId });
                connection.Close();
                if (getListService != null && getListService.Count > 0)
                {
                    DescriptionServiceFragment service1Fragment = new DescriptionServiceFragment(null, obj, getListService[0], true);
                    myActivity.ShowFragment(FragmentManager, service1Fragment, "descriptionService", 0);
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void TxtTimeWork_Click(EditText txtWorkerIDDate)
        {
        }

        /// <summary>
        /// Opens the end-date picker on the field's current date, parsed in the language's format,
        /// or on tempDateChoosen2 when the field is empty. The chosen date is written back in that
        /// same format.
        /// </summary>
        private void End_Click(EditText txtWorkerIDDate)
        {
            if (CmmVariable.sysConfig.LangCode == "VN")
            {
                if (!string.IsNullOrEmpty(txtWorkerIDDate.Text))
                {
                    var format = CmmVariable.M_WorkDateFormatDayVN;
                    tempDateChoosen2 = DateTime.ParseExact(txtWorkerIDDate.Text.Trim(), format, new CultureInfo("vi-VN"));
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(txtWorkerIDDate.Text))
                {
                    tempDateChoosen2 = DateTime.ParseExact(txtWorkerIDDate.Text.Trim(), CmmVariable.M_WorkDateFormatDay, new CultureInfo("en-US"));
                }
            }

            DateMaxFragment frag = DateMaxFragment.NewInstance(delegate (DateTime time)
            {
                if (CmmVariable.sysConfig.LangCode == "VN")
                {
                    txtWorkerIDDate.Text = time.Date.ToString(CmmVariable.M_WorkDateFormatDayVN);
                }
                else
                {
                    txtWorkerIDDate.Text = time.Date.ToString(CmmVariable.M_WorkDateFormatDay);
                }
            }, tempDateChoosen2);
            frag.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// In justOne mode returns to the calendar, falling through to the picker only if
        /// myActivity is null. Otherwise it opens the start-date picker on the field's date or
        /// tempDateChoosen.
        /// </summary>
        private void DateWork_Click(EditText txtWorkerIDDate)
        {
            if (justOne)
            {
                if (myActivity != null)
                {
                    myActivity.BackFragment("calendar");
                    return;
                }
            }
            if (CmmVariable.sysConfig.LangCode == "VN")
            {
                if (!string.IsNullOrEmpty(txtWorkerIDDate.Text))
                {
                    var format = CmmVariable.M_WorkDateFormatDayVN;
                    tempDateChoosen = DateTime.ParseExact(txtWorkerIDDate.Text.Trim(), format, new CultureInfo("vi-VN"));
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(txtWorkerIDDate.Text))
                {
                    tempDateChoosen = DateTime.ParseExact(txtWorkerIDDate.Text.Trim(), CmmVariable.M_WorkDateFormatDay, new CultureInfo("en-US"));
                }
            }

            DateMinFragment frag = DateMinFragment.NewInstance(delegate (DateTime time)
            {
                if (CmmVariable.sysConfig.LangCode == "VN")
                {
                    txtWorkerIDDate.Text = time.Date.ToString(CmmVariable.M_WorkDateFormatDayVN);
                }
                else
                {
                    txtWorkerIDDate.Text = time.Date.ToString(CmmVariable.M_WorkDateFormatDay);
                }
                // The picked value is kept for OnScrollStateChange, which clamps the time picker
                // only after a start date has been chosen here.
                tempStartDate = time;

            }, tempDateChoosen, _rootView);
            frag.Show(FragmentManager, DatePickerFragment.TAG);

        }

        private void TxtAddress_Click(object sender, EventArgs e)
        {
            CallPlaceAutocompleteActivityIntent();
        }

        /// <summary>
        /// Returns to the previous fragment on the UI thread.
        /// </summary>
        private void ImgBackReq_Click(object sender, EventArgs e)
        {
            try
            {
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
        /// Shows the processing dialog, waits 700 ms, then opens OrderService2Fragment with only
        /// the order and without running ColectData. The dialog is hidden in finally.
        /// </summary>
        private async void BtnRegNext_Click(object sender, EventArgs e)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", Activity, false);
                await Task.Delay(700);
                myActivity.RunOnUiThread(() =>
                {
                    OrderService2Fragment fragment = new OrderService2Fragment(order);
                    myActivity.ShowFragment(FragmentManager, fragment, "orderService2", 0);
                });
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
        /// Shows the weekday and end-date section only while periodic is checked.
        /// </summary>
        private void CbPeriodic_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if (e.IsChecked)
            {
                layoutPrieoc.Visibility = ViewStates.Visible;
            }
            else
            {
                layoutPrieoc.Visibility = ViewStates.Gone;
            }
        }

      

        /// <summary>
        /// Once a start date has been picked and its value is not later than now, the picker is
        /// pushed back to currentPos whenever the user scrolls below it. For example, with a start
        /// picked at 08:00 today, the time now 11:00 and currentPos 17, scrolling to 12 snaps back
        /// to 17. With no picked date, or one in the future, any slot is allowed.
        /// </summary>
        public void OnScrollStateChange(NumberPicker view, [GeneratedEnum] NumberPickerScrollState scrollState)
        {
            if (Math.Round((tempStartDate - DateTime.MinValue).TotalSeconds,0) > 0)
            {
                if (Math.Round((tempStartDate - DateTime.Now).TotalSeconds, 0) <= 0&&view.Value < currentPos)
                {
                    view.Value = currentPos;
                }
            }
        }

        #endregion
    }
}
