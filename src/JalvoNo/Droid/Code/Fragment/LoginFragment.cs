/*
 * Runs the login screen: LOGIN checks that both fields are filled, trims them, hashes the password
 * with GetMd5Hash and hands them to SignIn. SignIn subscribes to CmmEvent.ReloginRequest, creates
 * the local database, saves device info, and runs CmmFunction.Login on a background thread. If
 * that returns a client, it stores the client and credentials in CmmVariable, syncs orders, master
 * data, services, money history and the avatar, and then shows MainFragment. The ReloginRequest
 * handler copies user details into CmmVariable.sysConfig or offers a retry, then unsubscribes
 * itself. All results go to the shared static CmmVariable settings rather than to this fragment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Newtonsoft.Json;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using SQLite;

namespace JalvoNo.Droid.Code.Fragment
{
    public class LoginFragment : global::Android.App.Fragment, TextView.IOnEditorActionListener
    {
        private MainActivity myActivity;
        private View _rootView;
        private EditText txtPhoneLogin;
        private EditText txtPassword;
        private Button btnLogin;
        /// <summary>
        /// Static, so it is shared by every instance; the relogin handler sets it to 1 and
        /// OnDestroyView resets it to 0.
        /// </summary>
        private static int countLogin = 0;
        private LayoutInflater _inflate;

        /// <summary>
        /// Static push token; SignIn copies it into DeviceInfo.DevicePushToken only when it is
        /// non-empty.
        /// </summary>
        public static string token = "";

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _inflate = inflater;
                myActivity = (MainActivity)Activity;
                // AdjustResize makes the window shrink when the soft keyboard opens, so the input
                // fields stay visible.
                myActivity.Window.SetSoftInputMode(SoftInput.AdjustResize);
                _rootView = inflater.Inflate(Resource.Layout.login_layout, null);

                ImageView imgBackLogin = _rootView.FindViewById<ImageView>(Resource.Id.imgBackLogin);
                txtPhoneLogin = _rootView.FindViewById<EditText>(Resource.Id.txtPhoneLogin);
                txtPassword = _rootView.FindViewById<EditText>(Resource.Id.txtPassword);
                // Registers this fragment as the editor listener, so the keyboard action on the
                // password field reaches OnEditorAction and starts a login.
                txtPassword.SetOnEditorActionListener(this);
                TextView lblForgotPass = _rootView.FindViewById<TextView>(Resource.Id.lblForgotPass);
                btnLogin = _rootView.FindViewById<Button>(Resource.Id.btnLogin);
                Button btnSignIn = _rootView.FindViewById<Button>(Resource.Id.btnSignIn);

                lblForgotPass.Click += LblForgotPass_Click;
                btnLogin.Click += (s, v) =>
                {
                    LOGIN(btnLogin, txtPhoneLogin, txtPassword);
                };
                btnSignIn.Click += BtnSignIn_Click;
                imgBackLogin.Click += (s, v) =>
                {
                    BackFrament();
                };

                // Touches on the root view are forwarded to the activity, which serves as this
                // view's touch listener.
                _rootView.SetOnTouchListener(myActivity);

                CmmDroidFunction.SetTitleToView(_rootView);

                return _rootView;
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "LoginFragment - OnCreateView", ex.ToString());
                // On failure no view is returned and the error is only logged.
                return null;
            }
        }

        private void LblForgotPass_Click(object sender, EventArgs e)
        {
            try
            {
                Forgot1Fragment fragment = new Forgot1Fragment();
                myActivity.ShowFragment(FragmentManager, fragment, "forgot1");
            }
            catch (Exception ex)
            {
                ex.logErr("lỗi khi chuyển sang dn", "");
            }
        }

        private void BtnSignIn_Click(object sender, EventArgs e)
        {
            Reg1Fragment fragment = new Reg1Fragment();
            myActivity.ShowFragment(FragmentManager, fragment, "reg1");
        }

        void BtnLogin_Click(object sender, EventArgs e)
        {
            try
            {

                MainFragment fragment = new MainFragment();
                myActivity.ShowFragment(FragmentManager, fragment, "Main");
            }
            catch (System.Exception ex)
            {

            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _rootView = null;
            countLogin = 0;
            txtPhoneLogin = null;
            txtPassword = null;
            btnLogin = null;
        }

        private void BackFrament()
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
        /// Disables the button first so repeated taps cannot start a second sign-in. It is
        /// re-enabled right away when a field is empty; otherwise SignIn's finally block re-enables
        /// it.
        /// </summary>
        private void LOGIN(Button btn, EditText phone, EditText pass)
        {
            btn.Enabled = false;
            myActivity.hideSoftKeyboard(_rootView);
            if (string.IsNullOrEmpty(phone.Text) || string.IsNullOrEmpty(pass.Text))
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(_rootView.Context);
                alert.SetTitle(CmmFunction.getTitle("TITLE_ERROR", ""));
                alert.SetMessage(CmmFunction.getTitle("LOGIN_WARNING", ""));
                alert.SetNegativeButton(CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), delegate { });
                alert.Show();
                btn.Enabled = true;
            }
            else
            {
                // Both values are trimmed, and only the password is hashed; IsRequest marks this
                // as a user-initiated login, unlike the ReLogin retry.
                SignIn(phone.Text.getTextFromStr().Trim(), pass.Text.getTextFromStr().Trim().GetMd5Hash(), (int)Enum.Login.IsRequest);
            }
        }

        /// <summary>
        /// viewtemp supplies a context when this fragment has no view of its own. Because the
        /// method is async void, callers cannot await it, so every exception is handled inside.
        /// </summary>
        public async void SignIn(string phone, string pass, int status, View viewtemp = null)
        {
            try
            {
                // Subscribed on each call; the handler removes itself in its finally block, so
                // each subscription serves a single event.
                CmmEvent.ReloginRequest += CmmEvent_ReloginRequest;
                //create database
                CmmFunction.instanceDB(CmmVariable.M_DataPath);

                // Example: Domain "D" with Subsite "S" gives "D/S", and CmmVariable.M_ApiLogin is
                // appended when Login is called.
                String loginUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    loginUrl = loginUrl + "/" + CmmVariable.sysConfig.Subsite;
                }

                Stream fs = Resources.Assets.Open("loading2.gif");

                // The GIF asset stream is the progress animation; the dialog is not cancellable
                // and is closed in the finally block.
                CmmDroidFunction.showProcessingDialogGif("please wait ...", Activity, false, (_rootView ?? viewtemp).Context,fs);
                var handlerHttpClient = new HttpClient();

                // Adopts viewtemp as the root view so that later steps, including the dialogs and
                // the relogin handler, have a context.
                if (_rootView == null)
                {
                    _rootView = viewtemp;
                }

                var deviceInfo = new Alnefen.Bean.DeviceInfo();
                // ANDROID_ID identifies the device; DeviceOS 1 is the value this code sends for
                // Android.
                deviceInfo.DeviceId = Android.Provider.Settings.Secure.GetString(_rootView.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                deviceInfo.DeviceOS = 1;
                if (!string.IsNullOrEmpty(token))
                {
                    deviceInfo.DevicePushToken = token;
                }
                string deviceInfoStr = JsonConvert.SerializeObject(deviceInfo);

                CmmVariable.sysConfig.DeviceInfo = deviceInfoStr;

                // Device info is persisted before the network call, so it is saved even when the
                // login fails.
                CmmFunction.writeSetting();

                // Login runs on the thread pool to keep the UI thread responsive; its result
                // replaces the placeholder client, and null means failure.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    handlerHttpClient = CmmFunction.Login(loginUrl + CmmVariable.M_ApiLogin, phone, pass, true, status);
                });

                if (handlerHttpClient != null)
                {
                    ProviderBase pro = new ProviderBase();
                    // The returned client becomes the authenticated client used by the providers
                    // and downloads. The phone number and the hashed password are stored in Mobile
                    // and OTP and persisted.
                    CmmVariable.M_AuthenticatedHttpClient = handlerHttpClient;
                    CmmVariable.sysConfig.Mobile = phone;
                    CmmVariable.sysConfig.OTP = pass;
                    CmmFunction.writeSetting();

                    ProviderOrder proOrder = new ProviderOrder();
                    ProviderService proSer = new ProviderService();
                    ProviderUser proUser = new ProviderUser();
                    // These syncs run one after another in a single background task. SetAvatar is
                    // async void, so its download starts but this task does not wait for it.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        proOrder.UpdateOrder(true, 1000);
                        pro.UpdateAllMasterData(false, CmmVariable.sysConfig.DataLimitDay, true);
                        proSer.GetService(true, 1000);
                        pro.UpdateMasterData<BeanMoneyHistory>(null, true, 1000);

                        SetAvatar();
                    });

                    // Navigation must run on the UI thread because this code may resume after an
                    // await off that thread.
                    myActivity.RunOnUiThread(() =>
                    {
                     
                        MainFragment fragment = new MainFragment();
                        myActivity.ShowFragment(FragmentManager, fragment, "Main");

                    });

                    return;
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("LOGINVIEW_BT_LOGIN2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    return;
                }

            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "LoginFragment - SignIn", ex.ToString());
                // If both _rootView and viewtemp were null, reading Context threw; this check
                // skips the dialog in that case.
                if (_rootView != null)
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("LOGINVIEW_BT_LOGIN2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            finally
            {
                // Runs on every path, including both returns, so the progress dialog never stays
                // open and the button is usable again.
                CmmDroidFunction.hideCustomProcessingDialog();
                if (btnLogin != null)
                {
                    btnLogin.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Reads top-level categories (ParentCategoryId 0) with Status 0, sorted by their Order
        /// column; Order is bracketed because it is an SQL keyword.
        /// </summary>
        private List<BeanServiceCategory> GetListServices()
        {
            SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath);

            var sql = "SELECT * FROM BeanServiceCategory where ParentCategoryId = 0 AND Status = 0 Order By [Order] ASC";
            List<BeanServiceCategory> data = db.Query<BeanServiceCategory>(sql);

            return data;
        }

        /// <summary>
        /// Downloads each category image in turn, awaiting each one, to a file named after the
        /// category ID. For example, ID 7 is saved as "7.jpg" in M_Folder_imgServiceCategory.
        /// Errors are swallowed.
        /// </summary>
        private async void DownLoadImageServices()
        {
            try
            {
                List<BeanServiceCategory> allService = GetListServices();

                if (allService != null && allService.Count > 0)
                {
                    ProviderBase pro = new ProviderBase();
                    foreach (var item in allService)
                    {
                        string url = CmmVariable.sysConfig.Domain + item.ImagePath;
                        string local = CmmVariable.M_Folder_imgServiceCategory + "/" + item.ID + ".jpg";
                        await System.Threading.Tasks.Task.Run(() =>
                         {
                             pro.DownloadFile(url, local, CmmVariable.M_AuthenticatedHttpClient);
                         });
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        private async void SetAvatar()
        {
            // Depends on sysConfig.UserId, which the relogin handler sets on success; the file is
            // saved to CmmVariable.M_AvatarCus.
            string url = CmmVariable.sysConfig.Domain + "/Data/Users/" + CmmVariable.sysConfig.UserId + "/avatar.jpg";
            ProviderBase pro = new ProviderBase();
            await System.Threading.Tasks.Task.Run(() =>
            {
                pro.DownloadFile(url, CmmVariable.M_AvatarCus, CmmVariable.M_AuthenticatedHttpClient);

            });
        }



        /// <summary>
        /// On success, copies the user's profile, points, balances and codes into sysConfig and
        /// persists them; Title is the last name taken from FullName. On failure, hides the
        /// processing dialog. Only error codes "2" and "-3" lead to a prompt.
        /// </summary>
        void CmmEvent_ReloginRequest(object sender, CmmEvent.LoginEventArgs e)
        {
            try
            {
                if (e.IsSuccess == true)
                {
                    CmmVariable.sysConfig.Point = e.UserInfo.PointSave.ToString();
                    CmmVariable.sysConfig.CusGrade = e.UserInfo.LevelName;
                    CmmVariable.sysConfig.Status = e.UserInfo.Status;
                    CmmVariable.sysConfig.UserId = e.UserInfo.ID;
                    CmmVariable.sysConfig.Title = CmmDroidFunction.GetLastName(e.UserInfo.FullName);
                    CmmVariable.sysConfig.DisplayName = e.UserInfo.FullName;
                    CmmVariable.sysConfig.PinCode = e.UserInfo.PinCode;
                    CmmVariable.sysConfig.Money = e.UserInfo.Money;
                    CmmVariable.sysConfig.MoneyPromotion = e.UserInfo.MoneyPromotion;
                    CmmVariable.sysConfig.Address = e.UserInfo.Address;
                    CmmVariable.sysConfig.Email = e.UserInfo.Email;
                    CmmVariable.sysConfig.Description = e.UserInfo.Description;
                    CmmVariable.sysConfig.IdentityNum = e.UserInfo.IdentityNum;
                    CmmVariable.sysConfig.Birthday = e.UserInfo.Birthday;
                    CmmVariable.sysConfig.Birthplace = e.UserInfo.Birthplace;
                    CmmVariable.sysConfig.Tel = e.UserInfo.Tel;
                    CmmVariable.sysConfig.RefernceCode = e.UserInfo.RefernceCode;
                    CmmVariable.sysConfig.MyRefernceCode = e.UserInfo.MyRefernceCode;
                    CmmFunction.writeSetting();
                }
                else
                {
                    
                    CmmDroidFunction.hideProcessingDialog();
                    if (e.ErrCode == "2" || e.ErrCode == "-3")
                    {

                        // The dialog is built on the UI thread because the event may be raised
                        // from the background login task.
                        myActivity.RunOnUiThread(() =>
                        {
                            AlertDialog.Builder alert = new AlertDialog.Builder(_rootView.Context);
                            alert.SetTitle(CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                            alert.SetMessage(CmmFunction.getTitle("ERR_MESS_USER_LOGIN_STATUS_2", ""));
                            // The button labelled "No" closes the activity. The one labelled "Yes"
                            // calls SignIn again with ReLogin status, using the current field
                            // text, and that call re-subscribes this handler.
                            alert.SetPositiveButton("No", (senderAlert, args) =>
                            {
                                Activity.Finish();
                            });

                            alert.SetNegativeButton("Yes", (senderAlert, args) =>
                            {
                                SignIn(txtPhoneLogin.Text.getTextFromStr().Trim(), txtPassword.Text.getTextFromStr().Trim().GetMd5Hash(), (int)Enum.Login.ReLogin);
                            });
                            alert.Show();
                        });

                        countLogin = 1;


                    }
                }


            }
            catch (Exception ex)
            {

            }
            finally
            {
                // Unsubscribes on every outcome, including exceptions, so one SignIn call gets at
                // most one callback.
                CmmEvent.ReloginRequest -= CmmEvent_ReloginRequest;
            }
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            // A null key event means an IME action; otherwise only key-down is accepted, so a
            // single key press does not log in twice. A disabled button means a login is already
            // running.
            if (v.Id == txtPassword.Id && btnLogin.Enabled && (e == null || e.Action == KeyEventActions.Down))
            {
                LOGIN(btnLogin, txtPhoneLogin, txtPassword);
            }
            // Returning true consumes every editor action, even those that do not start a login.
            return true;
        }
    }
}
