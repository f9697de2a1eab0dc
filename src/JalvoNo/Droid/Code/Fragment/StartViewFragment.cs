/*
 * Shows the start screen with a login button, a register button and two language buttons, and
 * routes each click to another screen or to a language change. OnCreateView caches the hosting
 * MainActivity in myActivity, which the click handlers use to open LoginFragment or Reg1Fragment;
 * OnDestroyView clears it again. The language buttons call ChangeLang, which restyles both buttons
 * and, when the settings file exists, saves the new code. It then reloads language data off the UI
 * thread and reapplies SetTitleToView to the root view.
 */
using Android.App;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Icu.Text;
using Android.OS;
using Android.Views;
using Android.Widget;
using DK.Ostebaronen.Droid.ViewPagerIndicator;
using System;
using Alnefen.Droid.Code.Class;
using Alnefen.Class;

namespace JalvoNo.Droid.Code.Fragment
{
    public class StartViewFragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private View _rootView;
     
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // The host activity must be a MainActivity; a failed cast, like any other
                // exception here, is caught and the method returns null.
                myActivity = (MainActivity)base.Activity;
                _rootView = inflater.Inflate(Resource.Layout.start_view_layout, null);
                LinearLayout btn_login= _rootView.FindViewById<LinearLayout>(Resource.Id.btn_login);
                LinearLayout lin_dangky = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_dangky);
                RelativeLayout btnEN = _rootView.FindViewById<RelativeLayout>(Resource.Id.btnEN);
                RelativeLayout btnVN = _rootView.FindViewById<RelativeLayout>(Resource.Id.btnVN);
                // EN passes (2, 1): VN gets style 2 and EN style 1, and in ChangeLang 2 < 1 is
                // false, so the saved code is "EN".
                btnEN.Click += (s, v) =>
                {
                    ChangeLang(2, 1, btnVN, btnEN);
                };
                // VN passes (1, 2): 1 < 2 is true, so ChangeLang saves "VN" and VN gets style 1.
                btnVN.Click += (s, v) =>
                {
                    ChangeLang(1, 2, btnVN, btnEN);
                };

                btn_login.Click += (s, v) =>
                {
                    ShowLogin();
                };
                lin_dangky.Click += BtnSignIn_Click;
                // Picks the initial highlight from the saved configuration before the titles are
                // applied.
                SetLangStatus(btnVN, btnEN);
                // ChangeLang repeats this same call after new language data has been loaded.
                CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
            }
            catch (Exception)
            { }
            // Reached only when something above threw, so Android receives no view for this
            // fragment.
            return null;
        }
      
        /// <summary>
        /// sự kiện click đăng ký
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSignIn_Click(object sender, EventArgs e)
        {
            Reg1Fragment fragment = new Reg1Fragment();
            // Relies on myActivity, which is set in OnCreateView and cleared in OnDestroyView.
            myActivity.ShowFragment(this.FragmentManager, fragment, "reg1", 0);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            myActivity = null;
        }
        private void ShowLogin()
        {
            LoginFragment customerFrag = new LoginFragment();
            myActivity.ShowFragment(base.FragmentManager, customerFrag, "Login", 0);
        }

        private void SetLangStatus(RelativeLayout btnVN, RelativeLayout btnEN)
        {
            // With no settings file VN gets style 1 and EN style 2. With a file but an empty
            // LangCode, neither button's background is changed.
            if (System.IO.File.Exists(CmmVariable.M_DataPath))
            {
                var langCode = CmmVariable.sysConfig.LangCode;
                if (!string.IsNullOrEmpty(langCode))
                {
                    // Case-sensitive match; any other non-empty code, such as "EN", gives EN style
                    // 1.
                    if (langCode.Equals("VN"))
                    {
                        btnVN.SetBackgroundDrawable(ChangeBackGround(1));
                        btnEN.SetBackgroundDrawable(ChangeBackGround(2));
                    }
                    else
                    {
                        btnVN.SetBackgroundDrawable(ChangeBackGround(2));
                        btnEN.SetBackgroundDrawable(ChangeBackGround(1));
                    }
                }
            }
            else
            {
                btnVN.SetBackgroundDrawable(ChangeBackGround(1));
                btnEN.SetBackgroundDrawable(ChangeBackGround(2));
            }
        }

        /// <summary>
        /// Types 1 and 2 both get a 4f corner radius; type 2 uses ARGB 0, which is fully
        /// transparent. Any other type returns a drawable with no colour set.
        /// </summary>
        private GradientDrawable ChangeBackGround(int type)
        {
            GradientDrawable gd = new GradientDrawable();
            switch (type)
            {
                case 1:
                    gd.SetCornerRadius(4f);
                    gd.SetColor(-1862270977);
                    break;
                case 2:
                    gd.SetCornerRadius(4f);
                    gd.SetColor(0);
                    break;
            }
            return gd;
        }

        /// <summary>
        /// async void, so callers cannot await it; every exception is caught inside so the
        /// processing dialog is always hidden.
        /// </summary>
        private async void ChangeLang(int type, int type1, RelativeLayout btnVN, RelativeLayout btnEN)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog(CmmFunction.getTitle("ORDER_NOTICE_WAIT", "Xin đợi..."), Activity, true);
                btnVN.SetBackgroundDrawable(ChangeBackGround(type));
                btnEN.SetBackgroundDrawable(ChangeBackGround(type1));
                Alnefen.DataProvider.ProviderAppLang proLang = new Alnefen.DataProvider.ProviderAppLang();
                // Without the settings file only the button backgrounds change; nothing is saved
                // or reloaded.
                if (System.IO.File.Exists(CmmVariable.M_DataPath))
                {
                    CmmVariable.sysConfig.LangCode = (type < type1) ? "VN" : "EN";
                    // Writes the settings before the reload so the chosen code is already
                    // persisted.
                    CmmFunction.writeSetting();
                    // The one-second sleep and the data update run on a pool thread. The
                    // continuation resumes on the UI context, so SetTitleToView and
                    // hideProcessingDialog run there.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(1000);
                        proLang.updateLangData(CmmVariable.sysConfig.LangCode, false, true);
                    });
                }
                CmmDroidFunction.SetTitleToView(_rootView);
                CmmDroidFunction.hideProcessingDialog();
            }
            catch (Exception)
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

    }
}
