/*
 * Builds the left navigation drawer: a fixed list of nine menu entries plus a header with the
 * user's display name, avatar and account balance. OnCreateView inflates the layout, fills the
 * list through SetLeftMenu and SetListLeftMenuWorker, and then fills the header through SetData.
 * SetData sets the name and avatar at once. It then starts GetMoney without waiting for it:
 * GetMoney pauses, refreshes two master-data sets on a background thread, reads the balance and
 * writes it back on the UI thread. A tap on an entry sends its list position to
 * MainActivity.LeftMenuClick, so the order of entries built here decides which position each title
 * sends.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using JalvoNo.Droid.Code.Class;
using JalvoNo.Droid.Code.Adapter;
using Android.Media;
using Alnefen.Class;
using System.Collections.Generic;
using SQLite;
using Android.Content;
using Alnefen.Bean;
using Alnefen.DataProvider;
using Android.Media.Projection;
using Android.Graphics;
using Android.Net;
using Android.Graphics.Drawables;
using Refractored.GifImageView;

namespace JalvoNo.Droid.Code.Fragment
{
    public class MenuLeftFragment : Android.App.Fragment
    {
        /// <summary>
        /// Host activity, set in OnCreateView. GetMoney uses it to get back onto the UI thread, and
        /// OnViewCreated and the item-click handler also use it.
        /// </summary>
        MainActivity myActivity;
        /// <summary>
        /// Kept as a field because SetLeftMenu takes its adapter Context from this view, so
        /// SetLeftMenu must run after inflation.
        /// </summary>
        View _rootView;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)

        {
            try
            {
                // If the host is not a MainActivity, this cast throws; the catch below logs the
                // error and the method returns null.
                myActivity = (MainActivity)Activity;
                // No parent is passed, so the view is not attached here; the fragment manager
                // attaches the returned view.
                _rootView = inflater.Inflate(Resource.Layout.MenuLeft, null);

                ListView listLeftMenu               = _rootView.FindViewById<ListView>(Resource.Id.listLeftMenu);                
                ImageView imgAvatarLeft             = _rootView.FindViewById<ImageView>(Resource.Id.ImgAvatarLeft);
                TextView lblCusNameLeft             = _rootView.FindViewById<TextView>(Resource.Id.LblCusNameLeft);
                TextView lblIsMemberShipLeft        = _rootView.FindViewById<TextView>(Resource.Id.LblIsMemberShipLeft);
                // The membership label is hidden on every creation, and nothing in this class
                // makes it visible again.
                lblIsMemberShipLeft.Visibility      = ViewStates.Gone;
                TextView lblBanlanceValueLeft       = _rootView.FindViewById<TextView>(Resource.Id.LblBanlanceValueLeft);
                
                // Passes the list and the tapped index to MyListView_ItemClick; the index matches
                // the order used in SetListLeftMenuWorker.
                listLeftMenu.ItemClick += (s, v) => { MyListView_ItemClick(listLeftMenu, v.Position); };

                // The menu is filled before the header data. SetData returns before the balance
                // arrives because GetMoney is async and hands control back at its first await.
                SetLeftMenu(listLeftMenu);
                SetData(imgAvatarLeft, lblCusNameLeft, lblIsMemberShipLeft, lblBanlanceValueLeft);
                return _rootView;                
            }
            catch(Exception e)
            {
                CmmFunction.logErr(e, "Lỗi tạo view menu trái", "");
            }
            // Any exception while building the view ends up here, and the fragment then shows no
            // UI.
            return null;
        }

        /// <summary>
        /// Fills the header: display name from sysConfig, then the avatar, then the balance load,
        /// which finishes later.
        /// </summary>
        private void SetData(ImageView imgAvatarLeft, TextView lblCusNameLeft, TextView lblIsMemberShipLeft, TextView lblBanlanceValueLeft)
        {
            try
            {
                lblCusNameLeft.Text = CmmVariable.sysConfig.DisplayName;
                SetAvatar(imgAvatarLeft);

                // Not awaited; GetMoney catches and logs its own exceptions, so the catch below
                // never sees them.
                GetMoney(lblBanlanceValueLeft);
            }
            catch(Exception e)
            {
                CmmFunction.logErr(e, "Lỗi set data menu trái", "");
            }
        }

        /// <summary>
        /// Set số tiền của tài khoản
        /// </summary>
        /// <param name="lblTotalBanlance"></param>
        private async void GetMoney(TextView lblTotalBanlance)
        {
            try
            {
                // Waits 500 ms before starting the network work; until the balance is written, the
                // label keeps the text it has in the layout.
                await Task.Delay(500);

                ProviderBase pr;
                ProviderUser pro;
                string obj;

                pro = new ProviderUser();
                pr = new ProviderBase();

                // Everything inside runs on a thread-pool thread, which is why each label update
                // is sent through RunOnUiThread.
                await Task.Run(() =>
                {
                    // Both master-data updates run one after the other and finish before the
                    // balance is requested.
                    pr.UpdateMasterData<BeanActionCategory>(null, true, 1000, false, false);
                    pr.UpdateMasterData<BeanMoneyHistory>(null, true, 1000, false, false);

                    // Only the text before the first comma of this response is used as the
                    // balance.
                    obj = pro.getMoneyOfUser();
                    if (!string.IsNullOrEmpty(obj))
                    {
                        // Worked example: the response "125000,abc" splits so that stringJsons[0]
                        // is "125000". That value is parsed as a long, formatted by
                        // formatNumberInt, and followed by "đ".
                        string[] stringJsons = obj.Split(',');
                        if (stringJsons.Length > 0)
                        {
                            myActivity.RunOnUiThread
                            (
                                () =>
                                {
                                    if (!string.IsNullOrEmpty(stringJsons[0]))
                                    {
                                        // The first part is parsed as a long before formatting, so
                                        // it must be a whole number.
                                        lblTotalBanlance.Text = CmmFunction.formatNumberInt(long.Parse(stringJsons[0]), "") + "đ";
                                    }
                                    else
                                    {
                                        // An empty first part, as in a response that starts with a
                                        // comma, shows "0đ".
                                        lblTotalBanlance.Text = "0đ";
                                    }
                                }
                            );
                        }
                        else
                        {
                            myActivity.RunOnUiThread
                            (
                                () =>
                                {
                                    lblTotalBanlance.Text = "0đ";
                                }
                            );
                        }
                    }
                    else
                    {
                        // A null or empty response shows "0đ".
                        myActivity.RunOnUiThread
                        (
                            () =>
                            {
                                lblTotalBanlance.Text = "0đ";
                            }
                        );
                    }

                });
            }
            catch (Exception e)
            {
                // Exceptions from the delay or from the awaited background task land here and are
                // only logged; the label keeps whatever text it had.
                CmmFunction.logErr(e, "Lỗi get money menu trái", "");
            }
            
        }

        /// <summary>
        /// Set avatar người dùng
        /// </summary>
        /// <param name="imgAvatarPro"></param>
        private void SetAvatar(ImageView imgAvatarPro)
        {
            try
            {
                // If a local avatar file exists, it is decoded with the screen size as bounds and
                // then cut to a rounded 150x150 bitmap; otherwise the default avatar drawable is
                // shown.
                if (File.Exists(CmmVariable.M_AvatarCus))
                {
                    // The screen height and width are passed as the target bounds for
                    // LoadAndResizeBitmap.
                    int displayHeight = Resources.DisplayMetrics.HeightPixels;
                    int displayWidth = Resources.DisplayMetrics.WidthPixels;

                    var bitmap = BitmapHelpers.LoadAndResizeBitmap(CmmVariable.M_AvatarCus, displayWidth, displayHeight);
                    bitmap = BitmapHelpers.getRoundedShape(bitmap, 150, 150);

                    imgAvatarPro.SetImageBitmap(bitmap);
                }
                else
                {
                    imgAvatarPro.SetImageResource(Resource.Drawable.avatardefault);
                }
            }
            catch (Exception e)
            {
                CmmFunction.logErr(e, "Lỗi set avatar", "");
            }
        }

        /// <summary>
        /// Resets isChangeAcc on the host. Android calls this only when OnCreateView returned a
        /// view, so myActivity has already been set.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {

            myActivity.isChangeAcc = false;

            base.OnViewCreated(view, savedInstanceState);
        }

        /// <summary>
        /// The list is disabled only while the LeftMenuClick call runs on the UI thread, and is
        /// enabled again as soon as it returns.
        /// </summary>
        private void MyListView_ItemClick(ListView myListView, int Position)
        {
            myListView.Enabled = false;
            myActivity.LeftMenuClick(Position);
            myListView.Enabled = true;
        }

        /// <summary>
        /// Wraps the entries from SetListLeftMenuWorker in a LeftMenuAdapterWorker, using the
        /// inflated root's Context.
        /// </summary>
        private void SetLeftMenu(ListView listLeftMenu)
        {            
            LeftMenuAdapterWorker mAdapter = new LeftMenuAdapterWorker(_rootView.Context, SetListLeftMenuWorker());
            
            mAdapter.NotifyDataSetChanged();

            listLeftMenu.Adapter = mAdapter;
        }

        /// <summary>
        /// Hiển thị các select option
        /// </summary>
        public List<LeftMenuItemsWorker> SetListLeftMenuWorker()
        {
            try
            {
                List<LeftMenuItemsWorker> _lstMenuItems = new List<LeftMenuItemsWorker>();

                LeftMenuItemsWorker _myLeftMenuItems = new LeftMenuItemsWorker();
                _myLeftMenuItems.ItemIcon = Resource.Drawable.iconMenu1;
                _myLeftMenuItems.ItemName = CmmFunction.getTitle("APP_MENU_TRANSHISTORY", "");
                _lstMenuItems.Add(_myLeftMenuItems);

                _myLeftMenuItems = new LeftMenuItemsWorker();
                _myLeftMenuItems.ItemIcon = Resource.Drawable.iconMenu2;
                _myLeftMenuItems.ItemName = CmmFunction.getTitle("APP_MENU_FAVORITES", "");
                _lstMenuItems.Add(_myLeftMenuItems);

                _myLeftMenuItems = new LeftMenuItemsWorker();
                _myLeftMenuItems.ItemIcon = Resource.Drawable.iconMenu3;
                _myLeftMenuItems.ItemName = CmmFunction.getTitle("APP_MENU_ACCOUNT3", "");
                _lstMenuItems.Add(_myLeftMenuItems);

                _myLeftMenuItems = new LeftMenuItemsWorker();
                _myLeftMenuItems.ItemIcon = Resource.Drawable.iconMenu9;
                _myLeftMenuItems.ItemName = CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", "");
                _lstMenuItems.Add(_myLeftMenuItems);

                _myLeftMenuItems = new LeftMenuItemsWorker();
                _myLeftMenuItems.ItemIcon = Resource.Drawable.iconMenu7;
                _myLeftMenuItems.ItemName = CmmFunction.getTitle("APP_MENU_BONUS", "");
                _lstMenuItems.Add(_myLeftMenuItems);

                _myLeftMenuItems = new LeftMenuItemsWorker();
                _myLeftMenuItems.ItemIcon = Resource.Drawable.iconMenu10;
                _myLeftMenuItems.ItemName = CmmFunction.getTitle("APP_MENU_SHARE", "");
                _lstMenuItems.Add(_myLeftMenuItems);

                _myLeftMenuItems = new LeftMenuItemsWorker();
                _myLeftMenuItems.ItemIcon = Resource.Drawable.iconMenu4;
                _myLeftMenuItems.ItemName = CmmFunction.getTitle("APP_MENU_USER", "");
                _lstMenuItems.Add(_myLeftMenuItems);

                _myLeftMenuItems = new LeftMenuItemsWorker();
                _myLeftMenuItems.ItemIcon = Resource.Drawable.iconMenu6;
                _myLeftMenuItems.ItemName = CmmFunction.getTitle("APP_MENU_LANG", "");
                _lstMenuItems.Add(_myLeftMenuItems);

                _myLeftMenuItems = new LeftMenuItemsWorker();
                _myLeftMenuItems.ItemIcon = Resource.Drawable.iconMenu8;
                _myLeftMenuItems.ItemName = CmmFunction.getTitle("APP_MENU_SUPPORT", "");
                _lstMenuItems.Add(_myLeftMenuItems);

                return _lstMenuItems;
            }
            catch (Exception e)
            {
                CmmFunction.logErr(e, "Lỗi khi set data Menu trái", "");
            }
            return new List<LeftMenuItemsWorker>();
        }        
    }
}
