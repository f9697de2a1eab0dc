/*
 * Runs the six-box one-time-code screen for a user handed in through the constructor or restored
 * from the saved Bundle, together with a flag string and the hash to check against. Focus is gated
 * so only one box takes input at a time: each NextFocus handler keeps one character, unlocks the
 * next box and locks the earlier ones, and XoaOTP resets them all. next joins the six characters
 * and compares their hash with _Opt. On a match it confirms with ProviderUser, copies the returned
 * account into CmmVariable.sysConfig, refreshes local data and opens a screen chosen by flgResult.
 * RequestOTP asks the server again and replaces flgResult, _Opt and the user ID, so later checks
 * in next use the newer values.
 */
using System;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Refractored.Controls;
using Alnefen.Class;
using System.Threading.Tasks;
using static Android.Views.View;
using Android.Content;
using Alnefen.DataProvider;
using Alnefen.Bean;
using Android.Support.V7.App;
using Alnefen.Droid.Code.Class;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net.Http;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Both constructors are needed: Android recreates a fragment through the parameterless one,
    /// and the state then comes only from the Bundle read in OnCreate.
    /// </summary>
    public class NhapOTPFragment: Android.App.Fragment
    {
        MainActivity myActivity;
        View _rootView;
        LinearLayout nhap;
        TextView tv_tieptheo, tv_wellcome,tv_guilaiOTP, tv_sdt, tv_xoa;
        EditText edt_otp1, edt_otp2, edt_otp3, edt_otp4, edt_otp5, edt_otp6;
        ImageView img_back;
        /// <summary>
        /// Account being verified; OnCreateView reads its Mobile, so it must be set by the
        /// constructor or restored in OnCreate before the view is built.
        /// </summary>
        BeanUser _userResult;
        /// <summary>
        /// The value "0" hides tv_wellcome, confirms with "0" and then opens
        /// NhapThongTinTkFragment; any other value confirms with "1" and opens MainFragment.
        /// </summary>
        string flgResult;
        /// <summary>
        /// Expected hash of the code; next compares CmmFunction.GetMd5Hash of the typed characters
        /// against it, so the typed code itself is never compared directly.
        /// </summary>
        string _Opt;
        public NhapOTPFragment()
        {
        }

        public NhapOTPFragment(BeanUser userResult,string flgResult,string opt)
        {
            _userResult = userResult;
            this.flgResult = flgResult;
            _Opt = opt;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Restores only when no user came through the constructor, which is the recreation
            // case; a fragment built with arguments keeps its constructor values even if a Bundle
            // is present.
            if (_userResult == null && savedInstanceState != null && savedInstanceState.ContainsKey("userResult"))
            {
                _userResult = JsonConvert.DeserializeObject<BeanUser>(savedInstanceState.GetString("userResult"));
                flgResult = savedInstanceState.GetString("flgResult");
                _Opt = savedInstanceState.GetString("opt");
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Nothing is written without a user, so OnCreate's ContainsKey check then fails and
            // _userResult stays null.
            if (_userResult != null)
            {
                outState.PutString("userResult", JsonConvert.SerializeObject(_userResult));
                outState.PutString("flgResult", flgResult);
                outState.PutString("opt", _Opt);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The cast assumes the host is MainActivity; its hideSoftKeyboard, ShowFragment,
            // BackFragment and touch listener are used further on.
            myActivity = (MainActivity)Activity;

            // Inflate the layout for this fragment
            _rootView = inflater.Inflate(Resource.Layout.AA03_nhapotp, null);

            tv_tieptheo = _rootView.FindViewById<TextView>(Resource.Id.tv_tieptheo);

            edt_otp1 = _rootView.FindViewById<EditText>(Resource.Id.edt_otp1);
            edt_otp2 = _rootView.FindViewById<EditText>(Resource.Id.edt_otp2);
            edt_otp3 = _rootView.FindViewById<EditText>(Resource.Id.edt_otp3);
            edt_otp4 = _rootView.FindViewById<EditText>(Resource.Id.edt_otp4);
            edt_otp5 = _rootView.FindViewById<EditText>(Resource.Id.edt_otp5);
            edt_otp6 = _rootView.FindViewById<EditText>(Resource.Id.edt_otp6);

            img_back = _rootView.FindViewById<ImageView>(Resource.Id.img_back);

            tv_wellcome = _rootView.FindViewById<TextView>(Resource.Id.tv_wellcome);
            tv_guilaiOTP = _rootView.FindViewById<TextView>(Resource.Id.tv_guilaiOTP);
            tv_sdt = _rootView.FindViewById<TextView>(Resource.Id.tv_sdt);
            tv_xoa = _rootView.FindViewById<TextView>(Resource.Id.tv_xoa);
            nhap = _rootView.FindViewById<LinearLayout>(Resource.Id.nhap);

            // Throws NullReferenceException if _userResult was neither passed in nor restored.
            tv_sdt.Text = _userResult.Mobile;

            if(flgResult == "0")
            {
                tv_wellcome.Visibility = ViewStates.Invisible;
            }

            // Only the first box starts focusable; the others are unlocked one at a time by the
            // NextFocus handlers, which keeps entry in box order.
            edt_otp1.Focusable = true;
            edt_otp1.FocusableInTouchMode = true;
            edt_otp2.Focusable = false;
            edt_otp2.FocusableInTouchMode = false;
            edt_otp3.Focusable = false;
            edt_otp3.FocusableInTouchMode = false;
            edt_otp4.Focusable = false;
            edt_otp4.FocusableInTouchMode = false;
            edt_otp5.Focusable = false;
            edt_otp5.FocusableInTouchMode = false;
            edt_otp6.Focusable = false;
            edt_otp6.FocusableInTouchMode = false;
            edt_otp1.TextChanged += NextFocus1;
            edt_otp2.TextChanged += NextFocus2;
            edt_otp3.TextChanged += NextFocus3;
            edt_otp4.TextChanged += NextFocus4;
            edt_otp5.TextChanged += NextFocus5;
            edt_otp6.TextChanged += NextFocus6;
            // nhap covers the boxes until tapped; tv_xoa shows it again.
            nhap.Click += OTP;

            img_back.Click += back;
            tv_tieptheo.Click += next;
            tv_guilaiOTP.Click += RequestOTP;
            tv_xoa.Click += XoaOTP;

            _rootView.SetOnTouchListener(myActivity);
            return _rootView;
        }


        /// <summary>
        /// Hides the cover, makes the first box focusable and focuses it, then forces the soft
        /// keyboard up. ShowSoftInput is aimed at tv_tieptheo, and ToggleSoftInput with Forced then
        /// switches the keyboard's state.
        /// </summary>
        private void OTP(object sender, EventArgs e)
        {
            nhap.Visibility = ViewStates.Invisible;
            edt_otp1.Focusable = true;
            edt_otp1.FocusableInTouchMode = true;
            edt_otp1.RequestFocus();
            InputMethodManager imm = (InputMethodManager)myActivity.GetSystemService(Context.InputMethodService);
            imm.ShowSoftInput(tv_tieptheo, Android.Views.InputMethods.ShowFlags.Forced);
            imm.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, HideSoftInputFlags.None);

        }

        /// <summary>
        /// Puts the screen back into the state OnCreateView leaves it in. Clearing each box raises
        /// its TextChanged handler, which unlocks the following box, so the focus flags are set
        /// after all six are cleared to override those changes. The cover is then shown again.
        /// </summary>
        private void XoaOTP(object sender, EventArgs e)
        {
            edt_otp1.Text = null;
            edt_otp2.Text = null;
            edt_otp3.Text = null;
            edt_otp4.Text = null;
            edt_otp5.Text = null;
            edt_otp6.Text = null;

            edt_otp1.Focusable = true;
            edt_otp1.FocusableInTouchMode = true;
            edt_otp2.Focusable = false;
            edt_otp2.FocusableInTouchMode = false;
            edt_otp3.Focusable = false;
            edt_otp3.FocusableInTouchMode = false;
            edt_otp4.Focusable = false;
            edt_otp4.FocusableInTouchMode = false;
            edt_otp5.Focusable = false;
            edt_otp5.FocusableInTouchMode = false;
            edt_otp6.Focusable = false;
            edt_otp6.FocusableInTouchMode = false;
            nhap.Visibility = ViewStates.Visible;
        }


        /// <summary>
        /// Runs on every change to the first box, including the change made when XoaOTP clears it.
        /// The second box is unlocked even on an empty edit; the first box is locked once it holds
        /// a character.
        /// </summary>
        private void NextFocus1(object sender, TextChangedEventArgs e)
        {
            edt_otp2.Focusable = true;
            edt_otp2.FocusableInTouchMode = true;
            if (edt_otp1.Text.Trim().Length > 0)
            {
                if (edt_otp1.Text.Trim().Length > 1)
                {
                    // Keeps only the last character: typing "5" then "7" gives "57", and Remove(0,
                    // 2 - 1) leaves "7". The assignment raises TextChanged again, and that pass
                    // sees a single character, so it does not trim a second time.
                    edt_otp1.Text = edt_otp1.Text.Trim().Remove(0, edt_otp1.Text.Trim().Length - 1);
                }
                edt_otp1.Focusable = false;
                edt_otp1.FocusableInTouchMode = false;

            }

        }

        /// <summary>
        /// Same pattern as NextFocus1, shifted one box along: the next box is unlocked, and the
        /// earlier boxes are locked so focus can't move back to them.
        /// </summary>
        private void NextFocus2(object sender, TextChangedEventArgs e)
        {
            edt_otp3.Focusable = true;
            edt_otp3.FocusableInTouchMode = true;
            edt_otp1.Focusable = false;
            edt_otp1.FocusableInTouchMode = false;

            if (edt_otp2.Text.Trim().Length > 0)
            {

                if (edt_otp2.Text.Trim().Length > 1)
                {
                    edt_otp2.Text = edt_otp2.Text.Trim().Remove(0, edt_otp2.Text.Trim().Length - 1);
                }
                edt_otp2.Focusable = false;

                edt_otp1.Focusable = false;
                edt_otp1.FocusableInTouchMode = false;

            }

        }
        private void NextFocus3(object sender, TextChangedEventArgs e)
        {
            edt_otp4.Focusable = true;
            edt_otp4.FocusableInTouchMode = true;
            edt_otp1.Focusable = false;
            edt_otp1.FocusableInTouchMode = false;

            if (edt_otp3.Text.Trim().Length > 0)
            {
                if (edt_otp3.Text.Trim().Length > 1)
                {
                    edt_otp3.Text = edt_otp3.Text.Trim().Remove(0, edt_otp3.Text.Trim().Length - 1);
                }
                edt_otp3.Focusable = false;

                edt_otp1.Focusable = false;
                edt_otp1.FocusableInTouchMode = false;
                edt_otp2.Focusable = false;
                edt_otp2.FocusableInTouchMode = false;


            }
        }
        private void NextFocus4(object sender, TextChangedEventArgs e)
        {
            edt_otp5.Focusable = true;
            edt_otp5.FocusableInTouchMode = true;
            edt_otp1.Focusable = false;
            edt_otp1.FocusableInTouchMode = false;

            if (edt_otp4.Text.Trim().Length > 0)
            {

                if (edt_otp4.Text.Trim().Length > 1)
                {
                    edt_otp4.Text = edt_otp4.Text.Trim().Remove(0, edt_otp4.Text.Trim().Length - 1);
                }
                edt_otp4.Focusable = false;

                edt_otp1.Focusable = false;
                edt_otp1.FocusableInTouchMode = false;
                edt_otp2.Focusable = false;
                edt_otp2.FocusableInTouchMode = false;
                edt_otp3.Focusable = false;
                edt_otp3.FocusableInTouchMode = false;


            }
        }
        private void NextFocus5(object sender, TextChangedEventArgs e)
        {
            edt_otp6.Focusable = true;
            edt_otp6.FocusableInTouchMode = true;
            edt_otp1.Focusable = false;
            edt_otp1.FocusableInTouchMode = false;

            if (edt_otp5.Text.Trim().Length > 0)
            {
                if (edt_otp5.Text.Trim().Length > 1)
                {
                    edt_otp5.Text = edt_otp5.Text.Trim().Remove(0, edt_otp5.Text.Trim().Length - 1);
                }
                edt_otp5.Focusable = false;

                edt_otp1.Focusable = false;
                edt_otp1.FocusableInTouchMode = false;
                edt_otp2.Focusable = false;
                edt_otp2.FocusableInTouchMode = false;
                edt_otp3.Focusable = false;
                edt_otp3.FocusableInTouchMode = false;
                edt_otp4.Focusable = false;
                edt_otp4.FocusableInTouchMode = false;
                edt_otp6.Focusable = true;
                edt_otp6.FocusableInTouchMode = true;

            }
        }
        /// <summary>
        /// Last box, so nothing is unlocked. Once it holds a character, the keyboard is hidden
        /// using tv_tieptheo's window token, leaving the user to tap tv_tieptheo to submit.
        /// </summary>
        private void NextFocus6(object sender, TextChangedEventArgs e)
        {
            edt_otp1.Focusable = false;
            edt_otp1.FocusableInTouchMode = false;

            if (edt_otp6.Text.Trim().Length > 0)
            {
                if (edt_otp6.Text.Trim().Length > 1)
                {
                    edt_otp6.Text = edt_otp6.Text.Trim().Remove(0, edt_otp6.Text.Trim().Length - 1);
                }
                edt_otp6.Focusable = false;
                InputMethodManager imm = (InputMethodManager)myActivity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(tv_tieptheo.WindowToken, HideSoftInputFlags.None);

            }
        }
        /// <summary>
        /// Registers the same user again on a background thread and, when the reply can be parsed,
        /// overwrites flgResult, _Opt and the user ID for the next submission.
        /// </summary>
        private async void RequestOTP(object sender, EventArgs e)
        {
            try
            {
                ProviderUser pro = new ProviderUser();

                await Task.Run(() =>
                {
                    BeanUser userResult = new BeanUser();
                    // The reply is '|'-separated. For "SUCCESS|1|H|42" the code takes result
                    // "SUCCESS", flag "1", hash "H" and ID "42". A reply with two or fewer parts
                    // leaves the fields unchanged and is compared whole against "SUCCESS".
                    string result = pro.RegistUser(_userResult, ref userResult);

                    string[] str = result.Split('|');
                    string cID = "";
                    if (str.Length > 2)
                    {
                        result = str[0];
                        flgResult = str[1];
                        _Opt = str[2];
                        // With exactly three parts, the user's current ID is kept.
                        cID = str.Length > 3 ? str[3] : _userResult.ID;
                        _userResult.ID = cID;
                    }
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (result == "SUCCESS")
                        {
                            // The Task.Run body runs off the UI thread, so the dialog is posted
                            // back to it; any result other than SUCCESS shows nothing.
                            myActivity.RunOnUiThread(() =>
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(_rootView.Context);
                                builder.SetNegativeButton("Đóng", delegate (object senderAlert, DialogClickEventArgs args)
                                {
                                });
                                builder.SetTitle(CmmFunction.getTitle("TITLE_ERROR", ""));
                                builder.SetMessage("Mã OTP đã được gửi qua tin nhắn (SMS) tới quý khách. Xin vui lòng làm theo hướng dẫn.").Show();
                            });
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside Task.Run, such as a null reply reaching Split, come
                // back through the await and are shown here.
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTERB1_LB_OTPCODEERROR", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
        }

        /// <summary>
        /// Sends only the mobile number, copied into a fresh BeanUser. A false result shows the
        /// error dialog and returns. The finally block hides the processing dialog on every path,
        /// including that return and any exception.
        /// </summary>
        private async void GetOTP()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                ProviderUser pro = new ProviderUser();
                BeanUser user = new BeanUser();
                user.Mobile = _userResult.Mobile;
                bool result = false;
                await Task.Run(() =>
                {
                    result = pro.RequestOTP(user);
                });
                if (result == false)
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTERB1_LB_OTPCODEERROR", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    return;
                }
                else
                {
                    AlertDialog.Builder builder = new AlertDialog.Builder(_rootView.Context);
                    builder.SetNegativeButton("Đóng", delegate (object senderAlert, DialogClickEventArgs args)
                    {
                    });
                    builder.SetTitle(CmmFunction.getTitle("TITLE_ERROR", ""));
                    builder.SetMessage("Mã OTP đã được gửi qua tin nhắn (SMS) tới quý khách. Xin vui lòng làm theo hướng dẫn.").Show();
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

        private async void next(object sender, EventArgs e)
        {
            try
            {

                myActivity.hideSoftKeyboard(_rootView);
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                // Disabled so a second tap cannot submit again while the await is pending; the
                // finally block turns it back on.
                tv_tieptheo.Enabled = false;
                // Each box is trimmed, so a blank box shortens the string. Any length other than 6
                // skips all checks, and only the processing dialog is closed.
                string send_otp = edt_otp1.Text.Trim() + edt_otp2.Text.Trim() + edt_otp3.Text.Trim() + edt_otp4.Text.Trim() + edt_otp5.Text.Trim() + edt_otp6.Text.Trim();
                string checkBackotp;

                if (send_otp.Length == 6)
                {
                    // A null _Opt throws NullReferenceException here, which the catch below
                    // reports as REGISTER_NOTICE2.
                    if (_Opt.Equals(CmmFunction.GetMd5Hash(send_otp)))
                    {
                        checkBackotp = send_otp;
                        _userResult.OtpCode = checkBackotp;
                        _userResult.VerifyCode = checkBackotp;
                        DeviceInfo d = new DeviceInfo();
                        // Device details are built from the Android ID and
                        // MainActivity.tokenDeiveis, serialized to JSON, and stored on the user
                        // and in the saved settings before the server is contacted.
                        d.DeviceId = Android.Provider.Settings.Secure.GetString(_rootView.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                        d.DeviceOS = 1;
                        d.DevicePushToken = MainActivity.tokenDeiveis;
                        string device = JsonConvert.SerializeObject(d);
                        _userResult.DeviceInfo = device;
                        CmmVariable.sysConfig.DeviceInfo = device;
                        CmmFunction.writeSetting();
                        ProviderUser proUser = new ProviderUser();
                        BeanUser resultUser = new BeanUser();
                        await Task.Run(() =>
                        {
                            // Only "0" is passed through unchanged; every other flag value is sent
                            // as "1".
                            if (flgResult == "0")
                            {
                                resultUser = proUser.CustomerConfirmOTP(_userResult, "0");
                            }
                            else
                            {
                                resultUser = proUser.CustomerConfirmOTP(_userResult, "1");
                            }
                        });
                        // A null reply means the code was refused, and REGISTER_NOTICE2 is shown
                        // instead.
                        if (resultUser != null)
                        {
                            // Copies the confirmed account into the shared settings, which
                            // writeSetting then persists after all the assignments.
                            CmmVariable.sysConfig.DeviceInfo = device;
                            CmmVariable.sysConfig.UserId = resultUser.ID;
                            CmmVariable.sysConfig.Title = CmmDroidFunction.GetLastName(resultUser.FullName);
                            CmmVariable.sysConfig.Mobile = resultUser.Mobile;
                            if (flgResult == "1")
                            {
                                CmmVariable.sysConfig.DisplayName = resultUser.FullName;
                                CmmVariable.sysConfig.Email = resultUser.Email;
                            }
                            CmmVariable.sysConfig.OTP = _Opt;
                            CmmVariable.sysConfig.PinCode = resultUser.PinCode;
                            CmmVariable.sysConfig.Status = 1;
                            CmmVariable.sysConfig.Point = resultUser.PointSave.ToString();
                            CmmVariable.sysConfig.CusGrade = resultUser.Level.ToString();
                            CmmVariable.sysConfig.Status = resultUser.Status;
                            CmmVariable.sysConfig.UserId = resultUser.ID;
                            CmmVariable.sysConfig.Title = CmmDroidFunction.GetLastName(resultUser.FullName);
                            CmmVariable.sysConfig.DisplayName = resultUser.FullName;
                            CmmVariable.sysConfig.PinCode = resultUser.PinCode;
                            CmmVariable.sysConfig.Money = resultUser.Money;
                            CmmVariable.sysConfig.MoneyPromotion = resultUser.MoneyPromotion;
                            CmmVariable.sysConfig.Address = resultUser.Address;
                            CmmVariable.sysConfig.Email = resultUser.Email;
                            CmmVariable.sysConfig.Description = resultUser.Description;
                            CmmVariable.sysConfig.IdentityNum = resultUser.IdentityNum;
                            CmmVariable.sysConfig.Birthday = resultUser.Birthday;
                            CmmVariable.sysConfig.Birthplace = resultUser.Birthplace;
                            CmmVariable.sysConfig.Tel = resultUser.Tel;
                            CmmVariable.sysConfig.RefernceCode = resultUser.RefernceCode;
                            CmmVariable.sysConfig.MyRefernceCode = resultUser.MyRefernceCode;
                            CmmFunction.writeSetting();
                            // SetAvatar is async void and not awaited, so the avatar download runs
                            // alongside the data refresh and navigation below.
                            SetAvatar();

                            ProviderBase pro = new ProviderBase();
                            ProviderOrder proOrder = new ProviderOrder();
                            ProviderService proService = new ProviderService();

                            // Because the await sits inside the using, the connection is disposed
                            // only after the background refresh completes.
                            using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true))
                            await Task.Run(() =>
                            {
                                proOrder.UpdateOrder(false, 1000);
                                pro.UpdateAllDynamicData(false, CmmVariable.sysConfig.DataLimitDay, true);
                            });

                            // The flag picks the destination: "0" goes on to
                            // NhapThongTinTkFragment with the confirmed user, and anything else
                            // goes to MainFragment.
                            myActivity.RunOnUiThread(() =>
                            {
                                if (flgResult == "0")
                                {
                                    NhapThongTinTkFragment nhappTTTk = new NhapThongTinTkFragment(resultUser);
                                    myActivity.ShowFragment(FragmentManager, nhappTTTk, "nhapthongtintk", 0);
                                }
                                else
                                {
                                    MainFragment trangchu = new MainFragment();
                                    myActivity.ShowFragment(FragmentManager, trangchu, "Main", 0);
                                }

                            });

                        }
                        else
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTER_NOTICE2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                            });
                        }

                    }
                    else
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            CmmDroidFunction.showDialog(_rootView.Context, "Nhập sai OTP ! Xin vui lòng nhập lại", "Lỗi nhập OTP");
                        });
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception from the confirmation, settings or refresh steps ends here; the
                // finally below still restores the button and closes the processing dialog.
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTER_NOTICE2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                tv_tieptheo.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        /// <summary>
        /// Builds the address from the saved domain and user ID: Domain "D" and UserId "7" give
        /// "D/Data/Users/7/avatar.jpg". The file is written to CmmVariable.M_AvatarCus. Errors end
        /// in the empty catch, so a failed download does not affect the caller.
        /// </summary>
        private async void SetAvatar()
        {
            try
            {
                string url = CmmVariable.sysConfig.Domain + "/Data/Users/" + CmmVariable.sysConfig.UserId + "/avatar.jpg";
                ProviderBase pro = new ProviderBase();
                await Task.Run(() =>
                {
                    pro.DownloadFile(url, CmmVariable.M_AvatarCus, CmmVariable.M_AuthenticatedHttpClient);
                });
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Disabled first so that repeated taps before the fragment leaves do not call BackFragment
        /// again.
        /// </summary>
        private void back(object sender, EventArgs e)
        {
            img_back.Enabled = false;
            myActivity.BackFragment(null);
        }

    }
}
