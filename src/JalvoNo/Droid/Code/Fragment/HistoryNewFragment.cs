/*
 * Shows the signed-in customer's order history from the local SQLite database, split into a
 * pending tab (statuses 0 to 3) and a finished tab, with a row of top-level service category tabs
 * that narrows the list. OnCreateView finds the views and calls UpdateOrder, which starts the
 * pending load through SetView and SetData and then builds the category tabs in loadServices.
 * SetData and TaoListChil both query orders and hand them to TaoList, which sorts them, keeps at
 * most 20 and binds a new HistoryAdapter2. The thuchien and hoanthanh flags pick the status set to
 * query. A tapped row goes through Item_selected, which opens a detail, chat or sub-order popup
 * depending on service type and status.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using JalvoNo.Droid.Code.Adapter;
using JalvoNo.Droid.Code.Class;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using SQLite;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Android fragment that expects MainActivity as its host; with any other host the cast in
    /// OnCreateView throws, is logged, and no view is returned.
    /// </summary>
    public class HistoryNewFragment : Android.App.Fragment
    {
        //Initialize value

        private int visibleThreshold = 10;
        /// <summary>
        /// Shared connection used by SetData from a background task and by TaoListChil on the UI
        /// thread; loadServices and LoadSupOrder open and close their own connections instead.
        /// </summary>
        private SQLiteConnection conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
        /// <summary>
        /// Latest top-level query result, overwritten by SetData and TaoListChil on each load;
        /// TaoListChil passes it to TaoList directly, SetData passes a filtered copy.
        /// </summary>
        private List<OrderClone> lst_parent = new List<OrderClone>();
        private List<OrderClone> lst_child = new List<OrderClone>();
        /// <summary>
        /// Top-level service categories read by loadServices, replaced on each call.
        /// </summary>
        private List<BeanServiceCategory> lst_categoryService = new List<BeanServiceCategory>();
        /// <summary>
        /// Tab flag: 1 selects the pending statuses 0 to 3, 0 selects finished statuses; OnPause
        /// and OnResume reset it to 1.
        /// </summary>
        private int thuchien = 1;
        /// <summary>
        /// Category tab labels, index-aligned with lst_gachchan and with the category list given to
        /// TaoListChil, because loadServices adds one entry to each in the same loop.
        /// </summary>
        private List<TextView> lst_chuyenmuc = new List<TextView>();
        /// <summary>
        /// Underline view under each category tab; the cam color marks the selected tab and xam2
        /// the others.
        /// </summary>
        private List<View> lst_gachchan = new List<View>();
        //

        private MainActivity mainAct;

        // Define view
        View _rootView;
        LayoutInflater _inflater;
        /// <summary>
        /// Container that receives one inflated tab per top-level category in loadServices.
        /// </summary>
        LinearLayout linear_serviece;
        RelativeLayout relative_close;
        RelativeLayout relative_chothuchien;
        RelativeLayout relative_dahoanthanh;
        View view_chothuchien;
        View view_dahoanthanh;
        View view_tatca;
        TextView tv_tatca;
        TextView tv_chothuchien;
        TextView tv_dahoanthanh;
        ListView lv_his;
        //
        int hoanthanh = 0;
        /// <summary>
        /// hoanthanh is 1 while the finished tab is selected; this field keeps its value across a
        /// pause so OnResume can tell the finished tab was showing.
        /// </summary>
        int hoanthanhCu = 0;
        /// <summary>
        /// Dialog of the open sub-order popup, set by SetPopupView and cleared when its close icon
        /// is tapped; the sub-order Detail handler dismisses the popup through it.
        /// </summary>
        Dialog digtemp;
        //
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Adapter for lv_his, replaced by a new instance on every TaoList call.
        /// </summary>
        HistoryAdapter2 hisadapter;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // The host's RunOnUiThread, ShowFragment and BackFragment are used throughout, so
                // this cast must succeed before anything else runs.
                mainAct = (MainActivity)Activity;

                _inflater = inflater;
                // Inflated without a parent, so no container layout parameters are applied to the
                // root.
                _rootView = inflater.Inflate(Resource.Layout.historyview_layout_new, null);
                relative_chothuchien = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_chothuchien);
                relative_close = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_close);
                relative_dahoanthanh = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_dahoanthanh);

                view_chothuchien = _rootView.FindViewById<View>(Resource.Id.view_chothuchien);
                view_dahoanthanh = _rootView.FindViewById<View>(Resource.Id.view_dahoanthanh);

                linear_serviece = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_serviece);
                tv_tatca = _rootView.FindViewById<TextView>(Resource.Id.tv_tatca);
                tv_chothuchien = _rootView.FindViewById<TextView>(Resource.Id.tv_chothuchien);
                tv_dahoanthanh = _rootView.FindViewById<TextView>(Resource.Id.tv_dahoanthanh);

                lv_his = _rootView.FindViewById<ListView>(Resource.Id.lv_his);
                view_tatca = _rootView.FindViewById<View>(Resource.Id.view_tatca);

                // Data loading needs _inflater and every view field assigned above; click handlers
                // are attached only afterwards.
                UpdateOrder();
                tv_tatca.Click += tatca;
                relative_close.Click += Close;
                relative_chothuchien.Click += chothuchien;
                relative_dahoanthanh.Click += dahoanthanh;
                return _rootView;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi khi tạo view hisstory", "");
            }
            // Reached only when setup threw; the fragment then has no view.
            return null;
        }

        /// <summary>
        /// Lấy dữ liệu đơn hàng
        /// </summary>
        void UpdateOrder()
        {
            try
            {
                // SetView starts the asynchronous pending-order load, which returns to this method
                // at its first await, so loadServices builds the category tabs while the order
                // query runs in the background.
                SetView();
                loadServices();
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod UpdateOrder", "");
            }
        }

        /// <summary>
        /// Load tất cả đơn hàng
        /// </summary>
        private void tatca(object sender, EventArgs e)
        {
            try
            {
                // Loops by lst_chuyenmuc.Count over lst_gachchan, which relies on loadServices
                // filling both lists together.
                for (int i = 0; i < lst_chuyenmuc.Count; i++)
                {
                    lst_gachchan[i].SetBackgroundResource(Resource.Color.xam2);
                }
                view_tatca.SetBackgroundResource(Resource.Color.cam);
                // Reloads with the current thuchien and hoanthanh flags across all categories.
                SetData();
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod tatca", "");
            }
        }
        public override void OnPause()
        {
            base.OnPause();
            // Remembers whether the finished tab was showing before the flags are reset to the
            // pending values.
            hoanthanhCu = hoanthanh;
            thuchien = 1;
            hoanthanh = 0;
        }
        public override void OnResume()
        {
            base.OnResume();
            thuchien = 1;
            hoanthanh = 0;
            // The view is redrawn only when the finished tab was showing before the pause, since
            // the flags now say pending while the screen still lists finished orders; if the
            // pending tab was showing, nothing reloads.
            if (hoanthanhCu == 1 && _rootView != null)
            {
                hoanthanhCu = 0;
                SetView();
            }
        }
        void loadServices()
        {
            try
            {
                // Both index-aligned lists start empty so the tabs added below line up with
                // lst_AllService.
                lst_categoryService = new List<BeanServiceCategory>();
                lst_chuyenmuc.Clear();
                lst_gachchan.Clear();

                SQLiteConnection conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
                // Only top-level categories (ParentCategoryId 0) with Status 0, in their
                // configured display order.
                var query = string.Format("SELECT * FROM BeanServiceCategory WHERE ParentCategoryId = 0 AND Status = 0 Order By [Order] ASC");
                lst_categoryService = conn.Query<BeanServiceCategory>(query, new object[] { });
                conn.Close();
                List<BeanServiceCategory> lst_AllService = new List<BeanServiceCategory>();
                // Copies the top-level rows into lst_AllService; the order of this list defines
                // the tab index that TaoListChil uses to find the category.
                foreach (var a in lst_categoryService)
                {
                    if (a.ParentCategoryId == 0)
                    {
                        lst_AllService.Add(a);
                    }
                }
                string abc = "";
                for (int i = 0; i < lst_AllService.Count; i++)
                {
                    // Inflated without attaching; AddView below places it in linear_serviece.
                    View view_tempImage = _inflater.Inflate(Resource.Layout.historyview_layout_serivece_new, null, false);
                    TextView tv_mess = view_tempImage.FindViewById<TextView>(Resource.Id.tv_mess);
                    View view_gachan = view_tempImage.FindViewById<View>(Resource.Id.view_gachan);

                    // Title follows the language code: TitleHome for "VN", TitleHomeEN otherwise,
                    // with null becoming empty; it is lowercased and then only the first letter is
                    // capitalised, so "CAR WASH" shows as "Car wash".
                    string tam = ((CmmVariable.sysConfig.LangCode == "VN" ? lst_AllService[i].TitleHome : lst_AllService[i].TitleHomeEN) ?? "").ToLower();
                    string tem = tam.Length > 0 ? tam.Substring(0, 1).ToUpper() : "";
                    string tam2 = tam.Length > 0 ? tam.Substring(1) : "";
                    tv_mess.Text = tem + tam2;
                    // The handler reads the label text back and TaoListChil finds the tab by
                    // comparing texts, so two categories with the same displayed title both match
                    // and each runs its query, the later one setting the list.
                    tv_mess.Click += ((object sender, EventArgs e) =>
                    {
                        abc = tv_mess.Text;
                        TaoListChil(abc, lst_AllService);
                    });
                    linear_serviece.AddView(view_tempImage);
                    lst_chuyenmuc.Add(tv_mess);
                    lst_gachchan.Add(view_gachan);
                }
            }
            catch (Exception ex)
            {
                // Errors here go to the console rather than through CmmFunction.logErr.
                System.Console.WriteLine("ERR - HistoryView - loadServices: " + ex.ToString());
            }
        }
        // Tạo list dữ liệu xu dụng trong các phương thức
        void TaoListChil(string tam, List<BeanServiceCategory> lst_AllService)
        {
            try
            {
                // Walks every tab: the one whose text matches gets the cam underline and its
                // orders are loaded, the others get xam2, and the all-categories underline is
                // greyed in both cases.
                for (int i = 0; i < lst_chuyenmuc.Count; i++)
                {
                    if (lst_chuyenmuc[i].Text == tam)
                    {
                        lst_gachchan[i].SetBackgroundResource(Resource.Color.cam);
                        view_tatca.SetBackgroundResource(Resource.Color.xam2);
                        // CAR_SERVICEID holds either one category ID or a comma-separated list;
                        // for "3,7" the split gives "3" and "7", so a category with ID 7 counts as
                        // a car service.
                        string carservices = CmmFunction.getAppSetting("CAR_SERVICEID");
                        bool iscar = false;
                        if (carservices.Contains(","))
                        {
                            string[] lstcar = carservices.Split(new char[] { ',' });
                            iscar = lstcar.Contains(lst_AllService[i].ID.ToString().Trim());
                        }
                        else
                        {
                            // A single-value setting is compared with the category ID after
                            // trimming both sides.
                            iscar = carservices.Trim() == lst_AllService[i].ID.ToString().Trim();
                        }
                        if (iscar)
                        {
                            // thuchien 1 shows statuses 0 to 3, otherwise only 4 and 5, so the
                            // negative statuses that SetData includes in the finished tab do not
                            // appear for a single category.
                            if (thuchien == 1)
                            {
                                // Car orders sit two levels below the selected category: the
                                // order's category must be a child (Status above -1) of a category
                                // whose parent is the selected ID.
                                var a1 = @"SELECT OD.*, OS.TitleCustomer AS StatusTitle
                                                FROM BeanOrder OD 
                                                INNER JOIN BeanOrderStatus OS 
                                                    ON OD.Status = OS.ID
                                                WHERE OD.CustomerId = ? 
                                                    AND OD.ParentID IS NULL
                                                    AND OD.ServiceCategoryId IN (SELECT CHLD.ID FROM BeanServiceCategory CHLD INNER JOIN BeanServiceCategory PART ON CHLD.ParentCategoryId = PART.ID AND CHLD.Status > -1
                                                                                                        WHERE PART.ParentCategoryId = ? )
                                                    AND OS.ID IN (0,1,2,3) ORDER BY OD.StartDate DESC";
                                // Parameters are the signed-in user's ID and the selected
                                // top-level category ID.
                                lst_parent = conn.Query<OrderClone>(a1, new object[] { CmmVariable.sysConfig.UserId, lst_AllService[i].ID });
                                // Unlike SetData, rows go to TaoList as queried, without
                                // collapsing single-child orders or dropping those without
                                // children.
                                TaoList(lst_parent);
                            }
                            else
                            {
                                var a1 = @"SELECT OD.*, OS.TitleCustomer AS StatusTitle
                                                FROM BeanOrder OD 
                                                INNER JOIN BeanOrderStatus OS 
                                                    ON OD.Status = OS.ID
                                                WHERE OD.CustomerId = ? 
                                                    AND OD.ParentID IS NULL
                                                    AND OD.ServiceCategoryId IN (SELECT CHLD.ID FROM BeanServiceCategory CHLD INNER JOIN BeanServiceCategory PART ON CHLD.ParentCategoryId = PART.ID AND CHLD.Status > -1
                                                                                                        WHERE PART.ParentCategoryId = ? )
                                                    AND OS.ID IN (4,5) ORDER BY OD.StartDate DESC";
                                lst_parent = conn.Query<OrderClone>(a1, new object[] { CmmVariable.sysConfig.UserId, lst_AllService[i].ID });
                                TaoList(lst_parent);
                            }
                        }
                        else
                        {
                            if (thuchien == 1)
                            {
                                // Non-car orders match when their category's direct parent is the
                                // selected top-level category.
                                var a = @"SELECT OD.*, OS.TitleCustomer AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                            FROM BeanOrder OD 
                            INNER JOIN BeanOrderStatus OS 
                                ON OD.Status = OS.ID
                            INNER JOIN BeanServiceCategory CAT 
                                ON CAT.ID = OD.ServiceCategoryId
                            WHERE OD.CustomerId = ? AND CAT.ParentCategoryId = ? AND OS.ID IN (0,1,2,3) AND OD.ParentID IS NULL ORDER BY OD.StartDate DESC";
                                lst_parent = conn.Query<OrderClone>(a, new object[] { CmmVariable.sysConfig.UserId, lst_AllService[i].ID });
                                TaoList(lst_parent);
                            }
                            else
                            {
                                var a = @"SELECT OD.*, OS.TitleCustomer AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                            FROM BeanOrder OD 
                            INNER JOIN BeanOrderStatus OS 
                                ON OD.Status = OS.ID
                            INNER JOIN BeanServiceCategory CAT 
                                ON CAT.ID = OD.ServiceCategoryId
                            WHERE OD.CustomerId = ? AND CAT.ParentCategoryId = ? AND OS.ID IN (4,5) AND OD.ParentID IS NULL ORDER BY OD.StartDate DESC";
                                lst_parent = conn.Query<OrderClone>(a, new object[] { CmmVariable.sysConfig.UserId, lst_AllService[i].ID });
                                TaoList(lst_parent);
                            }
                        }
                    }
                    else
                    {
                        view_tatca.SetBackgroundResource(Resource.Color.xam2);
                        lst_gachchan[i].SetBackgroundResource(Resource.Color.xam2);
                    }
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod TaoListChil", "");
            }
        }
        // Khởi tạo view khi load dữ liệu
        void SetView()
        {
            try
            {
                // Styles the pending tab as selected but does not touch thuchien or hoanthanh;
                // callers set the flags first, and OnResume relies on them having been reset to
                // the pending values.
                tv_chothuchien.SetTypeface(Typeface.Create("sans-serif", TypefaceStyle.Normal), TypefaceStyle.Normal);
                tv_dahoanthanh.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);
                view_dahoanthanh.SetBackgroundResource(Resource.Color.xam2);
                view_chothuchien.SetBackgroundResource(Resource.Color.cam);
                SetData();
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod SetView", "");
            }
        }
        //Khởi tạo giá trị khi click vào một đơn hàng có đơn hàng phụ trong đó
        void SetPopupView(View viewSup, ImageView close)
        {
            try
            {
                if (viewSup != null)
                {
                    // Built on the root view's context, so OnCreateView must have run.
                    Dialog dig = new Android.App.Dialog(_rootView.Context);
                    Window dialogWindow = dig.Window;
                    // The title feature has to be requested before SetContentView.
                    dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    // Touching outside does not close the popup while the back key does; only the
                    // close icon handler clears digtemp.
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    dialogWindow.SetGravity(GravityFlags.Center);
                    DisplayMetrics metrics = Resources.DisplayMetrics;
                    ViewGroup.LayoutParams lp = viewSup.LayoutParameters;
                    dig.SetContentView(viewSup);
                    dig.Show();
                    // Window attributes are written after Show, sizing the dialog to the full
                    // display in pixels, with a transparent background so only the inflated layout
                    // is drawn.
                    WindowManagerLayoutParams lpWindow = dialogWindow.Attributes;
                    lpWindow.Height = metrics.HeightPixels;
                    lpWindow.Width = metrics.WidthPixels;
                    dialogWindow.Attributes = lpWindow;
                    dialogWindow.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
                    digtemp = dig;
                    if (close != null)
                        close.Click += ((object sender, EventArgs e) =>
                        {
                            DismissPopup(viewSup, dig);
                            digtemp = null;
                        });
                    // Forwards the popup's touches to MainActivity, which must implement
                    // View.IOnTouchListener or the cast throws and is logged.
                    viewSup.SetOnTouchListener((View.IOnTouchListener)mainAct);
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod SetPopupView", "");
            }
        }
        void DismissPopup(View viewSup, Dialog dig)
        {
            try
            {
                // A null dialog leaves viewSup attached where it is.
                if (dig != null)
                {
                    dig.Dismiss();
                    dig.Dispose();
                    // Removes viewSup from whatever parent the dialog placed it in after the
                    // dialog is dismissed and disposed.
                    ViewGroup parentOfViewForDel = (ViewGroup)viewSup.Parent;
                    if (parentOfViewForDel != null)
                    {
                        parentOfViewForDel.RemoveView(viewSup);
                    }
                }
            }
            catch (Exception err)
            {
                CmmFunction.logErr(err, "Lỗi menthod DismissPopup", "");
            }
        }

        /// <summary>
        /// Load chi tiết đơn hàng
        /// </summary>
        /// <param name="parentID"></param>
        private List<OrderClone> LoadSupOrder(string parentID)
        {
            try
            {
                SQLiteConnection conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
                // The first query reads the children whose ParentId is the given ID, the second
                // reads the parent order itself by ID.
                string query = "SELECT* FROM BeanOrder Where ParentId = ? ORDER BY Modified desc";
                string query2 = "SELECT* FROM BeanOrder Where ID = ? ORDER BY Modified desc";
                List<OrderClone> items = conn.Query<OrderClone>(query, new object[] { parentID });
                List<OrderClone> items2 = conn.Query<OrderClone>(query2, new object[] { parentID });
                conn.Close();
                //Load item phân trang
                int totalpage = ((items.Count) + visibleThreshold - 1) / visibleThreshold;

                // Returns the parent followed by its children only when both exist; for parent P
                // with children C1 and C2 the result is P, C1, C2, while an order without children
                // or a missing parent gives an empty list.
                if (items.Count > 0 && items2.Count > 0)
                {
                    int bbc = 0;
                    if (items.Count > visibleThreshold)
                    {
                        bbc = visibleThreshold;
                    }
                    else
                    {
                        bbc = items.Count;
                    }

                    items.Insert(0, items2[0]);

                    return items;
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod LoadSupOrder", "");
            }
            return new List<OrderClone>();
        }

        /// <summary>
        /// Set data load History
        /// </summary>
        private async void SetData()
        {
            try
            {
                // The dialog is hidden in finally once the background work ends, and TaoList also
                // hides it after binding the adapter.
                CmmDroidFunction.showProcessingDialog("", Activity, false);

                // Queries run off the UI thread on the shared conn field; only TaoList is posted
                // back with RunOnUiThread because it touches views.
                await Task.Run(() =>
                {
                    // Pending tab: top-level orders (ParentID null) of the signed-in customer with
                    // status 0 to 3.
                    if (thuchien == 1)
                    {
                        var a2 = @"SELECT OD.*, OS.TitleCustomer AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                            FROM BeanOrder OD 
                            INNER JOIN BeanOrderStatus OS 
                                ON OD.Status = OS.ID
                            INNER JOIN BeanServiceCategory CAT 
                                ON CAT.ID = OD.ServiceCategoryId
                            WHERE OD.CustomerId = ? AND OD.ParentID IS NULL AND OS.ID IN (0,1,2,3) ORDER BY OD.StartDate DESC";
                        lst_parent = conn.Query<OrderClone>(a2, new object[] { CmmVariable.sysConfig.UserId });
                        List<OrderClone> orders = new List<OrderClone>();
                        // Each order is kept, replaced or dropped: WAITING orders and
                        // tutor-category orders stay; for the rest the child orders are read, more
                        // than one child keeps the parent, exactly one child shows that child
                        // instead, and no children drops the order. A parent with children A and B
                        // stays, a parent with only child A becomes A.
                        foreach (var order in lst_parent)
                        {
                            if (order.Status == (int)BeanStatusCode.WAITING)
                            {
                                orders.Add(order);
                            }
                            else
                            {
                                // ParentCateID comes from the category join and is compared as a
                                // string with the TUTOR_SERVICEID app setting.
                                if (order.ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
                                {
                                    orders.Add(order);
                                }
                                else
                                {
                                    List<OrderClone> spDetail = new List<OrderClone>();
                                    string query2 = @"SELECT OD.*, OS.TitleCustomer AS StatusTitle 
                                            FROM BeanOrder OD 
                                            INNER JOIN BeanOrderStatus OS 
                                                ON OD.Status = OS.ID 
                                            WHERE CustomerId = ? AND ParentId = ? ORDER BY OD.StartDate DESC";
                                    spDetail = conn.Query<OrderClone>(query2, new string[] { CmmVariable.sysConfig.UserId, order.ID }).ToList();
                                    if (spDetail.Count > 1)
                                    {
                                        orders.Add(order);
                                    }
                                    else if (spDetail.Count > 0 && spDetail.Count < 2)
                                    {
                                        orders.Add(spDetail.First());
                                    }
                                }
                            }
                        }


                        mainAct.RunOnUiThread(() =>
                        {
                            TaoList(orders);
                        });
                    }
                    else
                    {
                        // The finished tab loads only when hoanthanh is 1; with thuchien 0 and
                        // hoanthanh 0 nothing is queried and the list keeps its previous adapter.
                        if (hoanthanh == 1)
                        {
                            // Finished tab: top-level orders with statuses 4 and 5 and the
                            // negative statuses -1, -2 and -3.
                            var a = @"SELECT OD.*, OS.TitleCustomer AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                            FROM BeanOrder OD 
                            INNER JOIN BeanOrderStatus OS 
                                ON OD.Status = OS.ID
                            INNER JOIN BeanServiceCategory CAT 
                                ON CAT.ID = OD.ServiceCategoryId
                            WHERE OD.CustomerId = ? AND OD.ParentID IS NULL AND OS.ID IN (4,5,-1,-2,-3) ORDER BY OD.StartDate DESC";
                            lst_parent = conn.Query<OrderClone>(a, new object[] { CmmVariable.sysConfig.UserId });
                            List<OrderClone> orders = new List<OrderClone>();
                            foreach (var order in lst_parent)
                            {
                                if (order.Status == (int)BeanStatusCode.WAITING)
                                {
                                    orders.Add(order);
                                }
                                else
                                {
                                    if (order.ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
                                    {
                                        orders.Add(order);
                                    }
                                    else
                                    {
                                        List<OrderClone> spDetail = new List<OrderClone>();
                                        // Same collapse as the pending tab; this child query sorts
                                        // ascending, which does not change the single-child case
                                        // that takes First.
                                        string query2 = @"SELECT OD.*, OS.TitleCustomer AS StatusTitle 
                                            FROM BeanOrder OD 
                                            INNER JOIN BeanOrderStatus OS 
                                                ON OD.Status = OS.ID 
                                            WHERE CustomerId = ? AND ParentId = ? ORDER BY OD.StartDate ";
                                        spDetail = conn.Query<OrderClone>(query2, new string[] { CmmVariable.sysConfig.UserId, order.ID }).ToList();
                                        if (spDetail.Count > 1)
                                        {
                                            orders.Add(order);
                                        }
                                        else if (spDetail.Count > 0 && spDetail.Count < 2)
                                        {
                                            orders.Add(spDetail.First());
                                        }
                                    }
                                }
                            }

                            mainAct.RunOnUiThread(() =>
                            {
                                TaoList(orders);
                            });
                        }

                    }
                });
            }
            catch (Exception err)
            {
                CmmFunction.logErr(err, "Lỗi menthod SetData", "");
            }
            finally
            {
                // Runs after the awaited task finishes or throws, so the spinner closes even when
                // no list was loaded.
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Static, so these lists are shared by every instance of this fragment for the life of the
        /// process; they are handed unchanged to both HistoryAdapter2 and HistorySupAdapter.
        /// </summary>
        static List<string> lstID = new List<string>();
        static List<KeyValuePair<string, Bitmap>> lstIdAvatar = new List<KeyValuePair<string, Bitmap>>();
        /// <summary>
        /// Must run on the UI thread because it sets lv_his.Adapter; SetData posts it with
        /// RunOnUiThread and TaoListChil calls it from a click handler. The sort below changes the
        /// caller's list in place.
        /// </summary>
        void TaoList(List<OrderClone> lst_parent)
        {
            try
            {
                //Sort ngày mới vào trước
                lst_parent.Sort(new sortNgay());

                // After the newest-first sort, this keeps the 20 most recent orders; a list of 35
                // binds only its first 20.
                if (lst_parent.Count > 20)
                {
                    List<OrderClone> lst1 = new List<OrderClone>();
                    for (int i = 0; i < 20; i++)
                    {
                        lst1.Add(lst_parent[i]);
                    }
                    hisadapter = new HistoryAdapter2(lst1, _rootView.Context, lstIdAvatar, lstID);

                }
                else
                {
                    hisadapter = new HistoryAdapter2(lst_parent, _rootView.Context, lstIdAvatar, lstID);
                }
                // Each call subscribes to the new adapter's ItemSelected, forwarding the tapped
                // row's list, position, sub-order flag, status title and avatar to Item_selected.
                hisadapter.ItemSelected += ((object sender, HistoryAdapter2.DialogEventArgs e) =>
                {
                    Item_selected(e.lstB, e.postion, e.isPreioc, e.statusName, e.avatar, e.ParentID);
                });
                lv_his.Adapter = hisadapter;
                hisadapter.NotifyDataSetChanged();
                mainAct.RunOnUiThread(() =>
                {
                    CmmDroidFunction.hideProcessingDialog();
                });
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod TaoList", "");
            }
        }
        /// <summary>
        /// Phê duyệt dịch vụ 
        /// </summary>
        /// <param name="lstB"></param>
        /// <param name="postion"></param>
        private async void Item_selected(List<OrderClone> lstB, int postion, bool isPreioc, string statusName, Bitmap avatar, string ParentID)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("please wait ...", Activity, false);
                if (lstB != null && lstB.Count > 0)
                {
                    // postion indexes lstB, the list held by the adapter that raised the event.
                    OrderClone Pa_order = lstB[postion];
                    bool result = false;

                    ProviderOrder pro = new ProviderOrder();
                    await Task.Run(() =>
                    {
                        // ProviderOrder.UpdateOrder(true, 1000) is called first; when it returns
                        // false nothing opens and the finally block only hides the spinner.
                        result = pro.UpdateOrder(true, 1000);
                        if (result)
                        {
                            // Routing order: tutor-category orders first, then car orders, then
                            // all others.
                            if (Pa_order.ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
                            {
                                // Tutor orders: WAITING opens ChoKetNoiFragment, while CONFIRMED,
                                // JOB_CONFIRMED, ACCEPTED, FINISHED and FINISHED_AUTO open
                                // ChatFragment with mode 2; any other status opens nothing.
                                if (Pa_order.Status == (int)BeanStatusCode.WAITING)
                                {
                                    mainAct.RunOnUiThread(() =>
                                    {
                                        ChoKetNoiFragment f2 = new ChoKetNoiFragment((BeanOrder)Pa_order);
                                        mainAct.ShowFragment(FragmentManager, f2, "choketnoi", 0);
                                        CmmDroidFunction.hideProcessingDialog();
                                    });
                                }
                                if (Pa_order.Status == (int)BeanStatusCode.CONFIRMED || Pa_order.Status == (int)BeanStatusCode.JOB_CONFIRMED || Pa_order.Status == (int)BeanStatusCode.ACCEPTED)
                                {
                                    mainAct.RunOnUiThread(() =>
                                    {
                                        ChatFragment f2 = new ChatFragment((BeanOrder)Pa_order, 2);
                                        mainAct.ShowFragment(FragmentManager, f2, "chat", 0);
                                        CmmDroidFunction.hideProcessingDialog();
                                    });
                                }
                                if (Pa_order.Status == (int)BeanStatusCode.FINISHED || Pa_order.Status == (int)BeanStatusCode.FINISHED_AUTO)
                                {
                                    mainAct.RunOnUiThread(() =>
                                    {
                                        ChatFragment f2 = new ChatFragment((BeanOrder)Pa_order, 2);
                                        mainAct.ShowFragment(FragmentManager, f2, "chat", 0);
                                        CmmDroidFunction.hideProcessingDialog();
                                    });
                                }
                            }
                            else if (Pa_order.IsCar)
                            {
                                // Car orders: ACCEPTED, CONFIRMED, JOB_CONFIRMED and WAITING open
                                // CarDetailServiceFragment, FINISHED and FINISHED_AUTO open
                                // CarInfoServiceFragment, all under the tag CarDetailService; the
                                // spinner here is closed by the finally block.
                                mainAct.RunOnUiThread(() =>
                                {
                                    if (Pa_order.Status == (int)BeanStatusCode.ACCEPTED || Pa_order.Status == (int)BeanStatusCode.CONFIRMED || Pa_order.Status == (int)BeanStatusCode.JOB_CONFIRMED)
                                    {
                                        CarDetailServiceFragment f2 = new CarDetailServiceFragment(Pa_order);
                                        mainAct.ShowFragment(FragmentManager, f2, "CarDetailService", 0);
                                    }
                                    else if (Pa_order.Status == (int)BeanStatusCode.FINISHED || Pa_order.Status == (int)BeanStatusCode.FINISHED_AUTO)
                                    {
                                        CarInfoServiceFragment f2 = new CarInfoServiceFragment(Pa_order);
                                        mainAct.ShowFragment(FragmentManager, f2, "CarDetailService", 0);
                                    }
                                    else if (Pa_order.Status == (int)BeanStatusCode.WAITING)
                                    {
                                        CarDetailServiceFragment f2 = new CarDetailServiceFragment(Pa_order);
                                        mainAct.ShowFragment(FragmentManager, f2, "CarDetailService", 0);
                                    }
                                });
                            }
                            else
                            {
                                // A row flagged as holding sub-orders with an assigned worker
                                // shows the sub-order popup instead of a detail screen.
                                if (isPreioc && !string.IsNullOrEmpty(Pa_order.WorkerId))
                                {
                                    mainAct.RunOnUiThread(() =>
                                    {
                                        item_preoicClick(Pa_order.ID);
                                    });
                                }
                                else
                                {
                                    ProviderUser pro_User = new ProviderUser();
                                    List<string> lstIDW = new List<string>();
                                    List<BeanUser> lstUser = new List<BeanUser>();
                                    // ListWorkers is split on ';' only when it contains one, so
                                    // "u1;u2" gives u1 and u2; a value without ';' is not used,
                                    // and WorkerId is taken instead when set.
                                    if (Pa_order.ListWorkers != null && Pa_order.ListWorkers.Contains(';'))
                                    {
                                        string[] lstw = Pa_order.ListWorkers.Split(new char[] { ';' });
                                        for (int i1 = 0; i1 < lstw.Length; i1++)
                                        {
                                            lstIDW.Add(lstw[i1]);
                                        }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(Pa_order.WorkerId))
                                            lstIDW.Add(Pa_order.WorkerId);
                                    }
                                    // Users are requested only when at least one worker ID was
                                    // found.
                                    if (lstIDW.Count > 0)
                                    {
                                        lstUser = pro_User.GetUsersInfo(lstIDW);
                                    }
                                    if (lstUser != null && lstUser.Count > 0)
                                    {
                                        // Statuses above 3 or below 0 open ClosedOrdersFragment,
                                        // statuses 0 to 3 open DetailServiceFragment; both get the
                                        // first returned user as the main worker plus the whole
                                        // list.
                                        if (Pa_order.Status > 3 || Pa_order.Status < 0)
                                        {
                                            mainAct.RunOnUiThread(() =>
                                            {
                                                ClosedOrdersFragment f3 = new ClosedOrdersFragment(Pa_order, lstUser[0], statusName, avatar, lstUser);
                                                mainAct.ShowFragment(FragmentManager, f3, "closedOrders", 0);
                                                CmmDroidFunction.hideProcessingDialog();
                                            });
                                        }
                                        else
                                        {
                                            mainAct.RunOnUiThread(() =>
                                            {
                                                DetailServiceFragment f3 = new DetailServiceFragment((BeanOrder)Pa_order, lstUser[0], 1, lstUser);
                                                mainAct.ShowFragment(FragmentManager, f3, "detailServices", 0);
                                                CmmDroidFunction.hideProcessingDialog();
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // Without worker info, DetailServiceFragment opens with a
                                        // null worker.
                                        mainAct.RunOnUiThread(() =>
                                        {
                                            DetailServiceFragment f3 = new DetailServiceFragment((BeanOrder)Pa_order, null, 1, lstUser);
                                            mainAct.ShowFragment(FragmentManager, f3, "detailServices", 0);
                                            CmmDroidFunction.hideProcessingDialog();
                                        });
                                    }
                                }
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod Item_selected ", "");
            }
            finally
            {
                // Runs once the background task ends, whether or not a screen was opened.
                mainAct.RunOnUiThread(() =>
                {
                    CmmDroidFunction.hideProcessingDialog();
                });
            }
        }
        /// <summary>
        /// Chi tiết đơn chai chứa các đơn hàng phụ bên trong
        /// </summary>
        /// <param name="parentID"></param>
        private async void item_preoicClick(string parentID)
        {
            try
            {
                // Loaded synchronously on the UI thread through its own connection; an empty
                // result opens no popup.
                List<OrderClone> lsts = LoadSupOrder(parentID);
                if (lsts != null && lsts.Count > 0)
                {
                    View viewSup = _inflater.Inflate(Resource.Layout.historyview_sup, null);
                    ImageView close = viewSup.FindViewById<ImageView>(Resource.Id.close);
                    TextView emptySup = viewSup.FindViewById<TextView>(Resource.Id.empSup);
                    ListView lstSupHistory = viewSup.FindViewById<ListView>(Resource.Id.listSupHistory);
                    HistorySupAdapter adapter = null;

                    // Only the adapter construction runs in the background; attaching it and the
                    // rest of the popup setup continue on the UI thread after the await.
                    await Task.Run(() =>
                    {
                        adapter = new HistorySupAdapter(lsts, _rootView.Context, lstIdAvatar, lstID);
                    });
                    lstSupHistory.Adapter = adapter;
                    adapter.NotifyDataSetChanged();
                    // Choosing a sub-order calls Item_selected with isPreioc false, so it goes to
                    // a detail screen rather than this popup again, and then closes the popup
                    // through digtemp.
                    adapter.Detail += ((object sender, HistorySupAdapter.DialogEventArgs e) =>
                    {
                        Item_selected(e.lstB, e.postion, false, e.statusName, e.avatar, "");
                        DismissPopup(viewSup, digtemp);
                    });
                    lstSupHistory.Invalidate();
                    if (lsts.Count > 0)
                    {
                        emptySup.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        emptySup.Visibility = ViewStates.Visible;
                    }
                    // digtemp is set to this popup's dialog here; the Detail handler above reads
                    // it only when a row is tapped, by which time it is set.
                    SetPopupView(viewSup, close);
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod item_preoicClick ", "");
            }
        }

        /// <summary>
        /// Orders OrderClone rows by StartDate, newest first.
        /// </summary>
        private class sortNgay : IComparer<OrderClone>
        {

            public int Compare(OrderClone x, OrderClone y)
            {
                var x1 = x;
                var y1 = y;
                // Arguments are swapped so a later StartDate sorts first; a null StartDate throws,
                // which TaoList catches and logs without binding a new adapter.
                return DateTime.Compare(y1.StartDate.Value, x1.StartDate.Value);
            }
        }

        /// <summary>
        /// Sự kiện chếch boss đơn đã hoàn thành
        /// </summary>
        private void dahoanthanh(object sender, EventArgs e)
        {
            try
            {
                // Mirrors chothuchien: styles the finished tab as selected, sets hoanthanh 1 and
                // thuchien 0, then tatca clears any category selection and reloads finished
                // orders.
                tv_dahoanthanh.SetTypeface(Typeface.Create("sans-serif", TypefaceStyle.Normal), TypefaceStyle.Normal);
                tv_chothuchien.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);
                view_chothuchien.SetBackgroundResource(Resource.Color.xam2);
                view_dahoanthanh.SetBackgroundResource(Resource.Color.cam);
                hoanthanh = 1;
                thuchien = 0;
                tatca(null, null);
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod dahoanthanh ", "");
            }
        }

        /// <summary>
        /// Sự kiện chếch boss đơn đang xử lý
        /// </summary>
        private void chothuchien(object sender, EventArgs e)
        {
            try
            {
                tv_chothuchien.SetTypeface(Typeface.Create("sans-serif", TypefaceStyle.Normal), TypefaceStyle.Normal);
                tv_dahoanthanh.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);
                view_dahoanthanh.SetBackgroundResource(Resource.Color.xam2);
                view_chothuchien.SetBackgroundResource(Resource.Color.cam);
                // Pending values; tatca then reloads statuses 0 to 3 across all categories.
                hoanthanh = 0;
                thuchien = 1;
                tatca(null, null);
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod chothuchien ", "");
            }
        }

        /// <summary>
        /// Quay lại màn hình profile
        /// </summary>
        private void Close(object sender, EventArgs e)
        {
            try
            {
                // Returns to the fragment tagged Main through MainActivity.
                mainAct.RunOnUiThread(() =>
                {
                    mainAct.BackFragment("Main");
                });
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi menthod Close ", "");
            }
        }
    }
}
