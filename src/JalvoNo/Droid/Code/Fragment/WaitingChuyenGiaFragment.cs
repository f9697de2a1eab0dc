/*
 * Shows a waiting screen for an order, counts down on a timer, then asks ProviderOrder whether the
 * order has bidding workers. Depending on the answer it navigates to chat, to a
 * waiting-for-connection screen, or back. OnCreateView fills the labels and starts the GIF and the
 * timer. SetCountDown ticks on timer threads until the count drops below zero, then disposes the
 * timer and calls TimGiaSu. Network calls run inside Task.Run, and each screen change is posted
 * with RunOnUiThread; most of these callbacks first check the daThoat flag set by Back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Felipecsl.GifImageViewLibrary;
using Newtonsoft.Json;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Fragment;
using Refractored.Controls;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Mục đích: fragment tìm thợ
    /// </summary>
    public class WaitingChuyenGiaFragment : Android.App.Fragment
    {
        View _rootView;
        MainActivity myActivity;

        BeanOrder order;
        /// <summary>
        /// Opened when the fragment is constructed. GetOrderChild reads child orders from this
        /// local database.
        /// </summary>
        SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
        bool justOne = false;
        /// <summary>
        /// Set by Back. Posted UI callbacks test it first, so a late network result does not open a
        /// screen after the user has left.
        /// </summary>
        bool daThoat = false;

        int minuss;

        Stream stream;

        bool v;

        GifImageView gifImageView;
        ImageView img_huy;

        TextView tv_linhvuc, tv_capdo;

        Timer timeCheck2;
        /// <summary>
        /// Remaining ticks before the worker lookup starts. OnCreateView seeds it from app setting
        /// T51.
        /// </summary>
        long countOrder;

        string realPath;
        public WaitingChuyenGiaFragment()
        {
        }

        /// <summary>
        /// OnCreateView reads the order's category and service titles, so it relies on one of the
        /// constructors that take an order.
        /// </summary>
        public WaitingChuyenGiaFragment(BeanOrder order, bool v)
        
        {
            this.order = order;
            this.v = v;
        }
        public WaitingChuyenGiaFragment(BeanOrder order, bool v, string realPath) : this(order, v)
        {
            this.realPath = realPath;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Create your fragment here
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)base.Activity;
                _rootView = inflater.Inflate(Resource.Layout.frm_waitting_chuyengia, container, false);
                tv_capdo = _rootView.FindViewById<TextView>(Resource.Id.tv_capdo);
                tv_linhvuc = _rootView.FindViewById<TextView>(Resource.Id.tv_linhvuc);
                img_huy = _rootView.FindViewById<ImageView>(Resource.Id.img_return);

                tv_linhvuc.Text = "Lĩnh vực: " + order.ServiceCateTitle.ToUpper();
                tv_capdo.Text = "Cấp độ: " + order.ServiceTitle;

                // The GIF is read fully into bytes before the asset stream is disposed.
                stream = Resources.Assets.Open("dribbble_load.gif");
                gifImageView = _rootView.FindViewById<GifImageView>(Resource.Id.gifImageView);
                gifImageView.SetBytes(CmmDroidFunction.streamToBytes(stream));
                stream.Dispose();
                gifImageView.StartAnimation();

                // A missing setting falls back to "1". A non-numeric value makes int.Parse throw,
                // and the catch below then returns a null view.
                countOrder = int.Parse(CmmFunction.getAppSetting("T51") != null ? CmmFunction.getAppSetting("T51") : "1");

                // The first tick comes after 100 ms and then every second after that, on a
                // thread-pool thread rather than the UI thread.
                timeCheck2 = new Timer(SetCountDown, null, 100, 1000);

                img_huy.Click += Back;
                return _rootView;
            }

            catch (Exception ex)
            {
                // Any setup failure is logged, and the method falls through to return null.
                Log.WriteLine(LogPriority.Error, "WaitingWorkerFragment - OnCreateView", ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Mục đích: đếm ngược rồi kiểm tra đơn hàng có thợ đấu giá
        /// </summary>
        private void SetCountDown(object obj)
        {
            try
            {
                // The count must go below zero before the lookup starts. With countOrder = 1, the
                // ticks at 100 ms and 1100 ms take it to 0 and then -1. The tick at 2100 ms
                // disposes the timer and calls TimGiaSu.
                if (countOrder >= 0)
                {
                    countOrder -= 1;
                }
                else
                {
                    timeCheck2.Dispose();
                    TimGiaSu();
                }
            }
            catch(Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi hàm đếm ngược khi nhận công việc", "");
            }
        }

        /// <summary>
        /// Runs the worker lookup in the background. Awaiting the task lets exceptions thrown
        /// inside Task.Run reach the catch below, which logs them and sends the user back to Main.
        /// </summary>
        private async void TimGiaSu()
        {
            try
            {
                bool result = false;
                ProviderOrder pro = new ProviderOrder();
                BeanSubOrder sub = new BeanSubOrder();
                await Task.Run(() =>
                {
                    //kiểm tra xem đơn hàng có thợ đấu giá hay không
                    result = pro.GetListWorker(order, ref sub);
                    // GetListWorker fills sub through ref, and sub.OrderObject is used below as
                    // the current order.
                    if (result)
                    {
                        // Workers count as settled only when no more are needed and at least one
                        // bid is listed. Otherwise the order is put into waiting.
                        if (sub.WorkerNeedNum == 0 && !string.IsNullOrEmpty(sub.ListWorkersBid))
                        {
                                List<BeanUser> lstWorker = pro.GetWorkerApprovedJob(sub.OrderObject);
                                // This local shadows the field and refers to the order returned in
                                // sub.
                                BeanOrder order = sub.OrderObject;
                                if (lstWorker != null && lstWorker.Count > 0)
                                {
                                    myActivity.RunOnUiThread(() =>
                                    {
                                        // daThoat is checked on the UI thread because the user may
                                        // have pressed back while the lookup ran. An order without
                                        // a parent goes through GetOrderChild to open its first
                                        // child's chat, while an order with a parent opens its own
                                        // chat.
                                        if (daThoat) return;
                                        //nếu là đơn hàng cha thì push ra màn hình chat để theo dõi tiến độ của đơn con luôn
                                        if (order.ParentId == null)
                                        {
                                            GetOrderChild(order.ID);
                                        }
                                        else
                                        {
                                            gifImageView.Visibility = ViewStates.Invisible;
                                            ChatFragment f = new ChatFragment(order, 1);
                                            myActivity.ShowFragment(this.FragmentManager, f, "chat", 0);
                                            CmmDroidFunction.hideProcessingDialog();
                                        }
                                    });
                                }
                                else
                                {
                                    myActivity.RunOnUiThread(HideAndBackToMain);
                                }
                        }
                        // nếu có nhiều hơn 1 ng có giá bid cao nhất hoặc đang phải đợi số lượng thợ bid phải đạt được thì phải chờ thợ
                        else
                        {
                            // The main screen state records the order ID, with waitting set to
                            // "-1", before the server is asked to put the order in waiting. It is
                            // therefore saved even if that call fails.
                            Bundle args = new Bundle();
                            args.PutString("waitting", "-1");
                            args.PutString("ID", sub.OrderObject.ID);
                            myActivity.saveMainFragmentState(args);

                            // On success the waiting-for-connection screen opens. On failure the
                            // user goes back with a retry message.
                            result = pro.OrderWaiting(sub.OrderObject.ID);
                            if (result)
                            {
                                myActivity.RunOnUiThread(() => {
                                    if (daThoat) return;
                                    gifImageView.Visibility = ViewStates.Invisible;
                                    ChoKetNoiFragment f = new ChoKetNoiFragment(sub.OrderObject);
                                    myActivity.ShowFragment(FragmentManager, f, "choketnoi", 0);
                                    CmmDroidFunction.hideProcessingDialog();
                                });
                            }
                            else
                            {
                                myActivity.RunOnUiThread(() => {
                                    if (daThoat) return;
                                    gifImageView.Visibility = ViewStates.Invisible;
                                    myActivity.BackFragment(null);
                                    Toast.MakeText(myActivity, "Thao tác không thực hiện được ! Vui lòng thực hiện lại", ToastLength.Long).Show();
                                    CmmDroidFunction.hideProcessingDialog();
                                });
                            }    
                        }
                    }
                    else
                    {
                        // When the lookup itself fails, the same state is saved and the user goes
                        // back without a message.
                        Bundle args = new Bundle();
                        args.PutString("waitting", "-1");
                        args.PutString("ID", sub.OrderObject.ID);
                        myActivity.saveMainFragmentState(args);

                        myActivity.RunOnUiThread(() => {
                            if (daThoat) return;
                            gifImageView.Visibility = ViewStates.Invisible;
                            myActivity.BackFragment(null);
                            CmmDroidFunction.hideProcessingDialog();
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "WaitingWorkerFragment - TimGiaSu", ex.ToString());
                myActivity.RunOnUiThread(HideAndBackToMain);
            }
        }

        /// <summary>
        /// Calls UpdateOrder in the background. When that succeeds, it looks up local orders whose
        /// ParentId equals the lowercased ID and opens the first one's chat. If none is found or
        /// the update fails, it goes back to Main.
        /// </summary>
        private async void GetOrderChild(string iD)
        { 
            try
            {
                bool result = false;
                ProviderOrder pro = new ProviderOrder();
                await Task.Run(() => {
                    result = pro.UpdateOrder(true, 1000);
                    if (result)
                    {
                        myActivity.RunOnUiThread(() => {
                            if (daThoat) return;
                            // This runs inside RunOnUiThread, so the local query happens on the UI
                            // thread after the background update finishes.
                            string query = "SELECT * FROM BeanOrder \r\n                                                    WHERE ParentId = ?";
                            List<BeanOrder> lstOrder = conn.Query<BeanOrder>(query, iD.ToLower());
                            if (lstOrder.Count > 0)
                            {
                                BeanOrder _obj = lstOrder[0];
                                gifImageView.Visibility = ViewStates.Invisible;
                                ChatFragment f = new ChatFragment(_obj, 1);
                                myActivity.ShowFragment(this.FragmentManager, f, "chat", 0);
                                CmmDroidFunction.hideProcessingDialog();
                            }
                            else
                            {
                                myActivity.RunOnUiThread(() => {
                                    CmmDroidFunction.hideProcessingDialog();
                                    myActivity.BackFragment("Main");
                                });
                            }
                        });
                    }
                    else
                    {
                        myActivity.RunOnUiThread(() => {
                            if (daThoat) return;
                            CmmDroidFunction.hideProcessingDialog();
                            myActivity.BackFragment("Main");
                        });
                    }
                });
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "WaitingWorkerFragment - GetOrderChild", ex.ToString());
                myActivity.RunOnUiThread(HideAndBackToMain);
            }
        }

        private void Back(object sender, EventArgs e)
        {
            // Disposing the timer stops further countdown ticks. A lookup that has already started
            // still finishes, and daThoat makes its guarded UI callbacks skip navigation.
            timeCheck2.Dispose();
            daThoat = true;
            myActivity.RunOnUiThread(() => {
                myActivity.BackFragment(null);
            });
        }

        /// <summary>
        /// Always hides the processing dialog, but navigates to Main only if the user has not
        /// already left through Back.
        /// </summary>
        private void HideAndBackToMain()
        {
            CmmDroidFunction.hideProcessingDialog();
            if (!daThoat) myActivity.BackFragment("Main");
        }
    }

}
