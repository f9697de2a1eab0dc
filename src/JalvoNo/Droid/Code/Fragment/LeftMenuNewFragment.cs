using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using JalvoNo.Droid.Code.Class;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using JalvoNo;
using SQLite;
using Refractored.Controls;
using System.IO;
using Android.Util;
using Alnefen.Droid.Code.Class;
using Java.Util;
using static Android.Manifest;
using static Android.App.ActivityManager;

namespace JalvoNo.Droid.Code.Fragment
{
    public class LeftMenuNewFragment : Android.App.Fragment
    {
        MainActivity myActivity;
        View _rootView;
        private LayoutInflater _inflater;
        private TextView tv_left_diem, tv_left_hang, tv_left_name, tv_version, tv_sothongbao;
        private CircleImageView img_left_avata;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.left_menu2, null);
                TextView lblHistoryLeft = _rootView.FindViewById<TextView>(Resource.Id.lblHistoryLeft);
                TextView lblFavLeft = _rootView.FindViewById<TextView>(Resource.Id.lblFavLeft);
                TextView lblAccInfoLeft = _rootView.FindViewById<TextView>(Resource.Id.lblAccInfoLeft);
                TextView lblVoucher = _rootView.FindViewById<TextView>(Resource.Id.lblVoucher); 
                TextView lblNotifyLeft = _rootView.FindViewById<TextView>(Resource.Id.lblNotifyLeft);
                img_left_avata = _rootView.FindViewById<CircleImageView>(Resource.Id.img_left_avata);
                tv_left_name = _rootView.FindViewById<TextView>(Resource.Id.tv_left_name);
                tv_left_diem = _rootView.FindViewById<TextView>(Resource.Id.tv_left_diem);
                tv_left_hang = _rootView.FindViewById<TextView>(Resource.Id.tv_left_hang);

                TextView lblSupportLeft = _rootView.FindViewById<TextView>(Resource.Id.lblSupportLeft);
                TextView lblProfileLeft = _rootView.FindViewById<TextView>(Resource.Id.lblProfileLeft);

                tv_sothongbao = _rootView.FindViewById<TextView>(Resource.Id.tv_sothongbao);
                LinearLayout ln_diemhang = _rootView.FindViewById<LinearLayout>(Resource.Id.ln_diemhang);
                tv_version = _rootView.FindViewById<TextView>(Resource.Id.tv_version);
                SetAvatar();
                SetDiemhang();
                GetThongBao();
                //Lịch sử dịch vụ
                _rootView.Touch += _rootView_Touch;
                lblHistoryLeft.Click += LblHistoryLeft_Click;
                //Dịch vụ yêu thích
                lblFavLeft.Click += LblFavLeft_Click;
                //Thông tin thanh toán
                lblAccInfoLeft.Click += LblAccInfoLeft_Click;
                lblVoucher.Click += Voucher;
                //Thông báo
                lblNotifyLeft.Click += LblNotifyLeft_Click;
                //Hỗ trợ khách hàng
                lblSupportLeft.Click += LblSupportLeft_Click;
                //Cập nhật thông tin cá nhân
                lblProfileLeft.Click += LblProfileLeft_Click;
                img_left_avata.Click += LblProfileLeft_Click;
                tv_left_name.Click += LblProfileLeft_Click;
                ln_diemhang.Click += CapNhat_DiemHang;
                return _rootView;
            }
            catch (Exception ex)
            {

            }
            return null;
        }
        private void GetThongBao()
        {
             var conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
             string query = "SELECT Count(*) AS count FROM BeanMailbox WHERE ToId = ? AND (CategoryId = 2 OR CategoryId = 6) AND FlgRead = 0 ORDER BY Created DESC";
            List<CountNum> lst = conn.Query<CountNum>(query, CmmVariable.sysConfig.UserId);
            if (lst != null && lst[0].count > 0)
            {
                tv_sothongbao.Visibility = ViewStates.Visible;
                tv_sothongbao.Text = lst[0].count.ToString();
            }
            else
            {
                tv_sothongbao.Visibility = ViewStates.Invisible;
            }
        }
        private void Voucher(object sender, EventArgs e)
        {
            try
            {

                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    VoucherFragment fragment = new VoucherFragment(2);
                    myActivity.ShowFragment(FragmentManager, fragment, "Voucher", 0);
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private async void SetDiemhang()
        {
            ProviderUser pu = new ProviderUser();
            List<string> lst_userID = new List<string>();
            lst_userID.Add(CmmVariable.sysConfig.UserId);
            await Task.Run(() =>
            {
                List<BeanUser> lst_users = pu.GetUsersInfo(lst_userID);
                myActivity.RunOnUiThread(() =>
                {
                    if (lst_users != null && lst_users.Count > 0)
                    {
                        tv_left_diem.Text = lst_users[0].Point.ToString();
                        tv_left_hang.Text = "Hạng: " + CmmFunction.getTitle("CMM_TEXT_CUS_GRADE_" + lst_users[0].Level.ToString(), "");
                    }
                });
            });
        }
        private void CapNhat_DiemHang(object sender, EventArgs e)
        {
            try
            {

                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    CustomerGradeFragment fragment = new CustomerGradeFragment();
                    myActivity.ShowFragment(FragmentManager, fragment, "cusgrade", 0);
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void Notic(object sender, EventArgs e)
        {
            CmmDroidFunction.showDialog(myActivity, "Tính năng đang được cập nhât, xin cảm ơn.", "ALNEFEN");
        }
        public async void SetAvatar()
        {
            try
            {
                String version = Android.App.Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Android.App.Application.Context.ApplicationContext.PackageName, 0).VersionName;
                tv_version.Text = "V : " + version;
                if (CmmVariable.sysConfig.DisplayName != null)
                {
                    tv_left_name.Text = CmmVariable.sysConfig.DisplayName + "";
                }
                else
                {
                    tv_left_name.Text = "";
                }
                String url = CmmVariable.sysConfig.Domain + "/Data/Users/" + CmmVariable.sysConfig.UserId + "/avatar.jpg";
                ProviderBase pro = new ProviderBase();
                int height = Resources.DisplayMetrics.HeightPixels;
                int width = Resources.DisplayMetrics.WidthPixels;
                if (System.IO.File.Exists(CmmVariable.M_AvatarCus))
                {
                    var bitmap = BitmapHelpers.LoadAndResizeBitmap(CmmVariable.M_AvatarCus , width , height);
                    if(bitmap == null)
                    {
                        img_left_avata.SetImageResource(Resource.Drawable.ic_avatar_cus);
                        return;
                    }
                    img_left_avata.SetImageBitmap(BitmapHelpers.getRoundedShape(bitmap, 120, 110));
                    return;
                }
                await Task.Run(() =>
                {
                    bool kq = pro.DownloadFile(url, CmmVariable.M_AvatarCus, CmmVariable.M_AuthenticatedHttpClient);
                    if (kq)
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            var bitmap = BitmapHelpers.LoadAndResizeBitmap(CmmVariable.M_AvatarCus, width, height);
                            if (bitmap == null)
                            {
                                img_left_avata.SetImageResource(Resource.Drawable.ic_avatar_cus);
                                return;
                            }
                            img_left_avata.SetImageBitmap(BitmapHelpers.getRoundedShape(bitmap, 120, 110));
                        });
                    }
                    else
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            img_left_avata.SetImageResource(Resource.Drawable.ic_avatar_cus);
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi set avatar", "");
            }
        }


        private void _rootView_Touch(object sender, View.TouchEventArgs e)
        {
        }

        private void LblNotifyLeft_Click(object sender, EventArgs e)
        {
            try
            {

                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    MailBoxFragment fragment = new MailBoxFragment();
                    myActivity.ShowFragment(FragmentManager, fragment, "mailBox", 0);
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void LblSupportLeft_Click(object sender, EventArgs e)
        {
            try
            {
                string domain = CmmVariable.sysConfig.Domain;
                string url = domain + "/introl/16-hotro-khach-hang";
                myActivity.CloseDawer();
                MenuWebViewFragment chossenFragment = new MenuWebViewFragment(url.ToString(), "Hỗ trợ khách hàng");
                myActivity.ShowFragment(myActivity.FragmentManager, chossenFragment, "Chossen", 0);

            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "LblSupportLeft_Click", ex.ToString());
            }
        }

        private void LblConditionLeft_Click(object sender, EventArgs e)
        {
            try
            {

                string domain = CmmVariable.sysConfig.Domain;
                string url = domain + "/introl/15-dieu-khoan-dich-vu";
                myActivity.CloseDawer();
                MenuWebViewFragment chossenFragment = new MenuWebViewFragment(url.ToString(), "Điều khoản dịch vụ");
                myActivity.ShowFragment(myActivity.FragmentManager, chossenFragment, "Chossen", 0);

            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "LblConditionLeft_Click", ex.ToString());
            }
        }

        private void LblPolicyLeft_Click(object sender, EventArgs e)
        {
            try
            {
                string domain = CmmVariable.sysConfig.Domain;
                string url = domain + "/introl/17-chinh-sach-bao-mat-app";
                myActivity.CloseDawer();
                MenuWebViewFragment chossenFragment = new MenuWebViewFragment(url.ToString(), "Chính sách bảo mật");
                myActivity.ShowFragment(myActivity.FragmentManager, chossenFragment, "Chossen", 0);

            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "LblPolicyLeft_Click", ex.ToString());
            }
        }

        private void LblProfileLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    ProfileCusFragment fragment = new ProfileCusFragment();
                    myActivity.ShowFragment(FragmentManager, fragment, "cusInfo", 0);
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void LblShareLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    Android.Support.V7.App.AlertDialog.Builder builderMess = new Android.Support.V7.App.AlertDialog.Builder(_rootView.Context);
                    builderMess.SetNegativeButton("Đóng", (object senderAlert, DialogClickEventArgs args) =>
                    {
                        builderMess.Dispose();
                    });
                    builderMess.SetTitle(CmmFunction.getTitle("CUS_APP_MENU_THONGBAO", ""));
                    builderMess.SetMessage("Tính năng đang được cập nhât. Xin vui lòng thử lại sau").Show();
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void LblAccInfoLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    PaymentInfoFragment fragment = new PaymentInfoFragment();
                    myActivity.ShowFragment(FragmentManager, fragment, "payment", 0);
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        private void LblDiemThuong_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    CustomerGradeFragment fragment = new CustomerGradeFragment();
                    myActivity.ShowFragment(FragmentManager, fragment, "cusgrade", 0);
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void LblFavLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    FavoriteFragment fragment = new FavoriteFragment();
                    myActivity.ShowFragment(FragmentManager, fragment, "favorite", 0);
                });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void LblHistoryLeft_Click(object sender, EventArgs e)
        {
            TextView lblHistoryLeft = sender as TextView;
            try
            {
                lblHistoryLeft.Enabled = false;
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.CloseDawer();
                    HistoryNewFragment fragment = new HistoryNewFragment();
                    myActivity.ShowFragment(FragmentManager, fragment, "Historynew", 0);
                });
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                lblHistoryLeft.Enabled = true;
            }
        }

        private void ImgCloseMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.CloseDawer();
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }

        private class CountNum
        {
            public int count { get; set; }
        }
    }
}
