/*
 * Shows a countdown with a GIF animation after an order is sent, then asks the server whether
 * workers or a driver have taken it. OnCreateView reads the countdown length from app setting T1
 * and shows the estimated minutes. It then starts ChangeGif, which ticks once a second while
 * checkback is 1. When the count reaches zero, ChangeGif queries ProviderOrder once: approved
 * workers lead to a service or car detail fragment, and any other result leads to one of two
 * popups chosen by CarIsGoNow. ShowPopCarFind can hand the order to WaitingOrders, which marks it
 * as waiting and then navigates. The back and cancel buttons both set checkback to 0 and pop the
 * fragment. The GIF bytes are read once from an asset and zeroed on navigation or destroy.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Felipecsl.GifImageViewLibrary;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Class;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;


namespace JalvoNo.Droid.Code.Fragment
{
    public class WaitingCarFragment : Android.App.Fragment
    {
        #region variable
        private View _rootView;
        private MainActivity myActivity;
        private BeanOrder order;
        private bool justOne = false;
        /// <summary>
        /// Stays 0 until the first tick restarts the GIF with 1000 ms frames, then 1, so the image
        /// is not reset on every tick.
        /// </summary>
        private int dupli = 0;
        /// <summary>
        /// second holds T1 in seconds, changeTime is the upper bound of the visible countdown, and
        /// minuss is the remaining count.
        /// </summary>
        int second;
        int minuss;
        int changeTime;
        GifImageView gifImageView;
        TextView lblValueCountdown;
        TextView lblStatusWaiting;
        private Stream stream;
        private BeanSubOrder sub;
        private byte[] streamToBytess;
        #endregion
        #region Event
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public WaitingCarFragment()
        {
        }

        public WaitingCarFragment(BeanOrder order, bool _justOne) : base()
        {
            this.order = order;
            this.justOne = _justOne;
        }
        /// <summary>
        /// The ChangeGif loop runs while this is 1; OnCreateView and OnResume set it to 1 and
        /// BtnBack_Click sets it to 0. OnResume does not restart a loop that has already ended.
        /// </summary>
        int checkback = 0;
        public override void OnResume()
        {
            checkback = 1;
            base.OnResume();
        }
        LayoutInflater _inflater;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _inflater = inflater;
                _rootView = inflater.Inflate(Resource.Layout.WaitingCarFragment, container, false);
                ImageView btnBack = _rootView.FindViewById<ImageView>(Resource.Id.WaitingCarFragment_btnBack);
                TextView lblTitle = _rootView.FindViewById<TextView>(Resource.Id.WaitingCarFragment_lblTitle);
                TextView btnCancelOrder = _rootView.FindViewById<TextView>(Resource.Id.WaitingCarFragment_btnCancelOrder);
                lblValueCountdown = _rootView.FindViewById<TextView>(Resource.Id.WaitingCarFragment_lblValueCountdown);
                lblValueCountdown.Visibility = ViewStates.Visible;
                sub = new BeanSubOrder();
                // The asset stream stays open until OnDestroyView disposes it; its full content is
                // copied into streamToBytess.
                stream = Resources.Assets.Open("waitingworker.gif");
                streamToBytess = streamToBytes(this.stream);
                checkback = 1;
                // A missing T1 counts as "1"; a non-numeric value throws, and the catch leaves the
                // fragment without a view.
                second = Convert.ToInt32(CmmFunction.getAppSetting("T1") != null ? CmmFunction.getAppSetting("T1") : "1");
                // Used only for the title, with a one-minute floor: T1 = 90 gives Ceiling(90/60) =
                // 2 minutes, and T1 = 30 is raised to 60 and gives 1 minute.
                int displaySecond = second;
                if (displaySecond < 60)
                {
                    displaySecond = 60;
                }
                changeTime = second;
                minuss = changeTime;
                // order must be set through the two-argument constructor; with the parameterless
                // one it is null, this line throws and the method returns null.
                if (order.IsCar)
                {
                    // The '%' placeholder in the title text is replaced by the minute count.
                    string d = CmmFunction.getTitle(" ", "Hệ thống đang tìm xe  phù hợp. Quá trình này có thể mất tới<font size='17'> % phút</font>");

                    d = d.Replace("%", (Math.Ceiling((double)displaySecond * 1 / (double)60)).ToString());
                    lblTitle.TextFormatted = Html.FromHtml(d);
                }
                else
                {
                    var strLB_ORDERREQUEST_TITLE = CmmFunction.getTitle("ORDERREQUEST_LB_TITLE", "Hệ thống đang tìm kiếm người làm phù hợp. Quá trình này có thể mất tới<font size='17'> % phút</font>");
                    strLB_ORDERREQUEST_TITLE = strLB_ORDERREQUEST_TITLE.Replace("%", (Math.Ceiling((double)displaySecond * 1 / (double)60)).ToString());
                    lblTitle.TextFormatted = Html.FromHtml(strLB_ORDERREQUEST_TITLE);
                }
                lblStatusWaiting = _rootView.FindViewById<TextView>(Resource.Id.lblStatusWaiting);
                lblStatusWaiting.Text = CmmFunction.getTitle("ORDERREQUEST_LB_TITLE2", "Kết nối hệ thống...");

                gifImageView = _rootView.FindViewById<GifImageView>(Resource.Id.WaitingCarFragment_gifImageView);
                btnBack.Click += BtnBack_Click;
                // Cancel shares the back handler, so this screen leaves without any server call.
                btnCancelOrder.Click += BtnBack_Click;
                lblValueCountdown.Text = minuss.ToString();
                gifImageView.SetBytes(streamToBytess);
                gifImageView.Visibility = ViewStates.Visible;
                gifImageView.StartAnimation();
                // Started without being awaited; it keeps running after OnCreateView returns.
                ChangeGif();
                return _rootView;
            }
            catch (Exception e)
            {
                Log.WriteLine(LogPriority.Error, "WaitingWorkerFragment - OnCreateView", e.ToString());
            }
            return null;
        }
        /// <summary>
        /// checkback is cleared inside the UI post. If the loop is already waiting on its delay,
        /// that one iteration still finishes before the loop condition stops it.
        /// </summary>
        private void BtnBack_Click(object sender, EventArgs e)
        {
            try
            {
                
                myActivity.RunOnUiThread(() =>
                {
                    checkback = 0;
                    myActivity.BackFragment();
                });
            }
            catch (Exception ee)
            {
            }
        }
        #endregion
        #region Method
        /// <summary>
        /// Disposes the asset stream, drops view and activity references, and zeroes the GIF bytes
        /// so a later tick does not reuse them.
        /// </summary>
        public override void OnDestroyView()
        {
            stream?.Dispose();
            stream = null;
            _rootView = null;
            myActivity = null;
            gifImageView.Clear();
            Array.Clear(streamToBytess, 0, streamToBytess.Length);
            base.OnDestroyView();
        }
        /// <summary>
        /// Trace with T1 = 3: each tick shows 3, then 2, then 1, and decrements after showing, so
        /// the fourth tick sees 0 and queries. With T1 = 0 the first tick queries at once. The
        /// else-branch decrement handles counts outside 1..changeTime. After the query the method
        /// returns, so it runs at most one query.
        /// </summary>
        private async void ChangeGif()
        {
            try
            {
                var pro = new Alnefen.DataProvider.ProviderOrder();
                while (checkback == 1)
                {
                    // The delay comes before the check, so each value stays on screen for about
                    // one second.
                    await Task.Delay(1000);
                    if (minuss <= changeTime && minuss > 0)
                    {
                        // Label updates are posted to the UI thread; minuss is read when the post
                        // runs, after the decrement below may already have happened.
                        this.myActivity.RunOnUiThread(()=> {
                            if (order.IsCar)
                            {
                                lblStatusWaiting.Text = "Đang tìm kiếm tài xế...";
                            }
                            else
                            {
                                lblStatusWaiting.Text = CmmFunction.getTitle("ORDERREQUEST_LB_TITLE3", "Đang tìm kiếm người làm...");
                            }
                            if (lblValueCountdown.Visibility != ViewStates.Visible)
                            {
                                lblValueCountdown.Visibility = ViewStates.Visible;
                            }
                            lblValueCountdown.Text = minuss.ToString();
                        });

                        if (streamToBytess != null && dupli == 0)
                        {
                            gifImageView.SetBytes(streamToBytess);
                            gifImageView.FramesDisplayDuration = 1000;
                            gifImageView.StartAnimation();
                        }
                        dupli = 1;
                        minuss--;
                    }
                    else
                    {
                        if (minuss == 0)
                        {
                            // Shown while querying; it is hidden by the success branch or, at the
                            // latest, by the finally block after return.
                            CmmDroidFunction.showProcessingDialog("", myActivity, false);
                            bool result = false;
                            await Task.Run(() =>
                           {
                               // A fixed two-second wait on the background thread before the
                               // query.
                               Task.Delay(2000).Wait();
                               // sub is filled through ref; result only says whether the call
                               // succeeded.
                               result = pro.GetListWorker(order, ref this.sub);
                           });
                            if (result)
                            {
                                // Only a sub with no workers still needed and a non-empty bid list
                                // goes on to fetch approved workers; every other outcome shows a
                                // popup.
                                if (sub.WorkerNeedNum == 0 && !string.IsNullOrEmpty(sub.ListWorkersBid))
                                {
                                    List<BeanUser> lst = new List<BeanUser>();
                                    await Task.Run(() =>
                                    {
                                        lst = pro.GetWorkerApprovedJob(sub.OrderObject);
                                    });
                                    if (lst != null && lst.Count > 0)
                                    {
                                        myActivity.RunOnUiThread(()=> {
                                            gifImageView.Visibility = ViewStates.Invisible;
                                            Array.Clear(streamToBytess, 0, streamToBytess.Length);
                                            if (!sub.OrderObject.IsCar)
                                            {
                                                // The first approved worker and the full list go to
                                                // the service detail screen.
                                                var fr = new DetailServiceFragment(sub.OrderObject, sub, lst[0], 2, lst);
                                                this.myActivity.ShowFragment(FragmentManager, fr, "detailServices");
                                            }
                                            else
                                            {
                                                // The ServiceCategoryId of the original order is
                                                // copied onto the returned order before the car
                                                // detail screen opens.
                                                sub.OrderObject.ServiceCategoryId = order.ServiceCategoryId;
                                                var fr = new CarDetailServiceFragment(sub.OrderObject);
                                                this.myActivity.ShowFragment(FragmentManager, fr, "CarDetailService");
                                            }
                                            // Clears the shared file list once the order has moved
                                            // on to its detail screen.
                                            MainActivity.lstFile = null;
                                            CmmDroidFunction.hideProcessingDialog();
                                        });                                       
                                    }
                                    else
                                    {
                                        this.myActivity.RunOnUiThread(() =>
                                        {                                           
                                                if (sub.OrderObject.CarIsGoNow)
                                                {
                                                    ShowPopCarIsGoNow();
                                                }
                                                else
                                                {
                                                    ShowPopCarFind();
                                                }
                                        });
                                    }
                                }
                                else
                                {
                                    this.myActivity.RunOnUiThread(() =>
                                   {
                                       if (sub.OrderObject.CarIsGoNow)
                                       {
                                           ShowPopCarIsGoNow();
                                       }
                                       else
                                       {
                                           ShowPopCarFind();
                                       }
                                       ;
                                   });
                                }

                            }
                            else
                            {
                                this.myActivity.RunOnUiThread(() =>
                                {
                                    if (sub.OrderObject.CarIsGoNow)
                                    {
                                        ShowPopCarIsGoNow();
                                    }
                                    else
                                    {
                                        ShowPopCarFind();
                                    }
                                    ;
                                });
                            }
                            // Ends the loop after the single query, whatever the result.
                            return;
                        }
                        else
                        {
                            minuss--;
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // Any failure shows a generic notice, but only while the view still exists.
                if (_rootView != null)
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        /// <summary>
        /// Shared by both popups; it holds whichever one was shown last, which the click handlers
        /// dismiss.
        /// </summary>
        Android.App.Dialog dig;
        /// <summary>
        /// Builds a popup with two choices: one goes back like the back button, and the other
        /// passes sub to WaitingOrders to put the order in the waiting list.
        /// </summary>
        private void ShowPopCarFind()
        {
            try
            {
                View v = this._inflater.Inflate(Resource.Layout.pop_notification, null);
                TextView set_tv_pop_tb = v.FindViewById<TextView>(Resource.Id.set_tv_pop_tb);
                TextView set_tv_pop_noidung = v.FindViewById<TextView>(Resource.Id.set_tv_pop_noidung);
                TextView set_tv_pop_manhinh = v.FindViewById<TextView>(Resource.Id.set_tv_pop_manhinh);
                TextView set_tv_pop_dong = v.FindViewById<TextView>(Resource.Id.set_tv_pop_dong);
                LinearLayout layout1 = v.FindViewById<LinearLayout>(Resource.Id.Layout4);
                LinearLayout layout2 = v.FindViewById<LinearLayout>(Resource.Id.Layout5);

                set_tv_pop_tb.Text = "Alnefen";
                set_tv_pop_noidung.Text = "Rất tiếc chưa có tài xế nhận chuyến xe của bạn, bạn có muốn đưa yêu cầu đặt xe vào Danh sách chờ và hệ thống giúp bạn tìm tài xế trong thời gian sớm nhất không?";
                set_tv_pop_dong.Text = "Tìm tiếp";
                set_tv_pop_manhinh.Text = "Vào danh sách chờ";
                if (v != null)
                {
                    // The dialog uses _rootView's context, so this must run while the view exists.
                    dig = new Android.App.Dialog(_rootView.Context);
                    var window = dig.Window;
                    dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    window.SetGravity(GravityFlags.Center);
                    DisplayMetrics displayMetrics = Resources.DisplayMetrics;
                    ViewGroup.LayoutParams abc = v.LayoutParameters;
                    dig.SetContentView(v);
                    dig.Show();
                    WindowManagerLayoutParams wmlp = window.Attributes;
                    // Set after Show to make the popup almost full screen width, 5 px narrower
                    // than the display.
                    wmlp.Width = displayMetrics.WidthPixels - 5;
                    window.Attributes = wmlp;
                }
                set_tv_pop_dong.Click += delegate (object ee, EventArgs vv)
                {
                    dig.Dismiss();
                    BtnBack_Click(null, null);
                };
                set_tv_pop_manhinh.Click += delegate (object ee, EventArgs vv)
                {
                    dig.Dismiss();

                    WaitingOrders(sub, gifImageView);
                };
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// The same popup layout with Layout4 hidden, so only the close action remains, and it goes
        /// back.
        /// </summary>
        private void ShowPopCarIsGoNow()
        {
            try
            {
                View v = this._inflater.Inflate(Resource.Layout.pop_notification, null);
                TextView set_tv_pop_tb = v.FindViewById<TextView>(Resource.Id.set_tv_pop_tb);
                TextView set_tv_pop_noidung = v.FindViewById<TextView>(Resource.Id.set_tv_pop_noidung);
                TextView set_tv_pop_manhinh = v.FindViewById<TextView>(Resource.Id.set_tv_pop_manhinh);
                TextView set_tv_pop_dong = v.FindViewById<TextView>(Resource.Id.set_tv_pop_dong);
                LinearLayout layout1 = v.FindViewById<LinearLayout>(Resource.Id.Layout4);
                LinearLayout layout2 = v.FindViewById<LinearLayout>(Resource.Id.Layout5);
                set_tv_pop_tb.Text = "Thông báo";
                set_tv_pop_noidung.Text = "Rất tiếc chưa có tài xế nhận chuyến xe của bạn, bạn có thể Quét tìm tiếp hoặc thay đổi giờ đón để đặt lại";
                layout1.Visibility = ViewStates.Gone;
                set_tv_pop_dong.Text = "Đóng";
                if (v != null)
                {
                    dig = new Android.App.Dialog(_rootView.Context);
                    var window = dig.Window;
                    dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    window.SetGravity(GravityFlags.Center);
                    DisplayMetrics displayMetrics = Resources.DisplayMetrics;
                    ViewGroup.LayoutParams abc = v.LayoutParameters;
                    dig.SetContentView(v);
                    dig.Show();
                    WindowManagerLayoutParams wmlp = window.Attributes;
                    wmlp.Width = displayMetrics.WidthPixels - 5;
                    window.Attributes = wmlp;
                }
                set_tv_pop_dong.Click += delegate (object ee, EventArgs vv)
                {
                    dig.Dismiss();
                    BtnBack_Click(null, null);
                };
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// The parameters hide the fields of the same names. OrderWaiting runs on a pool thread,
        /// and only a true result triggers UpdateOrder. The UI post then hides the GIF and zeroes
        /// its bytes in both cases, and either navigates to a detail screen or shows an error
        /// dialog.
        /// </summary>
        private async void WaitingOrders(BeanSubOrder sub, GifImageView gifImageView)
        {
            try
            {
                bool result = false;
                await Task.Run(() =>
                {
                    var pro = new Alnefen.DataProvider.ProviderOrder();
                    result = pro.OrderWaiting(sub.OrderObject.ID);
                    if(result == true)
                    {
                        pro.UpdateOrder(true,1000);
                    }
                    this.myActivity.RunOnUiThread(() =>
                    {
                        CmmDroidFunction.hideProcessingDialog();
                        gifImageView.Visibility = ViewStates.Invisible;
                        Array.Clear(streamToBytess, 0, streamToBytess.Length);
                        if (result)
                        {
                            if (!sub.OrderObject.IsCar)
                            {
                                // The service detail screen opens in mode 3 with no worker and no
                                // worker list.
                                var fr = new DetailServiceFragment(sub.OrderObject, null, 3, null);
                                this.myActivity.ShowFragment(FragmentManager, fr, "detailServices");
                                MainActivity.lstFile = null;
                            }
                            else
                            {
                                // As in ChangeGif, the car path copies ServiceCategoryId from the
                                // original order.
                                sub.OrderObject.ServiceCategoryId = order.ServiceCategoryId;
                                var fr = new CarDetailServiceFragment(sub.OrderObject);
                                this.myActivity.ShowFragment(FragmentManager, fr, "CarDetailService");
                                MainActivity.lstFile = null;
                            }

                        }
                        else
                        {
                            CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""),
                               CmmFunction.getTitle("TITLE_ERROR", ""));
                        }
                    });
                });
            }
            catch (Exception e)
            {
                if (_rootView != null)
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
        }
        /// <summary>
        /// Copies the stream in 16 KB chunks until Read returns 0; any exception makes it return
        /// null.
        /// </summary>
        private byte[] streamToBytes(System.IO.Stream iss)
        {
            try
            {
                byte[] buffer = new byte[16 * 1024];
                using (MemoryStream ms = new MemoryStream())
                {
                    int read;
                    while ((read = iss.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, read);
                    }
                    return ms.ToArray();
                }
            }
            catch (Exception e)
            {

            }
            return null;
        }
        #endregion

    }
}
