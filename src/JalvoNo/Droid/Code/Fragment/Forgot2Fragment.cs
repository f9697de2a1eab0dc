/*
 * Runs the second step of password recovery: the user enters the OTP and the new password twice.
 * CheckValidate runs first, then ProviderUser.ChangePassOTP gets the phone number, an MD5 hash of
 * the new password and the trimmed OTP on a worker thread. On success a toast is shown and
 * LoginFragment opens. The code can be requested again for the same phone through
 * LblReOTPFogot_Click. The phone number arrives through the constructor and is also saved in
 * Arguments, so OnCreate can restore it when the fragment is recreated with the parameterless
 * constructor.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Android.Views;
using Alnefen.Bean;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using Alnefen.Class;
using SQLite;
using Android.Provider;

namespace JalvoNo.Droid.Code.Fragment
{
    public class Forgot2Fragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private string tempPhone;
        private LayoutInflater _inflater;
        private View _rootView;

        /// <summary>
        /// Used when Android recreates the fragment; tempPhone then stays null until OnCreate reads
        /// it from Arguments.
        /// </summary>
        public Forgot2Fragment()
        {
        }

        public Forgot2Fragment(string tempPhone)
        {
            this.tempPhone = tempPhone;
            var args = new Bundle();
            // The "tempPhone" key must match the one read in OnCreate.
            args.PutString("tempPhone", tempPhone);
            Arguments = args;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Reads Arguments only when the constructor did not set the number, so a value passed
            // directly is not overwritten.
            if (tempPhone == null && Arguments != null)
            {
                tempPhone = Arguments.GetString("tempPhone");
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _inflater = inflater;

                myActivity = (MainActivity)Activity;

                _rootView = inflater.Inflate(Resource.Layout.forgot2, null);

                var imgForgot2 = _rootView.FindViewById<ImageView>(Resource.Id.imgForgot2);
                var txtOTPFogot = _rootView.FindViewById<EditText>(Resource.Id.txtOTPFogot);
                txtOTPFogot.Focusable = true;
                var txtNewPassFogot = _rootView.FindViewById<EditText>(Resource.Id.txtNewPassFogot);
                var txtReNewPassFogot = _rootView.FindViewById<EditText>(Resource.Id.txtReNewPassFogot);

                var lblReOTPFogot = _rootView.FindViewById<TextView>(Resource.Id.lblReOTPFogot);

                imgForgot2.Click += ImgForgot2_Click;
                lblReOTPFogot.Click += LblReOTPFogot_Click;

                Button btnRegNext = _rootView.FindViewById<Button>(Resource.Id.btnRegNext);

                btnRegNext.Click += (s, v) => BtnRegNext_Click(txtOTPFogot, txtNewPassFogot, txtReNewPassFogot, btnRegNext);

                CmmDroidFunction.SetTitleToView(_rootView);
                _rootView.SetOnTouchListener(myActivity);

                return _rootView;

            }
            catch (Exception ex)
            {
            }

            return null;
        }

        private void DismissPopup(View v, Dialog dig)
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
        /// Shows a dialog for the first failing check and returns false. Empty fields are checked
        /// before the two passwords are compared. The comparison is exact and untrimmed, so "abc"
        /// and "abc " count as a mismatch.
        /// </summary>
        private bool CheckValidate(EditText txtOTPFogot, EditText txtNewPassFogot, EditText txtReNewPassFogot)
        {
            if (string.IsNullOrEmpty(txtOTPFogot.Text) || string.IsNullOrEmpty(txtNewPassFogot.Text) || string.IsNullOrEmpty(txtReNewPassFogot.Text))
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            if (txtNewPassFogot.Text != txtReNewPassFogot.Text)
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTERB3_TEXT_ERR2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requests a new OTP for the stored phone number. The clickable control is a TextView, so
        /// sender is cast to that to disable it during the request, and it is re-enabled in
        /// finally.
        /// </summary>
        private async void LblReOTPFogot_Click(object sender, EventArgs e)
        {
            var btn = sender as TextView;
            btn.Enabled = false;
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, false);

                // A missing phone number, such as from a fragment recreated without Arguments,
                // shows the generic error instead of sending a request.
                if (tempPhone != null && !string.IsNullOrEmpty(tempPhone))
                {
                    var pro = new ProviderUser();

                    var user = new BeanUser();
                    user.Mobile = tempPhone;
                    var result = false;
                    await Task.Run(() =>
                    {
                        result = pro.RequestOTP(user);
                    });

                    if (result)
                    {
                        View dialog = null;

                        // The popup's button only closes it here; unlike the first step, no
                        // navigation follows.
                        dialog = CmmDroidFunction.GetPopup1Button(_inflater,CmmFunction.getTitle("TITLE_ERROR",""), CmmFunction.getTitle("REGISTERB1_LB_OTPCODE", ""), CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), (v, dig2) =>
                        {
                            OnClick(v, dig2);
                        }, _rootView.Context, Resources.DisplayMetrics);
                    }
                    else
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ex)
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                btn.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        private void OnClick(View v, Dialog dig2)
        {
            try
            {
                DismissPopup(v, dig2);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The processing dialog is shown before validation, so a failed check still ends up in
        /// finally, where the dialog is hidden and the button re-enabled.
        /// </summary>
        private async void BtnRegNext_Click(EditText txtOTPFogot, EditText txtNewPassFogot, EditText txtReNewPassFogot, Button btn)
        {
            btn.Enabled = false;
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                if (CheckValidate(txtOTPFogot, txtNewPassFogot, txtReNewPassFogot))
                {
                    var pro = new ProviderUser();

                    var user = new BeanUser();
                    user.Mobile = tempPhone;
                    // The MD5 hash of the new password goes in the OtpCode field and the trimmed
                    // OTP in RefernceCode; ChangePassOTP receives the values in those fields as
                    // they stand.
                    user.OtpCode = CmmFunction.GetMd5Hash(txtNewPassFogot.Text);
                    user.RefernceCode = txtOTPFogot.Text.Trim();

                    var result = false;
                    await Task.Run(() =>
                    {
                        result = pro.ChangePassOTP(user);
                    });

                    if (result)
                    {
                        // Toast first, then navigation, so the success message stays on screen
                        // while LoginFragment opens.
                        Toast.MakeText(_rootView.Context, CmmFunction.getTitle("CHANGEPASS_SUCCESS", ""), ToastLength.Short).Show();
                        var fragment = new LoginFragment();
                        myActivity.ShowFragment(FragmentManager, fragment, "Login", 0);
                    }
                    else
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
            }
            catch (Exception ex)
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                btn.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        private void ImgForgot2_Click(object sender, EventArgs e)
        {
            try
            {
                // Goes back through MainActivity on the UI thread; errors are ignored.
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment(null);
                });
            }
            catch (Exception ex)
            {
            }
        }
    }
}
