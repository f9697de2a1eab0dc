/*
 * Runs the favorites screen: a list of favorites read from a local SQLite database, with a row of
 * tabs built from top-level service categories that filters the list. OnCreateView loads the
 * categories, wires the pager and tabs, and starts a background sync of BeanFavorite master data.
 * OnViewCreated then fills the list from the local table at once, and the sync fills it again when
 * it finishes. Picking a tab rebuilds the list for that category's children, or shows the
 * unfiltered list for the leading entry with ID 0. Tapping an entry's detail looks that user up
 * and opens a profile screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Adapter;
using Alnefen.Droid.Code.Class;
using Alnefen.Class;
using SQLite;
using static Android.Support.V4.View.ViewPager;
using TabLayout = Android.Support.Design.Widget.TabLayout;
using ViewPager = Android.Support.V4.View.ViewPager;

namespace JalvoNo.Droid.Code.Fragment
{
    public class FavoriteFragment : Android.App.Fragment, AbsListView.IOnScrollListener
    {
        /// <summary>
        /// Static, so this one list object is shared by every FavoriteFragment instance and handed
        /// to every FavotiteAdapter built here; nothing in this class adds to it.
        /// </summary>
        private static List<string> lstIDF = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Static like the list above, and likewise passed unchanged into each new adapter, so
        /// whatever the adapters store in it outlives a single fragment instance.
        /// </summary>
        private static List<KeyValuePair<string, Bitmap>> lstIdAvatarF = new List<KeyValuePair<string, Bitmap>>();
        private RelativeLayout bottomLayout;
        private TextView empty;
        private ListView lstFarvorite;
        private MainActivity myActivity;
        private View _rootView;
        /// <summary>
        /// Tab categories in tab order, with the synthetic "all" entry at index 0, so a tab's
        /// Position indexes straight into this list.
        /// </summary>
        private List<BeanServiceCategory> lstSer = new List<BeanServiceCategory>();

        /// <summary>
        /// The fragment registers itself as the list's scroll listener, so both interface methods
        /// must exist even though they do nothing.
        /// </summary>
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// On any exception the error is logged and null is returned instead of a view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                // The cast throws if the host is not a MainActivity; the catch below turns that
                // into a null view.
                myActivity = (MainActivity) Activity;

                _rootView = inflater.Inflate(Resource.Layout.favorite, null);

                var ImgMenuLeft = _rootView.FindViewById<ImageView>(Resource.Id.ImgMenuLeft);
                ImgMenuLeft.Click += ImgMenuLeft_Click;

                lstFarvorite = _rootView.FindViewById<ListView>(Resource.Id.lstFarvorite);
                lstFarvorite.SetOnScrollListener(this);
                
                empty = _rootView.FindViewById<TextView>(Resource.Id.empty);

                // Must run before the pager adapter is built and before any tab event, because
                // both index into lstSer.
                lstSer = GetListServices();
                bottomLayout = (RelativeLayout)_rootView.FindViewById(Resource.Id.bottomLayout);
                var viewPager = _rootView.FindViewById<ViewPager>(Resource.Id.viewpager);
                var tabLayout = _rootView.FindViewById<TabLayout>(Resource.Id.tab_layout);

                var contentAdapter = new FavContentAdapter(_rootView.Context, myActivity.SupportFragmentManager, lstSer);
                viewPager.Adapter = contentAdapter;
                // Keeps two pages on each side of the current one alive instead of recreating them
                // on swipe.
                viewPager.OffscreenPageLimit = 2;
                tabLayout.SetupWithViewPager(viewPager);
                tabLayout.TabSelected += TabLayout_TabSelected;
                // Starts the sync without waiting; the GetList call in OnViewCreated shows cached
                // rows while this is still running.
                getWokerFavData();

                CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Fills the list from local data right after the view exists; failures are ignored here,
        /// and GetList logs its own.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                GetList();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Drops view references; a GetList queued by the sync after this fails on the null view
        /// and is logged inside GetList.
        /// </summary>
        public override void OnDestroyView()
        {
            lstFarvorite = null;
            myActivity = null;
            _rootView = null;
            base.OnDestroyView();
        }

        /// <summary>
        /// Shows a processing dialog, runs the master-data sync on a worker thread, then rebuilds
        /// the list on the UI thread. An exception from the sync is rethrown at the await, caught
        /// below, and the dialog is hidden there.
        /// </summary>
        private async void getWokerFavData()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                await Task.Run(() =>
                {
                    new ProviderBase().UpdateMasterData<BeanFavorite>(null, true, 1000, false);

                    // GetList touches views, so it is posted to the UI thread, and the dialog is
                    // hidden only after the list is rebuilt.
                    myActivity.RunOnUiThread(() =>
                    {
                        GetList();

                        CmmDroidFunction.hideProcessingDialog();
                    });
                });
            }
            catch (Exception ex)
            {
                CmmDroidFunction.hideProcessingDialog();
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }

        #region Get List Favorite

        /// <summary>
        /// Reads every favorite with FlgDel 0 and replaces the list's adapter with a new one. With
        /// no rows, the empty label becomes visible.
        /// </summary>
        private void GetList()
        {
            try
            {
                var lstFav = new List<BeanFavorite>();
                var sql = "";

                sql = "SELECT * FROM BeanFavorite Where FlgDel = 0";
                using (var db = new SQLiteConnection(CmmVariable.M_DataPath))
                {
                    lstFav = db.Query<BeanFavorite>(sql);
                }

                FavotiteAdapter adapter = null;

                adapter = new FavotiteAdapter(lstFav, _rootView.Context, lstIdAvatarF, lstIDF);
                if (adapter != null)
                {
                    lstFarvorite.Adapter = adapter;
                    // Each call creates a new adapter, so the detail handler is attached once per
                    // adapter instance.
                    adapter.Detail += Adapter_Detail;
                    adapter.NotifyDataSetChanged();
                    lstFarvorite.Invalidate();
                }
                else
                {
                    lstFarvorite.Adapter = null;
                }

                // Invisible rather than Gone, so the label keeps its place in the layout when
                // hidden.
                if (lstFav.Count > 0)
                    empty.Visibility = ViewStates.Invisible;
                else
                    empty.Visibility = ViewStates.Visible;
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }

        /// <summary>
        /// GetUsersInfo takes a list, so the single userID is wrapped in one. Only the first user
        /// returned is shown; a null or empty result does nothing.
        /// </summary>
        private async void Adapter_Detail(object sender, FavotiteAdapter.DialogEventArgs args)
        {
            try
            {
                var lst = new List<string>();
                lst.Add(args.userID);
                var worker = new BeanUser();
                ProfileWorkerFragment fragment = null;

                var pro = new ProviderUser();
                var lstUser = new List<BeanUser>();

                await Task.Run(() =>
                {
                    lstUser = pro.GetUsersInfo(lst);
                });

                if (lstUser != null && lstUser.Count > 0)
                {
                    fragment = new ProfileWorkerFragment(lstUser[0]);
                    if (fragment != null)
                    {
                        myActivity.ShowFragment(FragmentManager, fragment, "profileWorker", 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }

        /// <summary>
        /// Returns active (Status 0) top-level (ParentCategoryId 0) categories sorted by Order,
        /// with a synthetic "all" category of ID 0 put in front. For example, rows A (ID 5) and B
        /// (ID 7) give [all(0), A, B], so tab 2 is B.
        /// </summary>
        private List<BeanServiceCategory> GetListServices()
        {
            var sql = "SELECT * FROM BeanServiceCategory where ParentCategoryId = 0 AND Status = 0 Order By [Order] ASC";
            List<BeanServiceCategory> lstServices;
            using (var db = new SQLiteConnection(CmmVariable.M_DataPath))
            {
                lstServices = db.Query<BeanServiceCategory>(sql);
            }

            var temp = new BeanServiceCategory();
            temp.ID = 0;
            temp.Title = "Tất cả";
            temp.TitleHome = "Tất cả";
            temp.TitleEN = $"All";

            lstServices.Insert(0,temp);
            return lstServices;
        }
        #endregion

        #region Back button

        private void ImgMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.BackFragment("Main");
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    
        /// <summary>
        /// For a real category, loads its active child categories and keeps favorites whose
        /// ServiceCates text contains any child ID. If the category has no children, the list and
        /// empty label stay as they were. Any exception clears the list and shows the empty label.
        /// </summary>
        private async void TabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            SQLiteConnection db = null;
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                if (lstSer[e.Tab.Position].ID != 0)
                {
                    db = new SQLiteConnection(CmmVariable.M_DataPath);
                    var sql = "SELECT * FROM BeanServiceCategory where ParentCategoryId = ? AND Status = 0 ";
                    var lstChild = db.Query<BeanServiceCategory>(sql, lstSer[e.Tab.Position].ID);

                    if (lstChild != null && lstChild.Count > 0)
                    {
                        // Child IDs as strings, because they are matched against the ServiceCates
                        // text.
                        string[] ids = lstChild.Select(i => i.ID.ToString()).ToArray();
                        var lstFav = new List<BeanFavorite>();

                        for (int j = 0; j < ids.Length; j++)
                        {
                            // The same query runs once per child ID; only the ID test in the loop
                            // below differs between passes. The false parameter matches the FlgDel
                            // = 0 rows that GetList reads.
                            sql = "SELECT * FROM BeanFavorite Where FlgDel = ?";
                            var temp = db.Query<BeanFavorite>(sql, false);

                            if (temp != null && temp.Count > 0)
                            {
                                foreach (var cus in temp)
                                {
                                    // Contains is a plain substring test on ServiceCates. The
                                    // FavoriteId check keeps a favorite that matches two children
                                    // from being added twice.
                                    if (!lstFav.Any(cus1 => cus1.FavoriteId == cus.FavoriteId) && cus.ServiceCates.Contains(ids[j]))
                                    {
                                        lstFav.Add(cus);
                                    }
                                }
                            }
                        }

                        FavotiteAdapter adapter = null;
                        // Only the adapter construction runs on a worker thread; assigning it to
                        // the ListView happens back on the UI thread after the await.
                        await System.Threading.Tasks.Task.Run(() =>
                        {
                            adapter = new FavotiteAdapter(lstFav, _rootView.Context, lstIdAvatarF, lstIDF);
                        });

                        if (adapter != null)
                        {
                            lstFarvorite.Adapter = adapter;
                            adapter.Detail += Adapter_Detail;
                            adapter.NotifyDataSetChanged();
                            lstFarvorite.Invalidate();
                        }
                        else
                        {
                            lstFarvorite.Adapter = null;
                        }

                        if (lstFav.Count > 0)
                            empty.Visibility = ViewStates.Invisible;
                        else
                            empty.Visibility = ViewStates.Visible;
                    }
                }
                else
                {
                    // ID 0 is the synthetic "all" tab, so the unfiltered list is rebuilt.
                    GetList();
                }
            }
            catch (Exception ex)
            {
                lstFarvorite.Adapter = null;
                empty.Visibility = ViewStates.Visible;
            }
            finally
            {
            // The connection is opened only for non-zero categories, hence the null-conditional
            // dispose; the dialog is hidden on every path.
            db?.Dispose();
            CmmDroidFunction.hideProcessingDialog();
            }
        }
    }
}
