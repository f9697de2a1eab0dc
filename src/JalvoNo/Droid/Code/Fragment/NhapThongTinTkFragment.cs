using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using Newtonsoft.Json;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// A new customer's details after the OTP step: full name (required), e-mail and referral code (optional),
    /// saved with ProviderUser.ChangeUserInfo, then home. Back skips to home; the account already exists.
    /// </summary>
    public class NhapThongTinTkFragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private View _rootView;
        private BeanUser user;
        private EditText edtName;
        private EditText edtEmail;
        private EditText edtCode;
        private TextView tvNext;

        public NhapThongTinTkFragment(BeanUser user)
        {
            this.user = user ?? new BeanUser();
        }

        public NhapThongTinTkFragment() : this(null)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.NhapThongTinTK, null);
                edtName = _rootView.FindViewById<EditText>(Resource.Id.edt_NhapThongTinTK_Name);
                edtEmail = _rootView.FindViewById<EditText>(Resource.Id.edt_NhapThongTinTK_Email);
                edtCode = _rootView.FindViewById<EditText>(Resource.Id.edt_NhapThongTinTK_MaGioThieu);
                tvNext = _rootView.FindViewById<TextView>(Resource.Id.tv_NhapThongTinTK_TiepTheo);
                CmmDroidFunction.SetTitleToView(_rootView);
                edtName.Text = user.FullName;
                edtEmail.Text = user.Email;
                tvNext.Click += Save;
                _rootView.FindViewById<ImageView>(Resource.Id.img_NhapThongTinTK_Back).Click += (sender, e) => GoHome();
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "NhapThongTinTkFragment - OnCreateView", "");
            }
            return _rootView;
        }

        private async void Save(object sender, EventArgs e)
        {
            string name = (edtName.Text ?? "").Trim();
            string email = (edtEmail.Text ?? "").Trim();
            string code = (edtCode.Text ?? "").Trim();
            if (name.Length == 0)
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTERB1_WARNING_FULLNAM", "Vui lòng nhập họ và tên"), CmmFunction.getTitle("TITLE_ERROR", ""));
                return;
            }
            if (email.Length > 0 && (!email.Contains("@") || !email.Contains(".")))
            {
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("REGISTER_EMAIL_INVALID", "Email không hợp lệ"), CmmFunction.getTitle("TITLE_ERROR", ""));
                return;
            }
            try
            {
                tvNext.Enabled = false;
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                user.ID = CmmVariable.sysConfig.UserId;
                user.FullName = name;
                var cols = new List<string> { "FullName" };
                if (email.Length > 0)
                {
                    user.Email = email;
                    cols.Add("Email");
                }
                if (code.Length > 0)
                {
                    user.RefernceCode = code;
                    cols.Add("RefernceCode");
                }
                string json = JsonConvert.SerializeObject(user);
                bool result = await Task.Run(() => new ProviderUser().ChangeUserInfo(json, cols));
                if (result)
                {
                    CmmVariable.sysConfig.DisplayName = name;
                    CmmVariable.sysConfig.Title = CmmDroidFunction.GetLastName(name);
                    if (email.Length > 0)
                        CmmVariable.sysConfig.Email = email;
                    if (code.Length > 0)
                        CmmVariable.sysConfig.RefernceCode = code;
                    CmmFunction.writeSetting();
                    GoHome();
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", "Lưu thông tin không thành công"), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "NhapThongTinTkFragment - Save", "");
            }
            finally
            {
                tvNext.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        private void GoHome()
        {
            myActivity.ShowFragment(FragmentManager, new MainFragment(), "Main", 0);
        }
    }
}
