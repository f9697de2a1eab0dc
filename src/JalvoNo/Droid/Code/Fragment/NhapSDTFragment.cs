/*
 * Collects a phone number, registers it through ProviderUser.RegistUser and, on success, opens
 * NhapOTPFragment with the returned user, flag and hash. next puts a leading '0' on the number if
 * it lacks one, runs the request on a background thread and parses the '|'-separated reply.
 * Dialogs and tv_tieptheo changes made from that thread are posted back to the UI thread. The code
 * screen opens only after the user closes the notice dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Support.V7.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid;
using static Android.Views.View;

namespace JalvoNo.Droid.Code.Fragment
{
    public class NhapSDTFragment : Android.App.Fragment
    {
        MainActivity myActivity;
        View _rootView;
        TextView tv_tieptheo;
        EditText edt_sdt;
        ImageView img_back;
        /// <summary>
        /// Written in next before Task.Run and read inside the background closure for the user's
        /// Mobile and Tel.
        /// </summary>
        string sdt = "";
        public NhapSDTFragment()
        {

        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            myActivity = (MainActivity)Activity;

            // Inflate the layout for this fragment
            _rootView = inflater.Inflate(Resource.Layout.nhapsdt, null);

            tv_tieptheo = _rootView.FindViewById<TextView>(Resource.Id.tv_tieptheo);
            edt_sdt = _rootView.FindViewById<EditText>(Resource.Id.edt_sdt);
            img_back = _rootView.FindViewById<ImageView>(Resource.Id.img_back);

            img_back.Click += back;
            tv_tieptheo.Click += next;

            _rootView.SetOnTouchListener(myActivity);
            return _rootView;
        }

        private async void next(object sender, EventArgs e)
        {
            try
            {
                // Fewer than 8 trimmed characters does nothing and shows no message. Characters
                // are not checked for digits.
                if (edt_sdt.Text.Trim().Length >= 8)
                {
                    tv_tieptheo.Enabled = false;
                    // "12345678" becomes "012345678"; a number already starting with "0" is kept
                    // as typed.
                    if (!edt_sdt.Text.Trim().StartsWith("0"))
                    {
                        sdt = "0" + edt_sdt.Text.Trim();
                    }
                    else
                    {
                        sdt = edt_sdt.Text.Trim();
                    }
                    BeanUser obj = new BeanUser();
                    ProviderUser pro = new ProviderUser();
                    obj.Mobile = sdt;
                    await Task.Run(() =>
                    {
                        List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
                        BeanUser userResult = new BeanUser();
                        // For "SUCCESS|1|H|42" the code takes result "SUCCESS", flag "1", hash "H"
                        // and ID "42". With only three parts the ID is set to "". With two or
                        // fewer parts, nothing is copied and the whole reply must equal "SUCCESS".
                        string result = pro.RegistUser(obj, ref userResult);

                        string[] str = result.Split('|');
                        string FlgResult = "";
                        string Opt = "";
                        string cID = "";
                        if (str.Length > 2)
                        {
                            result = str[0];
                            FlgResult = str[1];
                            Opt = str[2];
                            cID = str.Length > 3 ? str[3] : "";
                            userResult.ID = cID;
                            userResult.Mobile = sdt;
                            userResult.Tel = sdt;
                        }
                        if (!string.IsNullOrEmpty(result) && result == "SUCCESS")
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(_rootView.Context);
                                // Navigation happens from the dialog's close button, so the code
                                // screen appears only once the notice is dismissed.
                                builder.SetNegativeButton("Đóng", delegate (object senderAlert, DialogClickEventArgs args)
                                {
                                    NhapOTPFragment nhapotp = new NhapOTPFragment(userResult, FlgResult, Opt);
                                    myActivity.ShowFragment(FragmentManager, nhapotp, "nhapotp", 0);
                                });
                                builder.SetTitle(CmmFunction.getTitle("TITLE_ERROR", ""));
                                builder.SetMessage("Mã OTP đã được gửi qua tin nhắn (SMS) tới quý khách. Xin vui lòng làm theo hướng dẫn.").Show();
                            });
                        }
                        else
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTER_NOTICE2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                            });
                        }
                        // Re-enables the button after either branch; an exception before this line
                        // skips it, and the catch restores the button instead.
                        myActivity.RunOnUiThread(() => { tv_tieptheo.Enabled = true; });
                    });
                }
            }
            catch (Exception ex)
            {
                tv_tieptheo.Enabled = true;
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTER_NOTICE2", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
        }

        private void back(object sender, EventArgs e)
        {
            img_back.Enabled = false;
            myActivity.BackFragment(null);
        }
    }
}
