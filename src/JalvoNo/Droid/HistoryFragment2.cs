/*
 * Shows the user's order history in two tabs, read from the local SQLite BeanOrder table, with tab
 * 0 holding statuses 0–3 and the other tab holding every other status. SetData first syncs orders
 * from the server on a background task and then reloads the list for the selected tab, while
 * OnViewCreated loads tab 0 at once from local data. Rows are shown in pages of ten, and the next
 * page is appended when a touch scroll reaches the bottom. Tapping a row either opens a popup
 * listing an order's sub-orders or fetches the workers' details and opens a detail or closed-order
 * fragment. The static lstID and lstIdAvatar lists are handed to every adapter, so they are shared
 * across all instances of this fragment.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using System;
using Android.Widget;
using Android.Graphics;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using Android.Support.Design.Widget;
using JalvoNo.Droid.Code.Adapter;

namespace JalvoNo.Droid
{
    /// <summary>
    /// Registers itself as the list's scroll listener so that OnScroll and OnScrollStateChanged can
    /// drive paging.
    /// </summary>
    public class HistoryFragment2 : Fragment, AbsListView.IOnScrollListener
    {
        MainActivity myActivity;
        private Android.Views.View _rootView;
        ListView lstHistory;
        TextView empty;
        RelativeLayout bottomLayout;

        /// <summary>
        /// Holds the full query result for the current tab, while lst holds only the pages shown so
        /// far.
        /// </summary>
        List<JalvoNo.Droid.Code.Class.OrderClone> lstTemp;

        /// <summary>
        /// Sets the page size used both for the first page and for each page appended later.
        /// </summary>
        const int visibleThreshold = 10;
        static System.Collections.Generic.List<string> lstID = new List<string>();
        static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Android.Graphics.Bitmap>> lstIdAvatar = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Android.Graphics.Bitmap>>();
        int currentPage = 1;
        int totalPage = 1;
        /// <summary>
        /// Set by a touch scroll and cleared once the bottom is reached, so each touch gesture
        /// loads at most one page.
        /// </summary>
        bool userScrolled = false;
        int previousTotalItemCount = 0;
        int startingPageIndex = 0;
        bool loading = true;

        /// <summary>
        /// This is the same list instance the adapter was built with, so UpdateListView appends to
        /// it and then only needs to notify the adapter.
        /// </summary>
        List<JalvoNo.Droid.Code.Class.OrderClone> lst;

        TabLayout tabLayout;
        LayoutInflater _inflater;
        /// <summary>
        /// Holds the sub-order popup currently on screen, so a tap on a detail row can dismiss it.
        /// </summary>
        Dialog digtemp;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            try
            {
                _inflater = inflater;
                myActivity = (MainActivity)this.Activity;
                _rootView = inflater.Inflate(Resource.Layout.historyFragment2, null);


                ImageView imgMenuLeft = _rootView.FindViewById<ImageView>(Resource.Id.imgBack);
                imgMenuLeft.Click += ImgMenuLeft_Click;

                lstHistory = _rootView.FindViewById<ListView>(Resource.Id.lstHistory);
                lstHistory.SetOnScrollListener(this);

                empty = _rootView.FindViewById<TextView>(Resource.Id.empty);
                bottomLayout = _rootView.FindViewById<RelativeLayout>(Resource.Id.bottomLayout);

                var viewPager = _rootView.FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.viewpager);
                tabLayout = _rootView.FindViewById<TabLayout>(Resource.Id.tabLayout);
                // The pager adapter uses the activity's support fragment manager, and the tab
                // layout takes its tabs from the pager.
                HistoryContentAdapter pagerAdapter = new HistoryContentAdapter(_rootView.Context, myActivity.SupportFragmentManager);
                viewPager.Adapter = pagerAdapter;

                tabLayout.SetupWithViewPager(viewPager);
                // Switching tabs reloads the list from the local database, using the new tab's
                // position as the query type.
                tabLayout.TabSelected += TabLayout_TabSelected; ;

                SetData();
                Alnefen.Droid.Code.Class.CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", ex.ToString());
            }
            // Returns null when any setup step throws.
            return null;
        }
        
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                // Fills tab 0 straight from the local database, without waiting for the sync
                // started in SetData; exceptions are ignored.
                GetList(0);
            }
            catch (Exception e)
            {
            }
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            System.GC.Collect();
        }

        private async void SetData()
        {
            try
            {
                Alnefen.Droid.Code.Class.CmmDroidFunction.showProcessingDialog("", myActivity);
                Alnefen.DataProvider.ProviderOrder proOrder = new Alnefen.DataProvider.ProviderOrder();
                bool result = false;
                // The sync runs off the UI thread and its result is ignored; the list is reloaded
                // afterwards whether or not the sync succeeded.
                await Task.Run(() => { result = proOrder.UpdateOrder(true, 1000); });
                GetList(tabLayout.SelectedTabPosition);
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", ex.ToString());
            }
            finally
            {
                // Hides the dialog even when the sync or the reload throws.
                Alnefen.Droid.Code.Class.CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Builds the rows for one tab from top-level orders (ParentID IS NULL). Type 0 keeps
        /// statuses 0–3, newest StartDate first, and any other value keeps the remaining statuses,
        /// newest Modified first. Returns an empty list on any error.
        /// </summary>
        private List<JalvoNo.Droid.Code.Class.OrderClone> GetDataNew(int type)
        {
            List<JalvoNo.Droid.Code.Class.OrderClone> lstDuplicate = new List<JalvoNo.Droid.Code.Class.OrderClone>();
            try
            {
                // local db
                using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true))
                {
                List<JalvoNo.Droid.Code.Class.OrderClone> dataLocal;
                string add = "";
                if (type == 0)
                {
                    add = " AND Status IN (0, 1, 2, 3) ORDER BY StartDate DESC";
                }
                else
                {
                    add = " AND Status NOT IN (0, 1, 2, 3) ORDER BY Modified DESC";
                }

                string cmd = string.Format("SELECT * FROM BeanOrder WHERE ParentID IS NULL {0}", add);
                dataLocal = conn.Query<JalvoNo.Droid.Code.Class.OrderClone>(cmd);
                foreach (var item in dataLocal)
                {
                    // A parent with ServiceNum 1 is replaced by its child with the latest
                    // StartDate. For example, parent P with children dated day 2 and day 5 shows
                    // the day-5 child. The tab is decided by the parent's status, and the child's
                    // own status is not checked again.
                    if (item.ServiceNum == 1)
                    {
                        string cmdS = "SELECT * FROM BeanOrder WHERE ParentId = ? ORDER BY StartDate DESC";
                        List<JalvoNo.Droid.Code.Class.OrderClone> lstS = conn.Query<JalvoNo.Droid.Code.Class.OrderClone>(cmdS, item.ID).ToList();
                        if (lstS != null && lstS.Count > 0)
                            lstDuplicate.Add(lstS[0]);
                        else lstDuplicate.Add(item);
                    }
                    else lstDuplicate.Add(item);
                }
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", ex.ToString());
            }
            return lstDuplicate;
        }

        /// <summary>
        /// Reloads the list for a tab from the first page, so switching tabs always restarts paging
        /// at page 1.
        /// </summary>
        private async void GetList(int type)
        {
            try
            {
                currentPage = 1;
                lstTemp = GetDataNew(type);

                if (lstTemp != null && lstTemp.Count > 0)
                {
                    // Ceiling division: 23 rows gives (23+9)/10 = 3 pages, and the first page
                    // takes min(10, 23) = 10 rows.
                    totalPage = (lstTemp.Count + visibleThreshold - 1) / visibleThreshold;
                    int range = 0;
                    if (lstTemp.Count > visibleThreshold)
                        range = visibleThreshold;
                    else
                        range = lstTemp.Count;
                    lst = lstTemp.Skip(0).Take(range).ToList();

                    JalvoNo.Droid.Code.Adapter.HistoryAdapter2 adapter = null;
                    // The adapter is built on a background thread and receives the shared avatar
                    // caches, then is attached on the UI thread.
                    await Task.Run(() => { adapter = new Code.Adapter.HistoryAdapter2(lst, _rootView.Context, lstIdAvatar, lstID); });
                    lstHistory.Adapter = adapter;
                    adapter.NotifyDataSetChanged();
                    // Row taps forward the tapped list, position, status name and avatar to
                    // Adapter_Detail1.
                    adapter.ItemSelected += (saas, asd) =>
                    {
                        Adapter_Detail1(asd.lstB, asd.postion, asd.isPreioc, asd.statusName, asd.avatar, asd.ParentID);
                    };
                    lstHistory.Invalidate();
                    empty.Visibility = ViewStates.Invisible;
                }
                else
                {
                    // An empty result clears the adapter and shows the empty-state text.
                    lstHistory.Adapter = null;
                    empty.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", ex.ToString());
            }
        }

        /// <summary>
        /// Counts rows whose ParentId matches the order's ParentId, or its own ID when it has none.
        /// For a child order, the count therefore includes its siblings and itself.
        /// </summary>
        private int CountChild(Alnefen.Bean.BeanOrder parent)
        {
            int intRes = 0;
            using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true))
            {
            string query = "SELECT Count(*) AS intData1 FROM BeanOrder Where ParentId = ? ORDER BY Modified asc ";
            // First() throws if the count query returns no row.
            var cmt = conn.Query<Alnefen.Bean.BeanGetDataCommon>(query, string.IsNullOrEmpty(parent.ParentId) ? parent.ID : parent.ParentId).First();
            if (cmt != null)
                intRes = cmt.intData1;
            }
            return intRes;
        }
        /// <summary>
        /// Removes top-level orders that have fewer than two children, as counted by CountChild.
        /// </summary>
        private void RemoveParent(List<Alnefen.Bean.BeanOrder> lst)
        {

            for (int i = 0; i < lst.Count; i++)
            {
                if (string.IsNullOrEmpty(lst[i].ParentId))
                {
                    if (CountChild(lst[i]) < 2)
                        lst.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Removes every order that has a ParentId, matching rows by ID.
        /// </summary>
        private void RemoveChild(List<Alnefen.Bean.BeanOrder> lst)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                if (!string.IsNullOrEmpty(lst[i].ParentId))
                {
                    lst.RemoveAll(o => { return o.ID == lst[i].ID; });
                }
            }
        }
        /// <summary>
        /// Shows the popup view in a dialog without a title. The back button can cancel it, but a
        /// tap outside cannot. After Show, the window is sized to the full display in pixels and
        /// given a transparent background.
        /// </summary>
        private void SetPopupView(View viewSup, ImageView close)
        {
            if (viewSup != null)
            {
                Dialog dig = new Dialog(_rootView.Context);
                var window = dig.Window;
                dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dig.SetCanceledOnTouchOutside(false);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);
                var displayMetrics = Resources.DisplayMetrics;
                var windowLayoutParame = viewSup.LayoutParameters;

                dig.SetContentView(viewSup);
                dig.Show();
                var lp = window.Attributes;
                lp.Height = displayMetrics.HeightPixels;
                lp.Width = displayMetrics.WidthPixels;
                window.Attributes = lp;
                window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
                digtemp = dig;
                if (close != null)
                {
                    close.Click += (t, y) =>
                    {
                        DismissPopup(viewSup, dig);
                        digtemp = null;
                    };
                }
                // The activity handles touches on the popup view.
                viewSup.SetOnTouchListener(myActivity);

            }
        }
        /// <summary>
        /// Dismisses and disposes the dialog, then detaches the view from the container the dialog
        /// placed it in. A null dialog leaves the view untouched.
        /// </summary>
        private void DismissPopup(View viewSup, Dialog dig)
        {
            if (dig != null)
            {
                dig.Dismiss();
                dig.Dispose();
                var parent = viewSup.Parent as ViewGroup;
                if (parent != null)
                {
                    parent.RemoveView(viewSup);
                }
            }
        }


        /// <summary>
        /// Returns the parent row followed by its children, newest Modified first. For example, a
        /// parent with three children gives four rows with the parent at index 0. An empty list is
        /// returned when there are no children, the parent row is missing, or the query fails.
        /// </summary>
        private List<JalvoNo.Droid.Code.Class.OrderClone> LoadSupOrder(string parentID)
        {
            try
            {
                using (SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true))
                {

                string cmd = "SELECT* FROM BeanOrder Where ParentId = ? ORDER BY Modified desc";
                string cmdParent = "SELECT* FROM BeanOrder Where ID = ? ORDER BY Modified desc";
                List<JalvoNo.Droid.Code.Class.OrderClone> lsts = conn.Query<JalvoNo.Droid.Code.Class.OrderClone>(cmd, parentID);

                List<JalvoNo.Droid.Code.Class.OrderClone> lstP = conn.Query<JalvoNo.Droid.Code.Class.OrderClone>(cmdParent, parentID);

                int totalPage = (lsts.Count + visibleThreshold - 1) / visibleThreshold;

                if (lsts.Count > 0 && lstP.Count > 0)
                {
                    int range = 0;
                    if (lsts.Count > visibleThreshold)
                        range = visibleThreshold;
                    else
                        range = lsts.Count;
                    lsts.Insert(0, lstP[0]);
                    return lsts;
                }
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", ex.ToString());
            }
            return new List<JalvoNo.Droid.Code.Class.OrderClone>();
        }

        /// <summary>
        /// When isPreioc is set and the tapped order has a WorkerId, this opens the sub-order popup
        /// for that order's ID. Otherwise it gathers worker IDs and fetches their user records in
        /// the background. It opens ClosedOrdersFragment for statuses outside 0–3 and
        /// DetailServiceFragment for the rest, passing the first user as the main worker.
        /// </summary>
        private async void Adapter_Detail1(List<JalvoNo.Droid.Code.Class.OrderClone> lstB, int postion, bool isPreioc, string statusName, Bitmap avatar, string ParentID)
        {
            try
            {
                if (lstB != null && lstB.Count > 0)
                {
                    Alnefen.Bean.BeanOrder item = lstB[postion];
                    if (isPreioc && !string.IsNullOrEmpty(item.WorkerId))
                    { Adapter_preoicClick(item.ID); return; }
                    else
                    {
                        List<Alnefen.Bean.BeanUser> lstUser = new List<Alnefen.Bean.BeanUser>();
                        List<string> lst = new List<string>();
                        // ListWorkers is split only when it contains ';', and empty entries are
                        // kept, so "a;b;" gives "a", "b" and "". Otherwise the single WorkerId is
                        // used when it is set.
                        if (item.ListWorkers != null && item.ListWorkers.Contains(';'))
                        {
                            var lstTemp = item.ListWorkers.Split(';');
                            for (int i = 0; i < lstTemp.Length; i++)
                            {
                                lst.Add(lstTemp[i]);
                            }
                        }
                        else if (!string.IsNullOrEmpty(item.WorkerId))
                            lst.Add(item.WorkerId);

                        if (lst.Count > 0)
                        {
                            Alnefen.DataProvider.ProviderUser p = new Alnefen.DataProvider.ProviderUser();
                            Alnefen.Droid.Code.Class.CmmDroidFunction.showProcessingDialog("", myActivity, false);
                            await Task.Run(() => { lstUser = p.GetUsersInfo(lst); });
                            Alnefen.Droid.Code.Class.CmmDroidFunction.hideProcessingDialog();
                        }

                        if (lstUser != null && lstUser.Count > 0)
                        {
                            if (item.Status > 3 || item.Status < 0)
                            {
                                JalvoNo.Droid.Code.Fragment.ClosedOrdersFragment closeFragment = new JalvoNo.Droid.Code.Fragment.ClosedOrdersFragment(item, lstUser[0], statusName, avatar, lstUser);
                                myActivity.ShowFragment(FragmentManager, closeFragment, "closedOrders");
                            }
                            else
                            {
                                JalvoNo.Droid.Code.Fragment.DetailServiceFragment detailService = new JalvoNo.Droid.Code.Fragment.DetailServiceFragment(item, lstUser[0], 1, lstUser);
                                myActivity.ShowFragment(FragmentManager, detailService, "detailServices");
                            }
                        }
                        else
                        {
                            // When no user info comes back, the detail fragment opens with a null
                            // worker.
                            JalvoNo.Droid.Code.Fragment.DetailServiceFragment detailService = new JalvoNo.Droid.Code.Fragment.DetailServiceFragment(item, null, 1, lstUser);
                            myActivity.ShowFragment(FragmentManager, detailService, "detailServices");
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Alnefen.Class.CmmFunction.logErr(ex, "click chi tiết history", "");
            }
            finally
            {
                // Hides the processing dialog again, which covers an exception thrown while the
                // users were being fetched.
                Alnefen.Droid.Code.Class.CmmDroidFunction.hideProcessingDialog();
            }
        }
        /// <summary>
        /// Shows the bottom loading bar, waits one second, then appends the next page. With 23 rows
        /// on page 1 of 3, indexes 10–19 are added and the page becomes 2. The next call adds
        /// 20–22, because the loop also stops at lstTemp.Count. Exceptions are ignored.
        /// </summary>
        private async void UpdateListView()
        {
            try
            {
                bottomLayout.Visibility = ViewStates.Visible;
                await Task.Delay(1000);
                if (lstTemp.Count > 0 && currentPage < totalPage)
                {
                    startingPageIndex = (currentPage * visibleThreshold);
                    currentPage++;
                    int endingPageIndex = (currentPage * visibleThreshold);
                    for (int i = startingPageIndex; i < endingPageIndex && i < lstTemp.Count; i++)
                    {
                        lst.Add(lstTemp[i]);
                    }
                    (lstHistory.Adapter as JalvoNo.Droid.Code.Adapter.HistoryAdapter2)?.NotifyDataSetChanged();
                }
                bottomLayout.Visibility = ViewStates.Gone;
            }
            catch (Exception ex)
            {
            }
        }

        private void TabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            GetList(e.Tab.Position);
        }
        /// <summary>
        /// Opens a popup listing an order's parent and sub-orders from LoadSupOrder, and does
        /// nothing when that list is empty.
        /// </summary>
        private async void Adapter_preoicClick(string parentID)
        {
            try
            {
                var lsts = LoadSupOrder(parentID);
                if (lsts != null && lsts.Count > 0)
                {
                    Alnefen.Droid.Code.Class.CmmDroidFunction.showProcessingDialog("", myActivity);
                    View viewSup = _inflater.Inflate(Resource.Layout.itemHistoryList_popup, null);
                    ImageView close = viewSup.FindViewById<ImageView>(Resource.Id.close);
                    TextView emptySup = viewSup.FindViewById<TextView>(Resource.Id.emptySup);
                    ListView lstSupHistory = viewSup.FindViewById<ListView>(Resource.Id.lstSupHistory);

                    JalvoNo.Droid.Code.Adapter.HistorySupAdapter adapter = null;
                    await Task.Run(() => { adapter = new Code.Adapter.HistorySupAdapter(lsts, _rootView.Context, lstIdAvatar, lstID); });
                    lstSupHistory.Adapter = adapter;
                    adapter.NotifyDataSetChanged();
                    // Tapping a sub-order opens its detail with isPreioc false, so no popup opens
                    // inside the popup, and then closes the current popup through digtemp.
                    adapter.Detail += (saas, asd) =>
                    {
                        Adapter_Detail1(asd.lstB, asd.postion, false, asd.statusName, asd.avatar, "");
                        DismissPopup(viewSup, digtemp);
                    };
                    lstSupHistory.Invalidate();
                    if (lsts.Count > 0)
                    {
                        emptySup.Visibility = ViewStates.Invisible;
                    }
                    else
                    {
                        emptySup.Visibility = ViewStates.Visible;
                    }
                    SetPopupView(viewSup, close);
                }
            }
            catch (Exception e)
            {
            }
            finally {
                // Hides the processing dialog shown before the popup was built, including when
                // building it throws.
                Alnefen.Droid.Code.Class.CmmDroidFunction.hideProcessingDialog();
            }
        }
        private void ImgMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                // Returns to the fragment tagged "Main"; errors are ignored.
                myActivity.BackFragment("Main");
            }
            catch (Exception ex)
            {
            }
        }

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            // Loads more only when the last item is visible after a touch scroll; clearing the
            // flag first prevents repeated loads while the list stays at the bottom.
            if (userScrolled && (firstVisibleItem + visibleItemCount == totalItemCount))
            {
                userScrolled = false;
                UpdateListView();
            }
        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            // Only finger-driven scrolling arms paging, so scrolls from other sources do not load
            // pages.
            if (scrollState == ScrollState.TouchScroll)
            {
                userScrolled = true;
            }
        }
    }
}
