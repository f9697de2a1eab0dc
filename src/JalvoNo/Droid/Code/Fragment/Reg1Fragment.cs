/*
 * First registration step: collects full name, phone, password, and an optional email and referral
 * code, then registers the user. Typing in the name, phone or password field sets or clears a
 * warning error on that field. The next button runs Next, which validates with CheckValidate,
 * hashes the password into the user's OTP code and calls the provider off the UI thread. On the
 * status SUCCESS it opens Reg2Fragment with the user the provider returned. Other buttons go to
 * the login screen or back.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Class;
using Alnefen.Droid.Code.Class;

namespace JalvoNo.Droid.Code.Fragment
{
    public class Reg1Fragment : Android.App.Fragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Set in OnCreateView and cleared in OnDestroyView.
        /// </summary>
        MainActivity myActivity;
        View _rootView;
        RelativeLayout layoutBottom;
        LinearLayout layoutBottom2;
        /// <summary>
        /// Kept as a field because Next reads the referral code inside its background task.
        /// </summary>
        EditText txtReferralCode;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.Reg1, null);

                var skipLogin = _rootView.FindViewById<LinearLayout>(Resource.Id.skipLogin);
                skipLogin.Click += ConnectFacebook_Click;

                var txtFullName = _rootView.FindViewById<EditText>(Resource.Id.txtFullName);
                // Each required field sets or clears its warning error as the user types.
                txtFullName.TextChanged += TxtFullName_TextChanged;
                var txtPhone = _rootView.FindViewById<EditText>(Resource.Id.txtPhone);
                txtPhone.TextChanged += TxtPhone_TextChanged;
                var txtPassword = _rootView.FindViewById<EditText>(Resource.Id.txtPassword);
                txtPassword.TextChanged += TxtPassword_TextChanged;

                var txtEmail = _rootView.FindViewById<EditText>(Resource.Id.txtEmail);
                txtReferralCode = _rootView.FindViewById<EditText>(Resource.Id.txtReferralCode);
                var btnRegNext1 = _rootView.FindViewById<Button>(Resource.Id.btnRegNext1);
                var btnTranLogin = _rootView.FindViewById<Button>(Resource.Id.btnTranLogin);
                var imgRegMenuLefthis = _rootView.FindViewById<ImageView>(Resource.Id.imgRegMenuLefthis);
                layoutBottom = _rootView.FindViewById<RelativeLayout>(Resource.Id.layoutBottom);
                var webView = _rootView.FindViewById<WebView>(Resource.Id.webViewReg);
                // The web view shows the registration terms as localized HTML, laid out in a
                // single column over a transparent background.
                webView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.SingleColumn);
                webView.SetBackgroundColor(Color.Transparent);
                webView.TextAlignment = TextAlignment.Center;
                webView.LoadData(CmmFunction.getTitle("REGISTER_TEXT_CONDITION", ""), "text/html; charset=utf-8", "UTF-8");

                imgRegMenuLefthis.Click += ImgRegMenuLefthis_Click;
                btnTranLogin.Click += BtnTranLogin_Click;
                // Next receives the form fields directly, except the referral code, which it reads
                // from the field.
                btnRegNext1.Click += delegate
                {
                    Next(btnRegNext1, txtFullName, txtPhone, txtPassword, txtEmail);
                };

                _rootView.SetOnTouchListener(myActivity);
                CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi dk 1", "");
            }
            return null;
        }

        private void ConnectFacebook_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Sets a warning error on the password field while it is empty and removes it once text is
        /// present; the phone and full-name handlers below follow the same pattern.
        /// </summary>
        private void TxtPassword_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txtPassword = sender as EditText;
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                myActivity.RunOnUiThread(() =>
                    txtPassword.Error = CmmFunction.getTitle("TITLE_WARING", "")
                );
            }
            else
            {
                myActivity.RunOnUiThread(() =>
                    txtPassword.Error = null
                );

            }
        }
        private void TxtPhone_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txtPhone = sender as EditText;
            if (string.IsNullOrEmpty(txtPhone.Text))
            {
                myActivity.RunOnUiThread(() =>
                    txtPhone.Error = CmmFunction.getTitle("TITLE_WARING", "")
                );
            }
            else
            {
                myActivity.RunOnUiThread(() =>
                    txtPhone.Error = null
                );

            }
        }

        private void TxtFullName_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txtFullname = sender as EditText;
            if (string.IsNullOrEmpty(txtFullname.Text))
            {
                myActivity.RunOnUiThread(() =>
                    txtFullname.Error = CmmFunction.getTitle("TITLE_WARING", "")
                );
            }
            else
            {
                myActivity.RunOnUiThread(() =>
                    txtFullname.Error = null
                );

            }
        }



        /// <summary>
        /// Switches to the login screen under the tag login; failures are logged.
        /// </summary>
        private void BtnTranLogin_Click(object sender, EventArgs e)
        {
            try
            {
                LoginFragment login = new LoginFragment();
                myActivity.ShowFragment(FragmentManager, login, "login", 0);
            }

            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "lỗi khi chuyển sang dn", "");
            }
        }

        /// <summary>
        /// Returns to the previous fragment through the host activity.
        /// </summary>
        private void ImgRegMenuLefthis_Click(object sender, EventArgs e)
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
        /// Drops the activity and view references; OnCreateView assigns them again.
        /// </summary>
        public override void OnDestroyView()
        {
            myActivity = null;
            _rootView = null;
            base.OnDestroyView();
        }




        /// <summary>
        /// Registers the user from the form. The button stays disabled and the processing dialog
        /// stays visible until the finally block, which runs on failed validation, on provider
        /// errors and on success alike.
        /// </summary>
        private async void Next(Button btnRegNext, EditText txtFullName, EditText txtPhone, EditText txtPassword, EditText txtEmail)
        {
            btnRegNext.Enabled = false;
            try
            {
                myActivity.hideSoftKeyboard(_rootView);
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                // On failure CheckValidate shows its own error dialog, and the method goes
                // straight to finally.
                if (CheckValidate(txtFullName, txtPhone, txtPassword, txtEmail))
                {
                    BeanUser User = new BeanUser()
                    {

                    };

                    ProviderUser pro = new ProviderUser();
                    User.Mobile = txtPhone.Text;
                    string result = string.Empty;

                    await Task.Run(delegate ()
                    {
                        // Email and referral code are set only when filled in, so blank fields
                        // stay unset on the new user.
                        if (!string.IsNullOrEmpty(txtEmail.Text))
                        {
                            User.Email = txtEmail.Text;
                        }
                        User.FullName = txtFullName.Text;
                        // The password is sent as an MD5 hash in OtpCode, and PinCode is the MD5
                        // hash of a fixed string.
                        User.OtpCode = CmmFunction.GetMd5Hash(txtPassword.Text);
                        User.PinCode = CmmFunction.GetMd5Hash("1111");
                        if (!string.IsNullOrEmpty(txtReferralCode.Text))
                        {
                            User.RefernceCode = txtReferralCode.Text;
                        }
                        BeanUser user = new BeanUser();
                        // RegistUser fills user through the ref parameter and returns a status
                        // string; only the exact value SUCCESS counts as success.
                        result = pro.RegistUser(User, ref user);
                        if (!string.IsNullOrEmpty(result) && result == "SUCCESS")
                        {
                            // The hashes are copied onto the returned user so that Reg2Fragment
                            // receives them along with the server's data.
                            user.OtpCode = User.OtpCode;
                            user.PinCode = User.PinCode;

                            CmmDroidFunction.hideProcessingDialog();
                            Reg2Fragment reg2 = new Reg2Fragment(user);
                            myActivity.ShowFragment(FragmentManager, reg2, "reg2", 0);
                        }
                        else
                        {
                            // Any other status, including null or empty, shows the registration
                            // error dialog on the UI thread.
                            myActivity.RunOnUiThread(() =>
                            {
                                AlertDialog alertDialog = CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTER_NOTICE2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                                return;
                            });
                        }
                    });
                }
            }

            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi next dk 1", "");

            }
            finally
            {
                btnRegNext.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }

        }

        /// <summary>
        /// Checks the fields in order and stops at the first failure, showing its dialog: full name
        /// present, phone present, phone length of 10 or 11 characters, password present. A
        /// 9-character phone fails, 10 and 11 pass, and 12 fails. Email is not checked.
        /// </summary>
        private bool CheckValidate(EditText txtFullName, EditText txtPhone, EditText txtPassword, EditText txtEmail)
        {
            if (string.IsNullOrEmpty(txtFullName.Text))
            {
                AlertDialog alertDialog = CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTERB1_WARNING_FULLNAM", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            if (string.IsNullOrEmpty(txtPhone.Text))
            {
                AlertDialog alertDialog = CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("LOGIN_WARNING", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            if (txtPhone.Text.Length <= 9 || txtPhone.Text.Length > 11)
            {
                AlertDialog alertDialog = CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("LOGINVIEW_TEXT_PHONE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                AlertDialog alertDialog = CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTERB3_TEXT_ERR1", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            return true;
        }
        public void OnGlobalLayout()
        {
            if (_rootView != null)
            {
                // heightDiff is how much shorter this view is than the window's root view, in
                // pixels.
                int heightDiff = _rootView.RootView.Height - _rootView.Height;
                float px = heightDiff;
                float dp = Reg1Fragment.dpToPx(_rootView.Context, 200);
            }
        }
        /// <summary>
        /// Converts density-independent pixels to pixels using the display's density; at density
        /// 2.0, 200 dp gives 400 px.
        /// </summary>
        public static float dpToPx(Context context, float valueInDp)
        {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            return Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, valueInDp, metrics);
        }
    }
}
