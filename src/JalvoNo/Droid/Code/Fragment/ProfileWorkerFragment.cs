/*
 * Shows a read-only profile of the one worker passed to the constructor and lets the viewer toggle
 * that worker as a favourite. OnCreateView finds the views, reads the favourite state into isFav,
 * wires the buttons and passes the views to SetData. SetData fills the text fields and starts two
 * async loads: SetAvatar for the picture and getService for the service list. getService leaves
 * the categories in m_lst and their IDs in tempSerID, which the calendar button and the favourite
 * add read later. A toggle goes through a confirm dialog in Question; BtnFarvirite_Click then
 * calls the provider off the UI thread and updates isFav and the love counter.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Gms.Maps.Model;
using Android.OS;
using Refractored.Controls;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Newtonsoft.Json;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Class;
using JalvoNo.Droid.Code.Fragment;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.Views.Animations;
using JalvoNo.Droid.Code.Adapter;
using Java.Lang.Reflect;
using SQLite;
using Alnefen.Droid.Code.Class;

namespace JalvoNo.Droid.Code.Fragment
{
    public class ProfileWorkerFragment : Android.App.Fragment
    {
        /// <summary>
        /// Host activity, set in OnCreateView and cleared in OnDestroyView; navigation and
        /// UI-thread updates go through it.
        /// </summary>
        MainActivity myActivity;
        View _rootView;
        BeanUser user;
        /// <summary>
        /// Filled only by GetListParentServices, with the categories whose Status is 0.
        /// </summary>
        List<BeanServiceCategory> lstParent;

        /// <summary>
        /// Service categories of the shown worker; null until getService's background query
        /// returns, and passed as it stands to CalendarFragment.
        /// </summary>
        List<BeanServiceCategory> m_lst;

        /// <summary>
        /// Whether the shown worker is a favourite of the current user; read from local data in
        /// OnCreateView, flipped by BtnFarvirite_Click only after the provider call succeeds, and
        /// reset in OnDestroyView.
        /// </summary>
        bool isFav = false;
        string iDFav = "";
        /// <summary>
        /// Comma-separated IDs of the worker's service categories built by getService, e.g. "3,5";
        /// stays empty if no services have loaded before a favourite is added.
        /// </summary>
        string tempSerID = "";

        /// <summary>
        /// The worker whose profile is displayed; every data method reads this field.
        /// </summary>
        public ProfileWorkerFragment(BeanUser _user)
        {
            user = _user;
        }

        public ProfileWorkerFragment()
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
                _rootView = inflater.Inflate(Resource.Layout.ProfileWorker, null);

                var IconRegMenuLeft = _rootView.FindViewById<ImageView>(Resource.Id.IconRegMenuLeft);
                var imgAvatarW = _rootView.FindViewById<ImageView>(Resource.Id.imgAvatarW);
                var ratingbarDetailW = _rootView.FindViewById<RatingBar>(Resource.Id.ratingbarDetailW);
                // Focusable is cleared on the rating bar and on each text field, so the profile
                // can be read but not edited.
                ratingbarDetailW.Focusable = false;
                var ratingbarValueW = _rootView.FindViewById<TextView>(Resource.Id.ratingbarValueW);
                var txtFullnameWorker = _rootView.FindViewById<TextView>(Resource.Id.txtFullnameWorker);
                txtFullnameWorker.Focusable = false;
                var txtBirthdayProW = _rootView.FindViewById<EditText>(Resource.Id.txtBirthdayProW);
                txtBirthdayProW.Focusable = false;
                var txtPhoneProW = _rootView.FindViewById<EditText>(Resource.Id.txtPhoneProW);
                txtPhoneProW.Focusable = false;
                var txtAndressProW = _rootView.FindViewById<EditText>(Resource.Id.txtAndressProW);
                txtAndressProW.Focusable = false;

                var txtInfProW = _rootView.FindViewById<EditText>(Resource.Id.txtInfProW);
                txtInfProW.Focusable = false;
                var txtInfPlaceW = _rootView.FindViewById<EditText>(Resource.Id.txtInfPlaceW);
                txtInfPlaceW.Focusable = false;
                var txtServiceProW = _rootView.FindViewById<EditText>(Resource.Id.txtServiceProW);
                txtServiceProW.Focusable = false;
                var txtDesExWorker = _rootView.FindViewById<EditText>(Resource.Id.txtDesExWorker);
                txtDesExWorker.Focusable = false;
                var txtHometownWorker = _rootView.FindViewById<EditText>(Resource.Id.txtHometownWorker);
                txtHometownWorker.Focusable = false;
                var btnFarvirite = _rootView.FindViewById<LinearLayout>(Resource.Id.btnFarvirite);
                var imgFav = _rootView.FindViewById<ImageView>(Resource.Id.imgFav);
                var lblFav = _rootView.FindViewById<TextView>(Resource.Id.lblFav);
                var lblLoveCountProD = _rootView.FindViewById<TextView>(Resource.Id.lblLoveCountProD);
                var lblRateNumProD = _rootView.FindViewById<TextView>(Resource.Id.lblRateNumProD);

                // isFav must be set before SetData runs, because SetData picks the favourite label
                // and heart icon from it.
                isFav = CmmDroidFunction.IsWorkerFavourite(user.ID);

                var btnCalendar = _rootView.FindViewById<LinearLayout>(Resource.Id.btnCalendar);
                btnCalendar.Click += BtnCalendar_Click;
                // The favourite button does not toggle directly; Question asks for confirmation
                // first.
                btnFarvirite.Click += delegate
                {
                    Question(imgFav, lblFav, btnFarvirite, lblLoveCountProD);
                };

                var btnFeedback = _rootView.FindViewById<LinearLayout>(Resource.Id.btnFeedback);
                // Feedback only shows an informational dialog with a close button.
                btnFeedback.Click += delegate
                {
                    Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(_rootView.Context);
                    alert.SetNegativeButton("Đóng", (senderAlert, args) =>
                    {
                    });
                    alert.SetTitle("Tính năng sẽ cập nhật trong thời gian tới").Show();

                };


                // The views are passed to SetData as parameters instead of being kept in fields.
                SetData(imgAvatarW, ratingbarDetailW, ratingbarValueW, txtFullnameWorker, txtBirthdayProW, txtPhoneProW,
                    txtAndressProW, txtInfProW, txtInfPlaceW, txtServiceProW, txtDesExWorker, txtHometownWorker, imgFav, lblFav, lblLoveCountProD, lblRateNumProD);

                IconRegMenuLeft.Click += IconRegMenuLeft_Click;

                // The host activity receives this view's touch events.
                _rootView.SetOnTouchListener(myActivity);
                CmmDroidFunction.SetTitleToView(_rootView);

                return _rootView;
            }
            catch (Exception ex)
            {
                // Any failure while building the view is logged and null is returned, so no view
                // is shown.
                CmmFunction.logErr(ex, "view ProfileWorker", "");

            }
            return null;
        }

        /// <summary>
        /// Clears the favourite state and the activity and view references; a new OnCreateView sets
        /// them again.
        /// </summary>
        public override void OnDestroyView()
        {
            isFav = false;
            iDFav = "";
            GC.Collect();
            myActivity = null;
            _rootView = null;
            base.OnDestroyView();
        }

        #region
        /// <summary>
        /// Asks the user to confirm the toggle, using one title key when isFav is true and another
        /// when it is false. Only the Yes button goes on to BtnFarvirite_Click; No and any
        /// exception do nothing.
        /// </summary>
        private void Question(ImageView img, TextView text, LinearLayout btn, TextView lblLovecount)
        {
            try
            {
                string question = "";
                if (isFav)
                {
                    question = CmmFunction.getTitle("WORKERINFO_LB_FAVORITEQES", "");
                }
                else
                {
                    question = CmmFunction.getTitle("WORKERINFO_LB_FAVORITEQES2", "");
                }
                Android.Support.V7.App.AlertDialog.Builder alert = new Android.Support.V7.App.AlertDialog.Builder(_rootView.Context);
                alert.SetTitle(question);
                alert.SetNegativeButton(CmmFunction.getTitle("CMM_BUTTON_NO", ""), (senderAlert, args) =>
                {

                });
                alert.SetPositiveButton(CmmFunction.getTitle("MAIN_LB_YES", ""), (senderAlert, args) =>
                {
                    BtnFarvirite_Click(img, text, btn, lblLovecount);
                });

                alert.Show();


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Fills the profile views from user and does nothing when user is null. An exception is
        /// logged, and the fields after the failing step keep what they showed.
        /// </summary>
        private void SetData(ImageView imgAvatarW, RatingBar ratingbarDetailW, TextView ratingbarValueW, TextView txtFullnameWorker,
            EditText txtBirthdayProW, EditText txtPhoneProW, EditText txtAndressProW, EditText txtInfProW, EditText txtInfPlaceW, EditText txtServiceProW,
            EditText txtDesExWorker, EditText txtHometownWorker, ImageView img, TextView text, TextView lblLovecountPro, TextView lblRateNumProD)
        {
            try
            {
                if (user != null)
                {
                    // Birthday is shown only when set: in the Vietnamese day format when the
                    // configured language code is VN, and in the general day format otherwise.
                    if (user.Birthday.HasValue)
                        txtBirthdayProW.Text = user.Birthday.Value.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);
                    txtFullnameWorker.Text = user.FullName;
                    string phone = user.Mobile;
                    // Masks the last four characters of the mobile number: "0912345678" becomes
                    // "091234****", while a number of four or fewer characters, e.g. "123",
                    // becomes "****". A null or empty number is shown as it is.
                    if (!string.IsNullOrEmpty(phone))
                    {
                        if (phone.Length > 4)
                        {
                            phone = phone.Substring(0, phone.Length - 4);
                            phone = phone + "****";
                        }
                        else
                        {
                            phone = "****";
                        }
                    }
                    txtPhoneProW.Text = phone;
                    txtAndressProW.Text = user.Address;
                    txtInfProW.Text = user.IdentityNum;
                    txtInfPlaceW.Text = user.IdentityIssuePlace;

                    // The avatar keeps loading asynchronously after SetData returns.
                    SetAvatar(user.ID, imgAvatarW);

                    txtDesExWorker.Text = user.Description;
                    txtHometownWorker.Text = user.Birthplace;

                    // Rate is halved for both the bar and the label. For example, Rate 7 shows
                    // 3.5, and with RateNum 12 the label reads "(3.5/12 " followed by the
                    // localized rate title and ")".
                    ratingbarDetailW.Rating = float.Parse((user.Rate / 2f).ToString());

                    lblRateNumProD.Text = user.RateNum.ToString();
                    lblLovecountPro.Text = user.LoveCount.ToString();
                    ratingbarValueW.Text = "(" + (user.Rate / 2f).ToString() + "/" + user.RateNum + " " + CmmFunction.getTitle("PROFILE_LB_RATE", "") + ")";

                    // Button label and heart icon reflect isFav as read in OnCreateView.
                    if (isFav)
                    {
                        text.Text = CmmFunction.getTitle("WORKERINFO_LB_FAVORITE2", "Bỏ ưa thích");
                        img.SetImageResource(Resource.Mipmap.icon_heart);
                    }
                    else
                    {
                        text.Text = CmmFunction.getTitle("WORKERINFO_LB_FAVORITE", "Ưa thích");
                        img.SetImageResource(Resource.Mipmap.icon_Unheart);
                    }

                    // The service list is loaded last, and its result arrives after SetData has
                    // returned.
                    getService(txtServiceProW);
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi set data ProfileWorker", "");
            }
        }
        /// <summary>
        /// Fetches the worker's service categories on a background thread. After the await, it
        /// joins their titles for display and their IDs into tempSerID. Errors are logged and leave
        /// the field unchanged.
        /// </summary>
        private async void getService(EditText services)
        {
            try
            {
                ProviderUser pro = new ProviderUser();
                await Task.Run(delegate ()
                {
                    m_lst = pro.GetWorkerCateServicesbyUser(user);
                });
                if (m_lst != null && m_lst.Count > 0)
                {
                    string temp = "";
                    tempSerID = "";
                    // Each title gets ", " and each ID gets "," appended, and the trailing
                    // separators are cut afterwards. Titles A and B with IDs 3 and 5 give "A, B"
                    // and "3,5".
                    foreach (BeanServiceCategory sv in m_lst)
                    {
                        temp = temp + sv.Title + ", ";
                        tempSerID = tempSerID + sv.ID + ",";
                    }
                    tempSerID = tempSerID.Substring(0, tempSerID.Length - 1);
                    temp = temp.Substring(0, temp.Length - 2);
                    services.Text = temp;
                }
                else
                {
                    // A null or empty result clears the field but leaves tempSerID holding its
                    // earlier value.
                    services.Text = "";
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "lấy services", "");
            }
        }

        /// <summary>
        /// Returns every BeanServiceCategory row with Status 0 from the local SQLite database and
        /// also stores it in lstParent. On any error it returns a new empty list and leaves
        /// lstParent as it was.
        /// </summary>
        List<BeanServiceCategory> GetListParentServices()
        {
            try
            {
                var conn = new SQLiteConnection(CmmVariable.M_DataPath, true);

                string sql = "SELECT * FROM BeanServiceCategory where " +
                            " Status = 0 ";
                lstParent = conn.Query<BeanServiceCategory>(sql);
                return lstParent;
            }
            catch (Exception ex)
            {

            }
            return new List<BeanServiceCategory>();
        }

        /// <summary>
        /// Shows the worker's avatar from a local cache file named after the user ID, downloading
        /// it from the server's Data/Users path first when the file is missing. A cached file is
        /// used without a new download. Errors go to the Android log, and the image view keeps
        /// whatever it showed.
        /// </summary>
        private async void SetAvatar(string userID, ImageView img)
        {
            try
            {
                string url = CmmVariable.sysConfig.Domain + @"/Data/Users/" + userID + "/avatar.jpg";
                ProviderBase pro = new ProviderBase();

                bool result = false;
                string localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, userID + ".jpg");
                if (!System.IO.File.Exists(localpath))
                {
                    // Download and resize run off the UI thread. The downloaded file is shrunk to
                    // 150 by 150 and written back over the same path; if the resize yields no
                    // bitmap, the downloaded file is left as it is.
                    await Task.Run(delegate ()
                    {
                        result = pro.DownloadFile(url, localpath, CmmVariable.M_AuthenticatedHttpClient);
                        var bitmap1 = BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);
                        if (bitmap1 == null)
                            return;
                        using (var stream = new FileStream(localpath, FileMode.Create))
                            bitmap1.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    });

                    // result reflects only the download, so the view is updated only when the
                    // download succeeded.
                    if (result)
                    {
                        var imgBitmap = Android.Graphics.BitmapFactory.DecodeFile(localpath);
                        // The decoded bitmap is given a rounded shape at 180 by 170 before
                        // display, and the source bitmap is disposed once the rounded copy is set.
                        var bit = BitmapHelpers.getRoundedShape(imgBitmap, 180, 170);
                        img.SetImageBitmap(bit);
                        imgBitmap.Dispose();
                    }
                }
                else
                {
                    var imgBitmap = Android.Graphics.BitmapFactory.DecodeFile(localpath);
                    var bit = BitmapHelpers.getRoundedShape(imgBitmap, 180, 170);
                    img.SetImageBitmap(bit);
                    imgBitmap.Dispose();
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("", ex.ToString());
            }
        }

        /// <summary>
        /// Toggles the favourite state of the shown worker. The button stays disabled and a
        /// processing dialog stays visible until the finally block, so taps are not accepted while
        /// a toggle runs.
        /// </summary>
        private async void BtnFarvirite_Click(ImageView img, TextView text, LinearLayout btn, TextView lblLovecount)
        {
            bool result = false;

            btn.Enabled = false;
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                ProviderUser p_user = new ProviderUser();
                var conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                await Task.Run(delegate ()
                {
                    // The current state is read again from local data here rather than taken from
                    // isFav.
                    if (CmmDroidFunction.IsWorkerFavourite(user.ID))
                    {
                        // Removal needs the stored favourite row for this worker and the current
                        // user that is not flagged deleted, and only the first match is sent to
                        // the provider. With no such row, result stays false and the error dialog
                        // is shown.
                        string sql = "SELECT * FROM BeanFavorite Where FavoriteId = ? And UserId = ? AND FlgDel = 0";
                        List<BeanFavorite> lst = conn.Query<BeanFavorite>(sql, user.ID, CmmVariable.sysConfig.UserId);

                        if (lst != null && lst.Count > 0)
                        {
                            result = p_user.RemoveWokerFavourite(lst[0]);
                            if (result)
                            {
                                isFav = false;
                            }
                        }
                    }
                    else
                    {
                        // A new favourite carries a snapshot of the worker's name, rate and love
                        // count, plus the service IDs in tempSerID.
                        BeanFavorite obj = new BeanFavorite();
                        obj.UserId = CmmVariable.sysConfig.UserId;
                        obj.FavoriteId = user.ID;
                        obj.LoveCount = user.LoveCount;
                        obj.Rate = user.Rate;
                        obj.ServiceCates = tempSerID;
                        obj.WorkerName = user.FullName;
                        result = p_user.AddWorkerFavourite(obj);
                        if (result)
                        {
                            isFav = true;
                        }
                    }

                    // On success the counter is changed locally by one rather than reloaded: 12
                    // becomes 13 on add and 11 on removal. The view changes are posted to the UI
                    // thread because this block runs on a worker thread.
                    if (result)
                    {
                        myActivity.RunOnUiThread(() =>
                       {
                           if (isFav == false)
                           {
                               user.LoveCount--;
                               lblLovecount.Text = user.LoveCount.ToString();
                               text.Text = CmmFunction.getTitle("WORKERINFO_LB_FAVORITE", "Ưa thích");
                               img.SetImageResource(Resource.Mipmap.icon_Unheart);
                           }
                           else
                           {
                               user.LoveCount++;
                               lblLovecount.Text = user.LoveCount.ToString();
                               text.Text = CmmFunction.getTitle("WORKERINFO_LB_FAVORITE2", "Bỏ ưa thích");
                               img.SetImageResource(Resource.Mipmap.icon_heart);
                           }
                       });
                    }
                    else
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                });
                conn.Close();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
                btn.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the calendar for this worker with whatever services m_lst holds at click time;
        /// errors are swallowed.
        /// </summary>
        private void BtnCalendar_Click(object sender, EventArgs e)
        {
            try
            {
                CalendarFragment cal = new CalendarFragment(user, m_lst);
                myActivity.ShowFragment(FragmentManager, cal, "calendar", 0);
            }

            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Navigates to the favourites list under the tag from_ProfileWorker; errors are swallowed.
        /// </summary>
        private void IconRegMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                FavoriteFragment fragment = new FavoriteFragment();
                myActivity.ShowFragment(FragmentManager, fragment, "from_ProfileWorker", 0);

            }
            catch (Exception ex)
            {

            }
        }

        #endregion
    }
}
