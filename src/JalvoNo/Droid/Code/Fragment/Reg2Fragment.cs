/*
 * Runs the second registration step, where the user enters the one-time code sent to their phone.
 * The user object from the previous step comes in through the constructor or is restored from the
 * saved-state bundle as JSON. The user can ask for a new code, or submit the entered code to the
 * server. When the server confirms it, the fragment stores device and profile data in the shared
 * settings, saves them, refreshes orders, services and money history in the background, starts the
 * avatar download, and then shows the main fragment.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Support.V4.Widget;
using Android.Widget;
using DK.Ostebaronen.Droid.ViewPagerIndicator;
using Android.Content;
using Android.Views.InputMethods;
using Android.Support.V7.App;
using Android.Provider;
using Newtonsoft.Json;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using static Android.Views.View;
using Alnefen.DataProvider;
using Alnefen.Class;
using Alnefen.Droid.Code.Class;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Fragment
{
	public class Reg2Fragment : Android.App.Fragment
	{
        MainActivity myActivity;
        /// <summary>
        /// Holds the user being registered. SendOTP reads Mobile from it, and FinishReg writes
        /// VerifyCode into it and copies its profile fields into the settings.
        /// </summary>
        private BeanUser userResult;
        Android.Views.View _rootView;
        LayoutInflater _inflater;

        private InputMethodManager imm;
        /// <summary>
        /// When this constructor is used, userResult starts out null and can only be filled from
        /// the bundle in OnCreate.
        /// </summary>
        public Reg2Fragment()
        {
        }

        public Reg2Fragment(BeanUser userResult)
        {
            this.userResult = userResult;
        }

        public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
            // Restores the user only when the constructor did not already supply one. The key must
            // match the one written in OnSaveInstanceState.
            if (userResult == null && savedInstanceState != null && savedInstanceState.ContainsKey("userResult"))
                userResult = JsonConvert.DeserializeObject<BeanUser>(savedInstanceState.GetString("userResult"));
		}

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // A null user writes no key, so the ContainsKey check in OnCreate leaves userResult
            // null.
            if (userResult != null)
                outState.PutString("userResult", JsonConvert.SerializeObject(userResult));
        }


        /// <summary>
        /// Looks up the views and attaches their handlers. If anything throws, the error is logged
        /// and null is returned in place of a view.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _inflater = inflater;
                myActivity = (MainActivity)Activity;
                // Sets pan mode so the window shifts, rather than resizes, when the keyboard opens
                // over the code field. OnDestroyView sets the same mode.
                myActivity.Window.SetSoftInputMode(SoftInput.AdjustPan);
                _rootView = inflater.Inflate(Resource.Layout.Reg2, null);
                var txtPhoneOTP = _rootView.FindViewById<EditText>(Resource.Id.txtPhoneOTP);
                imm = (InputMethodManager)myActivity.GetSystemService(Context.InputMethodService);


                var btnMenuBack = _rootView.FindViewById<ImageView>(Resource.Id.imgReg2MenuLeft);
                var lblReOTPSend = _rootView.FindViewById<TextView>(Resource.Id.lblReOTPSend);
                lblReOTPSend.Click += LblReOTPSend_Click;


                var btnRegNext = _rootView.FindViewById<Button>(Resource.Id.btnRegNext);
                btnMenuBack.Click += ImgRegMenuLefthis_Click; ;

                // The lambda captures the code field and the button, so FinishReg can read the
                // code and disable the button while the request runs.
                btnRegNext.Click += (s, v) =>
                {
                    FinishReg(txtPhoneOTP,btnRegNext);
                };
              
               
                // Touches on the root layout are passed to the activity's touch listener.
                _rootView.SetOnTouchListener(myActivity);
                CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
            }catch(Exception      ex)
            {
                CmmFunction.logErr(ex, "Lỗi dk 2","");
            }
            return null;
        }

        private void LblReOTPSend_Click(object sender, EventArgs e)
        {
            var lblSendOTP = sender as TextView;
            lblSendOTP.Enabled = false;
            SendOTP();
            lblSendOTP.Enabled = true;
        }

        public override void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
		}
        /// <summary>
        /// Yêu cầu OTP
        /// </summary>
		private async void SendOTP()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("",myActivity);
                ProviderUser pro = new ProviderUser();
                BeanUser user = new BeanUser();
                user.Mobile = userResult.Mobile;
                bool result = false;
                await Task.Run(() =>
                {
                    result = pro.RequestOTP(user);
                });
                // A false result from RequestOTP shows the code error dialog and skips the
                // confirmation message.
                if (!result)
                {
                    CmmDroidFunction.showDialog(_rootView.Context,
                           CmmFunction.getTitle("REGISTERB1_LB_OTPCODEERROR", ""),
                           CmmFunction.getTitle("TITLE_ERROR", ""));
                    return;
                }
                // The confirmation dialog has a single close button whose handler does nothing.
                var builder = new AlertDialog.Builder(_rootView.Context);
                builder.SetNegativeButton("Đóng", (senderAlert, args) =>
                {
                });
                builder.SetTitle(CmmFunction.getTitle("TITLE_ERROR", ""));
                builder.SetMessage("Mã OTP đã được gửi qua tin nhắn (SMS) tới quý khách. Xin vui lòng làm theo hướng dẫn.").Show();

            }catch(Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi gửi OTP", "");
                if (_rootView != null)
                    CmmDroidFunction.showDialog(_rootView.Context,
                           CmmFunction.getTitle("REGISTERB1_LB_OTPCODEERROR", ""),
                           CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();

            }
        }

		/// <summary>
		/// Validates the entered code, then sends it with the user to CustomerConfirmOTP. A
		/// non-null reply counts as success, and a null reply shows the notice dialog. The button
		/// is disabled at the start and re-enabled in finally on every path.
		/// </summary>
		private async void FinishReg(EditText  txtPhoneOTP,Button btn)
		{
            try
            {
                myActivity.hideSoftKeyboard(_rootView);
                CmmDroidFunction.showProcessingDialog("",myActivity,false);
                btn.Enabled = false;
                // If validation fails, nothing else in the try block runs. The finally block still
                // re-enables the button and hides the processing dialog.
                if (CheckValidate(txtPhoneOTP))
                {
                    var phoneOTP = txtPhoneOTP.Text.Trim();
                    // The trimmed code is written onto the shared userResult before the confirm
                    // call, so the request carries it.
                    userResult.VerifyCode = phoneOTP;
                    ProviderUser proUser = new ProviderUser();
                    var result = new BeanUser();
                    await Task.Run(() =>
                    {
                        result = proUser.CustomerConfirmOTP(userResult, "0");
                    });
				
                    if (result != null)
                    {
                        var deviceInfo = new DeviceInfo();
                        // The device record combines the Android ID, OS code 1 and the push token
                        // held statically on MainActivity. It is stored in the settings as a JSON
                        // string.
                        deviceInfo.DeviceId = Android.Provider.Settings.Secure.GetString(_rootView.Context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
                        deviceInfo.DeviceOS = 1;
                        deviceInfo.DevicePushToken = MainActivity.tokenDeiveis;
                        var result_DeviceInfo = JsonConvert.SerializeObject(deviceInfo);
                        CmmVariable.sysConfig.DeviceInfo = result_DeviceInfo;
						CmmVariable.sysConfig.UserId = userResult.ID;
                        CmmVariable.sysConfig.Title = CmmDroidFunction.GetLastName(userResult.FullName);
                        CmmVariable.sysConfig.Mobile = userResult.Mobile;
                        CmmVariable.sysConfig.DisplayName = userResult.FullName;
                        CmmVariable.sysConfig.Email = userResult.Email;
                        CmmVariable.sysConfig.OTP = userResult.OtpCode;
                        CmmVariable.sysConfig.PinCode = userResult.PinCode;

                        // writeSetting is called after every field, including Status, has been
                        // assigned, so the saved settings contain all of them.
                        CmmVariable.sysConfig.Status = 1;
                        CmmFunction.writeSetting();

                        ProviderBase p = new ProviderBase();
                        ProviderOrder proOrder = new ProviderOrder();
                        ProviderService proSer = new ProviderService();
                        // The three refresh calls run one after another on a single background
                        // task. SetAvatar starts its own task and returns at its first await, so
                        // navigation does not wait for the avatar download.
                        await Task.Run(() =>
                        {
                            proOrder.UpdateOrder(true, 1000);
                            proSer.GetService(true, 1000);
                            p.UpdateMasterData<BeanMoneyHistory>(null, true, 1000, false, false);
                            SetAvatar();
                        });

                        // Replacing this fragment with MainFragment is posted to the UI thread.
                        myActivity.RunOnUiThread(() =>
                        {
                            var fragment = new MainFragment();
                            myActivity.ShowFragment(FragmentManager, fragment, "Main",0);
                        });
                    }
                    else
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            CmmDroidFunction.showDialog(_rootView.Context,
                           CmmFunction.getTitle("REGISTER_NOTICE2", ""),
                           CmmFunction.getTitle("TITLE_ERROR", ""));
                        });
                    }
                }
            }
            catch(Exception ex)
            {
                // The dialog is shown only while the view still exists, because OnDestroyView sets
                // _rootView to null.
                CmmFunction.logErr(ex, "Lỗi dk 2", "");
                if (_rootView != null)
                    CmmDroidFunction.showDialog(_rootView.Context,
                           CmmFunction.getTitle("REGISTER_NOTICE2", ""),
                           CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                btn.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
		}


        /// <summary>
        /// Builds the avatar address from the configured domain and the UserId set by FinishReg.
        /// For example, UserId 5 gives Domain + "/Data/Users/5/avatar.jpg". The file is downloaded
        /// to M_Avatar with the authenticated client.
        /// </summary>
        private async void SetAvatar()
        {
			
			string url = CmmVariable.sysConfig.Domain + "/Data/Users/" + CmmVariable.sysConfig.UserId + "/avatar.jpg";
            ProviderBase pro = new ProviderBase();
            await Task.Run(() =>
            {
                pro.DownloadFile(url, CmmVariable.M_Avatar, CmmVariable.M_AuthenticatedHttpClient);
            });

		}

		/// <summary>
		/// Only checks that the field is empty or null. An entry of only spaces passes this check,
		/// and FinishReg's Trim then turns it into an empty code.
		/// </summary>
		private bool CheckValidate(EditText txtPhoneOTP)
		{
            if (string.IsNullOrEmpty(txtPhoneOTP.Text))
			{

				CmmDroidFunction.showDialog(_rootView.Context,
					   CmmFunction.getTitle("CMM_ERR_MESS18", ""),
					   CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
				return false;
			}

			return true;
		}



		/// <summary>
		/// Clears the activity and view references. The handlers that check _rootView for null
		/// depend on this.
		/// </summary>
		public override void OnDestroyView()
		{
            myActivity.Window.SetSoftInputMode(SoftInput.AdjustPan);
			myActivity = null;
			_rootView = null;
			base.OnDestroyView();
		}

		/// <summary>
		/// Runs BackFragment on the UI thread. Any exception here is caught and ignored.
		/// </summary>
		private void ImgRegMenuLefthis_Click(object sender, System.EventArgs e)
		{
			try
			{
				myActivity.RunOnUiThread(() =>
				{
                    myActivity.BackFragment();
				});

			}
			catch (Exception ex)
			{
			}
		}

	}
}
