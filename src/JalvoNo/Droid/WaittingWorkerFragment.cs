/*
 * Runs the waiting screen shown after an order is placed. OnCreateView loads two GIFs, turns the
 * T1 app setting into a wait time and a minutes hint, then starts ChangeGif. ChangeGif waits half
 * that time, counts down the other half, and asks ProviderOrder for matching workers. If approved
 * workers come back, it opens the order's detail screen; otherwise WaitingOrders puts the order
 * into a waiting state and opens the detail screen in waiting mode. The checkback field is shared
 * by all of these: the back button sets it to 0, which stops the loop and every later step.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Android.Util;
using Alnefen.Bean;
using System.Threading.Tasks;
using Android.App;
using System.Collections.Generic;
using System.IO;
using Alnefen.Droid.Code.Class;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Fragment;
using Alnefen.Class;

namespace JalvoNo.Droid
{
    public class WaittingWorkerFragment : Android.App.Fragment
    {
        /// <summary>
        /// Root view, used as the dialog context in error paths; OnDestroyView sets it to null, and
        /// the catch blocks check for null before using it.
        /// </summary>
        View _rootView;
        MainActivity myActivity;
        BeanOrder order;
        bool justOne;
        /// <summary>
        /// Seconds left in the visible countdown; ChangeGif decrements it once per loop pass and
        /// queries for workers when it reaches 0.
        /// </summary>
        int minuss;
        Stream stream;
        BeanSubOrder sub;
        /// <summary>
        /// Bytes of waitingworker.gif, read once in OnCreateView and shown when the countdown
        /// starts; zeroed in place once the screen is left or the search ends.
        /// </summary>
        byte[] streamToBytess;
        /// <summary>
        /// Set to 1 after the countdown GIF is first loaded, so later passes do not reload and
        /// restart the animation each second.
        /// </summary>
        int dupli;
        /// <summary>
        /// second is the total wait from setting T1; changeTime is its half, the length of the
        /// visible countdown.
        /// </summary>
        int second, changeTime;
        Felipecsl.GifImageViewLibrary.GifImageView gifImageView;
        TextView lblValueCountdown,lblStatusWaiting;
        /// <summary>
        /// 1 while the screen may keep polling; BtnBack_Click sets it to 0, and ChangeGif checks it
        /// before each pass and after each background call.
        /// </summary>
        int checkback = 0;
        public WaittingWorkerFragment()
        {
        }

        /// <summary>
        /// order and justOne are set only through this constructor; the parameterless one leaves
        /// them at their defaults.
        /// </summary>
        public WaittingWorkerFragment(BeanOrder order, bool _justOne)
        {
            this.order = order;
            this.justOne = _justOne;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            // Re-enables polling when the fragment returns to the foreground after being set to 0
            // by the back button.
            checkback = 1;
            base.OnResume();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)this.Activity;
                View view = inflater.Inflate(Resource.Layout.waiting_worker, container, false);
                _rootView = view;
                ImageView btnBack = view.FindViewById<ImageView>(Resource.Id.imgBtnBackWait);
                var descriptionText = view.FindViewById<TextView>(Resource.Id.descriptionText);
                lblValueCountdown = view.FindViewById<TextView>(Resource.Id.lblValueCountdown);
                lblValueCountdown.Visibility = Android.Views.ViewStates.Gone;
                sub = new BeanSubOrder();
                // The first asset is buffered into a field for later use; the second one, opened
                // below, is shown right away as the loading animation.
                stream = base.Resources.Assets.Open("waitingworker.gif");
                streamToBytess = streamToBytes(stream);
                stream.Dispose();
                checkback = 1;
                // Missing T1 falls back to 1 second; a non-numeric value makes int.Parse throw, so
                // the catch logs it and no view is returned.
                second = int.Parse(CmmFunction.getAppSetting("T1") != null ? CmmFunction.getAppSetting("T1") : "1");
                int displaySecond = second;
                // The minutes hint never shows less than one minute, even when the real wait is
                // shorter.
                if (displaySecond < 60)
                {
                    displaySecond = 60;
                }
                // Integer halving, e.g. T1 = 90 gives changeTime = 45 and minuss = 45, while the
                // hint shows Ceiling(90 / 60) = 2 minutes.
                changeTime = second / 2;
                minuss = changeTime;
                if (order.IsCar == true)
                {
                    string title = CmmFunction.getTitle(" ", "Hệ thống đang tìm xe  phù hợp. Quá trình này có thể mất tới<font size='17'> % phút</font>");
                    // Each % in the localized template is replaced by the rounded-up number of
                    // minutes.
                    title = title.Replace("%", ((int)System.Math.Ceiling(displaySecond * 1.0 / 60.0)).ToString());
                    descriptionText.TextFormatted = Android.Text.Html.FromHtml(title);
                }
                else
                {
                    string title = CmmFunction.getTitle("ORDERREQUEST_LB_TITLE", "Hệ thống đang tìm kiếm người làm phù hợp. Quá trình này có thể mất tới<font size='17'> % phút</font>");
                    title = title.Replace("%", ((int)System.Math.Ceiling(displaySecond * 1.0 / 60.0)).ToString());
                    descriptionText.TextFormatted = Android.Text.Html.FromHtml(title);
                }
                lblStatusWaiting = view.FindViewById<TextView>(Resource.Id.lblStatusWaiting);
                lblStatusWaiting.Text = CmmFunction.getTitle("ORDERREQUEST_LB_TITLE2", "Kết nối hệ thống...");
                gifImageView = view.FindViewById<Felipecsl.GifImageViewLibrary.GifImageView>(Resource.Id.gifImageView);
                btnBack.Click += BtnBack_Click;
                stream = base.Resources.Assets.Open("dribbble_load.gif");
                gifImageView.SetBytes(streamToBytes(stream));
                stream.Dispose();
                gifImageView.Visibility = Android.Views.ViewStates.Visible;
                gifImageView.StartAnimation();
                // Not awaited: OnCreateView returns the view at once while ChangeGif keeps running
                // on the UI context.
                ChangeGif();
                return view;
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "WaitingWorkerFragment - OnCreateView", ex.ToString());
                return null;
            }
        }

        private void BtnBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Stopping the polling and navigating back both run on the UI thread, where
                // ChangeGif's continuations also run, so the loop sees checkback = 0 on its next
                // check.
                this.myActivity.RunOnUiThread(() =>
                {
                    checkback = 0;
                    this.myActivity.BackFragment();
                });
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Drops references and zeroes the buffered GIF bytes; polling stops only if checkback has
        /// already been set to 0.
        /// </summary>
        public override void OnDestroyView()
        {
            stream = null;
            _rootView = null;
            myActivity = null;
            gifImageView.Clear();
            Array.Clear(streamToBytess, 0, streamToBytess.Length);
            base.OnDestroyView();
        }

        private async void ChangeGif()
        {
            // First half of the wait with no countdown shown; with T1 = 90 this is 45 seconds, and
            // with T1 = 1 it is 0.
            await Task.Delay((second / 2) * 1000);
            try
            {
                ProviderOrder pro = new ProviderOrder();
                while (checkback == 1)
                {
                    await Task.Delay((1 * 1000));
                    // Countdown branch: with changeTime = 45, passes show 45, 44, …, 1, one per
                    // second, then the next pass takes the minuss == 0 branch.
                    if (minuss <= changeTime && minuss > 0)
                    {
                        this.myActivity.RunOnUiThread(() =>
                        {
                            if (order.IsCar == true)
                            {
                                lblStatusWaiting.Text = "Đang tìm kiếm tài xế...";
                            }
                            else
                            {
                                lblStatusWaiting.Text = CmmFunction.getTitle("ORDERREQUEST_LB_TITLE3", "Đang tìm kiếm người làm...");
                            }
                            if(lblValueCountdown.Visibility != Android.Views.ViewStates.Visible)
                            {
                                lblValueCountdown.Visibility = Android.Views.ViewStates.Visible;
                            }
                            lblValueCountdown.Text = minuss.ToString();
                        });
                        // Swaps the loading animation for the countdown GIF only on the first
                        // countdown pass, at one second per frame.
                        if (streamToBytess != null && dupli == 0)
                        {
                            gifImageView.SetBytes(streamToBytess);
                            gifImageView.FramesDisplayDuration = 1000;
                            gifImageView.StartAnimation();
                        }
                        dupli = 1;
                        minuss--;
                    }
                    else if (minuss == 0)
                    {
                        // Worker query: a 2-second pause, then GetListWorker fills sub by
                        // reference; both run off the UI thread.
                        CmmDroidFunction.showProcessingDialog("", myActivity);
                        bool result = false;
                        await Task.Run(() => {
                            System.Threading.Thread.Sleep(2000);
                            result = pro.GetListWorker(order, ref sub);
                        });
                        // The user may have pressed back during the background call; nothing
                        // further is shown then.
                        if (checkback != 1) return;
                        if (result == true)
                        {
                            // Goes to the detail screen only when no workers are still needed and
                            // some bids exist; every other outcome falls through to WaitingOrders.
                            if (sub.WorkerNeedNum == 0 && !string.IsNullOrEmpty(sub.ListWorkersBid))
                            {
                                List<BeanUser> lst = new List<BeanUser>();
                                await Task.Run(() => {
                                    // Fetches the approved workers for the order; the first one
                                    // and the full list are passed to the service detail screen.
                                    lst = pro.GetWorkerApprovedJob(sub.OrderObject);
                                });
                                if (checkback != 1) return;
                                if (lst != null && lst.Count > 0)
                                {
                                    this.myActivity.RunOnUiThread(() =>
                                    {
                                        gifImageView.Visibility = Android.Views.ViewStates.Invisible;
                                        // The search has ended, so the countdown GIF bytes are
                                        // zeroed before leaving this screen.
                                        Array.Clear(streamToBytess, 0, streamToBytess.Length);
                                        if (sub.OrderObject.IsCar == false)
                                        {
                                            DetailServiceFragment fragment = new DetailServiceFragment(sub.OrderObject, sub, lst[0], 2, lst);
                                            this.myActivity.ShowFragment(FragmentManager, fragment, "detailServices");
                                        }
                                        else
                                        {
                                            // The car detail screen receives the service category
                                            // of the order this fragment was created with.
                                            sub.OrderObject.ServiceCategoryId = order.ServiceCategoryId;
                                            CarDetailServiceFragment fragment = new CarDetailServiceFragment(sub.OrderObject);
                                            this.myActivity.ShowFragment(FragmentManager, fragment, "CarDetailService");
                                        }
                                        // Clears the static file list on MainActivity once the
                                        // order has moved on to its detail screen.
                                        MainActivity.lstFile = null;
                                        CmmDroidFunction.hideProcessingDialog();
                                    });
                                    return;
                                }
                                else
                                {
                                    WaitingOrders(sub, gifImageView);
                                    return;
                                }
                            }
                            else
                            {
                                WaitingOrders(sub, gifImageView);
                                return;
                            }
                        }
                        else
                        {
                            WaitingOrders(sub, gifImageView);
                            return;
                        }
                    }
                    else minuss--;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "WaitingWorkerFragment - ChangeGif", ex.ToString());
                if (_rootView != null)
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                // Runs as soon as ChangeGif returns; after a WaitingOrders call, that is once
                // WaitingOrders has started its background work, so WaitingOrders also hides the
                // dialog when it finishes.
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Fallback when no worker was matched: marks the order as waiting through OrderWaiting,
        /// and only on success calls UpdateOrder(true, 1000).
        /// </summary>
        private async void WaitingOrders(BeanSubOrder sub, Felipecsl.GifImageViewLibrary.GifImageView gifImageView)
        {
            try
            {
                bool result = false;
                await Task.Run(() =>
                {
                    ProviderOrder pro = new ProviderOrder();
                    result = pro.OrderWaiting(sub.OrderObject.ID);
                    if (result == true)
                        pro.UpdateOrder(true, 1000);
                    // Called from inside the background task, so the UI work is posted back to the
                    // UI thread; result is already final at this point.
                    this.myActivity.RunOnUiThread(() =>
                    {
                        CmmDroidFunction.hideProcessingDialog();
                        gifImageView.Visibility = Android.Views.ViewStates.Invisible;
                        Array.Clear(streamToBytess, 0, streamToBytess.Length);
                        if (result == true)
                        {
                            if (sub.OrderObject.IsCar == false)
                            {
                                // Opens the service detail screen in mode 3 with no worker or
                                // worker list, unlike the mode 2 call in ChangeGif.
                                DetailServiceFragment fragment = new DetailServiceFragment(sub.OrderObject, null, 3, null);
                                this.myActivity.ShowFragment(FragmentManager, fragment, "detailServices");
                                MainActivity.lstFile = null;
                            }
                            else
                            {
                                sub.OrderObject.ServiceCategoryId = order.ServiceCategoryId;
                                CarDetailServiceFragment fragment = new CarDetailServiceFragment(sub.OrderObject);
                                this.myActivity.ShowFragment(FragmentManager, fragment, "CarDetailService");
                                MainActivity.lstFile = null;
                            }
                        }
                        else
                        {
                            // Order could not be set to waiting: shows the generic error notice
                            // and stays on this screen.
                            CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR",""));
                        }
                        });
                    });
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "WaitingWorkerFragment - WaitingOrders", ex.ToString());
                CmmDroidFunction.hideProcessingDialog();
                if (_rootView != null)
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
        }

        /// <summary>
        /// Copies a stream into a byte array in 16 KB chunks, e.g. a 40,000-byte asset is read as
        /// 16384 + 16384 + 7232 bytes before Read returns 0; any exception gives null instead.
        /// </summary>
        private byte[] streamToBytes(Stream iss)
        {
            try
            {
                byte[] data = new byte[16384];
                using (MemoryStream ms = new MemoryStream())
                {
                    int nRead;
                    while ((nRead = iss.Read(data, 0, data.Length)) > 0)
                    {
                        ms.Write(data, 0, nRead);
                    }
                    return ms.ToArray();
                }
            }
            catch (Exception ex) { }
            return null;
        }
    }
}
