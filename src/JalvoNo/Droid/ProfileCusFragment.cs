/*
 * Shows and edits the signed-in user's profile, filling the views from CmmVariable.sysConfig when
 * the view is created. A single header button switches between view mode and edit mode, and its
 * text holds the mode: EditInfo enables the fields when the text equals the edit title and saves
 * otherwise, and CancelEdit restores the edit title. The address comes from the Places
 * autocomplete screen. OnActivityResult puts its address, coordinates and a province found by
 * reverse geocoding into the shared user object, and the birthday comes from a date picker.
 * ColectData sends user with the list of changed column names to ProviderUser.ChangeUserInfo off
 * the UI thread. On success it copies the values back into sysConfig and writes the settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common.Apis;
using Android.Gms.Location.Places;
using Android.Gms.Location.Places.UI;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid;
using JalvoNo.Droid.Code.Class;
using JalvoNo.Droid.Code.Fragment;

namespace JalvoNo.Droid
{
    public class ProfileCusFragment : Android.App.Fragment
    {
        View _rootView;
        MainActivity myActivity;
        /// <summary>
        /// Spinner items; index 0 stands for Gender true and index 1 for false, as CancelEdit and
        /// ColectData map them.
        /// </summary>
        static string[] lstGender = new String[] { "Nam", "Nữ" };
        EditText txtAndressPro;
        /// <summary>
        /// Starts empty and is filled only by OnActivityResult and ColectData; it is sent together
        /// with the list of column names that were set.
        /// </summary>
        BeanUser user = new BeanUser();
        /// <summary>
        /// Date the picker opens on; it stays at the fragment's creation time while the birthday
        /// field is empty.
        /// </summary>
        DateTime tempDateChoosen = DateTime.Now;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.profilecusfragment, null);

                ImageView imgBackPro = _rootView.FindViewById<ImageView>(Resource.Id.imgBackPro);
                ImageView imgAvatarPro = _rootView.FindViewById<ImageView>(Resource.Id.imgAvatarPro);
                TextView txtPhonePro = _rootView.FindViewById<TextView>(Resource.Id.txtPhonePro);
                TextView txtNamePro = _rootView.FindViewById<TextView>(Resource.Id.txtNamePro);
                // The phone number is shown in the txtPhone edit box instead, which is made
                // non-focusable so it cannot be typed into.
                txtPhonePro.Visibility = ViewStates.Gone;
                Spinner cbGenderPro = _rootView.FindViewById<Spinner>(Resource.Id.cbGenderPro);
                ArrayAdapter adapterLang = new ArrayAdapter(_rootView.Context, Resource.Drawable.spinnerlayout, lstGender);
                adapterLang.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                cbGenderPro.Adapter = adapterLang;

                EditText txtPhone = _rootView.FindViewById<EditText>(Resource.Id.txtPhone);
                txtPhone.Focusable = false;


                Button btnChangePassPro = _rootView.FindViewById<Button>(Resource.Id.btnChangePassPro);
                EditText txtBirthdayPro = _rootView.FindViewById<EditText>(Resource.Id.txtBirthdayPro);
                txtAndressPro = _rootView.FindViewById<EditText>(Resource.Id.txtAndressPro);
                EditText txtEmailPro = _rootView.FindViewById<EditText>(Resource.Id.txtEmailPro);
                TextView imgSaveProfilePro = _rootView.FindViewById<TextView>(Resource.Id.imgSaveProfilePro);
                // This title also marks view mode, and EditInfo compares the button text against
                // it.
                imgSaveProfilePro.Text = CmmFunction.getTitle("PROFILEINFO_LB_TEXT12", "Sửa");

                imgBackPro.Click += IconRegMenuLeft_Click;
                txtAndressPro.Click += TxtAndressPro_Click;
                // The lambda passes the field itself, so the picker callback can write the chosen
                // date back into it.
                txtBirthdayPro.Click += delegate (object s, EventArgs v)
                 {
                     TxtBirthdayPro_Click(txtBirthdayPro);
                 };
                // Fills the views from sysConfig before any handler can run.
                SetData(txtNamePro, txtPhone, imgAvatarPro, txtBirthdayPro, txtEmailPro, txtAndressPro);

                imgSaveProfilePro.Click += delegate (object s, EventArgs v)
                {
                    EditInfo(txtBirthdayPro, txtEmailPro, txtPhone, imgSaveProfilePro, cbGenderPro);
                };
                _rootView.SetOnTouchListener(myActivity);
                // This button's click opens the sign-out confirmation.
                btnChangePassPro.Click += BtnSignOutPro_Click;
                // Puts the screen into view mode (edit title, black phone text, gender from
                // sysConfig); SetStatusEdit(false) then disables the editable fields.
                CancelEdit(txtPhone, imgSaveProfilePro, cbGenderPro);
                SetStatusEdit(false, txtBirthdayPro, txtEmailPro, cbGenderPro);
                CmmDroidFunction.SetTitleToView(_rootView);
                // Non-focusable fields take no keyboard input, so a tap only runs their click
                // handlers, which open the autocomplete screen or the date picker.
                txtAndressPro.Focusable = false;
                txtBirthdayPro.Focusable = false;
                return _rootView;
            }
            catch (Exception e)
            {
                CmmFunction.logErr(e, "view ProfileCus", "");
            }
            return null;
        }

        /// <summary>
        /// Reverse-geocodes one address for the point. When a BeanProvince title matches that
        /// address's AdminArea after both are normalized by DecodeString, it stores that province's
        /// ID in order.ProvinceId; with no match, ProvinceId keeps its value.
        /// </summary>
        void GetDB(double lat, double longs, BeanUser order)
        {

            Geocoder gc = new Geocoder(_rootView.Context);
            var add = gc.GetFromLocation(lat, longs, 1);
            string ad1 = add[0].GetAddressLine(0);
            string ad2 = add[0].SubAdminArea;
            string state = add[0].AdminArea;
            string country = add[0].CountryName;
            SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
            string sql = "SELECT * FROM BeanProvince";
            List<BeanProvince> lstProvince = conn.Query<BeanProvince>(sql, new object[0]);
            if (lstProvince != null && lstProvince.Count > 0 && !String.IsNullOrEmpty(state))
            {
                var pro = lstProvince.Find(o => DecodeString(o.Title) == DecodeString(state));
                if (pro != null)
                {
                    order.ProvinceId = pro.ID;
                }
            }
        }
        /// <summary>
        /// Normalizes for comparison by trimming, lower-casing and removing Vietnamese diacritics
        /// through removeSignVietnamese; null or empty input is returned unchanged.
        /// </summary>
        string DecodeString(string strValue)
        {
            if (!string.IsNullOrEmpty(strValue))
            {
                strValue = strValue.Trim().ToLower();
                strValue = CmmFunction.removeSignVietnamese(strValue);
            }
            return strValue;
        }
        private void BtnChangePassPro_Click(object sender, EventArgs e)
        {
            try
            {
                JalvoNo.Droid.Code.Fragment.ChangePassFragment change = new Code.Fragment.ChangePassFragment();
                myActivity.ShowFragment(FragmentManager, change, "changePass");

            }
            catch (Exception ex)
            {

            }
        }

        private void BtnSignOutPro_Click(object sender, EventArgs e)
        {
            try
            {
                // The negative button only closes the dialog; the positive one calls SighOut on
                // the activity.
                Android.Support.V7.App.AlertDialog.Builder dialog = new Android.Support.V7.App.AlertDialog.Builder(_rootView.Context);
                dialog.SetTitle(CmmFunction.getTitle("CMM_MESS_SIGNOUT", ""));
                dialog.SetNegativeButton(CmmFunction.getTitle("CMM_BUTTON_NO", ""), delegate
                {

                });
                dialog.SetPositiveButton(CmmFunction.getTitle("MAIN_LB_YES", ""), delegate
                {
                    myActivity.SighOut();
                });
                dialog.Show();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns to view mode; the spinner shows index 0 when sysConfig.Gender is true and index
        /// 1 otherwise.
        /// </summary>
        private void CancelEdit(EditText txtPhone, TextView imgSaveProfilePro, Spinner cb)
        {
            try
            {
                imgSaveProfilePro.Text = CmmFunction.getTitle("PROFILEINFO_LB_TEXT12", "Sửa");
                txtPhone.SetTextColor(Color.Black);
                if (CmmVariable.sysConfig.Gender)
                {
                    cb.SetSelection(0);
                }
                else
                {
                    cb.SetSelection(1);
                }
            }
            catch (Exception e)
            {
            }
        }

        private void EditInfo(EditText txtBirthdayPro, EditText txtEmailPro, EditText txtphone, TextView imgSaveProfilePro, Spinner cb)
        {
            try
            {
                // Button text equal to the edit title means enter edit mode; any other text means
                // save.
                if (imgSaveProfilePro.Text == CmmFunction.getTitle("PROFILEINFO_LB_TEXT12", "Sửa"))
                {
                    imgSaveProfilePro.Text = CmmFunction.getTitle("PROFILEINFO_LB_TEXT13", "Lưu");
                    // Grey phone text marks edit mode; the phone field stays non-focusable and is
                    // not among the fields SetStatusEdit enables.
                    txtphone.SetTextColor(new Color(94, 94, 94));
                    SetStatusEdit(true, txtBirthdayPro, txtEmailPro, cb);

                }
                else
                {
                    // Fields are locked again before the save starts.
                    SetStatusEdit(false, txtBirthdayPro, txtEmailPro, cb);
                    ColectData(imgSaveProfilePro, txtEmailPro, txtAndressPro, txtBirthdayPro, txtphone, cb);



                }
            }
            catch (Exception e)
            {

            }
        }

        private void SetStatusEdit(bool isEdit, EditText txtBirthdayPro, EditText txtEmailPro, Spinner cb)
        {
            txtBirthdayPro.Enabled = isEdit;
            txtEmailPro.Enabled = isEdit;
            // The address field is the fragment's txtAndressPro, not a parameter, so it must be
            // assigned before this runs.
            txtAndressPro.Enabled = isEdit;
            cb.Enabled = isEdit;
        }

        private void TxtAndressPro_Click(object sender, EventArgs e)
        {
            CallPlaceAutocompleteActivityIntent();
        }
        private async void CallPlaceAutocompleteActivityIntent()
        {
            try
            {
                // The dialog covers building the intent; the finally block hides it whether
                // building or starting fails or not.
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                await Task.Run(() =>
                {
                    // Limits suggestions to addresses and opens the overlay mode; the result comes
                    // back through OnActivityResult with PLACE_AUTOCOMPLETE_REQUEST_CODE.
                    AutocompleteFilter typeFilter = new AutocompleteFilter.Builder().SetTypeFilter(AutocompleteFilter.TypeFilterAddress).Build();
                    var intentPlace = new Android.Gms.Location.Places.UI.PlaceAutocomplete.IntentBuilder(Android.Gms.Location.Places.UI.PlaceAutocomplete.ModeOverlay).SetFilter(typeFilter).Build(myActivity);
                    StartActivityForResult(intentPlace, PLACE_AUTOCOMPLETE_REQUEST_CODE);
                });
            }
            catch (Exception e)
            {

            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        public override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            try
            {
                if (requestCode == PLACE_AUTOCOMPLETE_REQUEST_CODE)
                {
                    if ((int)resultCode == (int)Result.Ok)
                    {
                        // The formatted address goes into both user.Address and the field; a
                        // non-empty user.Address later makes ColectData send the address,
                        // coordinate and province columns.
                        var place = PlaceAutocomplete.GetPlace(_rootView.Context, data);
                        if (place != null)
                        {
                            if (!string.IsNullOrEmpty(place.AddressFormatted.ToString()))
                            {
                                user.Address = place.AddressFormatted.ToString();
                                txtAndressPro.Text = place.AddressFormatted.ToString();
                            }
                        }
                        if (place != null)
                        {
                            if (place.LatLng != null)
                            {
                                // Coordinates are narrowed to float through their string form,
                                // then GetDB reverse-geocodes them to set user.ProvinceId.
                                user.AdLat = float.Parse(place.LatLng.Latitude.ToString());
                                user.AdLong = float.Parse(place.LatLng.Longitude.ToString());
                                GetDB(user.AdLat, user.AdLong, user);
                            }
                        }
                    }
                    else if (requestCode == PlaceAutocomplete.ResultError)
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

        private async void ColectData(TextView btnSave, EditText email, EditText andress, EditText birdDay, EditText phone, Spinner cb)
        {
            try
            {
                // gender is the spinner index that matches the stored value: 0 when
                // sysConfig.Gender is true, 1 when it is false.
                int gender = 0;
                if (!CmmVariable.sysConfig.Gender)
                {
                    gender = 1;
                }
                myActivity.hideSoftKeyboard(_rootView);
                // The save button is disabled and a processing dialog is shown until the finally
                // block undoes both.
                btnSave.Enabled = false;
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                // Column names passed with the serialized user to ChangeUserInfo; each is added
                // only when its field has a value or has changed.
                List<string> lstCols = new List<string>();
                // An empty email box leaves Email out of the update.
                if (!String.IsNullOrEmpty(email.Text))
                {
                    user.Email = email.Text;
                    lstCols.Add("Email");
                }
                // user.Address is set only from the autocomplete result, and the four location
                // columns are always sent together.
                if (!String.IsNullOrEmpty(user.Address))
                {
                    lstCols.Add("Address");
                    lstCols.Add("AdLat");
                    lstCols.Add("AdLong");
                    lstCols.Add("ProvinceId");
                }
                // Gender is sent only when the selection differs from the stored value; for
                // example, stored true gives gender 0, and choosing index 1 sets user.Gender to
                // false.
                if (cb.SelectedItemPosition != gender)
                {
                    user.Gender = cb.SelectedItemPosition == 0 ? true : false;
                    lstCols.Add("Gender");
                }
                if (!String.IsNullOrEmpty(birdDay.Text))
                {
                    // The text must match dd/MM/yyyy for VN and M_WorkDateFormatDay otherwise;
                    // 05/03/1990 in VN gives 5 March 1990. A mismatch throws into the catch and
                    // skips the save.
                    user.Birthday = CmmVariable.sysConfig.LangCode == "VN" ? DateTime.ParseExact(birdDay.Text.Trim(), "dd/MM/yyyy", new System.Globalization.CultureInfo("vi-VN")) : DateTime.ParseExact(birdDay.Text.Trim(), CmmVariable.M_WorkDateFormatDay, new System.Globalization.CultureInfo("en-US"));
                    lstCols.Add("Birthday");
                }
                // The ID comes from the stored settings, so the update targets the signed-in user.
                user.ID = CmmVariable.sysConfig.UserId;
                var _user = Newtonsoft.Json.JsonConvert.SerializeObject(user);
                ProviderUser pro = new ProviderUser();
                bool result = false;
                // ChangeUserInfo runs on a worker thread, and result is read after the await.
                await Task.Run(() =>
                {
                    result = pro.ChangeUserInfo(_user, lstCols);
                });
                if (result)
                {
                    // On success sysConfig mirrors the screen, including the address text and the
                    // gender selection, and writeSetting persists it.
                    CmmVariable.sysConfig.Gender = (cb.SelectedItemPosition == 0 ? true : false);
                    CmmVariable.sysConfig.Address = andress.Text;
                    if (!String.IsNullOrEmpty(birdDay.Text))
                    {
                        if (CmmVariable.sysConfig.LangCode == "VN")
                        {
                            CmmVariable.sysConfig.Birthday = DateTime.ParseExact(birdDay.Text.Trim(), "dd/MM/yyyy", new System.Globalization.CultureInfo("vi-VN"));
                        }
                        else
                        {

                            CmmVariable.sysConfig.Birthday = DateTime.ParseExact(birdDay.Text.Trim(), CmmVariable.M_WorkDateFormatDay, new System.Globalization.CultureInfo("en-US"));
                        }
                    }
                    CmmVariable.sysConfig.Email = email.Text;
                    CmmFunction.writeSetting();
                    myActivity.RunOnUiThread(() =>
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("PROFILEINFO_LB_TEXT9", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                    });

                }
                else
                {
                    myActivity.RunOnUiThread(() =>
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    });
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                // Returns to view mode and re-enables the button after success, failure or an
                // exception.
                CancelEdit(phone, btnSave, cb);
                CmmDroidFunction.hideProcessingDialog();
                btnSave.Enabled = true;
            }
        }

        /// <summary>
        /// Forward-geocodes the address and stores the first result's coordinates in user only if
        /// both are non-zero. It returns false for empty input, no result, zero coordinates or a
        /// geocoder exception.
        /// </summary>
        private bool SetLatLongByAndress(string andress)
        {
            try
            {
                if (!String.IsNullOrEmpty(andress))
                {
                    try
                    {
                        Geocoder gc = new Geocoder(_rootView.Context);
                        var add = gc.GetFromLocationName(andress, 1);
                        if (add.Count > 0 && add[0].Latitude != 0 && add[0].Longitude != 0)
                        {
                            user.AdLat = float.Parse(add[0].Latitude.ToString());
                            user.AdLong = float.Parse(add[0].Longitude.ToString());
                            return true;
                        }
                    }
                    catch
                    {
                        return false;
                    }


                }
            }
            catch (Exception e)
            {
                CmmFunction.logErr(e, "Lỗi khi setlatlong", "");
            }
            return false;
        }

        private void TxtBirthdayPro_Click(EditText txtBirthdayPro)
        {

            // Seeds the picker from the current text with the same per-language format that
            // ColectData uses; an empty field keeps the previous tempDateChoosen.
            if (CmmVariable.sysConfig.LangCode == "VN")
            {
                if (!String.IsNullOrEmpty(txtBirthdayPro.Text))
                {
                    tempDateChoosen = DateTime.ParseExact(txtBirthdayPro.Text.Trim(), "dd/MM/yyyy", new System.Globalization.CultureInfo("vi-VN"));
                }
            }
            else
            {

                if (!String.IsNullOrEmpty(txtBirthdayPro.Text))
                {
                    tempDateChoosen = DateTime.ParseExact(txtBirthdayPro.Text.Trim(), CmmVariable.M_WorkDateFormatDay, new System.Globalization.CultureInfo("en-US"));
                }
            }

            // The callback writes the chosen date in the language's format, so ColectData can
            // parse it back.
            var frag = JalvoNo.Droid.Code.Fragment.DatePickerFragment.NewInstance(time =>
            {
                if (CmmVariable.sysConfig.LangCode == "VN")
                {
                    txtBirthdayPro.Text = time.Date.ToString("dd/MM/yyyy");
                }
                else
                {
                    txtBirthdayPro.Text = time.Date.ToString(CmmVariable.M_WorkDateFormatDay);
                }

            }, tempDateChoosen);


            frag.Show(FragmentManager, JalvoNo.Droid.Code.Fragment.DatePickerFragment.TAG);
        }

        private void SetData(TextView fullName, EditText phone, ImageView imgAvatarPro, EditText birddate, EditText emailinfo, EditText andress)
        {
            try
            {
                fullName.Text = CmmVariable.sysConfig.DisplayName;
                phone.Text = CmmVariable.sysConfig.Mobile;
                // Birthday is nullable, and the field stays empty when it has no value; VN
                // displays it with M_WorkDateFormatDayVN.
                if (CmmVariable.sysConfig.Birthday != null)
                {
                    var birth = CmmVariable.sysConfig.Birthday;
                    birddate.Text = CmmVariable.sysConfig.LangCode == "VN" ? birth.Value.ToString(CmmVariable.M_WorkDateFormatDayVN) : birth.Value.ToString(CmmVariable.M_WorkDateFormatDay);
                }
                emailinfo.Text = CmmVariable.sysConfig.Email;
                andress.Text = CmmVariable.sysConfig.Address;
                SetAvatar(imgAvatarPro);
            }
            catch (Exception e)
            {
                CmmFunction.logErr(e, "Lỗi setdata trang profile", "");
            }
        }

        private void SetAvatar(ImageView imgAvatarPro)
        {
            try
            {
                // Uses the saved avatar file when it exists, loaded with the screen width and
                // height and rounded by getRoundedShape with 120 and 110; otherwise it shows the
                // icon_avatar drawable.
                if (File.Exists(CmmVariable.M_AvatarCus))
                {
                    int _height = Resources.DisplayMetrics.HeightPixels;
                    int wid = Resources.DisplayMetrics.WidthPixels;
                    var imageBitmap = BitmapHelpers.LoadAndResizeBitmap(CmmVariable.M_AvatarCus, wid, _height);
                    imgAvatarPro.SetImageBitmap(BitmapHelpers.getRoundedShape(imageBitmap, 120, 110));
                }
                else
                {
                    imgAvatarPro.SetImageResource(Resource.Drawable.icon_avatar);
                }
            }
            catch (Exception e)
            {
                CmmFunction.logErr(e, "Lỗi set avatar", "");
            }
        }
        private void IconRegMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes back through MainActivity.BackFragment on the UI thread.
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment();
                });

            }
            catch (Exception ex)
            {

            }
        }
        public override void OnDestroyView()
        {
            // Drops view and activity references so the destroyed view hierarchy is not kept
            // alive.
            txtAndressPro = null;
            myActivity = null;
            _rootView = null;
            base.OnDestroyView();
        }
        /// <summary>
        /// Request code that OnActivityResult matches to recognize the autocomplete result.
        /// </summary>
        int PLACE_AUTOCOMPLETE_REQUEST_CODE = 1;
    }
}
