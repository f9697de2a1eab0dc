/*
 * Shows the user's referral code from sysConfig. The user can copy the code to the clipboard, or
 * share a link built from the domain, the SHARE_REFERENCE_PATH app setting and the code through
 * Plugin.Share. The menu icon returns through MainActivity.BackFragment.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using System;
using Android.Support.V13.App;
using Android.Util;
using Android.Net;

using Android.Provider;
using Android.Webkit;
using Java.IO;
using Plugin.Share;
namespace JalvoNo.Droid.Code.Fragment
{
    public class ShareFragment : Android.App.Fragment
    {
        MainActivity myActivity;
        View _rootView;
        ImageView imageViewClipboard;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.layout_share, null);
                ImageView imgMenuLeft = _rootView.FindViewById<ImageView>(Resource.Id.imageViewMenu);
                TextView share_code = _rootView.FindViewById<TextView>(Resource.Id.share_code);
                TextView tv_mess = _rootView.FindViewById<TextView>(Resource.Id.tv_mess);
                Button btn_share_link = _rootView.FindViewById<Button>(Resource.Id.btn_share_link);
                // The long text is the fallback that getTitle receives when the
                // CMM_REFERENCE_DESCRIPT key has no value.
                tv_mess.Text = Alnefen.Class.CmmFunction.getTitle("CMM_REFERENCE_DESCRIPT", "Mỗi một lần người dùng Alnefen đăng ký tài khoản mới bằng MÃ GIỚI THIỆU của bạn, họ sẽ nhận ngay 50.000đ để sử dụng dịch vụ của Alnefen. Khi họ hoàn thành việc sử dụng dịch vụ, tài khoản của bạn tại Alnefen sẽ được tặng 50.000đ. Số tiền này được dùng để sử dụng dịch vụ của Alnefen và có hiệu lực trong thời gian 6 tháng kể từ ngày phát hành.");

                share_code.Text = Alnefen.Class.CmmVariable.sysConfig.MyRefernceCode;
                imageViewClipboard = _rootView.FindViewById<ImageView>(Resource.Id.paste);
                // Copies the code as plain text labeled "Alnefen share code", replacing the
                // clipboard's current primary clip.
                imageViewClipboard.Click += (a, b) =>
                {
                    ClipboardManager clipboard = (ClipboardManager)_rootView.Context.GetSystemService(Android.Content.Context.ClipboardService);
                    string strCode = Alnefen.Class.CmmVariable.sysConfig.MyRefernceCode;
                    ClipData clip = ClipData.NewPlainText("Alnefen share code", strCode);
                    clipboard.PrimaryClip = clip;
                };
                btn_share_link.Click += (s, v) => {
                   
                    Share(0);
                };
                imgMenuLeft.Click += ImgMenuLeft_Click;
                Alnefen.Droid.Code.Class.CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
            // Returns null when any setup step above throws; the exception is only logged.
            return null;
        }

        private async void Share(int type)
        {
            try
            {
                // The link is Domain, then the SHARE_REFERENCE_PATH setting, then the code, joined
                // with no separator, so any slashes must come from those values.
                string sharelink = Alnefen.Class.CmmVariable.sysConfig.Domain + Alnefen.Class.CmmFunction.getAppSetting("SHARE_REFERENCE_PATH") + Alnefen.Class.CmmVariable.sysConfig.MyRefernceCode;
                await CrossShare.Current.ShareLink(sharelink, "Chia sẻ mã giới thiệu với bạn bè để nhận ưu đãi từ ALNEFEN", "ALNEFEN");
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }
        /// <summary>
        /// GetLaunchIntentForPackage returns null for a package that is not installed or has no
        /// launch activity, so either case returns false.
        /// </summary>
        private bool appInstalledOrNot(String uri)
        {
            PackageManager pm = _rootView.Context.PackageManager;
            try
            {
                Intent intent = pm.GetLaunchIntentForPackage(uri);
                if (intent != null)
                {
                    return true;
                }
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }

            return false;
        }
        /// <summary>
        /// Posts BackFragment to the UI thread; any exception is ignored.
        /// </summary>
        private void ImgMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment(null);
                });
            }
            catch (Exception)
            {
            }
        }
    }
}
