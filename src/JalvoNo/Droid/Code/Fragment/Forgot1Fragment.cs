/*
 * Runs the first step of password recovery: the user enters a phone number, and BtnRegNext_Click
 * sends it to ProviderUser.RequestOTP on a worker thread. On success a one-button popup appears,
 * and its button calls OnClick, which closes the popup and opens Forgot2Fragment with the saved
 * phone number. Empty input or a failed request shows an error dialog instead. The screen also
 * links to registration and back navigation.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using Alnefen.Bean;
using Alnefen.Class;
using SQLite;

namespace JalvoNo.Droid.Code.Fragment
{
    public class Forgot1Fragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private LayoutInflater _inflater;
        private RelativeLayout relativeLayout_Dangky;
        private View _rootView;
        InputMethodManager imm;
        /// <summary>
        /// Trimmed phone number from the last submit; OnClick reads it later, when the popup button
        /// is pressed, to hand it to Forgot2Fragment.
        /// </summary>
        private string tempPhone = "";

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _inflater = inflater;

                myActivity = (MainActivity)Activity;
                // Set on the activity's window, so the pan mode remains in effect after this
                // fragment is replaced unless something else changes it.
                myActivity.Window.SetSoftInputMode(SoftInput.AdjustPan);

                _rootView = inflater.Inflate(Resource.Layout.forgot1, null);
                relativeLayout_Dangky = _rootView.FindViewById<RelativeLayout>(Resource.Id.relativeLayout_Dangky);
                relativeLayout_Dangky.Click += RelativeLayout_Dangky_Click;

                var imgForgot1 = _rootView.FindViewById<ImageView>(Resource.Id.imgForgot1);
                var txtPhoneForgot = _rootView.FindViewById<EditText>(Resource.Id.txtPhoneForgotN);
                txtPhoneForgot.Focusable = true;
                imm = (InputMethodManager)myActivity.GetSystemService(Context.InputMethodService);
                // Implicit request to raise the keyboard for the phone field; the system may
                // ignore it.
                imm.ShowSoftInput(txtPhoneForgot, ShowFlags.Implicit);

                var txtLoginForgot = _rootView.FindViewById<TextView>(Resource.Id.txtLoginForgot);

                imgForgot1.Click += ImgForgot1_Click;
                Button btnRegNext = _rootView.FindViewById<Button>(Resource.Id.btnRegNext);

                // The lambda passes the field and the button in, so the handler can disable the
                // button while its request runs.
                btnRegNext.Click += (s, v) => BtnRegNext_Click(txtPhoneForgot, btnRegNext);

                CmmDroidFunction.SetTitleToView(_rootView);
                // MainActivity is passed as the touch listener, so it has to implement
                // View.IOnTouchListener.
                _rootView.SetOnTouchListener(myActivity);

                return _rootView;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        private void RelativeLayout_Dangky_Click(object sender, EventArgs e)
        {
            var fragment = new Reg1Fragment();
            myActivity.ShowFragment(FragmentManager, fragment, "reg1", 0);
        }

        /// <summary>
        /// Does nothing when the dialog is null. Otherwise it dismisses and disposes the dialog,
        /// then detaches the popup view from its parent so the view is left without a parent.
        /// </summary>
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

        private void ImgForgot1_Click(object sender, EventArgs e)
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
        /// Callback of the success popup; navigation to the second step happens only once the user
        /// presses its button.
        /// </summary>
        private void OnClick(View v, Dialog dig2)
        {
            try
            {
                DismissPopup(v, dig2);
                var fragment = new Forgot2Fragment(tempPhone);
                myActivity.ShowFragment(FragmentManager, fragment, "forgot2", 0);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Disables the button for the whole request; finally re-enables it and hides the
        /// processing dialog on every path. Input " 12345 " is stored and sent as "12345".
        /// Whitespace-only input passes the emptiness check and is sent as an empty string.
        /// </summary>
        private async void BtnRegNext_Click(EditText txtPhone, Button btn)
        {
            btn.Enabled = false;
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, false);

                if (txtPhone != null && !string.IsNullOrEmpty(txtPhone.Text))
                {
                    tempPhone = txtPhone.Text.Trim();
                    var pro = new ProviderUser();

                    var user = new BeanUser();
                    user.Mobile = txtPhone.Text.Trim();
                    var result = false;
                    await Task.Run(() =>
                    {
                        result = pro.RequestOTP(user);
                    });

                    if (result)
                    {
                        View dialog = null;

                        // The popup's button runs OnClick, which moves to Forgot2Fragment; without
                        // pressing it the user stays on this screen.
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
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("LOGINVIEW_TEXT_PHONE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("Forgot1Fragment", ex.ToString());
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                btn.Enabled = true;
                 CmmDroidFunction.hideProcessingDialog();
            }
        }
    }
}
