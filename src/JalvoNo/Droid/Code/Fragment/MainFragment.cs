/*
 * Builds the app's home screen: a card for the user's nearest upcoming order, a grid of top-level
 * service categories, an advertisement banner pager and a badge counting pending job
 * notifications, all read from the local SQLite database at CmmVariable.M_DataPath. OnCreateView
 * must call ViewControlInit first, because every later step writes into the views it finds. Fields
 * carry state between steps: SetDataOrder stores the shown order in orderMenu for
 * LayoutWork_Click, GetListServices fills lst for OnItemClick, and checkRatingOrder fills
 * lst_orders for OnDestroyView. Pull-to-refresh and the push accept/cancel event both go through
 * RefreshData, which updates orders from the server and then redraws the card and the badge. Order
 * updates, avatar downloads, banner fetches and worker ratings run on pool threads, and their UI
 * work is posted back through myActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using System.Diagnostics;
using Android.Support.V7.Widget;
using JalvoNo.Droid.Code.Adapter;
using JalvoNo.Droid.Code.Class;
using Alnefen.Droid.Code.Class;
using Android.Support.V4.Content;
using Android;
using SQLite;
using System.Globalization;
using Alnefen.DataProvider;
using Android.Content;
using Android.Telephony;
using DK.Ostebaronen.Droid.ViewPagerIndicator;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Registers itself as the swipe layout's refresh listener, but its OnRefresh body is empty.
    /// The pull-to-refresh work is attached as a Refresh event handler in ViewControlInit.
    /// </summary>
    public class MainFragment : Android.App.Fragment, SwipeRefreshLayout.IOnRefreshListener
    {
        #region Variables

        /// <summary>
        /// Host activity, cast once in OnCreateView and set to null in OnDestroyView. Several async
        /// continuations check it for null before touching the UI, so that work is skipped once the
        /// view is gone.
        /// </summary>
        MainActivity myActivity;
        View _rootView;
        View view_notify;
        /// <summary>
        /// Top-level service categories from GetListServices. A click position from the category
        /// adapter is used directly as an index into this list, so the list and the adapter must
        /// stay in step.
        /// </summary>
        List<BeanServiceCategory> lst;
        /// <summary>
        /// Banners currently bound to the pager, replaced on every LoadAdvertisement call.
        /// </summary>
        List<BeanAdvertisement> lst_adv;
        /// <summary>
        /// Order currently shown on the work card. SetDataOrder sets it, or sets it to null when
        /// there is no order, and LayoutWork_Click does nothing while it is null.
        /// </summary>
        BeanOrder orderMenu;
        TextView txtWelcome;
        SwipeRefreshLayout swipeView;
        private ViewPager mPager;
        /// <summary>
        /// mIndicator and pageIndicator hold the same indicator view; pageIndicator is only a cast
        /// of mIndicator.
        /// </summary>
        private CirclePageIndicator mIndicator;
        private CirclePageIndicator pageIndicator;
        /// <summary>
        /// Banner adapter rebuilt by each LoadAdvertisement call; ResetViewpager clears this field
        /// only.
        /// </summary>
        BannerAdapter mAdapter;
        RecyclerView lstServices;
        /// <summary>
        /// Rating dialog built in checkRatingOrder; the send button and DismissPopup close it
        /// through this field.
        /// </summary>
        Dialog dig;

        #endregion

        ImageView imgHisCus, imgLove, imgAccountCus, imgNotify, imgMenuLeft, imgGif, imgHome;
        TextView lblDayOfWeekM, lblDateWorkM, lblGroupName, lblWorkerNameM, lblServicesMenu, lblStatusMenu, lblNoresult, lblNotifyCount;
        LinearLayout layoutWork;
        LayoutInflater _inflater;
        /// <summary>
        /// Placeholder avatar, already cut to the 130x120 round shape. SetAvatar shows it when a
        /// worker avatar download fails.
        /// </summary>
        Bitmap m_defaultAvata;
        /// <summary>
        /// Completed, unrated child orders found by checkRatingOrder. If the list is not empty when
        /// the view is destroyed, UpdatePassAllRatingOrder runs.
        /// </summary>
        List<BeanOrder> lst_orders;

        /// <summary>
        /// Sets the shared static MainActivity.check_view_main to 0, so it reads 1 only between
        /// OnResume (or OnCreateView) and the next pause or view destruction.
        /// </summary>
        public override void OnPause()
        {
            MainActivity.check_view_main = 0;
            base.OnPause();
        }

        public override void OnResume()
        {
            MainActivity.check_view_main = 1;
            base.OnResume();
        }

        /// <summary>
        /// Starts the server banner fetch. LoadAdvertisement is async void, so OnCreate returns at
        /// its first await; the pager is bound only after the download finishes.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            LoadAdvertisement(true);
        }
        /// <summary>
        /// Builds the view and runs the load steps in order. CapNhatOrder only starts a background
        /// server update, so SetDataOrder right after it shows whatever order is already stored
        /// locally. If any step throws, the error is logged and null is returned instead of a view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)this.Activity;
                _inflater = inflater;

                _rootView = inflater.Inflate(Resource.Layout.Fragment_Main_new, null);
                
                MainActivity.check_view_main = 1;
                // Each rebuild of the home screen clears the static voucher selection.
                MainActivity.chooseVoucher = null;
                
                ViewControlInit();

                CapNhatOrder();
                SetDataOrder();              
                LoadData(lstServices);

                // The cached-banner path contains no await, so this call binds the pager to the
                // stored rows synchronously. The server fetch started in OnCreate rebinds it later
                // with fresh rows.
                LoadAdvertisement(false);//phải load viewpager adv sau khi control được init
                GetDataDBNotify();
                checkRatingOrder();

                // Unsubscribed in OnDestroyView. Each accept or cancel push triggers RefreshData
                // through RefeshOrder.
                CmmEvent.EventPushAccept_Cancel += this.RefeshOrder;

                CmmDroidFunction.SetTitleToView(_rootView);
                myActivity.refreshMenu += RefreshMenu;

                // Hides the status bar while this view is shown.
                _rootView.SystemUiVisibility = StatusBarVisibility.Hidden;

                return _rootView;

            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "load trang menu chính", "");
            }
            return null;
        }
        /// <summary>
        /// Runs UpdateOrder(true, 1000) on a pool thread and ignores its result and any exception.
        /// It does not redraw the card afterwards; only RefreshData does that.
        /// </summary>
        async void CapNhatOrder()
        {
            try
            {
                ProviderOrder proOrder = new ProviderOrder();
                await Task.Run(() =>
                {
                    proOrder.UpdateOrder(true, 1000);
                });
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Counts unread mailbox rows addressed to the current user in categories 2 or 6. The
        /// single aggregate row is mapped into CountNum.
        /// </summary>
        void GetThongBao()
        {
            SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
            string sql = "SELECT Count(*) AS count FROM BeanMailbox WHERE ToId = ? AND (CategoryId = 2 OR CategoryId = 6) AND FlgRead = 0 ORDER BY Created DESC";
            var countnotify = con.Query<CountNum>(sql, CmmVariable.sysConfig.UserId);
            if (countnotify != null && countnotify.Count > 0)
            {
                var cout = countnotify.Count;
            }
        }
        
        /// <summary>
        /// The property name count matches the SQL alias "AS count", which is how sqlite-net maps
        /// the column to it.
        /// </summary>
        class CountNum
        {
            public int count { get; set; }
        }

        /// <summary>
        /// Reapplies localized titles to the whole view whenever the activity raises refreshMenu.
        /// </summary>
        void RefreshMenu(object sender, EventArgs e)
        {
            CmmDroidFunction.SetTitleToView(_rootView);
        }

        /// <summary>
        /// Handler for the push accept/cancel event. Any exception thrown from the refresh call is
        /// swallowed here.
        /// </summary>
        void RefeshOrder(object sender, EventArgs e)
        {
            try
            {
                RefreshData();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Fetches the current user's record on a pool thread. On the UI thread it stores the point
        /// total and a localized grade title in sysConfig, then persists the settings with
        /// writeSetting.
        /// </summary>
        async void LoadDiemHang()
        {
            try
            {
                ProviderUser pu = new ProviderUser();
                var lst_userID = new List<string>();
                var lst_users = new List<BeanUser>();
                lst_userID.Add(CmmVariable.sysConfig.UserId);

                await Task.Run(() =>
                {
                    lst_users = pu.GetUsersInfo(lst_userID);
                    myActivity.RunOnUiThread(() =>
                    {
                        // The title key is built from the user's level; for example, level 2 gives
                        // "CMM_TEXT_CUS_GRADE_2".
                        string GetGrade = CmmFunction.getTitle("CMM_TEXT_CUS_GRADE_" + lst_users[0].Level.ToString(), "");
                        int Point = lst_users[0].Point;

                        // Creates a fresh config if none is loaded, so the writes below have an
                        // object to go into.
                        if (CmmVariable.sysConfig == null)
                            CmmVariable.sysConfig = new ConfigVariable();
                        CmmVariable.sysConfig.Point = Point.ToString();
                        CmmVariable.sysConfig.CusGrade = GetGrade;
                        CmmFunction.writeSetting();
                    });
                });

            }
            catch (Exception ex)
            {

                Log.WriteLine(LogPriority.Error, "CustomerGrade - getUserinfo - ERR: ", ex.ToString());
            }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {

        }
        /// <summary>
        /// Unhooks both event subscriptions so the static event and the activity no longer call
        /// into this fragment. It then sets myActivity to null, which makes pending async
        /// continuations skip their UI work.
        /// </summary>
        public override void OnDestroyView()
        {
            ResetViewpager();
            CmmEvent.EventPushAccept_Cancel -= this.RefeshOrder;
            if (myActivity != null) myActivity.refreshMenu -= RefreshMenu;
            myActivity = null;
            swipeView = null;
            lst = null;
            orderMenu = null;
            MainActivity.check_view_main = 0;

            if (lst_orders != null && lst_orders.Count > 0)
            {
                // Async void, so view destruction goes on without waiting for these uploads.
                UpdatePassAllRatingOrder();
            }

            base.OnDestroyView();
        }

        /// <summary>
        /// Reloads every completed (Status 4) child order of the current user that has no worker
        /// rating. Each one is sent through EvaluateWorker with WorkerRateText set to "notRate",
        /// one at a time, awaiting each upload before starting the next.
        /// </summary>
        async void UpdatePassAllRatingOrder()
        {
            SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
            string sql = string.Format("SELECT * FROM BeanOrder WHERE CustomerId = ? AND Status = 4 AND (WorkerRateNum IS NULL OR WorkerRateNum = 0) AND ParentId IS NOT NULL");
            var _arrOrder = con.Query<OrderClone>(sql, CmmVariable.sysConfig.UserId);
            con.Close();

            ProviderUser p_user = new ProviderUser();
            foreach (var item in _arrOrder)
            {
                // checkRatingOrder's query excludes rows whose WorkerRateText is 'notRate', so
                // this marker keeps those orders out of the rating popup once it is stored.
                item.WorkerRateText = "notRate";
                await Task.Run(() =>
                {
                    p_user.EvaluateWorker(item);
                });
            }
        }

        /// <summary>
        /// Finds every control, configures the banner pager and the swipe layout, and wires the
        /// click handlers. If any lookup throws, the error is logged and every later step here is
        /// skipped, leaving those fields null for later callers.
        /// </summary>
        private void ViewControlInit()
        {
            try 
            {
                mPager = _rootView.FindViewById<ViewPager>(Resource.Id.menu_viewpager);
                mPager.SetScrollContainer(true);
                // Used to turn pull-to-refresh off while a banner is being dragged.
                mPager.PageScrollStateChanged += MPager_PageScrollStateChanged;
                mIndicator = _rootView.FindViewById<CirclePageIndicator>(Resource.Id.menu_indicator);

                float density = Resources.DisplayMetrics.Density;
                pageIndicator = (CirclePageIndicator)mIndicator;
                pageIndicator.StrokeColor = Android.Graphics.Color.Gray;
                pageIndicator.StrokeWidth = 2;

                imgGif = _rootView.FindViewById<ImageView>(Resource.Id.gif_Welcome);
                imgHome = _rootView.FindViewById<ImageView>(Resource.Id.imgHome);
                imgHisCus = _rootView.FindViewById<ImageView>(Resource.Id.imgHisCus);
                imgLove = _rootView.FindViewById<ImageView>(Resource.Id.imgLove);
                imgAccountCus = _rootView.FindViewById<ImageView>(Resource.Id.imgAccountCus);
                imgNotify = _rootView.FindViewById<ImageView>(Resource.Id.imgNotify);
                imgMenuLeft = _rootView.FindViewById<ImageView>(Resource.Id.imgMenuLeft);

                lblDayOfWeekM = _rootView.FindViewById<TextView>(Resource.Id.lblDayOfWeekMenu);
                lblDateWorkM = _rootView.FindViewById<TextView>(Resource.Id.lblDateWorkMenu);
                lblGroupName = _rootView.FindViewById<TextView>(Resource.Id.lblGroupName);
                lblWorkerNameM = _rootView.FindViewById<TextView>(Resource.Id.lblWorkerNameMenu);

                lblServicesMenu = _rootView.FindViewById<TextView>(Resource.Id.lblServicesMenu);
                // Created in code, not found in the layout, so it is not part of the view tree.
                lblStatusMenu = new TextView(_rootView.Context);

                lblNoresult = _rootView.FindViewById<TextView>(Resource.Id.lblNoresult);

                lblNotifyCount = _rootView.FindViewById<TextView>(Resource.Id.tv_notify_count);
                // Stays hidden until GetDataDBNotify finds pending notifications.
                lblNotifyCount.Visibility = ViewStates.Invisible;

                // Cuts the drawable to the 130x120 round shape once, so later fallbacks can reuse
                // the bitmap.
                m_defaultAvata = ((BitmapDrawable)_rootView.Context.Resources.GetDrawable(Resource.Drawable.avata_icon)).Bitmap;
                m_defaultAvata = getRoundedShape(m_defaultAvata);

                layoutWork = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutWork);

                lstServices = _rootView.FindViewById<RecyclerView>(Resource.Id.lstListService);
                // With nested scrolling off, the grid moves with its enclosing scroll container
                // instead of scrolling on its own.
                lstServices.NestedScrollingEnabled = false;//khác tồn tại 2 cuộn giống nhau
                swipeView = (SwipeRefreshLayout)_rootView.FindViewById(Resource.Id.swipe_layout_mainmenu);
                swipeView.NestedScrollingEnabled = true;
                swipeView.SetOnRefreshListener(this);
                // The user must pull 150 pixels before a refresh fires.
                swipeView.SetDistanceToTriggerSync(150);
                // The swipe gesture is routed through HandleRefresh, which logs any synchronous
                // failure of RefreshData.
                swipeView.Refresh += (s, v) =>
                {
                    HandleRefresh();
                };

                imgHome.Click += Home;

                imgGif.Click += ImgHotLine_Click;
                /*view menu */
                imgNotify.Click += ImgNotify_Click;
                imgMenuLeft.Click += ImgMenuLeft_Click;
                imgLove.Click += ImgLove_Click;
                imgHisCus.Click += ImgHisCus_Click;
                imgAccountCus.Click += ImgAccountCus_Click;
                layoutWork.Click += LayoutWork_Click;

            }
            catch(Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());

            }
        }
        void Home(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Only the field is cleared; mPager.Adapter keeps the adapter it was given.
        /// </summary>
        void ResetViewpager()
        {
            mAdapter = null;
        }
        private void HandleRefresh()
        {
            try
            {
                RefreshData();
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi kéo refresh data", "");
            }

        }
        /// <summary>
        /// Skips everything when detached. Otherwise it runs UpdateOrder on a pool thread and, only
        /// when the update returns true and the activity is still attached, posts SetDataOrder and
        /// GetDataDBNotify to the UI thread.
        /// </summary>
        async void RefreshData()
        {
            try
            {
                ProviderOrder proOrder = new ProviderOrder();
                ProviderService proService = new ProviderService();
                ProviderBase proBase = new ProviderBase();
                bool result = false;
                if (myActivity != null)
                {
                    await Task.Run(() =>
                    {
                        result = proOrder.UpdateOrder(true, 1000);
                        // myActivity is checked again here because the fragment may have been
                        // destroyed while UpdateOrder ran.
                        if (result && myActivity != null)
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                SetDataOrder();
                                GetDataDBNotify();
                            });
                        }
                    });
                }

                return;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi làm mới Order trong menu", "");
                return;
            }
            finally
            {
                // Runs on every exit, including the detached case, so the refresh spinner always
                // stops. The UI redraw posted above can still run after the spinner stops.
                if (swipeView != null)
                    swipeView.Refreshing = false;
            }
            
        }
        /// <summary>
        /// Plays Resource.Animation.test on txtWelcome on the UI thread; the object argument is
        /// ignored.
        /// </summary>
        void Anima(Object obj)
        {
            myActivity.RunOnUiThread(()=>
            {
                txtWelcome.StartAnimation(AnimationUtils.LoadAnimation(_rootView.Context, Resource.Animation.test));

            });
        }
        /// <summary>
        /// GetListServices fills the lst field as a side effect, and the adapter is built from that
        /// field. When the query fails, lst keeps its previous value and no new adapter is set.
        /// </summary>
        void LoadData(RecyclerView lstServices)
        {
            try
            {
                var documents = GetListServices();

                GridLayoutManager layoutManager = new GridLayoutManager(_rootView.Context, 3, StaggeredGridLayoutManager.Vertical, false);
                StaggeredGridLayoutManager layoutManager2 = new StaggeredGridLayoutManager(3, StaggeredGridLayoutManager.Vertical);

                // A vertical three-column staggered grid is the layout manager attached to the
                // list.
                lstServices.SetLayoutManager(layoutManager2);

                if (lst != null)
                {
                    MenuCateAdapter adapter = new MenuCateAdapter(lst, _rootView.Context, myActivity);
                    // The position passed to OnItemClick is an index into lst.
                    adapter.ItemClick += OnItemClick;
                    lstServices.SetAdapter(adapter);
                    lstServices.Invalidate();
                }

            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "lỗi load ds dich vu main", "");
            }
        }

        /// <summary>
        /// Counts job notifications with Status 0 whose LocalDueDate is later than now. Three such
        /// rows, for example, show "3" on the badge; zero rows clear and hide it. Does nothing when
        /// detached.
        /// </summary>
        void GetDataDBNotify()
        {
            try
            {
                if (myActivity != null)
                {
                    SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    string sql = "SELECT * FROM BeanUserJobNotify  Where " +
                "Status = 0 AND LocalDueDate > ?";
                    List<BeanUserJobNotify> count = con.Query<BeanUserJobNotify>(sql, DateTime.Now);
                    con.Close();
                    if (count.Count > 0)
                    {
                        lblNotifyCount.Visibility = ViewStates.Visible;
                        lblNotifyCount.Text = count.Count.ToString();
                    }
                    else
                    {
                        lblNotifyCount.Text = "";
                        lblNotifyCount.Visibility = ViewStates.Invisible;
                    }

                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi khi lấy các NotifyOrderID từ DB", "");
            }
        }
        async void checkRatingOrder()
        {
            try
            {
                SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                // Completed (Status 4) child orders of the current user with no worker rating and
                // not marked 'notRate', joined with their customer-facing status title and ordered
                // by CompleteJobTime, so the oldest completion comes first.
                string sql = string.Format(@"SELECT OD.*, OS.TitleCustomer AS StatusTitle 
                                                FROM BeanOrder OD
                                                INNER JOIN BeanOrderStatus OS 
                                                ON OD.Status = OS.ID
                                                WHERE CustomerId = ? AND Status = 4 AND (WorkerRateNum IS NULL OR WorkerRateNum = 0 ) 
                                                    AND ParentId IS NOT NULL AND (WorkerRateText IS NULL OR WorkerRateText != 'notRate') ORDER BY CompleteJobTime");
                // Kept in a field so that OnDestroyView can tell whether unrated orders remain.
                lst_orders = con.Query<BeanOrder>(sql, CmmVariable.sysConfig.UserId);
                con.Close();

                var lst_worker = new List<string>();
                if (lst_orders.Count > 0)
                {
                    lst_worker.Add(lst_orders[0].WorkerId);
                    ProviderUser p_user = new ProviderUser();
                    int workerRating = 0;

                    // Fetches the first order's worker profile off the UI thread before the popup
                    // is built.
                    await Task.Run(() =>
                    {
                        //load thong tin worker
                        var lstuser = p_user.GetUsersInfo(lst_worker);
                        if (lstuser != null)
                        {
                            workerRating = lstuser[0].Rate;
                        }
                    });

                    if (lst_orders.Count > 0)
                    {
                        try
                        {

                            // Only the first (oldest) order is offered for rating; the others wait
                            // for a later visit.
                            View popupRating = _inflater.Inflate(Resource.Layout.Popup_Rating_Worker, null);
                            TextView lblMessRater = popupRating.FindViewById<TextView>(Resource.Id.lblMessRater);
                            TextView lblTimeRater = popupRating.FindViewById<TextView>(Resource.Id.lblTimeRater);
                            ImageView imgAvaRater = popupRating.FindViewById<ImageView>(Resource.Id.imgAvaRater);
                            LinearLayout btnSendRate = popupRating.FindViewById<LinearLayout>(Resource.Id.btnSendRate);
                            RatingBar rbRater = popupRating.FindViewById<RatingBar>(Resource.Id.rbRater);
                            // Disabled here; the actual star rating is given in
                            // RateWorkerFragment, which the send button opens.
                            rbRater.Enabled = false;

                            SetAvatar(lst_orders[0].WorkerId, imgAvaRater);

                            lblMessRater.Text = lst_orders[0].WorkerName + " " + "cung cấp dịch vụ cho bạn như thế nào?";

                            // Formats the weekday name in the vi-VN culture and then maps it to a
                            // numbered label by substring tests. Each test can overwrite day, so
                            // the last matching test wins.
                            string WeekDay = lst_orders[0].StartDate.Value.ToString("dddd", CultureInfo.CreateSpecificCulture("vi-VN"));
                            var day = "";
                            if (WeekDay.Contains("Hai"))
                            {
                                day = "Thứ 2, ";
                            }
                            if (WeekDay.Contains("Ba"))
                            {
                                day = "Thứ 3, ";
                            }
                            if (WeekDay.Contains("Tư"))
                            {
                                day = "Thứ 4, ";
                            }
                            if (WeekDay.Contains("Năm"))
                            {
                                day = "Thứ 5, ";
                            }
                            if (WeekDay.Contains("Sáu"))
                            {
                                day = "Thứ 6, ";
                            }
                            if (WeekDay.Contains("Bảy"))
                            {
                                day = "Thứ 7, ";
                            }
                            // When the name contains "Nhật", the full culture name is kept instead
                            // of a numbered label.
                            if (WeekDay.Contains("Nhật"))
                            {
                                day = lst_orders[0].StartDate.Value.ToString("dddd", CultureInfo.CreateSpecificCulture("vi-VN")) + ", ";
                            }

                            // Builds zero-padded hour and minute, then the weekday label, then the
                            // date. A start at 7:05 on a Monday gives "07:05, Thứ 2, " followed by
                            // the date in dd/MM/yyyy.
                            lblTimeRater.Text = string.Format("{0}:{1}",
                               lst_orders[0].StartDate.Value.Hour.ToString().PadLeft(2, '0'),
                               lst_orders[0].StartDate.Value.Minute.ToString().ToString().PadLeft(2, '0')) + ", " + day + lst_orders[0].StartDate.Value.ToString("dd/MM/yyyy");

                            if (popupRating != null)
                            {
                                dig = new Dialog(_rootView.Context);
                                var wd = dig.Window;
                                // Feature 1 is Android's no-title window feature. It is requested
                                // before SetContentView, as Android requires.
                                dig.RequestWindowFeature(1);
                                dig.SetCanceledOnTouchOutside(true);
                                dig.SetCancelable(true);
                                wd.SetGravity(GravityFlags.Bottom);

                                DisplayMetrics metrics = this.Resources.DisplayMetrics;
                                var ViewParam = popupRating.LayoutParameters;
                                dig.SetContentView(popupRating);

                                // The width is changed after Show, on the live window attributes,
                                // making the dialog 40 pixels narrower than the screen and
                                // anchored at the bottom.
                                dig.Show();

                                var wlp = wd.Attributes;
                                wlp.Width = metrics.WidthPixels - 40;
                                wd.Attributes = wlp;
                                wd.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

                                // Reads lst_orders[0] at click time, opens the rating screen for
                                // that order and closes the dialog. Nothing happens when the
                                // fragment is detached.
                                btnSendRate.Click += (ee, vv) =>
                                {
                                    if (myActivity != null)
                                    {
                                        RateWorkerFragment frgRating = new RateWorkerFragment(lst_orders[0]);
                                        myActivity.ShowFragment(this.FragmentManager, frgRating, "ratingOrders", 0);
                                        dig.Dismiss();
                                    }
                                };

                                // The host activity acts as the touch listener for the popup
                                // content.
                                popupRating.SetOnTouchListener(myActivity);
                            }

                        }
                        catch (Exception ex)
                        {
                            CmmFunction.logErr(ex, "checkRatingOrder : MainFragment ", "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }
        /// <summary>
        /// Dismisses and disposes the dialog, then detaches the view from its parent so the view
        /// can be added to a new container. A null dialog means nothing is done; any exception is
        /// swallowed.
        /// </summary>
        void DismissPopup(View v, Dialog dig)
        {
            try
            {
                if (dig != null)
                {
                    dig.Dismiss();
                    dig.Dispose();
                    var parent = (ViewGroup)v.Parent;
                    if (parent != null)
                        parent.RemoveView(v);
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Remembers the last local avatar path a download was started for, so a repeat call for
        /// the same missing file does not start a second download.
        /// </summary>
        private string activePath = string.Empty;
        /// <summary>
        /// The avatar URL is the configured domain plus /Data/Users/{workerId}/avatar.jpg, and it
        /// is cached as {workerId}.jpg in the avatar folder.
        /// </summary>
        async void SetAvatar(string workerId, ImageView imgAFav)
        {
            try
            {
                var url = CmmVariable.sysConfig.Domain + @"/Data/Users/" + workerId + @"/avatar.jpg";

                var pro = new ProviderBase();
                var result = false;

                var localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, workerId + ".jpg");
                // A cached file is loaded, resized to 150x150 and rounded at 120x110 by
                // BitmapHelpers. A fresh download is rounded by getRoundedShape at 130x120
                // instead, so the two paths give different sizes.
                if (!File.Exists(localpath) && localpath != activePath)
                {
                    activePath = localpath;
                    // The download runs on a pool thread; bitmap work and view updates are posted
                    // back to the UI thread afterwards.
                    await Task.Run(() =>
                    {
                        result = pro.DownloadFile(url, localpath, CmmVariable.M_AuthenticatedHttpClient);
                    });

                    if (result)
                    {
                        myActivity.RunOnUiThread(() =>
                        {

                            Bitmap bm = BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);
                            var bm_new = getRoundedShape(bm);

                            imgAFav.SetImageBitmap(bm_new);
                            KeyValuePair<string, Bitmap> dic = new KeyValuePair<string, Bitmap>(workerId, bm_new);
                        });
                    }
                    else
                    {
                        // A failed download shows the pre-rounded default avatar.
                        myActivity.RunOnUiThread(() =>
                        {
                            imgAFav.SetImageBitmap(m_defaultAvata);
                        });
                    }
                }
                else
                {
                    // This branch runs on the calling thread and also handles the case where the
                    // path equals activePath.
                    Bitmap bm = BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);

                    var bm_new = BitmapHelpers.getRoundedShape(bm, 120, 110);

                    imgAFav.SetImageBitmap(bm_new);

                    KeyValuePair<string, Bitmap> dic = new KeyValuePair<string, Bitmap>(workerId, bm_new);
                }

            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());

            }
        }
        /// <summary>
        /// Draws the source bitmap into a new 130x120 bitmap through a circular clip and returns
        /// the new bitmap, or null if anything throws.
        /// </summary>
        public Bitmap getRoundedShape(Bitmap scaleBitmapImage)
        {
            try
            {
                int targetWidth = 130;
                int targetHeight = 120;
                // ARGB_4444 keeps an alpha channel, so the area outside the circle stays
                // transparent, at 4 bits per channel.
                Bitmap targetBitmap = Bitmap.CreateBitmap(targetWidth,
                        targetHeight, Bitmap.Config.Argb4444);

                Canvas canvas = new Canvas(targetBitmap);
                Android.Graphics.Path path = new Android.Graphics.Path();
                // The centre is ((130-1)/2, (120-1)/2) = (64.5, 59.5) and the radius is min(130,
                // 120)/2 = 60. The circle spans the full height, and about 4.5 pixels at each side
                // stay outside it.
                path.AddCircle(((float)targetWidth - 1) / 2,
                    ((float)targetHeight - 1) / 2,
                    (Math.Min(((float)targetWidth),
                    ((float)targetHeight)) / 2),
                    Android.Graphics.Path.Direction.Ccw);

                Paint paint = new Paint();
                paint.SetARGB(255, 200, 255, 0);
                paint.SetStyle(Paint.Style.FillAndStroke);
                paint.StrokeWidth = (float)40;
                // The clip must be set before drawing; only pixels inside the circle are written.
                canvas.ClipPath(path);
                Bitmap sourceBitmap = scaleBitmapImage;
                // The whole source is stretched to fill 130x120, whatever its own aspect ratio.
                canvas.DrawBitmap(sourceBitmap,
                    new Android.Graphics.Rect(0, 0, sourceBitmap.Width,
                    sourceBitmap.Height), new Android.Graphics.Rect(0, 0,
                    targetWidth, targetHeight), paint);
                return targetBitmap;
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// With isFirst true it fetches banners from the server on a pool thread, stores them
        /// locally and binds them. With false it binds the locally stored rows synchronously. The
        /// pager and indicator are touched only after any await, so ViewControlInit must have
        /// assigned them by then; otherwise the exception is logged.
        /// </summary>
        async void LoadAdvertisement(bool isFirst)
        {
            try
            {
                lst_adv = new List<BeanAdvertisement>();

                if (isFirst == true)
                {

                    // The connection is opened here but used and closed inside the pool-thread
                    // task.
                    SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    string sql = "DELETE FROM BeanAdvertisement";
                    var lstAdv = new List<BeanAdvertisement>();

                    await Task.Run(() =>
                    {
                        ProviderAdvertisement pro = new ProviderAdvertisement();
                        lstAdv = pro.getAdvertisement();

                        // The table is cleared and refilled in one transaction, and only when the
                        // server returned rows. An empty response leaves the stored banners in
                        // place.
                        if (lstAdv.Count > 0)
                        {
                            con.RunInTransaction(() =>
                            {
                                con.Execute(sql);
                                con.InsertAll(lstAdv, true);

                            });
                        }
                        con.Close();
                    });
                    // The server list is bound even when empty, so an empty response shows no
                    // banners until the next cached load.
                    lst_adv = lstAdv;

                    mAdapter = new BannerAdapter(myActivity.SupportFragmentManager, _rootView.Context, lst_adv);
                    mPager.Adapter = mAdapter;
                    pageIndicator.SetViewPager(mPager);
                }
                else
                {
                    SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    string sql = "SELECT * FROM BeanAdvertisement";
                    lst_adv = con.Query<BeanAdvertisement>(sql);
                    con.Close();
                    mAdapter = new BannerAdapter(myActivity.SupportFragmentManager, _rootView.Context, lst_adv);
                    mPager.Adapter = mAdapter;
                    pageIndicator.SetViewPager(mPager);
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "MainFragment - LoadAdvertisement", ex.ToString());

            }
        }

        /// <summary>
        /// Forwards the scroll state to the indicator. Pull-to-refresh is enabled only while the
        /// pager is idle, so a horizontal banner drag cannot start a refresh.
        /// </summary>
        private void MPager_PageScrollStateChanged(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
            try
            {
                pageIndicator.OnPageScrollStateChanged(e.State);
                if (e.State == ViewPager.ScrollStateIdle)
                {
                    swipeView.Enabled = true;
                }
                else
                {
                    swipeView.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        List<BeanServiceCategory> GetListServices()
        {
            try
            {
                SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                // Top-level (ParentCategoryId 0) categories with Status 0, sorted by their Order
                // column, which is bracketed because ORDER is an SQL keyword.
                string sql = "SELECT * FROM BeanServiceCategory where ParentCategoryId = 0 AND Status = 0 Order By [Order] ASC";
                lst = con.Query<BeanServiceCategory>(sql);
                con.Close();

                return lst;

            }
            catch (Exception)
            {

            }
            return null;
        }

        #region Event

        public void OnRefresh()
        {
        }
        /// <summary>
        /// Chooses the order for the work card. It loads the user's orders with status 0 to 3
        /// starting today or later, earliest first, and bases the choice on the earliest row.
        /// </summary>
        Alnefen.Bean.BeanOrder GetDataDB()
        {
            try
            {
                SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                DateTime now = DateTime.Now;
                DateTime order_time = now.Date;

                string sql = "SELECT * FROM BeanOrder WHERE CustomerId = ? AND StartDate >= ? AND (Status = 0 OR Status = 1 OR Status = 2 OR Status = 3 )  Order by StartDate ASC";

                // The date parameter is today at midnight, so orders that started earlier today
                // are still included.
                var obj = con.Query<Alnefen.Bean.BeanOrder>(sql, new object[2]
                    {
                            CmmVariable.sysConfig.UserId, DateTime.Now.Date
                    }
                    );
                con.Close();

                if (obj != null && obj.Count > 0)
                {
                    Alnefen.Bean.BeanOrder myOrder = obj[0];

                    // Only these three statuses get the child and parent handling below; any other
                    // status returns the earliest order as it is.
                    if (myOrder.Status == (int)BeanStatusCode.ACCEPTED || myOrder.Status == (int)BeanStatusCode.JOB_CONFIRMED || myOrder.Status == (int)BeanStatusCode.CONFIRMED)
                    {
                        //Nếu là Order con(không phải Orderhead) thì trả về
                        BeanOrder orderFirst = obj.FirstOrDefault(o => o.ParentId != null);
                        // With no child order among the results, the earliest order is shown
                        // directly.
                        if (orderFirst == null)
                            return myOrder;

                        //Nếu như phải đặt cho Nhiều người (WeekDay > 0 || (WeekDay == 0 && personInGroup > 1)) 
                        //->> Bắt lấy Thông tin Orderhead dùng để hiển thị ListWorkers
                        if ((orderFirst.WeekDays > 0 || (orderFirst.WeekDays == 0 && orderFirst.PersonNum == 1)))
                        {
                            // Returned when the first child repeats on weekdays, or is a one-off
                            // for one person.
                            return orderFirst;//Order.IDA - Worker A
                        }
                        else if (orderFirst.WeekDays == 0 && orderFirst.PersonNum > 1)//Đặt cho Nhiêu người nhung WeekDay == 0
                        {
                            // A one-off booking for several people shows its parent order instead,
                            // with every child's worker name joined onto it. If the parent is not
                            // among the loaded rows, null is returned.
                            BeanOrder parent = null;

                            //Lấy thông tin OrderParenthead
                            foreach (var order in obj)
                            {
                                // Only rows already loaded by the query above are searched; the
                                // parent is not fetched separately.
                                if (order.ID == orderFirst.ParentId)
                                {
                                    parent = order;
                                    break;
                                }
                            }
                            if (parent != null)
                            {
                                //Lấy Thông tin OrderChild của parent
                                var orderchildren = obj.FindAll(o => o.ParentId == parent.ID).ToList();

                                if (orderchildren.Count > 0)
                                {
                                    string WorkerName = "";
                                    foreach (var order in orderchildren)
                                    {
                                        WorkerName = WorkerName + order.WorkerName + ", ";
                                    }

                                    // Drops the trailing ", ": workers "A" and "B" build "A, B, ",
                                    // which becomes "A, B". Only the in-memory parent object is
                                    // changed.
                                    parent.WorkerName = WorkerName.Substring(0, WorkerName.Length - 2);
                                }
                            }
                            return parent;//Order.IDA - List WorkerA, WorkerB
                        }
                    }
                    else
                    {
                        return myOrder;
                    }
                }

                // Also reached when the first child has WeekDays 0 with PersonNum neither 1 nor
                // above 1, or a negative WeekDays.
                return null;

            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi khi lấy các Order từ DB", "");
            }
            return null;

        }

        string SetGroupName(DateTime start)
        {
            try
            {
                String groupName = "";

                // Dates are compared as strings in M_WorkDateFormatDay, so only the fields that
                // pattern contains decide whether two dates match.
                if ((start.Date).ToString(CmmVariable.M_WorkDateFormatDay) == (DateTime.Now.Date).ToString(CmmVariable.M_WorkDateFormatDay))
                {
                    groupName = CmmFunction.getTitle("MAIN_TEXT_TODAY", "");
                }
                else if (start.ToString(CmmVariable.M_WorkDateFormatDay) == CovertDateFormat(DateTime.Now.AddDays(1)).ToString(CmmVariable.M_WorkDateFormatDay))
                {
                    // Tomorrow is round-tripped through CovertDateFormat before formatting. Any
                    // start that is neither today nor tomorrow, earlier dates included, gets the
                    // next-week label. Null is returned only if formatting or parsing throws.
                    groupName = CmmFunction.getTitle("MAIN_TEXT_TOMORROW", "");
                }
                else
                {
                    groupName = CmmFunction.getTitle("MAIN_TEXT_NEXTWEEK", "");
                }

                return groupName;
            }
            catch (Exception)
            {

            }

            return null;
        }
        public static DateTime CovertDateFormat(DateTime dt)
        {
            // Formats and then parses with the same pattern, so only the fields the pattern
            // contains survive. If the pattern holds only date parts, the time becomes midnight.
            // ParseExact throws FormatException when the text cannot be parsed back with
            // CurrentCulture.
            return DateTime.ParseExact(dt.ToString(CmmVariable.M_WorkDateFormatDay), CmmVariable.M_WorkDateFormatDay, CultureInfo.CurrentCulture);
        }

        string SetStatus(int statusID, int langID)
        {
            SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
            string sql = "SELECT * FROM BeanOrderStatus Where ID = ?";
            List<BeanOrderStatus> statusObj = con.Query<BeanOrderStatus>(sql, statusID);
            string title = "";
            // langID 1 selects TitleEN; any other value selects Title. An unknown status ID gives
            // an empty string.
            if (langID == 1)// langid =1  tiếng anh
            {
                if (statusObj.Count > 0)
                {
                    title = statusObj[0].TitleEN;
                }
            }
            else// tiếng việt
            {
                if (statusObj.Count > 0)
                {
                    title = statusObj[0].Title;
                }
            }

            return title;
        }

        /// <summary>
        /// Fills the work card from GetDataDB and does nothing when detached. With no order it
        /// hides the card, shows the no-result label and clears orderMenu.
        /// </summary>
        void SetDataOrder()
        {
            try
            {
                Alnefen.Bean.BeanOrder order = GetDataDB();
                if (myActivity != null)
                {
                    if (order != null)
                    {
                        // A child order (ParentId set) has an assigned worker whose name is shown.
                        // Otherwise the card shows a searching text instead of a name.
                        if (order.ParentId != null)
                        {
                            layoutWork.Visibility = ViewStates.Visible;
                            lblNoresult.Visibility = ViewStates.Gone;

                            // Uses the Vietnamese date pattern only when LangCode is exactly "VN".
                            lblDateWorkM.Text = (order.StartDate.Value).ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);
                            // This label receives the start time, formatted with
                            // M_WorkDateFormatTime.
                            lblDayOfWeekM.Text = (order.StartDate.Value).ToString(CmmVariable.M_WorkDateFormatTime);
                            // Car orders climb the category tree two levels and show the top
                            // ancestor's TitleHome. Category 30 under 20 under 10 shows category
                            // 10's TitleHome. A missing or inactive level at any step falls back
                            // to ServiceTitle.
                            if (order.IsCar)
                            {
                                SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                string sqlCate = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                                var beanCate = con.Query<BeanServiceCategory>(sqlCate, order.ServiceCategoryId);
                                if (beanCate != null && beanCate.Count > 0)
                                {
                                    var sqlCateParent = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                                    var beanParent = con.Query<BeanServiceCategory>(sqlCateParent, beanCate[0].ParentCategoryId);
                                    if (beanParent != null && beanParent.Count > 0)
                                    {
                                        var sqlCateGrand = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                                        var lstCateGrand = con.Query<BeanServiceCategory>(sqlCateGrand, beanParent[0].ParentCategoryId);
                                        if (lstCateGrand != null && lstCateGrand.Count > 0)
                                        {
                                            lblServicesMenu.Text = lstCateGrand[0].TitleHome;
                                        }
                                        else
                                        {
                                            lblServicesMenu.Text = order.ServiceTitle;
                                        }
                                    }
                                    else
                                    {
                                        lblServicesMenu.Text = order.ServiceTitle;
                                    }
                                }
                                else
                                {
                                    lblServicesMenu.Text = order.ServiceTitle;
                                }
                                con.Close();
                            }
                            else
                            {
                                lblServicesMenu.Text = order.ServiceTitle;
                            }


                            lblGroupName.Text = SetGroupName(order.StartDate.Value);
                            lblWorkerNameM.Text = order.WorkerName;

                            // Kept so that tapping the card opens this same order.
                            orderMenu = order;

                        }
                        else
                        {
                            // Same layout as the child case above, but for an order with no worker
                            // yet.
                            layoutWork.Visibility = ViewStates.Visible;
                            lblNoresult.Visibility = ViewStates.Gone;

                            lblDateWorkM.Text = (order.StartDate.Value).ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);
                            lblDayOfWeekM.Text = (order.StartDate.Value).ToString(CmmVariable.M_WorkDateFormatTime);
                            if (order.IsCar)
                            {
                                SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                                string sqlCate = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                                var beanCate = con.Query<BeanServiceCategory>(sqlCate, order.ServiceCategoryId);
                                if (beanCate != null && beanCate.Count > 0)
                                {
                                    var sqlCateParent = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                                    var beanParent = con.Query<BeanServiceCategory>(sqlCateParent, beanCate[0].ParentCategoryId);
                                    if (beanParent != null && beanParent.Count > 0)
                                    {
                                        var sqlCateGrand = "SELECT * FROM BeanServiceCategory  WHERE ID  = ? AND Status = 0 ";
                                        var lstCateGrand = con.Query<BeanServiceCategory>(sqlCateGrand, beanParent[0].ParentCategoryId);
                                        if (lstCateGrand != null && lstCateGrand.Count > 0)
                                        {
                                            lblServicesMenu.Text = lstCateGrand[0].TitleHome;
                                        }
                                        else
                                        {
                                            lblServicesMenu.Text = order.ServiceTitle;
                                        }
                                    }
                                    else
                                    {
                                        lblServicesMenu.Text = order.ServiceTitle;
                                    }
                                }
                                else
                                {
                                    lblServicesMenu.Text = order.ServiceTitle;
                                }
                                con.Close();
                            }
                            else
                            {
                                lblServicesMenu.Text = order.ServiceTitle;
                            }

                            lblGroupName.Text = SetGroupName(order.StartDate.Value);

                            // Car orders show a searching-for-driver text; other orders show a
                            // searching-for-worker text.
                            if (order.IsCar)
                            {
                                lblWorkerNameM.Text = "Đang tìm tài xế";
                            }
                            else
                            {
                                lblWorkerNameM.Text = "Đang tìm công nhân";
                            }

                            orderMenu = order;
                        }
                    }
                    else
                    {
                        layoutWork.Visibility = ViewStates.Gone;
                        lblNoresult.Visibility = ViewStates.Visible;

                        orderMenu = null;

                    }


                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi set worker menu", "");
            }

        }
        /// <summary>
        /// Sends a star rating and a comment for an order. A rating of 0 shows an error dialog and
        /// sends nothing.
        /// </summary>
        async void BtnSendRateR_Click(RatingBar rb, EditText txt, Button btn, Alnefen.Bean.BeanOrder _orderRate, View popupRating)
        {
            try
            {
                if (rb.Rating > 0)
                {
                    Alnefen.Droid.Code.Class.CmmDroidFunction.showProcessingDialog("", myActivity, false);

                    _orderRate.WorkerRateText = txt.Text;
                    // One star counts as two points, so 3.5 stars store 7. This relies on the
                    // doubled value printing as a whole number that int.Parse accepts; otherwise
                    // the FormatException is logged.
                    _orderRate.WorkerRateNum = int.Parse((rb.Rating * 2).ToString());//1 sao = 2 điểm
                    ProviderUser pro = new ProviderUser();
                    float isResult = -1;
                    await Task.Run(() =>
                    {
                        isResult = pro.EvaluateWorker(_orderRate);
                    });

                    // A non-negative result closes the popup; a negative result keeps it open and
                    // shows an error.
                    if (isResult >= 0)
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            DismissPopup(popupRating, dig);
                        });
                    }
                    else
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("ORDERSRATE_LB_RATEERROR", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
            finally
            {
                // Runs on every path, including the zero-rating path where no processing dialog
                // was shown.
                Alnefen.Droid.Code.Class.CmmDroidFunction.hideProcessingDialog();
            }
        }

        private static readonly int[] CONTENT = new[] {
            Resource.Drawable.bf_1, Resource.Drawable.bf_2, Resource.Drawable.bf_3
        };

        /// <summary>
        /// Attached to the welcome image in ViewControlInit. Opens the voucher screen with argument
        /// 2 and rethrows any failure.
        /// </summary>
        private void ImgHotLine_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    VoucherFragment frgVoucher = new VoucherFragment(2);
                    myActivity.ShowFragment(this.FragmentManager, frgVoucher, "Voucher", 0);
                });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the favorites screen; failures are swallowed.
        /// </summary>
        private void ImgLove_Click(object sender, EventArgs e)
        {
            try
            {
                FavoriteFragment frgFav = new FavoriteFragment();
                myActivity.ShowFragment(this.FragmentManager, frgFav, "favorite", 0);
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Opens PaymentInfoFragment under the tag "payment".
        /// </summary>
        private void ImgHisCus_Click(object sender, EventArgs e)
        {
            try
            {
                PaymentInfoFragment frgFav = new PaymentInfoFragment();

                myActivity.ShowFragment(this.FragmentManager, frgFav, "payment", 0);
            }
            catch (Exception)
            {

            }
        }


        public void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
        {

        }

        /// <summary>
        /// Routes a category tap. The tutor service ID is checked first, then the car service IDs,
        /// and every other category opens the generic booking screen.
        /// </summary>
        private void OnItemClick(object sender, int position)
        {
            try
            {
                string abc = CmmFunction.getAppSetting("CAR_SERVICEID");
                bool isCarService = false;
                // A comma-separated setting such as "5,7" is split and tested by membership. The
                // pieces are not trimmed, so "5, 7" would not match ID 7.
                if (abc.Contains(","))
                {
                    var arr = abc.Split(',');
                    isCarService = arr.Contains(lst[position].ID.ToString().Trim());
                }
                // Compared against the trimmed string form of the category ID.
                if (lst[position].ID.ToString().Trim() == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
                {
                    MainGiaSuFragment _chooseFrg = new MainGiaSuFragment(lst[position].ID);
                    myActivity.ShowFragment(this.FragmentManager, _chooseFrg, "maingiasu",0);
                }
                else if(lst[position].ID.ToString().Trim() == CmmFunction.getAppSetting("CAR_SERVICEID") || isCarService)
                {
                    // A single-ID setting such as "5" has no comma and matches only through the
                    // equality test. Car bookings start with a blank order.
                    BeanOrder _order = new BeanOrder();
                    CarChooseAdressB1Fragment _chooseFrg = new CarChooseAdressB1Fragment(lst[position].ID, _order);
                    myActivity.ShowFragment(this.FragmentManager, _chooseFrg, "CarChooseAdressB1", 0);

                }
                else
                {
                    // Passes the whole category, with no preset date or order.
                    ChossenFragment _chooseFrg = new ChossenFragment(lst[position], false, null, default(DateTime), null);
                    myActivity.ShowFragment(this.FragmentManager, _chooseFrg, "Chossen", 0);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the activity's side drawer.
        /// </summary>
        private void ImgMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.OpenDawer();


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the notification list; failures are logged.
        /// </summary>
        private void ImgNotify_Click(object sender, EventArgs e)
        {
            try
            {
                NotificationFragment notifyFrg = new NotificationFragment();
                myActivity.ShowFragment(FragmentManager, notifyFrg, "notification", 0);
                
                
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "MainFragment - ImgNotify_Click", ex.ToString());
            }
        }

        /// <summary>
        /// Attached to the account icon. Opens HistoryNewFragment under the tag "Historynew".
        /// </summary>
        private void ImgAccountCus_Click(object sender, EventArgs e)
        {
            try
            {
                HistoryNewFragment historyFrg = new HistoryNewFragment();
                myActivity.ShowFragment(FragmentManager, historyFrg, "Historynew", 0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the detail screen matching the order on the card. The card is disabled for the
        /// duration, and the finally block enables it again, closes the connection and hides the
        /// processing dialog.
        /// </summary>
        private async void LayoutWork_Click(object sender, EventArgs e)
        {
            // Opened before the try so the finally block can close it, even when orderMenu is
            // null.
            SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true);
            LinearLayout lay_work = sender as LinearLayout;
            try
            {
                // Prevents a second tap from opening duplicate screens while lookups are awaited.
                lay_work.Enabled = false;
                if (orderMenu != null)
                {
                    ProviderUser _provider_user = new ProviderUser();
                    List<string> list_user_id = new List<string>();
                    List<BeanUser> list_user = new List<BeanUser>();
                    BeanUser _user = null;
                    DetailServiceFragment frg = null;

                    CmmDroidFunction.showProcessingDialog("", myActivity, false);

                    #region Init list user id cho list_user_id
                    // Worker IDs are split on ';' first, then on ','; with neither separator, the
                    // single WorkerId is used. "a; b" gives ["a", "b"].
                    if (!string.IsNullOrEmpty(orderMenu.ListWorkers) && orderMenu.ListWorkers.Contains(';'))
                    {
                        var arr = orderMenu.ListWorkers.Split(';');

                        for (int i = 0; i < arr.Length; i++)
                        {
                            list_user_id.Add(arr[i].Trim());
                        }
                    }
                    else if (!string.IsNullOrEmpty(orderMenu.ListWorkers) && orderMenu.ListWorkers.Contains(','))
                    {
                        var arr = orderMenu.ListWorkers.Split(',');

                        for (int i = 0; i < arr.Length; i++)
                        {
                            list_user_id.Add(arr[i].Trim());
                        }
                    }
                    else
                    {
                        list_user_id.Add(orderMenu.WorkerId);
                    }
                    #endregion
                    
                    // A waiting order skips the worker lookup and goes straight to the routing
                    // below.
                    if (orderMenu.Status == (int)BeanStatusCode.WAITING)// new(xe)
                    {
                        // The joins add the worker-side status title and the parent category ID.
                        // If the status or category row is missing, no row is returned and
                        // indexing it throws; the exception is caught and logged.
                        string sql = @"SELECT OD.*, OS.TitleWorker AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                                        FROM BeanOrder OD 
                                        INNER JOIN BeanOrderStatus OS 
                                            ON OD.Status = OS.ID 
                                        INNER JOIN BeanServiceCategory CAT 
                                            ON CAT.ID = OD.ServiceCategoryId
                                        WHERE OD.ID = ?";

                        List<OrderClone> orderClone = new List<OrderClone>();

                        orderClone = con.Query<OrderClone>(sql, orderMenu.ID);

                        // Car orders open the car detail screen; orders under the tutor parent
                        // category open the waiting-to-connect screen; anything else opens the
                        // generic detail screen with no user and mode 3.
                        if (orderClone[0].IsCar)
                        {
                            CarDetailServiceFragment frgCar = new CarDetailServiceFragment(orderClone[0]);
                            myActivity.ShowFragment(this.FragmentManager, frgCar, "CarDetailService", 0);
                        }
                        else if (orderClone[0].ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
                        {
                            // The handler runs on the UI thread, so RunOnUiThread executes this
                            // lambda at once.
                            myActivity.RunOnUiThread(() =>
                            {
                                ChoKetNoiFragment frg_choket = new ChoKetNoiFragment(orderMenu);
                                if (frg_choket != null && orderMenu != null)
                                {
                                    myActivity.ShowFragment(this.FragmentManager, frg_choket, "choketnoi", 0);
                                }
                            });
                        }
                        else
                        {
                            myActivity.RunOnUiThread(() =>
                            {
                                DetailServiceFragment frg_detail = new DetailServiceFragment(orderMenu, _user, 3, null);
                                if (frg_detail != null && orderMenu != null)
                                {
                                    myActivity.ShowFragment(this.FragmentManager, frg_detail, "detailServices", 0);
                                }
                            });
                        }

                    }
                    else
                    {
                        // Worker profiles are fetched off the UI thread. _user is taken as the
                        // first profile, and an empty result throws, which is caught and logged.
                        await Task.Run(() =>
                        {
                            list_user = _provider_user.GetUsersInfo(list_user_id);

                            _user = list_user[0];
                        });

                        if (list_user != null && list_user.Count > 0)
                        {
                            string sql = @"SELECT OD.*, OS.TitleWorker AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                                        FROM BeanOrder OD 
                                        INNER JOIN BeanOrderStatus OS 
                                            ON OD.Status = OS.ID 
                                        INNER JOIN BeanServiceCategory CAT 
                                            ON CAT.ID = OD.ServiceCategoryId
                                        WHERE OD.ID = ?";

                            List<OrderClone> orderClone = new List<OrderClone>();

                            orderClone = con.Query<OrderClone>(sql, orderMenu.ID);

                            // Same routing as the waiting case, except that a tutor order opens
                            // the chat screen.
                            if (orderClone[0].IsCar)
                            {
                                CarDetailServiceFragment frgCar = new CarDetailServiceFragment(orderClone[0]);
                                myActivity.ShowFragment(this.FragmentManager, frgCar, "CarDetailService", 0);
                            }
                            else if (orderClone[0].ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
                            {
                                myActivity.RunOnUiThread(() =>
                                {
                                    ChatFragment frg_chat = new ChatFragment(orderMenu, 0);
                                    if (frg_chat != null && orderMenu != null)
                                    {
                                        myActivity.ShowFragment(this.FragmentManager, frg_chat, "chat",0);
                                    }
                                });
                            }
                            else
                            {
                                // The detail fragment is constructed on a pool thread with the
                                // first worker, mode 0 and the full worker list, then shown after
                                // the await.
                                await Task.Run(() =>
                                {
                                    frg = new DetailServiceFragment(orderMenu, list_user[0], 0, list_user);
                                });
                                if (frg != null && orderMenu != null)
                                {
                                    myActivity.ShowFragment(this.FragmentManager, frg, "detailServices", 0);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
            finally
            {
                // Runs on every exit path, so the card becomes tappable again even after an error.
                lay_work.Enabled = true;
                con.Close();
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        #endregion
    }
}
