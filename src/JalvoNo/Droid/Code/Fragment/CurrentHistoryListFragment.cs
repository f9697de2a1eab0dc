/*
 * Runs a password-change screen: it shows three masked text fields, checks them on the device,
 * then sends an MD5 hash of the new password through ProviderUser and, on success, stores that
 * hash in the shared settings and goes back to the previous fragment. The stored hash in
 * CmmVariable.sysConfig.OTP is used twice: as the reference when the old password is checked, and
 * as the value replaced after a successful change. The provider call runs on a thread-pool task,
 * and every dialog or navigation call made from that task is posted back to the UI thread through
 * the hosting MainActivity. Both click handlers show a processing dialog first and hide it in
 * their finally block.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Request payload serialized to JSON for the update call. ID carries the current user id and
    /// OtpCode carries the hashed new password, which matches the single column named in the update
    /// list.
    /// </summary>
    public class UserBean
    {
        public string ID { get; set; }
        public string OtpCode { get; set; }
    }
    public class ChangePassFragment : Android.App.Fragment
    {
        private RelativeLayout imgRegMenuLeft;
        private Button imgSavePassChange;
        private EditText txOldPass;
        private EditText txtNewPass;
        private EditText txtReNewPass;
        /// <summary>
        /// Inflated root view; the lambdas that run after the task use its Context for their
        /// dialogs.
        /// </summary>
        private View _rootView;
        /// <summary>
        /// Host activity, set in OnCreateView; it is used for back navigation and to post work onto
        /// the UI thread.
        /// </summary>
        MainActivity mainAct;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _rootView = inflater.Inflate(Resource.Layout.ChangePassLayout, null);
            this.txOldPass = _rootView.FindViewById<EditText>(Resource.Id.txOldPass);
            this.txtNewPass = _rootView.FindViewById<EditText>(Resource.Id.txtNewPass);
            this.txtReNewPass = _rootView.FindViewById<EditText>(Resource.Id.txtReNewPass);
            this.imgRegMenuLeft = _rootView.FindViewById<RelativeLayout>(Resource.Id.imgRegMenuLeft);
            this.imgSavePassChange = _rootView.FindViewById<Button>(Resource.Id.imgSavePassChange);
            this.imgSavePassChange.Click += ImgSavePassChange_Click;
            this.imgRegMenuLeft.Click += ImgRegMenuLeft_Click;
            // ResetData needs the EditText fields found above, so it must come after the
            // FindViewById calls.
            ResetData();

            // hide password
            this.txOldPass.TransformationMethod = new Android.Text.Method.PasswordTransformationMethod();
            this.txtNewPass.TransformationMethod = new Android.Text.Method.PasswordTransformationMethod();
            this.txtReNewPass.TransformationMethod = new Android.Text.Method.PasswordTransformationMethod();
            // Set after the click handlers are attached; the handlers can only fire once the
            // returned view is on screen, so mainAct is assigned by then.
            mainAct = (MainActivity)base.Activity;
            CmmDroidFunction.SetTitleToView(_rootView);
            _rootView.SetOnTouchListener(mainAct);
            return _rootView;
        }

        /// <summary>
        /// Drops the view references so the fragment does not keep the destroyed view hierarchy
        /// alive; mainAct is left in place.
        /// </summary>
        public override void OnDestroyView()
        {
            imgRegMenuLeft = null;
            imgSavePassChange = null;
            txOldPass = null;
            txtNewPass = null;
            txtReNewPass = null;
            _rootView = null;
            base.OnDestroyView();
        }
        /// <summary>
        /// Back button handler. The background task only posts BackFragment(null) to the UI thread,
        /// so the navigation itself runs there while the processing dialog is showing.
        /// </summary>
        private async void ImgRegMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("please wait ...", this.Activity, false);
                await Task.Run(() => {
                    (mainAct as Activity).RunOnUiThread(() => {
                        this.mainAct.BackFragment(null);
                    });
                }
                );
            }
            finally
            {
                // The 200 ms wait comes before the dialog is hidden, so the dialog stays up at
                // least that long after the navigation has been posted.
                await Task.Delay(200);
                (mainAct as Activity).RunOnUiThread(() => {
                    CmmDroidFunction.hideProcessingDialog();
                });
            }
        }
        private void ResetData()
        {
            this.txtNewPass.Text = "";
            this.txOldPass.Text = "";
            this.txtReNewPass.Text = "";

        }
        /// <summary>
        /// Save handler. Validate runs on the UI thread and shows its own error dialog. If UserId
        /// or OTP is null, nothing is sent and the finally block only hides the processing dialog.
        /// </summary>
        private async void ImgSavePassChange_Click(object sender, EventArgs e)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("please wait ...", this.Activity, false);
                if (this.Validate() == true)
                { 
                        var pro = new ProviderUser();
                    if(CmmVariable.sysConfig.UserId != null && CmmVariable.sysConfig.OTP != null)
                    {
                        
                        UserBean _userbean = new UserBean()
                        {
                            OtpCode = CmmFunction.GetMd5Hash(txtNewPass.Text),
                            ID = CmmVariable.sysConfig.UserId
                        };
                        var _user = Newtonsoft.Json.JsonConvert.SerializeObject(_userbean);
                        // OtpCode is the only column passed along with the JSON payload.
                        List<string> lstCols = new List<string>() { "OtpCode" };
                        await Task.Run(() =>
                        {
                            // The provider call runs off the UI thread, and its boolean result
                            // picks the success or the error branch.
                            if (pro.ChangeUserInfo(_user, lstCols))
                            {
                                // The new hash is saved and written to settings before the UI
                                // update, so a later Validate checks the old-password field
                                // against this new value.
                                CmmVariable.sysConfig.OTP = CmmFunction.GetMd5Hash(txtNewPass.Text);
                                CmmFunction.writeSetting();
                                (mainAct as Activity).RunOnUiThread(() => {
                                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("CHANGEPASS_SUCCESS", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                                    ResetData();
                                    this.mainAct.BackFragment(null);
                                });
                                
                            }
                            else
                            {
                                (mainAct as Activity).RunOnUiThread(() => {
                                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                                });
                            }
                        });


                    }
                }
            }
            catch (System.Exception exc)
            {
                // An exception thrown inside the awaited task, or by hashing or serialization,
                // ends up here; it is logged and a generic error dialog is shown.
                CmmFunction.logErr(exc, "Lỗi khi cập nhật mật khẩu mới", "");
                (mainAct as Activity).RunOnUiThread(() => {
                    CmmDroidFunction.showDialog(mainAct, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                });
            }
            finally
            {
                (mainAct as Activity).RunOnUiThread(() => {
                    // The 500 ms pause runs inside the posted UI action, just before the dialog is
                    // hidden.
                    Thread.Sleep(500);
                    CmmDroidFunction.hideProcessingDialog();
                });
            }
        }
        /// <summary>
        /// Runs four checks in order and stops at the first one that fails, showing its dialog and
        /// returning false: any empty field, new equal to old, new different from the confirmation,
        /// and the old password's hash not matching the stored OTP. For example, old "abc" with new
        /// "abc" fails the second check even when the confirmation matches.
        /// </summary>
        private bool Validate()
        {
            if (string.IsNullOrEmpty(txtNewPass.Text) || string.IsNullOrEmpty(txtReNewPass.Text) || string.IsNullOrEmpty(txOldPass.Text))
            {
                CmmDroidFunction.showDialog(this.Context, CmmFunction.getTitle("CMM_ERR_MESS3", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            if (txtNewPass.Text == txOldPass.Text)
            {
                CmmDroidFunction.showDialog(this.Context, CmmFunction.getTitle("CHANGEPASS_ERORR1", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            if (txtNewPass.Text != txtReNewPass.Text)
            {
                CmmDroidFunction.showDialog(this.Context, CmmFunction.getTitle("REGISTERB3_TEXT_ERR2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            // This check comes last, so the hash is only computed after the three cheaper field
            // checks have passed.
            if(CmmFunction.GetMd5Hash(txOldPass.Text) != CmmVariable.sysConfig.OTP)
            {
                CmmDroidFunction.showDialog(this.Context, CmmFunction.getTitle("CHANGEPASS_ERORR2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return false;
            }
            return true;
        }

    }
}
