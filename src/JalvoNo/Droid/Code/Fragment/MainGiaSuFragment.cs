/*
 * Builds a category home screen from the local SQLite database: the service categories under one
 * parent id fill a list, cached advertisements fill a banner pager, the nearest upcoming order
 * fills a tappable card, and unread notifications set a badge count. OnCreate restores the parent
 * id from Arguments and starts a network refresh of the banner table. OnCreateView inflates the
 * layout, and ViewControlInit must bind the controls before the data loaders write into them.
 * Pull-to-refresh syncs orders and services in the background, then re-reads the order card and
 * badge on the UI thread. The fragment subscribes to the activity's refreshMenu event in
 * OnCreateView and unsubscribes in OnDestroyView.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Plugin.Share.Abstractions;
using Plugin.Share;
using Android.Support.V4.View;
using DK.Ostebaronen.Droid.ViewPagerIndicator;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using System.Threading.Tasks;
using System.Linq;
using System;
using SQLite;
using Newtonsoft.Json;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Android.Support.V4.Widget;
using System.Runtime.CompilerServices;
using Android.Util;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Adapter;
using JalvoNo.Droid.Code.Fragment;
using Color = Android.Graphics.Color;
using Rect = Android.Graphics.Rect;
using String = System.String;

namespace JalvoNo.Droid.Code.Fragment
{
    public class LeftMenuItemsWorker
    {
        public string ItemName { get; set; }
        public int ItemIcon { get; set; }
    }

    // ReSharper disable once ClassNeverInstantiated.Global
    public class MainGiaSuFragment : Android.App.Fragment, SwipeRefreshLayout.IOnRefreshListener
    {
        /// <summary>
        /// Host activity, cast in OnCreateView; it is used for navigation and UI-thread work, and
        /// stays null until the view is created, which OnDestroyView checks before unsubscribing.
        /// </summary>
        private MainActivity _myActivity;
        private View _rootView;
        private View _viewNotify;
        private List<BeanServiceCategory> _lst;
        private List<BeanAdvertisement> _lstAdv;
        /// <summary>
        /// Order chosen by GetDataDB through SetDataOrder; null hides the work card, and
        /// LayoutWork_Click reads it to open order details.
        /// </summary>
        private BeanOrder _orderMenu;
        private TextView _txtWelcome;
        private SwipeRefreshLayout _swipeView;

        private ViewPager _mPager;
        private CirclePageIndicator _mIndicator;
        /// <summary>
        /// Refers to the same object as _mIndicator once ViewControlInit runs; the pager code and
        /// the scroll handler use this field.
        /// </summary>
        private CirclePageIndicator _pageIndicator;
        private BannerAdapter _mAdapter;

        private ListView _lvMonHoc;

        private RecyclerView _lstServices;


        private Dialog _dig;
        private ImageView _imgHisCus;
        private ImageView _imgLove;
        private ImageView _imgAccountCus;
        private ImageView _imgNotify;
        private ImageView _imgMenuLeft;
        private ImageView _imgGift;
        private TextView _lblStatusMenu;
        private TextView _lblNotifyCount;
        private LinearLayout _layoutWork;
        private LayoutInflater _inflater;
        private MonHocAdapter _monhocadapter;
        private Bitmap _mDefaultAvata;
        /// <summary>
        /// Filter for the category query in GetDichVu; it is set by the constructor and restored
        /// from Arguments in OnCreate.
        /// </summary>
        private int _parentCategoryId;

        #region APP

        private string _activePath = string.Empty;
        private static readonly int[] Content = { Resource.Drawable.giasu_onboarding_1, Resource.Drawable.giasu_onboarding_2, Resource.Drawable.giasu_onboarding_3 };
        /// <summary>
        /// Starts as an empty list so it is never null. GetDichVu replaces it with the list handed
        /// to the adapter, so a clicked row position indexes it directly.
        /// </summary>
        private List<BeanServiceCategory> _lstServiceCate = new List<BeanServiceCategory>();

        /// <summary>
        /// Android re-creates fragments through a parameterless constructor, so after re-creation
        /// the parent id comes only from the Arguments bundle read in OnCreate.
        /// </summary>
        public MainGiaSuFragment()
        {
        }

        public MainGiaSuFragment(int parentCategoryId)
        {
            _parentCategoryId = parentCategoryId;
            // The id is kept in Arguments under "parentCategoryId" as well as in the field, so it
            // survives re-creation of the fragment.
            Arguments = new Bundle();
            Arguments.PutInt("parentCategoryId", parentCategoryId);
        }


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The current field value is the default, so a bundle without the key leaves the id
            // unchanged (0 for a default-constructed fragment).
            if (Arguments != null) _parentCategoryId = Arguments.GetInt("parentCategoryId", _parentCategoryId);
            // Starts the network banner refresh; the method is async void, so OnCreate returns
            // without waiting for it.
            LoadAdvertisement(true);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // If the host is not a MainActivity the cast throws, the catch logs it, and the
                // method returns null.
                _myActivity = (MainActivity)Activity;

                _inflater = inflater;

                // Inflating with a null parent means layout parameters declared on the layout's
                // root element are not applied.
                _rootView = inflater.Inflate(Resource.Layout.giasu_layout_main, null);

                _txtWelcome = _rootView.FindViewById<TextView>(Resource.Id.txt_welcome);
                // The welcome text keeps its layout default unless a display name is configured.
                if (CmmVariable.sysConfig.DisplayName != null) _txtWelcome.Text = CmmVariable.sysConfig.DisplayName;
                MainActivity.chooseVoucher = null;

                // Must run before the loaders below, because each of them writes into controls
                // this method looks up.
                ViewControlInit();
                SetDataOrder();
                GetDichVu();
                // Binds banners from the cached table. The network load started in OnCreate may
                // finish later and replace this adapter with fresh rows.
                LoadAdvertisement(false);
                GetDataDBNotify();

                CmmDroidFunction.SetTitleToView(_rootView);

                // Paired with the removal in OnDestroyView, so the activity's event does not keep
                // pointing at a destroyed view.
                _myActivity.refreshMenu += RefreshMenu;

                _rootView.SystemUiVisibility = StatusBarVisibility.Hidden;
                return _rootView;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "load trang menu chính");
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Re-applies localized titles to the whole view tree whenever the activity raises
        /// refreshMenu.
        /// </summary>
        private void RefreshMenu(object s, EventArgs v) { CmmDroidFunction.SetTitleToView(_rootView); }

        public override void OnDestroyView()
        {
            if (_myActivity != null) _myActivity.refreshMenu -= RefreshMenu;
            base.OnDestroyView();
        }

        /// <summary>
        /// Left empty because the pull-to-refresh work runs from the Refresh event handler attached
        /// in ViewControlInit.
        /// </summary>
        public void OnRefresh()
        {
        }

        #region FUNCTION  
        private void GetDichVu()
        {
            try
            {
                // In sqlite-net the second argument stores DateTime values as ticks, so the date
                // comparisons in the other queries are numeric.
                var con = new SQLiteConnection(CmmVariable.M_DataPath, true);

                var sql = "SELECT * FROM BeanServiceCategory where ParentCategoryId = ?";

                // The parent id binds to the single placeholder; no matching rows give an empty
                // list and an empty ListView.
                _lstServiceCate = con.Query<BeanServiceCategory>(sql, _parentCategoryId);
                con.Close();

                var lstCount = _lstServiceCate.Count();
                TaoMonHoc(_lstServiceCate);
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi khi lấy danh mục dịch vụ");
            }
        }
        private void TaoMonHoc(List<BeanServiceCategory> lstServiceCate)
        {
            // The adapter is built on the same list instance kept in _lstServiceCate, so positions
            // match between the two.
            _monhocadapter = new MonHocAdapter(lstServiceCate, _rootView.Context);
            _lvMonHoc.Adapter = _monhocadapter;

            _monhocadapter.NotifyDataSetChanged();

        }

        /// <summary>
        /// With isFirst set, it wipes the banner table, fetches advertisements from the provider,
        /// keeps only those titled "Gia sư", stores them, and binds them. Otherwise it binds
        /// whatever the table already holds.
        /// </summary>
        private async void LoadAdvertisement(bool isFirst)
        {
            try
            {
                _lstAdv = new List<BeanAdvertisement>();
                // ReSharper disable once TooWideLocalVariableScope
                if (isFirst)
                {
                    var con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    // The table is cleared before the fetch, so it holds only the latest download.
                    // If the fetch fails, the table stays empty.
                    const string sql = "DELETE FROM BeanAdvertisement";
                    con.Execute(sql);
                    var lstAdv = new List<BeanAdvertisement>();
                    // The provider call runs off the UI thread. The code after the await resumes
                    // on the captured UI context, so the adapter is assigned on the UI thread.
                    await Task.Run(() =>
                    {
                        var p = new ProviderAdvertisement();

                        lstAdv = p.getAdvertisement();
                        if (lstAdv.Count > 0)
                        {
                            // Exact title match only. For example, three fetched ads of which one
                            // has that title leave one row inserted. With no match, nothing is
                            // inserted and the pager gets an empty list.
                            lstAdv = lstAdv.Where(c => c.Title == "Gia sư").ToList();
                            // All rows are inserted inside one transaction, so a failure part way
                            // does not leave a partial banner set.
                            con.RunInTransaction(() =>
                            {
                                con.InsertAll(lstAdv, true);
                            });
                        }

                    });
                    con.Close();
                    // When the provider returns no ads, the filter is skipped and the pager is
                    // bound to that empty list.
                    _lstAdv = lstAdv;
                    _mAdapter = new BannerAdapter(_myActivity.SupportFragmentManager, _rootView.Context, _lstAdv);
                    _mPager.Adapter = _mAdapter;
                    // The indicator tracks the pager's current adapter, so it is re-attached every
                    // time the adapter is replaced.
                    _pageIndicator.SetViewPager(_mPager);
                }
                else
                {
                    var con = new SQLiteConnection(CmmVariable.M_DataPath, true);

                    var sql = "SELECT * FROM BeanAdvertisement";

                    _lstAdv = con.Query<BeanAdvertisement>(sql);
                    con.Close();

                    _mAdapter = new BannerAdapter(_myActivity.SupportFragmentManager, _rootView.Context, _lstAdv);
                    _mPager.Adapter = _mAdapter;
                    _pageIndicator.SetViewPager(_mPager);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the pager keeps its previous adapter, if any.
                Log.WriteLine(LogPriority.Error, "MainFragment - LoadAdvertisement", ex.ToString());
            }
        }

        void ViewControlInit()
        {
            try
            {
                _mPager = _rootView.FindViewById<ViewPager>(Resource.Id.viewPager);
                _mPager.SetScrollContainer(true);
                // Lets the scroll handler turn pull-to-refresh on and off while banners are
                // dragged.
                _mPager.PageScrollStateChanged += MPager_PageScrollStateChanged;
                _mIndicator = _rootView.FindViewById<CirclePageIndicator>(Resource.Id.indicator);
                var density = Resources.DisplayMetrics.Density;
                _pageIndicator = _mIndicator;

                // Gray outline, 2 units wide, around each indicator dot.
                _pageIndicator.StrokeColor = Color.Gray;
                _pageIndicator.StrokeWidth = 2;

                _imgGift = _rootView.FindViewById<ImageView>(Resource.Id.imgGift);
                _imgHisCus = _rootView.FindViewById<ImageView>(Resource.Id.imgHisCustomer);
                _imgLove = _rootView.FindViewById<ImageView>(Resource.Id.imgLove);
                _imgAccountCus = _rootView.FindViewById<ImageView>(Resource.Id.imgAccountCustomer);
                _imgNotify = _rootView.FindViewById<ImageView>(Resource.Id.imgNotify);
                _imgMenuLeft = _rootView.FindViewById<ImageView>(Resource.Id.imgMenuLeft);
                _lvMonHoc = _rootView.FindViewById<ListView>(Resource.Id.lvMonHoc);
                _layoutWork = _rootView.FindViewById<LinearLayout>(Resource.Id.layoutWork);
                _lblStatusMenu = new TextView(_rootView.Context);
                _lblNotifyCount = _rootView.FindViewById<TextView>(Resource.Id.lblNotifyCount);
                _lblNotifyCount.Visibility = ViewStates.Invisible;
                // The drawable must be a BitmapDrawable for this cast; the bitmap is then cropped
                // into a circle.
                _mDefaultAvata = ((BitmapDrawable)_rootView.Context.Resources.GetDrawable(Resource.Drawable.icon_sv)).Bitmap;
                _mDefaultAvata = getRoundedShape(_mDefaultAvata);
                _swipeView = (SwipeRefreshLayout)_rootView.FindViewById(Resource.Id.SwipeMenu);
                _swipeView.NestedScrollingEnabled = true;
                _swipeView.SetOnRefreshListener(this);
                // Requires a 150-unit pull before a refresh triggers.
                _swipeView.SetDistanceToTriggerSync(150);
                _swipeView.Refresh += (s, v) =>
                {
                    // Runs RefreshData, which stops the spinner itself when the sync finishes.
                    HandleRefresh();
                };

                _lvMonHoc.ItemClick += ChooseService;

                _imgGift.Click += ImgGift_Click;
                _imgNotify.Click += ImgNotify_Click;
                _imgMenuLeft.Click += ImgMenuLeft_Click;

                _imgLove.Click += ImgLove_Click;
                _imgHisCus.Click += ImgHisCus_Click;
                _imgAccountCus.Click += ImgAccountCus_Click;
                _layoutWork.Click += LayoutWork_Click;
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }

        /// <summary>
        /// Forwards the scroll state to the indicator and enables pull-to-refresh only while the
        /// pager is idle. Dragging or settling a banner therefore cannot start a vertical refresh
        /// gesture.
        /// </summary>
        private void MPager_PageScrollStateChanged(object sender, ViewPager.PageScrollStateChangedEventArgs e)
        {
            _pageIndicator.OnPageScrollStateChanged(e.State);
            if (e.State == ViewPager.ScrollStateIdle)
                _swipeView.Enabled = true;
            else
                _swipeView.Enabled = false;
        }

        /// <summary>
        /// Stretches the source bitmap to 130x120, ignoring its aspect ratio, and clips it to a
        /// circle centred at (64.5, 59.5) with radius min(130,120)/2 = 60. Pixels outside the
        /// circle stay transparent because the new bitmap starts empty.
        /// </summary>
        public Bitmap getRoundedShape(Bitmap scaleBitmapImage)
        {
            var targetWidth = 130;
            var targetHeight = 120;
            var targetBitmap = Bitmap.CreateBitmap(targetWidth,
                targetHeight, Bitmap.Config.Argb4444);
            var canvas = new Canvas(targetBitmap);
            var path = new Android.Graphics.Path();
            path.AddCircle(((float)targetWidth - 1) / 2,
                ((float)targetHeight - 1) / 2,
                (Math.Min(((float)targetWidth),
                    ((float)targetHeight)) / 2),
                Android.Graphics.Path.Direction.Ccw);
            var paint = new Paint();
            // With an alpha of 255, the paint draws the bitmap fully opaque; its colour and stroke
            // settings do not tint a bitmap draw.
            paint.SetARGB(255, 200, 255, 0);
            paint.SetStyle(Paint.Style.FillAndStroke);
            paint.StrokeWidth = 40;
            canvas.ClipPath(path);
            var sourceBitmap = scaleBitmapImage;
            canvas.DrawBitmap(sourceBitmap, 
                new Rect(0, 0, sourceBitmap.Width,
                sourceBitmap.Height), new Rect(0, 0, 
                    targetWidth, targetHeight), paint);
            return targetBitmap;
        }

        /// <summary>
        /// Loads the user's orders that start today or later with status 1, 2 or 3, earliest first.
        /// It then decides which single order the menu card shows.
        /// </summary>
        private BeanOrder GetDataDB()
        {
            try
            {
                var con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                DateTime dateFrom = DateTime.Now.Date;
                const string sql = "SELECT * FROM BeanOrder WHERE CustomerId = ? AND StartDate >= ? AND (Status = 1 OR Status = 2 OR Status = 3 )" +
                                   " Order by StartDate ASC";
                // Today's date at midnight is the lower bound, so an order starting earlier today
                // still counts.
                var lst = con.Query<BeanOrder>(sql, CmmVariable.sysConfig.UserId, DateTime.Now.Date);
                con.Close();
                if (lst != null && lst.Count > 0)
                {
                    // Prefers the earliest row that has a parent. For example, rows A (no parent,
                    // 9:00) and B (ParentId = A.ID, 10:00) select B; with no child rows, the first
                    // row is used.
                    BeanOrder workerOrderDb = lst.FirstOrDefault(o => o.ParentId != null) ?? lst[0];

                    // A recurring order, with WeekDays above 0, is shown as it is.
                    if (workerOrderDb.WeekDays > 0 )// Đơn hàng định kỳ
                    {
                        return workerOrderDb;
                    }
                    else if(workerOrderDb.WeekDays == 0 && workerOrderDb.PersonNum == 1)// Đơn hàng 1 thợ
                    {
                        return workerOrderDb;
                    }
                    else if(workerOrderDb.WeekDays == 0 && workerOrderDb.PersonNum > 1)// Đơn hàng nhiều thợ
                    {
                        BeanOrder parent = null;
                        foreach (var t in lst)
                        {
                            if (t.ID == workerOrderDb.ParentId)
                            {
                                parent = t;
                                break;
                            }
                        }
                        if (parent != null)
                        {
                            List<BeanOrder> listCopy = lst.FindAll(o => o.ParentId == parent.ID).ToList();
                            if (listCopy.Count > 0)
                            {
                                string strTemp = "";
                                foreach (var worker in listCopy)
                                {
                                    // Each name is followed by ", ". For example, names X and Y
                                    // build "X, Y, ", and the Substring below trims the final two
                                    // characters to give "X, Y".
                                    strTemp = strTemp + worker.WorkerName + ", ";
                                }
                                // Changes only the in-memory parent object; nothing is written
                                // back to the database.
                                parent.WorkerName = strTemp.Substring(0, strTemp.Length - 2);
                            }
                        }

                        // This is null when the parent is not among the queried rows, and
                        // SetDataOrder then hides the card.
                        return parent;
                    }
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi khi lấy các Order từ DB");
            }
            // Also reached for an empty result, an exception, or a row that fits none of the three
            // cases, such as WeekDays 0 with PersonNum 0.
            return null;
        }

        /// <summary>
        /// Round-trips the date through M_WorkDateFormatDay, which drops any component that the
        /// format string does not contain.
        /// </summary>
        public static DateTime CovertDateFormat(DateTime dt)
        {
            return DateTime.ParseExact(dt.ToString(CmmVariable.M_WorkDateFormatDay), CmmVariable.M_WorkDateFormatDay, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Compares dates as formatted day strings. Today gives the "today" title, tomorrow the
        /// "tomorrow" title, and any other date, past ones included, the "next week" title.
        /// </summary>
        string SetGroupName(DateTime start)
        {
            string groupName = "";
            if (start.Date.ToString(CmmVariable.M_WorkDateFormatDay) == DateTime.Now.Date.ToString(CmmVariable.M_WorkDateFormatDay))
            {
                groupName = CmmFunction.getTitle("MAIN_TEXT_TODAY", "");
            }
            else if (start.ToString(CmmVariable.M_WorkDateFormatDay) == CovertDateFormat(DateTime.Now.AddDays(1)).ToString(CmmVariable.M_WorkDateFormatDay))
            {
                groupName = CmmFunction.getTitle("MAIN_TEXT_TOMORROW", "");
            }
            else
            {
                groupName = CmmFunction.getTitle("MAIN_TEXT_NEXTWEEK", "");
            }
            return groupName;
        }

        private void SetDataOrder(){
            try {
                // Whether the work card is shown depends only on whether GetDataDB returned an
                // order.
                var data = GetDataDB();
                if(data != null){
                    _layoutWork.Visibility = ViewStates.Visible;
                    _orderMenu = data;
                }else{
                    _layoutWork.Visibility = ViewStates.Gone;
                    _orderMenu = null;
                }
            } catch(Exception ex){
                CmmFunction.logErr(ex, "Lỗi set worker menu");
            }
        }

        /// <summary>
        /// Counts notifications with Status 0 whose local due date is still in the future and shows
        /// the count on the badge. The badge is hidden and cleared when there are none.
        /// </summary>
        private void GetDataDBNotify(){
            try {
                var con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                var sql = "SELECT * FROM BeanUserJobNotify Where Status = 0 AND LocalDueDate > ?";
                var lst = con.Query<BeanUserJobNotify>(sql, DateTime.Now);
                con.Close();
                if (lst.Count > 0){
                    _lblNotifyCount.Visibility = ViewStates.Visible;
                    _lblNotifyCount.Text = lst.Count.ToString(); 
                }else{
                    _lblNotifyCount.Text = "";
                    _lblNotifyCount.Visibility = ViewStates.Invisible;
                }
                
            } catch (Exception ex) {
                CmmFunction.logErr(ex, "Lỗi khi lấy các NotifyOrderID từ DB");
            }
        }

        #endregion

        #region EVENTS

        private void ChooseService(object sender, AdapterView.ItemClickEventArgs e){
            // The row position indexes the same list the adapter was built from.
            var frg = new TakePhotoFragment(_lstServiceCate[e.Position]);
            _myActivity.ShowFragment(FragmentManager, frg, "takephoto", 0);
        }
        private void ImgGift_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes the drawer first, then opens the mailbox fragment with setContent(true).
                _myActivity.RunOnUiThread(() =>
                {
                    _myActivity.CloseDawer();
                    var frg = new MailBoxFragment();
                    frg.setContent(true);
                    _myActivity.ShowFragment(FragmentManager, frg, "mailBox", 0);
                });
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void HandleRefresh()
        {
            try
            {
                // Exceptions thrown before RefreshData's first await are caught here; later ones
                // are handled inside RefreshData.
                RefreshData();
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi kéo refresh data");
            }
        }

        async void RefreshData()
        {
            try
            {
                var proOrder = new ProviderOrder();
                var proSer = new ProviderService();
                var pro = new ProviderBase();
                
                bool result = false;
                // The whole sync runs on a worker thread; only the view updates are posted back to
                // the UI thread.
                await Task.Run(() =>
                {
                    result = proOrder.UpdateOrder(true);
                    // GetService is the left operand, so it always runs even when UpdateOrder
                    // already returned true. If the operands were swapped, the call would be
                    // skipped.
                    result = proSer.GetService(true) || result;
                    // The results of the master-data updates are ignored; only the order and
                    // service results decide whether the screen reloads.
                    pro.UpdateMasterData<BeanMoneyHistory>(null, true, 1000, false, false);
                    pro.UpdateMasterData<BeanActionCategory>(null, true, 1000, false, false);

                    _myActivity.RunOnUiThread(() =>
                    {
                        // The order card and badge reload only when an order or service update
                        // reported a change.
                        if (result)
                        {
                            SetDataOrder();
                            GetDataDBNotify();
                        }
                    });
                });
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi làm mới Order trong menu");
            }
            finally
            {
                // Runs on the UI thread after the await, so the spinner stops even when the sync
                // throws.
                _swipeView.Refreshing = false;
            }

        }


        private void ImgLove_Click(object sender, EventArgs e)
        {
            try
            {
                var frg = new FavoriteFragment();
                _myActivity.ShowFragment(FragmentManager, frg, "favorite", 0);
            }
            catch (Exception)
            {
            }
        }

        private void ImgHisCus_Click(object sender, EventArgs e)
        {
            try
            {
                var frg = new PaymentInfoFragment();
                _myActivity.ShowFragment(FragmentManager, frg, "payment", 0);
            }
            catch (Exception)
            {
            }
        }

        private void ImgMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                // The left-menu icon only pops back to the previous fragment.
                _myActivity.BackFragment(null);
            }
            catch (Exception)
            {
            }
        }

        private void ImgNotify_Click(object sender, EventArgs e)
        {
            try
            {
                var frg = new NotificationFragment();
                _myActivity.ShowFragment(FragmentManager, frg, "notification", 0);
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "MainFragment - ImgNotify_Click", ex.ToString());   
            }
        }
        private void ImgAccountCus_Click(object sender, EventArgs e)
        {
            try
            {
                var frg = new HistoryNewFragment();
                _myActivity.ShowFragment(FragmentManager, frg, "Historynew", 0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resolves the workers of the card's order, fetches their user records off the UI thread,
        /// and opens DetailServiceFragment with the first user and the full list.
        /// </summary>
        async private void LayoutWork_Click(object sender, EventArgs e)
        {
            var mLinearLayout = sender as LinearLayout;
            // Disables the card during the asynchronous work so repeated taps cannot open several
            // detail screens; the finally block re-enables it and hides the dialog.
            mLinearLayout.Enabled = false;
            try
            {
                if (_orderMenu != null)
                {
                    CmmDroidFunction.showProcessingDialog("", _myActivity, false);
                    BeanUser user = null;
                    var p = new ProviderUser();
                    DetailServiceFragment frg = null;
                    List<string> lst = new List<string>();
                    List<BeanUser> lstuser = new List<BeanUser>();
                    // Worker ids are split on ';' if present, otherwise on ','. Each piece is
                    // trimmed, so "a; b" gives ["a", "b"]. With neither separator, the single
                    // WorkerId is used.
                    if (!string.IsNullOrEmpty(_orderMenu.ListWorkers) && _orderMenu.ListWorkers.Contains(';'))
                    {
                        string[] temp = _orderMenu.ListWorkers.Split(';');
                        for (int i = 0; i < temp.Length; i++)
                            lst.Add(temp[i].Trim());
                    }
                    else if (!string.IsNullOrEmpty(_orderMenu.ListWorkers) && _orderMenu.ListWorkers.Contains(','))
                    {
                        string[] temp = _orderMenu.ListWorkers.Split(',');
                        for (int i = 0; i < temp.Length; i++)
                            lst.Add(temp[i].Trim());
                    }
                    else
                    {
                        lst.Add(_orderMenu.WorkerId);
                    }

                    await Task.Run(() => { lstuser = p.GetUsersInfo(lst); user = lstuser[0]; });

                    if (lstuser != null && lstuser.Count > 0)
                    {
                        await Task.Run(() =>
                        {
                            frg = new DetailServiceFragment(_orderMenu, lstuser[0], 0, lstuser);
                        });
                        // Checks _orderMenu again because a refresh during the awaits may have
                        // cleared it.
                        if (frg != null && _orderMenu != null)
                        {
                            _myActivity.ShowFragment(FragmentManager, frg, "detailServices", 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi mở chi tiết đơn hàng");
            }
            finally{
                mLinearLayout.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }


        #endregion

    }
}
