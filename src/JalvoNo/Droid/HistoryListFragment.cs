/*
 * Shows the locally stored orders as a list that grows five rows at a time while the user scrolls.
 * GetList reads either the active orders (Status 1 or 2) or the remaining ones (any Status other
 * than 0, 1 and 2) from the SQLite table BeanOrder into lstTemp. It copies the first page into lst
 * and binds lst to a HistoryAdapter2 on the UI thread. OnScrollStateChanged and OnScroll together
 * detect a touch scroll that reaches the bottom, and UpdateListView then appends the next page
 * from lstTemp to lst. lst, lstTemp, currentPage and totalPage are therefore shared state that
 * GetList sets up before any paging.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Alnefen.DataProvider;
using Alnefen.Class;
using Android.OS;
using Android.Gms.Location.Places;
using Android.Widget;
using Android.Content;
using JalvoNo.Droid.Code.Adapter;
using Android.Runtime;
using SQLite;
using Android.Support.V4.App;
using Android.Views;
using Android.Support.V7.App;
using Android.Gms.Location.Places.UI;
using Android.Support.V7.Widget;
using Android.Graphics;
using Alnefen.Bean;
using System.Threading.Tasks;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Class;

namespace JalvoNo.Droid
{
    public class HistoryListFragment : Android.Support.V4.App.Fragment, Android.Widget.AbsListView.IOnScrollListener
    {
        /// <summary>
        /// Rows currently handed to the adapter; UpdateListView appends to this same list, so the
        /// adapter shows new rows after NotifyDataSetChanged.
        /// </summary>
        List<OrderClone> lst = new List<OrderClone>();
        int previousTotalItemCount = 0;
        int startingPageIndex = 0;
        /// <summary>
        /// Used as the page size: the first page and each later page add at most this many rows.
        /// </summary>
        int visibleThreshold = 5;
        JalvoNo.Droid.Code.Adapter.HistoryAdapter2 adapter;
        /// <summary>
        /// One-based count of pages already shown; totalPage is recomputed by GetList from lstTemp.
        /// </summary>
        int currentPage = 1;
        int totalPage = 1;
        MainActivity myActivity;
        ListView lstHistory;
        View _rootView;
        TextView empty;
        bool loading = true;
        /// <summary>
        /// Full query result that each page is copied from.
        /// </summary>
        List<OrderClone> lstTemp = new List<OrderClone>();
        int _Type;
        /// <summary>
        /// Set only when a finger-driven scroll starts and cleared when a load starts, so repeated
        /// OnScroll callbacks at the bottom start at most one load per touch scroll.
        /// </summary>
        bool userScrolled = false;
        RelativeLayout bottomLayout;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps the current _Type when the bundle has no Type key.
            if (Arguments != null)
            {
                _Type = Arguments.GetInt("Type", _Type);
            }
        }

        internal static Android.Support.V4.App.Fragment NewInstance(int v1, string v2)
        {
            // Only v1 is used, as the list type.
            HistoryListFragment pageViewFragment = new HistoryListFragment(v1);
            return pageViewFragment;
        }

        public HistoryListFragment()
        {
        }

        public HistoryListFragment(int Type)
        {
            _Type = Type;
            // Storing the type in Arguments lets it survive recreation, where the system calls the
            // parameterless constructor and OnCreate reads the bundle back.
            Bundle args = new Bundle();
            args.PutInt("Type", Type);
            Arguments = args;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                // Inflated without a parent; the fragment manager attaches the returned view.
                _rootView = inflater.Inflate(Resource.Layout.historylistfragment, null);
                return _rootView;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "HistoryListFragment OnCreateView", "");
            }
            // Reached only after an exception was logged, leaving the fragment without a view.
            return null;

        }




        List<OrderClone> GetList()
        {
            SQLiteConnection conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
            string sql = "";
            // _Type 0 selects orders with Status 1 or 2; any other value selects orders whose
            // Status is none of 0, 1 and 2, so Status 0 rows appear in neither list.
            if (_Type == 0)
            {
                sql = "SELECT * FROM BeanOrder Where [Status] = 1 or [Status] = 2  ORDER BY StartDate desc ";
            }
            else
            {
                sql = "SELECT * FROM BeanOrder Where [Status] != 1 and [Status] != 2 and [Status] != 0 ORDER BY StartDate desc ";
            }
            try
            {
                // The finally block disposes the connection even if the query throws.
                lstTemp = conn.Query<OrderClone>(sql, new object[0]);
            }
            finally
            {
                conn.Dispose();
            }
            // Ceiling division by the page size: 12 rows give (12 + 4) / 5 = 3 pages, and 0 rows
            // give 0 pages.
            totalPage = (lstTemp.Count + visibleThreshold - 1) / visibleThreshold;
            if (lstTemp.Count > 0)
            {
                int size = 0;
                // The first page holds min(count, 5) rows, so 3 rows give size 3; when lstTemp is
                // empty, lst keeps its previous contents.
                if (lstTemp.Count > visibleThreshold)
                {
                    size = visibleThreshold;
                }
                else
                {
                    size = lstTemp.Count;
                }
                lst = lstTemp.Skip(0).Take(size).ToList();
            }
            // The adapter is replaced on the UI thread, because view changes must happen there.
            myActivity.RunOnUiThread(() =>
            {
                adapter = new Code.Adapter.HistoryAdapter2(lst, _rootView.Context);
                lstHistory.Adapter = adapter;
                adapter.NotifyDataSetChanged();

                lstHistory.Invalidate();
            });
            // The empty label is shown only when the first page has no rows.
            if (lst.Count > 0)
            {
                empty.Visibility = ViewStates.Invisible;
            }
            else
            {
                empty.Visibility = ViewStates.Visible;
            }
            return lst;
        }

        void SetData(List<BeanOrder> ord, bool isUpdate = false)
        {
            try
            {
                ProviderOrder pro = new ProviderOrder();
                bool result = false;
                // Asks ProviderOrder to update orders with the arguments true and 1000, then sets
                // the empty label from the count of ord.
                result = pro.UpdateOrder(true, 1000);
                if (ord.Count > 0)
                {
                    empty.Visibility = ViewStates.Invisible;
                }
                else
                {
                    empty.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception e)
            {
            }
        }

        private async void UpdateListView()
        {
            try
            {
                bottomLayout.Visibility = ViewStates.Visible;
                // The bottom progress layout stays visible for one second before any rows are
                // added.
                await Task.Delay(1000);
                if (lstTemp.Count > 0 && currentPage < totalPage)
                {
                    // Example with 12 rows: from page 1, start is 5, page becomes 2 and the end is
                    // min(10, 12) = 10, adding rows 5 to 9. The next call starts at 10, reaches
                    // page 3 and ends at 12, adding rows 10 and 11; then currentPage equals
                    // totalPage and nothing more loads.
                    startingPageIndex = currentPage * visibleThreshold;
                    currentPage += 1;
                    var total = 0;
                    total = Math.Min(currentPage * visibleThreshold, lstTemp.Count);
                    for (int i = startingPageIndex; i < total; i++)
                    {
                        lst.Add(lstTemp[i]);
                    }
                    adapter.NotifyDataSetChanged();
                }

                bottomLayout.Visibility = ViewStates.Gone;
            }
            catch (Exception error)
            {
            }
        }


        public override void OnDestroyView()
        {
            // Drops references to the list, the activity and the views so the destroyed view
            // hierarchy is not kept alive.
            lst = null;
            myActivity = null;
            _rootView = null;
            bottomLayout = null;
            base.OnDestroyView();
        }

        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            // The last row is visible when the first visible index plus the visible count equals
            // the total count.
            if (userScrolled && (firstVisibleItem + visibleItemCount == totalItemCount))
            {
                // Cleared before the load starts, so further callbacks during the same scroll do
                // not start another load.
                userScrolled = false;
                UpdateListView();
            }
        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            // Only the start of a finger-driven scroll arms the bottom check.
            if (scrollState == ScrollState.TouchScroll)
            {
                userScrolled = true;
            }
        }


    }
}
