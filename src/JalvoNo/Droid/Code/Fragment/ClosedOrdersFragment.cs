/*
 * Shows the detail screen of a finished or earlier order: the worker's name, avatar, rating and
 * favourite count, plus the address, start time, status and total paid. From it the user can rate
 * the worker, complain, reorder, open the worker profile and toggle the worker as a favourite.
 * OnCreateView inflates the layout, enables or dims the rating and complaint areas by order
 * status, and fills the fields through SetData; when several workers are passed, it shows them in
 * a pager instead. Tapping the status label opens a cost breakdown: ShowDetailServices first loads
 * material costs from the local SQLite database, then SetSubOrder computes the totals and
 * SetPopupView shows them in the dialog held in the dig field, which DismissPopup closes. Network
 * calls run inside Task.Run and their results are applied after the await.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using JalvoNo.Droid.Code.Adapter;
using Alnefen.Droid.Code.Class;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.Graphics.Drawables;
using Android.Telephony;
using Android.Media;
using Java.Util;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Support.V7.Widget;
using Newtonsoft.Json;
using JalvoNo.Droid.Code.Class;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget.Helper;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Works from the order, worker and display data handed to its constructor; the handlers read
    /// these fields and never reload the order.
    /// </summary>
    public class ClosedOrdersFragment : Android.App.Fragment
    {
        /// <summary>
        /// Set in OnCreateView by casting the hosting Activity; if the host is not a MainActivity
        /// the cast throws, the catch logs it and no view is returned.
        /// </summary>
        private MainActivity myActivity;
        private View _rootView;
        private BeanOrder order;
        private BeanUser user;
        private Bitmap avatar;
        private string statusName;
        private LayoutInflater _inflater;
        private Android.Support.V7.Widget.RecyclerView recyclerFileDetail;
        private BeanSubOrder sub;
        private Dialog dig;
        private List<BeanUser> lst;
        private TextView lblVattu;
        private TextView lblTiencong;
        private float phi_tanggiam;
        private long totalCostMaterial;
        /// <summary>
        /// Static, so one list is shared by every instance of this fragment; it is only handed to
        /// the multi-worker pager adapter.
        /// </summary>
        private static List<KeyValuePair<string, Bitmap>> lstIdAvatarD = new List<KeyValuePair<string, Bitmap>>();



        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Android re-creates fragments through the public no-argument constructor, and in that
        /// case order, user, statusName, avatar and lst all stay null.
        /// </summary>
        public ClosedOrdersFragment()
        {
        }

        /// <summary>
        /// _lst is optional; when it holds more than one worker, OnCreateView replaces the
        /// single-worker block with a pager.
        /// </summary>
        public ClosedOrdersFragment(BeanOrder _order, BeanUser _user, string _statusName, Bitmap _avatar, List<BeanUser> _lst = null)
        {
            order = _order;
            user = _user;
            statusName = _statusName;
            lst = _lst;
            avatar = _avatar;

        }
        /// <summary>
        /// Holds the last avatar path a download was started for, so LoadAvata does not start a
        /// second download for the same file.
        /// </summary>
        private string activePath = string.Empty;
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Any failure while building the screen is logged, and the method returns null, so the
            // fragment shows no view.
            try
            {

                _inflater = inflater;

                myActivity = (MainActivity)Activity;
                // AdjustPan pans the window above the soft keyboard instead of resizing the
                // layout.
                myActivity.Window.SetSoftInputMode(SoftInput.AdjustPan);
                _rootView = inflater.Inflate(Resource.Layout.ClosedOrders, null);

                ImageView imgRegMenuLeft = _rootView.FindViewById<ImageView>(Resource.Id.iconRegMenuLeft);
                TextView lblTitleCloseOrders = _rootView.FindViewById<TextView>(Resource.Id.lblTitleCloseOrders);
                TextView lblNameWorkerC = _rootView.FindViewById<TextView>(Resource.Id.lblNameWorkerC);
                ImageView imgAvatarConfirmC = _rootView.FindViewById<ImageView>(Resource.Id.imgAvatarConfirmC);
                TextView lblCountLoveC = _rootView.FindViewById<TextView>(Resource.Id.lblCountLoveC);
                RatingBar ratingbarDetailC = _rootView.FindViewById<RatingBar>(Resource.Id.ratingbarDetailC);
                TextView lblRateIndexC = _rootView.FindViewById<TextView>(Resource.Id.lblRateIndexC);
                ImageView btnCountLoveC = _rootView.FindViewById<ImageView>(Resource.Id.btnCountLoveC);
                TextView txtAddressConfrimC = _rootView.FindViewById<TextView>(Resource.Id.txtAddressConfrimC);
                TextView lblStartDateDetailC = _rootView.FindViewById<TextView>(Resource.Id.lblStartDateDetailC);
                TextView lblPriceServicesC = _rootView.FindViewById<TextView>(Resource.Id.lblPriceServicesC);
                TextView lblProccessStatusC = _rootView.FindViewById<TextView>(Resource.Id.lblProccessStatusC);
                TextView lblStatusOrderDetailC = _rootView.FindViewById<TextView>(Resource.Id.lblStatusOrderDetailC);
                LinearLayout layoutOrderMoreC = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutOrderMoreC);
                TextView lblProccessStatusC1 = _rootView.FindViewById<TextView>(Resource.Id.lblProccessStatusC1);

                LinearLayout layoutDetailK = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutDetailK);
                LinearLayout layoutDetailK1 = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutDetailK1);
                LinearLayout layoutDetailK2 = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutDetailK2);
                LinearLayout layoutDetailK3 = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutDetailK3);

                LinearLayout layoutRatingWorker = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutRatingWorker);
                LinearLayout layoutComplainC = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutComplainC);

                LinearLayout layoutDespWoker = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutDespWoker);
                
                // The complaint and rating areas get handlers here but are switched on or off
                // below by order status; the name label and the description block both open the
                // worker profile.
                layoutComplainC.Click += BtnComplainC_Click;
                layoutRatingWorker.Click += BtnRateWorkerC_Click;
                lblNameWorkerC.Click += LblNameWorkerC_Click;
                layoutDespWoker.Click += LblNameWorkerC_Click;

                if (order != null)
                {
                    // Only finished orders, whether closed manually or automatically, get full
                    // opacity with rating and complaint enabled.
                    if (order.Status == (int)BeanStatusCode.FINISHED || order.Status == (int)BeanStatusCode.FINISHED_AUTO)
                    {
                        // When WorkerRateNum is zero, only the status text is recoloured;
                        // otherwise lblProccessStatusC1 gets a fixed text instead.
                        if (order.WorkerRateNum == 0)
                        {
                            layoutDetailK.Alpha = 1;
                            layoutDetailK1.Alpha = 1;
                            layoutDetailK2.Alpha = 1;
                            layoutDetailK3.Alpha = 1;
                            layoutRatingWorker.Enabled = true;
                            layoutComplainC.Enabled = true;
                            lblStatusOrderDetailC.SetTextColor(container.Resources.GetColor(Resource.Color.or_dan));
                        }
                        else
                        {
                            lblProccessStatusC1.Text = "Đã đánh giá";
                            layoutDetailK.Alpha = 1;
                            layoutDetailK1.Alpha = 1;
                            layoutDetailK2.Alpha = 1;
                            layoutDetailK3.Alpha = 1;
                            layoutRatingWorker.Enabled = true;
                            layoutComplainC.Enabled = true;
                        }
                    }
                    else if(order.Status==(int)BeanStatusCode.CANCELED || order.Status==(int)BeanStatusCode.WAITING || order.Status==(int)BeanStatusCode.ACCEPTED || order.Status==(int)BeanStatusCode.CONFIRMED || order.Status==(int)BeanStatusCode.JOB_CONFIRMED)
                    {
                        layoutDetailK.Alpha = (float)0.4;
                        layoutDetailK1.Alpha = (float)0.4;
                        layoutDetailK2.Alpha = (float)0.4;
                        layoutDetailK3.Alpha = (float)0.4;
                        layoutRatingWorker.Enabled = false;
                        layoutComplainC.Enabled = false;
                        lblPriceServicesC.PaintFlags |= PaintFlags.StrikeThruText;
                    }
                }



                imgRegMenuLeft.Click += IconRegMenuLeft_Click;
                layoutOrderMoreC.Click += BtnOrderMoreC_Click;

                // SetData reads both order and user; if either is null, the exception is swallowed
                // inside SetData and the remaining fields stay empty.
                SetData(lblTitleCloseOrders, lblNameWorkerC, lblRateIndexC, lblCountLoveC, txtAddressConfrimC, lblStatusOrderDetailC, lblPriceServicesC, ratingbarDetailC, lblStartDateDetailC, imgAvatarConfirmC, btnCountLoveC);


                // The lambda passes both the heart icon and the count label, so the favourite
                // toggle can update them together.
                btnCountLoveC.Click += (s, v) =>
                {           
                   BtnCountLoveC_Click(btnCountLoveC, lblCountLoveC);
                  
                };

                _rootView.SetOnTouchListener(myActivity);


                lblProccessStatusC.Click += (s, v) =>
                {
                    ShowDetailServices();
                };


                CmmDroidFunction.SetTitleToView(_rootView);

                Android.Support.V4.View.ViewPager pager = _rootView.FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.pagerService);
                // More than one worker switches to the pager; a single worker or a null list keeps
                // the description block.
                if (lst != null && lst.Count > 1)
                {
                    layoutDespWoker.Visibility = ViewStates.Gone;
                    pager.Visibility = ViewStates.Visible;
                    // order.StartDate.Value throws when StartDate is null, which sends control to
                    // the outer catch and yields no view.
                    MultiCloseOrderAdapter fa = new MultiCloseOrderAdapter(_rootView.Context, myActivity.SupportFragmentManager, lst, lstIdAvatarD, order.StartDate.Value);
                    pager.Adapter = fa;
                    fa.NotifyDataSetChanged();
                }
                else
                {
                    layoutDespWoker.Visibility = ViewStates.Visible;
                    pager.Visibility = ViewStates.Gone;
                }
                _rootView.SetOnTouchListener(myActivity);

                return _rootView;
            }
            catch (Exception ex)
            {
                // The tag passed to logErr identifies this screen in the error log.
                CmmFunction.logErr(ex,"view ClosedOrders","");

            }
            return null;

        }

        /// <summary>
        /// Disables the heart while the question is built; the finally re-enables it as soon as
        /// ShowQuestion returns, which happens right after the dialog is shown.
        /// </summary>
        private void BtnCountLoveC_Click(ImageView btn, TextView lbl)
        {
            try
            {
                btn.Enabled = false;
                ShowQuestion(btn,lbl);
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                btn.Enabled = true;
            }
        }

        /// <summary>
        /// Asks the user to confirm the favourite toggle, choosing the question text by whether the
        /// worker is currently a favourite. Choosing No does nothing.
        /// </summary>
        private void ShowQuestion(ImageView btn, TextView lbl)
        {
            var checkFav = CmmDroidFunction.IsWorkerFavourite(user.ID);
            string msg = "";
            if (checkFav)
            {
                msg = CmmFunction.getTitle("WORKERINFO_LB_FAVORITEQES", "");
            }
            else {
                msg = CmmFunction.getTitle("WORKERINFO_LB_FAVORITEQES2", "");
            }
            var builder = new Android.Support.V7.App.AlertDialog.Builder(_rootView.Context);
            builder.SetTitle(msg);
            builder.SetNegativeButton(CmmFunction.getTitle("CMM_BUTTON_NO", ""), (senderAlert, args) =>
            {
                
            });
            builder.SetPositiveButton(CmmFunction.getTitle("MAIN_LB_YES", ""), (senderAlert, args) =>
            {
                // checkFav is captured when the dialog is built, so Farvirite acts on the state
                // seen at that moment even if it changed before the user tapped Yes.
                Farvirite(checkFav,btn,lbl);
            });
            builder.Show();
        }

        /// <summary>
        /// Adds or removes the worker as a favourite. When checkFav is true it looks up the stored
        /// favourite row and removes it; otherwise it creates a new one. The provider call runs on
        /// a worker thread, and the heart icon and count label are updated only on success. A
        /// processing dialog covers the whole call and is always hidden in the finally.
        /// </summary>
        private async void Farvirite(bool checkFav, ImageView btn, TextView lbl)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                Alnefen.DataProvider.ProviderUser pro = new Alnefen.DataProvider.ProviderUser();
                bool result = false;
                if (checkFav)
                {
                    var fav = new BeanFavorite();
                    fav.UserId = CmmVariable.sysConfig.UserId;
                    fav.FavoriteId = user.ID;
                    fav.ID = "";
                    // Reads the local favourite row; the arguments follow the placeholder order,
                    // with the worker ID first and the signed-in user ID second. The connection is
                    // closed before the network call.
                    var conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath);
                    var sql = "SELECT * FROM BeanFavorite Where FavoriteId = ? And UserId = ?";
                    var temp = conn.Query<BeanFavorite>(sql,user.ID,CmmVariable.sysConfig.UserId);
                    conn.Close();
                    // If no local row matches, nothing is removed and no message is shown.
                    if(temp !=null && temp.Count>0)
                    {
                        // xóa
                        await Task.Run(() =>
                         {

                             result = pro.RemoveWokerFavourite(temp[0]);
                         });

                        if (result)
                        {

                            // The count is adjusted locally rather than re-read, so it shows one
                            // less than the value loaded with the order.
                            user.LoveCount--;
                            lbl.Text = user.LoveCount.ToString();
                            btn.SetImageResource(Resource.Drawable.icon_heart_empty);
                        }

                        else
                        {

                            CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR",""));
                        }
                    }
                }
                else
                {
                    //thêm
                    var fav = new BeanFavorite();
                    // The new favourite carries the worker's current love count, rate and name
                    // alongside both user IDs.
                    fav.UserId = CmmVariable.sysConfig.UserId;
                    fav.FavoriteId = user.ID;
                    fav.LoveCount = user.LoveCount;
                    fav.Rate = user.Rate;
                    fav.WorkerName = user.FullName;

                    await Task.Run(() =>
                    {
                        result = pro.AddWorkerFavourite(fav);
                    });

                    if (result)
                    {

                        // The result of this check is not used here.
                        CmmDroidFunction.IsWorkerFavourite(user.ID);
                        user.LoveCount++;
                        lbl.Text = user.LoveCount.ToString();
                        btn.SetImageResource(Resource.Drawable.icon_heart_full);
                    }

                    else
                    {

                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are both logged and reported to the user with the generic error dialog.
                CmmFunction.logErr(ex, "view ClosedOrders", "");
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                return;
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        private void LblNameWorkerC_Click(object sender, EventArgs e)
        {
            try
            {

                // Opens the worker profile for the same BeanUser shown on this screen.
                ProfileWorkerFragment userFragment = new ProfileWorkerFragment(user);
                myActivity.ShowFragment(this.FragmentManager, userFragment, "profileWorker");
            }
            catch (Exception ex)
            {
                return;
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        private void BtnRateWorkerC_Click(object sender, EventArgs e)
        {
            try
            {

                // Opens the rating screen for this order; failures are swallowed, so a tap may
                // simply do nothing.
                RateWorkerFragment userFragment = new RateWorkerFragment(order);
                myActivity.ShowFragment(this.FragmentManager, userFragment, "ratingOrders");
            }
            catch (Exception ex)
            {

            }
        }

        private void BtnComplainC_Click(object sender, EventArgs e)
        {
            // Navigation to the complaint screen lives in ShowComplain inside the complaint
            // region.
            ShowComplain();
        }

        /// <summary>
        /// Starts a repeat booking by copying the location, schedule, service and pricing fields of
        /// this order into a fresh BeanOrder. Fields not copied, such as ID, Status, WorkerId,
        /// Notes, PriceDiscount and PromotionValue, keep BeanOrder's defaults.
        /// </summary>
        private void BtnOrderMoreC_Click(object sender, EventArgs e)
        {

            try
            {
                var tempOrder = new BeanOrder();
                tempOrder.Address = order.Address;
                tempOrder.StartDate = order.StartDate;
                tempOrder.WeekDays = order.WeekDays;
                tempOrder.ServiceId = order.ServiceId;
                tempOrder.PriceService = order.PriceService;
                tempOrder.CostManage = order.CostManage;
                tempOrder.CostTransport = order.CostTransport;
                tempOrder.ServiceCateTitle = order.ServiceCateTitle;
                tempOrder.ServiceTitle = order.ServiceTitle;
                tempOrder.Price = order.Price;
                tempOrder.CustomerId = order.CustomerId;
                tempOrder.ProvinceId = order.ProvinceId;
                tempOrder.PersonNum = order.PersonNum;
                tempOrder.AdLat = order.AdLat;
                tempOrder.AdLong = order.AdLong; 

                // The service definition is looked up again by ServiceId and passed along with the
                // copied order.
                OrderService1Fragment or1 = new OrderService1Fragment(tempOrder, CmmDroidFunction.GetServices(order.ServiceId));
                myActivity.ShowFragment(FragmentManager, or1, "orderService1");
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "view ClosedOrders", "");
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
        }

        /// <summary>
        /// Fills the main screen fields from order and user. Avatar loading is started without
        /// awaiting, so the text fields are set before the image arrives. Any exception stops
        /// filling at that point, with no log or message.
        /// </summary>
        private void SetData(TextView lblTitleCloseOrders, TextView lblNameWorkerC, TextView lblRateIndexC, TextView lblCountLoveC, TextView txtAddressConfrimC, TextView lblStatusOrderDetailC, TextView lblPriceServicesC, RatingBar ratingbarDetailC, TextView lblStartDateDetailC, ImageView imgAvatarConfirmC, ImageView btnCountLoveC)
        {
            try
            {

                if (order != null)
                {

                    LoadAvata(imgAvatarConfirmC, order.WorkerId);
                    lblStatusOrderDetailC.Text = statusName;
                    txtAddressConfrimC.Text = order.Address;
                    lblTitleCloseOrders.Text = order.ServiceTitle;

                    lblNameWorkerC.Text = order.WorkerName;
                    long tempTotal = 0;
                    long pv = 0;
                    // A missing or zero promotion counts as 0 in the totals below.
                    if (order.PromotionValue != null)
                    {
                        if (order.PromotionValue.Value != 0)
                        {
                            pv = order.PromotionValue.Value;
                        }
                    }
                    // Orders with a ParentId total their parts. For example, PriceService 300000,
                    // PriceDiscount 30000, CostManage 20000, CostTransport 0, PriceMaterial 50000,
                    // promotion 10000 and CustomerBonus 5000 give 270000 + 20000 + 0 + 50000 −
                    // 10000 + 5000 = 335000.
                    if (order.ParentId != null)
                    {
                        tempTotal = (order.PriceService - order.PriceDiscount) + order.CostManage + order.CostTransport + order.PriceMaterial - pv + order.CustomerBonus;
                    }
                    else
                    {
                        // Other orders start from Price and add the bonus once per service. For
                        // example, Price 200000, CustomerBonus 5000, ServiceNum 2 and promotion
                        // 10000 give 200000 + 10000 − 10000 = 200000.
                        tempTotal = (order.Price + (order.CustomerBonus * order.ServiceNum) - pv);
                    }


                    // formatNumberInt formats the number and the currency sign is appended after
                    // it.
                    lblPriceServicesC.Text = CmmFunction.formatNumberInt(tempTotal, "") + "đ";
                    // Rate is halved for the rating bar and label; a Rate of 9 shows as 4.5.
                    ratingbarDetailC.Rating = float.Parse((user.Rate / 2f).ToString());
                    lblRateIndexC.Text = (user.Rate / 2f).ToString();

                    lblCountLoveC.Text = user.LoveCount.ToString();
                    // The start date shows as time, weekday name, then day in the VN day format;
                    // StartDate must have a value or the catch ends SetData here.
                    lblStartDateDetailC.Text = order.StartDate.Value.ToString(CmmVariable.M_WorkDateFormatTime) + ", " + order.StartDate.Value.ToString("dddd") + " " + order.StartDate.Value.ToString(CmmVariable.M_WorkDateFormatDayVN);
                }

                if(user!=null)
                {
                    // The heart icon reflects the stored favourite state for this worker, not the
                    // order's data.
                    var checkFav = CmmDroidFunction.IsWorkerFavourite(user.ID);
                    if (checkFav)
                    {
                        btnCountLoveC.SetImageResource(Resource.Drawable.icon_hear_full);
                    }
                    else
                    {
                        btnCountLoveC.SetImageResource(Resource.Drawable.icon_heart_empty);
                    }

                }
               
            }
            catch (Exception ex)
            {
                return;
            }
        }
        /// <summary>
        /// Shows the worker's avatar, downloading it once into the avatar folder. A fresh download
        /// is saved to workerId.jpg, reloaded through LoadAndResizeBitmap with 150 by 150, and
        /// written back over the same file as JPEG at quality 80. The result is then decoded and
        /// set on the ImageView.
        /// </summary>
        private async void LoadAvata(ImageView imgAvatarConfirmC, string workerId)
        {
            string url = CmmVariable.sysConfig.Domain + "/Data/Users/" + workerId + "/avatar.jpg";
            Alnefen.DataProvider.ProviderBase pro = new Alnefen.DataProvider.ProviderBase();
            bool result = true;
            string localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, workerId + ".jpg");
            // The download runs only when the file is missing and this path is not already the
            // active one; otherwise the file on disk is decoded directly.
            if (!System.IO.File.Exists(localpath) && localpath != activePath)
            {
                activePath = localpath;
                await Task.Run(() =>
                {
                    result = pro.DownloadFile(url, localpath, CmmVariable.M_AuthenticatedHttpClient);
                    // A failed download leaves result false, so the image view is not touched
                    // after the await.
                    if (!result)
                        return;
                    Bitmap bp = JalvoNo.Droid.Code.Class.BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);
                    // If resizing gives no bitmap, the downloaded file stays as it is, and result
                    // is still true, so it is decoded and shown below.
                    if (bp == null)
                        return;
                    // FileMode.Create truncates the file just read, so the resized bitmap replaces
                    // the original download.
                    FileStream stream2 = new FileStream(localpath, FileMode.Create);
                    try
                    {
                        bp.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 80, stream2);
                    }
                    finally
                    {
                        stream2.Close();
                    }
                });
                if (result)
                {
                    Bitmap selectedImageBitmap = BitmapFactory.DecodeFile(localpath);
                    imgAvatarConfirmC.SetImageBitmap(selectedImageBitmap);
                }
            }
            else
            {
                Bitmap selectedImageBitmap = BitmapFactory.DecodeFile(localpath);
                imgAvatarConfirmC.SetImageBitmap(selectedImageBitmap);
            }
        }
        /// <summary>
        /// BackFragment is posted to the UI thread; any exception is ignored.
        /// </summary>
        private void IconRegMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                Activity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment();
                 
                });

            }
            catch (Exception ex)
            {
            }
        }






        #region Phẩn khiếu nại

        //khiếu nại
        private void ShowComplain()
        {
            try
            {

                // Opens the complaint screen for this order; failures are swallowed.
                ComplainFragment userFragment = new ComplainFragment(order);
                myActivity.ShowFragment(this.FragmentManager, userFragment, "complain");
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Fills complaint fields from the order. Any exception, such as a null order or StartDate,
        /// leaves the remaining labels unset.
        /// </summary>
        private void SetDataCompaint(TextView lblTitleComplain, TextView lblOrderID, TextView lblServicesCatelName, TextView lblStartdateOrder, TextView lblOrderAndress, TextView lblNameWokerK)
        {
            try
            {

                lblOrderAndress.Text = order.Address;
                lblNameWokerK.Text = order.WorkerName;
                lblOrderID.Text = order.OrderId;
                lblServicesCatelName.Text = order.ServiceTitle;
                // Date format is picked by language code: "VN" uses the VN day format, any other
                // code the default one, followed by the time.
                lblStartdateOrder.Text = order.StartDate.Value.Date.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay) + " " + order.StartDate.Value.ToString(CmmVariable.M_WorkDateFormatTime);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sends a complaint about this order as a mailbox message through the mailbox provider,
        /// off the UI thread. Empty content shows an error and sends nothing. On success the popup
        /// in dig is dismissed and a success dialog is shown. The button is re-enabled only in the
        /// catch path.
        /// </summary>
        private async void SendComplain(Button btn, string content, View v)
        {
            try
            {
                btn.Enabled = false;

                if (!string.IsNullOrEmpty(content))
                {
                    BeanMailbox bean = new BeanMailbox();

                    // The subject is the localized complaint title followed by the order's
                    // OrderId, as in " (#123)".
                    bean.Subject = CmmFunction.getTitle("SERVICE_POPUP_COMPLAIN") + " (#" + order.OrderId + ")";
                    // getTextFromStr processes the raw input and the result is trimmed before
                    // sending; both timestamps use local time.
                    bean.Content = CmmFunction.getTextFromStr(content).Trim();
                    bean.Created = DateTime.Now;
                    bean.Modified = DateTime.Now;
                    bean.CategoryId = 1;
                    bean.OrderId = order.ID;
                    bean.FromName = CmmVariable.sysConfig.DisplayName;


                    bool result = false;
                    Alnefen.DataProvider.ProviderMailbox pro = new Alnefen.DataProvider.ProviderMailbox();
                    await Task.Run(() =>
                    {

                        result = pro.SendMail(bean);
                    });

                    if (result)
                    {
                        // Dismisses whichever dialog is currently stored in the dig field.
                        DismissPopup(v, dig);
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("POPUP_NOTIFY_SUCESS"), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND"));

                    }

                    else
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE"), CmmFunction.getTitle("TITLE_ERROR"));

                    }
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("POPUP_COMPLAINT_ERROR"), CmmFunction.getTitle("TITLE_ERROR"));
                }
            }
            catch (Exception ex)
            {

                btn.Enabled = true;
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE"), CmmFunction.getTitle("TITLE_ERROR"));
                Console.Write("ERR MailboxDetail - SendMail: " + ex.Message);
            }
        }

        #endregion

        #region Hiển thị chi tiết đơn hàng
        /// <summary>
        /// Builds the cost breakdown popup: it wires the info icons, sums material costs, lists
        /// attached files and hands everything to SetSubOrder, which shows the dialog. Errors are
        /// written to the Android log only.
        /// </summary>
        private void ShowDetailServices()
        {
            try
            {

                View rootView = _inflater.Inflate(Resource.Layout.MyServicesDetailPopup, null);
                ImageView imgDesCosManP = rootView.FindViewById<ImageView>(Resource.Id.imgDesCosManP);
                ImageView imgDesCosTranP = rootView.FindViewById<ImageView>(Resource.Id.imgDesCosTranP);
                ImageView imgDesDiscountP = rootView.FindViewById<ImageView>(Resource.Id.imgDesDiscountP);
                Button btnWatingP = rootView.FindViewById<Button>(Resource.Id.btnWatingP);
                TextView lblDiscountPirceP = rootView.FindViewById<TextView>(Resource.Id.lblDiscountPirceP);
                TextView lblTotalFinalPerP = rootView.FindViewById<TextView>(Resource.Id.lblTotalFinalPerP);
                TextView lblDiscountValueP = rootView.FindViewById<TextView>(Resource.Id.lblDiscountValueP);
                TextView lblNoteP = rootView.FindViewById<TextView>(Resource.Id.lblNoteP);
                TextView lblBonusP = rootView.FindViewById<TextView>(Resource.Id.lblBonusP);
                TextView lblFInalP = rootView.FindViewById<TextView>(Resource.Id.lblFInalP);
                TextView lblServicesPriceTotalP = rootView.FindViewById<TextView>(Resource.Id.lblServicesPriceTotalP);
                TextView lblCostTransportP = rootView.FindViewById<TextView>(Resource.Id.lblCostTransportP);
                TextView blCostManageP = rootView.FindViewById<TextView>(Resource.Id.blCostManageP);
                TextView lblTotalPerP = rootView.FindViewById<TextView>(Resource.Id.lblTotalPerP);
                LinearLayout layoutNoteFile = rootView.FindViewById<LinearLayout>(Resource.Id.layoutNoteFile);
                LinearLayout layoutDiscount = rootView.FindViewById<LinearLayout>(Resource.Id.layoutDiscount);
                LinearLayout layoutNote = rootView.FindViewById<LinearLayout>(Resource.Id.layoutNote);
                LinearLayout layoutBonusPromotion1 = rootView.FindViewById<LinearLayout>(Resource.Id.layoutBonusPromotion1);
                LinearLayout layoutBonusPromotion2 = rootView.FindViewById<LinearLayout>(Resource.Id.layoutBonusPromotion2);
                // These three views are kept in fields because loadMaterial and later code write
                // to them outside this method.
                lblVattu = rootView.FindViewById<TextView>(Resource.Id.lblVattu);
                lblTiencong = rootView.FindViewById<TextView>(Resource.Id.lblTiencong);
                recyclerFileDetail = rootView.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.recyclerFileDetail);
                TextView lblPromoValue = rootView.FindViewById<TextView>(Resource.Id.lblPromoValue);
                TextView lblPay = rootView.FindViewById<TextView>(Resource.Id.lblPay);



                imgDesCosManP.Click += ImgDesCosManP_Click;
                imgDesCosTranP.Click += ImgDesCosTranP_Click;
                imgDesDiscountP.Click += ImgDesCosDiscount_Click;
                // Must run before SetSubOrder, because it fills totalCostMaterial, which both
                // popup totals include, and it writes to lblVattu and lblTiencong assigned just
                // above.
                loadMaterial();
                #region file

                // order.Files holds a JSON array of BeanFile; each path is joined to the
                // configured domain to form its URL.
                if (order != null && !string.IsNullOrEmpty(order.Files))
                {
                    List<BeanFile> listFiles = JsonConvert.DeserializeObject<List<BeanFile>>(order.Files);

                    if (listFiles != null && listFiles.Count > 0)
                    {
                        var photoUris = new List<Android.Net.Uri>();
                        foreach (var item in listFiles)
                        {
                            // Backslashes become forward slashes before joining, so a path like
                            // \Data\a.jpg becomes /Data/a.jpg.
                            string fileimage = item.Path.Replace("\\", "/");
                            Android.Net.Uri akkImageUri = Android.Net.Uri.Parse(CmmVariable.sysConfig.Domain + fileimage);

                            photoUris.Add(akkImageUri);


                        }

                        // A grid with one row laid out horizontally gives a single side-scrolling
                        // strip of file thumbnails.
                        Android.Support.V7.Widget.RecyclerView.LayoutManager layoutManager = new GridLayoutManager(_rootView.Context, 1, GridLayoutManager.Horizontal, false);
                        recyclerFileDetail.SetLayoutManager(layoutManager);
                        FileAdapter _adapter;

                        _adapter = new FileAdapter(listFiles, _rootView.Context, 1, photoUris);
                        // The adapter reports the tapped position, which OnItemClick uses as an
                        // index into the same listFiles.
                        _adapter.ItemClick += (s, v) =>
                        {
                            OnItemClick(listFiles, v);
                        };

                        recyclerFileDetail.SetAdapter(_adapter);
                        recyclerFileDetail.Invalidate();
                    }

                }
                else
                {

                    // With no files, the notes-and-files section is hidden only when there are no
                    // notes either.
                    if (order == null || string.IsNullOrEmpty(order.Notes))
                    {
                        layoutNoteFile.Visibility = ViewStates.Gone;

                    }
                    recyclerFileDetail.SetAdapter(null);
                }
                #endregion
                // Shows the popup through SetSubOrder, passing the popup root view and its close
                // button.
                SetSubOrder(lblTotalFinalPerP, layoutDiscount, lblDiscountPirceP, lblDiscountValueP, layoutNote, lblNoteP, lblBonusP, lblFInalP, lblServicesPriceTotalP, lblCostTransportP, blCostManageP, lblTotalPerP, rootView, btnWatingP, layoutBonusPromotion1, layoutBonusPromotion2,lblPromoValue, lblPay);



            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", ex.ToString());
            }

        }

        /// <summary>
        /// Computes totalCostMaterial the same way as loadMaterial, without splitting by type or
        /// touching any label.
        /// </summary>
        private void loadMaterial1()
        {
            List<BeanOrderMaterialDetail> orderMaterialDetail = new List<BeanOrderMaterialDetail>();

            var conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath);
            var sql = string.Format("SELECT * FROM " + "BeanOrderMaterialDetail" + " WHERE " + "OrderId" + " =? AND FlgDelete=0 ");
            orderMaterialDetail = conn.Query<BeanOrderMaterialDetail>(sql, order.ID);
            totalCostMaterial = 0;
            if (orderMaterialDetail.Count > 0)
            {
                foreach (var item in orderMaterialDetail)
                {
                    var subCos = 0L;
                    if (item.Num > 0)
                    {

                        subCos = item.Price * item.Num;
                    }
                    else
                    {
                        subCos = item.Price;
                    }

                    totalCostMaterial = totalCostMaterial + subCos;
                }
            }
        }

        /// <summary>
        /// Sums the order's material lines that are not flagged deleted, reading them from the
        /// local SQLite table. Oriented lines go to lblVattu and all other types go to lblTiencong.
        /// Every line is added to totalCostMaterial.
        /// </summary>
        private void loadMaterial()
        {
            List<BeanOrderMaterialDetail> orderMaterialDetail = new List<BeanOrderMaterialDetail>();

            var conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath);
            var sql = string.Format("SELECT * FROM " + "BeanOrderMaterialDetail" + " WHERE " + "OrderId" + " =? AND FlgDelete=0 ");
            orderMaterialDetail = conn.Query<BeanOrderMaterialDetail>(sql, order.ID);
            conn.Close();
            totalCostMaterial = 0;
            long totalVattu = 0;
            long totalTiencong = 0;
            if (orderMaterialDetail.Count > 0)
            {
                foreach (var item in orderMaterialDetail)
                {
                    var subCos = 0L;
                    // Num above zero multiplies by Num; zero or negative counts the price once.
                    // Price 50000 with Num 3 adds 150000, and with Num 0 adds 50000.
                    if (item.Num > 0)
                    {

                        subCos = item.Price * item.Num;
                    }
                    else
                    {
                        subCos = item.Price;
                    }

                    // A label is written only when at least one line of its type exists; otherwise
                    // it keeps the layout's text.
                    if (item.Type == (int)OrderMaterialTypeEnum.Oriented)
                    {
                        totalVattu = totalVattu + subCos;
                        lblVattu.Text = CmmFunction.formatNumberInt(totalVattu);
                    }
                    else
                    {
                        totalTiencong = totalTiencong + subCos;
                        lblTiencong.Text = CmmFunction.formatNumberInt(totalTiencong);
                    }

                    totalCostMaterial = totalCostMaterial + subCos;
                }
            }
        }

        /// <summary>
        /// Opens the tapped file's URL in an external viewer declared for images; if no app can
        /// handle it, the catch shows an error dialog.
        /// </summary>
        private void OnItemClick(List<BeanFile> listFiles, int v)
        {
            try
            {
                string fileimage = listFiles[v].Path.Replace("\\", "/");
                Android.Net.Uri akkImageUri = Android.Net.Uri.Parse(CmmVariable.sysConfig.Domain + fileimage);


                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(akkImageUri, "image/*");
                // NewTask is needed because the intent may open in a separate task; NewDocument
                // lets it appear as its own entry in recents.
                intent.SetFlags(ActivityFlags.NewDocument | ActivityFlags.NewTask);
                base.Activity.StartActivity(intent);
            }
            catch (Exception ex)
            {
                CmmDroidFunction.showDialog(base.Activity, " Non support for format this file !", CmmFunction.getTitle("cmm_title_error", ""));
            }

        }

        /// <summary>
        /// Fills the cost breakdown popup from the order and shows it. The shown totals depend on
        /// totalCostMaterial, so loadMaterial must have run first. A processing dialog is shown
        /// during the work and always hidden in the finally, and exceptions are logged.
        /// </summary>
        private void SetSubOrder(TextView lblTotalFinalPerP, LinearLayout layoutDiscount, TextView lblDiscountPirceP, TextView lblDiscountValueP, LinearLayout layoutNote, TextView lblNoteP, TextView lblBonusP, TextView lblFInalP, TextView lblServicesPriceTotalP, TextView lblCostTransportP, TextView blCostManageP, TextView lblTotalPerP, View viewPopupVoucher, Button imgClose, LinearLayout layoutBonusPromotion1, LinearLayout layoutBonusPromotion2, TextView lblPromoValue, TextView lblPay)
        {
            try
            {
                if (order != null)
                {

                    CmmDroidFunction.showProcessingDialog("", this.Activity, false);
                    sub = new BeanSubOrder();
                    // Zero or positive PriceDiscount is shown as a discount with its percent; the
                    // amount label is set only when it is non-zero.
                    if (order.PriceDiscount >= 0)
                    {

                        lblDiscountPirceP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá") + " (" + order.PercentDiscount + "%)";
                        if (order.PriceDiscount != 0)
                        {
                            lblDiscountValueP.Text = CmmFunction.formatNumberInt(order.PriceDiscount);
                            phi_tanggiam = order.PriceDiscount * -1;
                        }

                    }
                    else
                    {
                        // A negative PriceDiscount is shown as a surcharge with the signs flipped:
                        // PriceDiscount −20000 at PercentDiscount −10 shows "(10%)" and 20000.
                        // phi_tanggiam then holds +20000.
                        lblDiscountPirceP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá") + " (" + (order.PercentDiscount) * -1 + "%)";
                        lblDiscountValueP.Text = CmmFunction.formatNumberInt((order.PriceDiscount) * -1);
                        phi_tanggiam = order.PriceDiscount * -1;

                    }

                    // An empty but non-null Notes string still shows the note block.
                    if (order != null && order.Notes != null)
                    {
                        layoutNote.Visibility = ViewStates.Visible;
                        lblNoteP.Text = order.Notes;
                    }
                    else
                    {
                        layoutNote.Visibility = ViewStates.Gone;
                    }

                    // Zero or negative bonus shows as "0".
                    if (order.CustomerBonus <= 0)
                    {
                        lblBonusP.Text = "0";
                    }
                    else
                    {
                        lblBonusP.Text = CmmFunction.formatNumberInt(order.CustomerBonus);
                    }

                    lblFInalP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SUM", "") + " 1 " + CmmFunction.getTitle("ORDER_LB_SPELL", "");

                    if (order!=null)
                    {
                        // The same status list that dims the main screen strikes through the final
                        // total here.
                        if(order.Status==(int)BeanStatusCode.CANCELED || order.Status==(int)BeanStatusCode.WAITING || order.Status==(int)BeanStatusCode.ACCEPTED || order.Status==(int)BeanStatusCode.CONFIRMED || order.Status==(int)BeanStatusCode.JOB_CONFIRMED)
                        {
                            lblTotalFinalPerP.PaintFlags |= PaintFlags.StrikeThruText;
                        }
                    }
       
                    lblServicesPriceTotalP.Text = CmmFunction.formatNumberInt(order.PriceService);
                    lblPay.Text = CmmFunction.getTitle("ORDERFINISH_LB_SUMTIMEPER", "") + " x " + order.PersonNum + " " + CmmFunction.getTitle("ORDER_LB_PERSIONAL", "");

                    lblCostTransportP.Text = CmmFunction.formatNumberInt(order.CostTransport);
                    blCostManageP.Text = CmmFunction.formatNumberInt(order.CostManage);

                    // The subtotal excludes the promotion. For example, PriceService 300000 −
                    // PriceDiscount 30000 + CostManage 20000 + CostTransport 0 + materials 50000 +
                    // bonus 5000 = 345000.
                    lblTotalPerP.Text = CmmFunction.formatNumberInt((order.PriceService - order.PriceDiscount) + order.CostManage + order.CostTransport + totalCostMaterial + order.CustomerBonus);
                    long pv = 0;
                    if (order.PromotionValue != null)
                    {
                        if (order.PromotionValue.Value != 0)
                        {
                            // The promotion line is filled only for a non-zero value and is shown
                            // with a leading minus.
                            lblPromoValue.Text = "-" + CmmFunction.formatNumberInt(order.PromotionValue.Value);
                            pv = order.PromotionValue.Value;
                        }
                    }
                    // The final total is the same sum minus the promotion; with a 10000 promotion,
                    // the example above gives 335000 followed by the currency sign.
                    lblTotalFinalPerP.Text = CmmFunction.formatNumberInt((order.PriceService - order.PriceDiscount) + order.CostManage + order.CostTransport + totalCostMaterial -pv + order.CustomerBonus) + "đ";

                    // 110 matches neither special height, so only the width is changed to full
                    // screen.
                    SetPopupView(viewPopupVoucher, 110, imgClose, null);

                }



            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi detail", ex.ToString());
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Shows a view in a new untitled, centred dialog with a transparent background. Outside
        /// touches are ignored, but Back cancels it. heigth −1 anchors it to the bottom with a
        /// vertical weight of 0.57, −2 makes it full screen height, and any other value leaves the
        /// height alone. The width is always the full screen width.
        /// </summary>
        private void SetPopupView(View v, int heigth, Button imgClose = null, ImageView imgClose2 = null)
        {
            try
            {
                if (v != null)
                {
                    // Replaces the previous dialog in the dig field, so DismissPopup and
                    // SendComplain act on the most recent popup.
                    dig = new Dialog(_rootView.Context);
                    Window window = dig.Window;
                    dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    window.SetGravity(GravityFlags.Center);

                    DisplayMetrics displaymetrics = Resources.DisplayMetrics;
                    ViewGroup.LayoutParams lp = v.LayoutParameters;

                    int width = displaymetrics.WidthPixels - 50;
                    // The window attributes are changed after Show, once the dialog window exists.
                    dig.SetContentView(v);
                    dig.Show();

                    WindowManagerLayoutParams wlp = (WindowManagerLayoutParams)window.Attributes;

                    if (heigth == -1)
                    {
                        wlp.Gravity = GravityFlags.Bottom;
                        wlp.VerticalWeight = (float)0.57;
                    }
                    if (heigth == -2)
                    {
                        wlp.Height = displaymetrics.HeightPixels;
                    }
                    wlp.Width = displaymetrics.WidthPixels;

                    window.Attributes = wlp;
                    window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                    // The close handler is attached to whichever close control is given; if both
                    // are null the exception is swallowed and the dialog has no close button.
                    if (imgClose != null)
                    {
                        imgClose.Click += (t, y) =>
                        {
                            DismissPopup(v, dig);
                        };
                    }
                    else
                    {
                        imgClose2.Click += (t, y) =>
                        {
                            DismissPopup(v, dig);
                        };
                    }

                    // The popup view passes touches to the activity's touch listener, as the root
                    // view does.
                    v.SetOnTouchListener(myActivity);

                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Closes and disposes the dialog, then detaches the view from its parent. A view may have
        /// only one parent, so without this the view could not be placed in another container. A
        /// null dialog leaves everything untouched.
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

        /// <summary>
        /// Shows a one-button info popup with fixed text about discount conditions; the close
        /// button calls OnClick.
        /// </summary>
        private void ImgDesDisCountP_Click(object sender, EventArgs e)
        {
            View v = null;
            v = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", ""), "10% Phí dịch vụ đối với các công việc được hoàn tất trong khung giờ từ 6h30 đến 17h các ngày trong tuần.\n ->Không áp dụng cho T7, CN & các ngày lễ. \n\n 15 % Phí dịch vụ khi Quý khách sử dụng dịch vụ định kỳ từ 10 buổi trở lên. \n ->Áp dụng cho cả T7, CN & các khung giờ buổi tối." , CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick,_rootView.Context, Resources.DisplayMetrics);
        }

        /// <summary>
        /// Callback given to GetPopup1Button, so its close button dismisses and detaches the popup
        /// it belongs to.
        /// </summary>
        private void OnClick(View v, Dialog dig2)
        {
            DismissPopup(v, dig2);
        }

        /// <summary>
        /// Shows the travel-fee explanation, with the localized key first and the built-in text as
        /// the fallback.
        /// </summary>
        private void ImgDesCosTranP_Click(object sender, EventArgs e)
        {
            View v = null;
            v = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("CMM_TEXT_21", "Phí đi lại"), CmmFunction.getTitle("CMM_PHIDILAI_QUESTION", "Phí đi lại là mức phí Alnefen đề nghị khách hàng hỗ trợ người lao động. Tuy nhiên, tại thời điểm hiện nay, Alnefen sẽ hỗ trợ người lao động chi phí này và miễn phí hoàn toàn cho khách hàng."), CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick,_rootView.Context, Resources.DisplayMetrics);
        }

        /// <summary>
        /// Shows the management-fee explanation in the same one-button popup.
        /// </summary>
        private void ImgDesCosManP_Click(object sender, EventArgs e)
        {
            View v = null;
            v = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("CMM_TEXT_20", "Phí quản lý"), CmmFunction.getTitle("CMM_PHIQUANLY_QUESTION", "Đây là mức phí nhỏ Alnefen thu của khách hàng để duy trì hệ thống và để bù đắp chi phí trong một số trường hợp đặc biệt ví dụ như giờ cao điểm hoặc các ngày lễ Tết."),

                 CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick, _rootView.Context, Resources.DisplayMetrics);
        }

        /// <summary>
        /// Chooses the discount or surcharge explanation by the sign of PriceDiscount, matching the
        /// label that SetSubOrder picked for the same order.
        /// </summary>
        private void ImgDesCosDiscount_Click(object sender, EventArgs e)
        {
            View v = null;
            if (order.PriceDiscount >= 0)
            {
                v = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá"), CmmFunction.getTitle("CMM_GIAMGIAM_QUESTION", "Đây là mức giảm giá hỗ trợ khách hàng từ Alnefen"), CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick, _rootView.Context, Resources.DisplayMetrics);
            }
            else
            {
                v = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá"), CmmFunction.getTitle("CMM_TANGGIA_QUESTION", "Đây là mức phí phát sinh khi đơn hàng đặt vào ngày thường ngoài giờ hành chính hoặc ngày Thứ 7, Chủ Nhật"), CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), OnClick, _rootView.Context, Resources.DisplayMetrics);
            }
        }


        #endregion

    }
}
