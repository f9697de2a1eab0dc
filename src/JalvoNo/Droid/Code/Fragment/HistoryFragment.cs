/*
 * Shows the order history from the local SQLite database in a list, five orders per page, with
 * checkbox filters by status, a date sort toggle, and row actions for detail, reorder and calling.
 * GetList loads every order into the shared lstTemp, computes the page count and returns the first
 * page. SetData binds a given list to a new HistoryAdapter and wires its events. The scroll
 * listener methods arm a flag on touch scrolling, and once the last row shows, UpdateListView
 * appends the next page of lstTemp to lst. Filters and the sort rebuild the shown list from
 * lstTemp or lst and call SetData again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Refractored.Controls;
using Alnefen.Droid.Code.Class;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Alnefen.Bean;
using System.Linq;
using Android.Content;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Adapter;
using Android.Util;

namespace JalvoNo.Droid.Code.Fragment
{
    public class HistoryFragment : Android.App.Fragment, AbsListView.IOnScrollListener
    {
        private ListView lstHistory;
        private MainActivity myActivity;
        private View _rootView;
        private TextView empty;
        /// <summary>
        /// The five filter checkboxes, kept so SetStadeCheck can leave exactly one of them checked.
        /// </summary>
        private List<CheckBox> lstBox;
        /// <summary>
        /// Static, so it is shared by all instances of the fragment; it is replaced on each GetList
        /// and SetData call and cleared in OnDestroyView.
        /// </summary>
        private static HistoryAdapter adapter;

        /// <summary>
        /// Orders currently bound to the adapter; UpdateListView appends pages to it and the sort
        /// reorders it.
        /// </summary>
        private List<BeanOrder> lst = new List<BeanOrder>();
        /// <summary>
        /// 1 means the next sort tap orders by StartDate ascending, and 2 means descending; it
        /// starts at 1 because GetList returns newest first.
        /// </summary>
        private int sortDateIndex = 1;

        /// <summary>
        /// visibleThreshold is the page size of 5 orders; currentPage counts pages already shown,
        /// and totalPage is set by GetList.
        /// </summary>
        private int previousTotalItemCount, visibleThreshold = 5, currentPage = 1, totalPage = 1;

        private int startingPageIndex;
        /// <summary>
        /// Set on a touch scroll and cleared once a page load starts, so one scroll gesture
        /// triggers at most one load.
        /// </summary>
        private bool userScrolled;
        private bool loading = true;

        /// <summary>
        /// Loading indicator shown at the bottom while UpdateListView adds the next page.
        /// </summary>
        private RelativeLayout bottomLayout;
        /// <summary>
        /// Full order list read from the database by GetList; it is static, so it outlives the view
        /// and is the source for filters and paging.
        /// </summary>
        private static List<BeanOrder> lstTemp = new List<BeanOrder>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        /// <summary>
        /// Inflates the layout, wires the filter checkboxes and the sort and menu buttons, and
        /// starts the first load; on any exception it logs and returns null.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.f_history, null);
                ImageView BtnLeft = _rootView.FindViewById<ImageView>(Resource.Id.ImgMenu);

                CheckBox CbkAll = _rootView.FindViewById<CheckBox>(Resource.Id.CbAll);
                // "All" starts checked and the four status boxes unchecked, matching the
                // unfiltered first load.
                CbkAll.Checked = true;
                CbkAll.Click += CbAllH_Click;

                CheckBox CbkCancel = _rootView.FindViewById<CheckBox>(Resource.Id.CbCancel);
                CbkCancel.Click += CbCancelH_Click;

                CheckBox CbkDone = _rootView.FindViewById<CheckBox>(Resource.Id.CbDone);
                CbkDone.Click += CbDoneH_Click;

                CheckBox CbkPending = _rootView.FindViewById<CheckBox>(Resource.Id.CbPending);
                CbkPending.Click += CbPending_Click;

                CheckBox CbkWorking = _rootView.FindViewById<CheckBox>(Resource.Id.CbWorking);
                CbkWorking.Click += CbWorking_Click;


                bottomLayout = (RelativeLayout)_rootView.FindViewById(Resource.Id.bottom_layout);

                lstBox = new List<CheckBox>();
                lstBox.Add(CbkAll);
                lstBox.Add(CbkCancel);
                lstBox.Add(CbkDone);
                lstBox.Add(CbkPending);
                lstBox.Add(CbkWorking);

                CbkDone.Checked = false;
                CbkCancel.Checked = false;
                CbkWorking.Checked = false;
                CbkPending.Checked = false;

                lstHistory = _rootView.FindViewById<ListView>(Resource.Id.LstHistory);

                // The fragment is its own scroll listener, which drives paging through OnScroll
                // and OnScrollStateChanged.
                lstHistory.SetOnScrollListener(this);

                ImageView BtnSort = _rootView.FindViewById<ImageView>(Resource.Id.BtnSortDate);
                empty = _rootView.FindViewById<TextView>(Resource.Id.empty);
                BtnSort.Click += BtnSortH_Click;
                // GetList runs first to fill lstTemp and the first page; SetData with isUpdate
                // true then syncs orders in the background and reads the list again.
                SetData(GetList(), true);
                BtnLeft.Click += ImgMenuLeft_Click;
                CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
            }
            catch (Exception ex)
            {
                Alnefen.Class.CmmFunction.logErr(ex, "HistoryFragment OnCreateView", "");
            }

            return null;
        }


        /// <summary>
        /// Shows only ACCEPTED orders taken from the full list lstTemp, not just the loaded page,
        /// and leaves this box as the only one checked.
        /// </summary>
        void CbPending_Click(object sender, EventArgs e)
        {
            CheckBox radio = sender as CheckBox;

            var ord = lstTemp.FindAll(o => o.Status == (int)BeanStatusCode.ACCEPTED).ToList();
            this.SetStadeCheck(radio);
            this.SetData(ord);

        }

        void CbDoneH_Click(object sender, EventArgs e)
        {
            CheckBox radio = sender as CheckBox;
            SetStadeCheck(radio);
            // The "done" filter matches job-confirmed, finished and auto-finished orders.
            var ord = lstTemp.FindAll(o => o.Status == (int)BeanStatusCode.JOB_CONFIRMED
                || o.Status == (int)BeanStatusCode.FINISHED || o.Status == (int)BeanStatusCode.FINISHED_AUTO).ToList();
            this.SetData(ord);
        }

        void CbCancelH_Click(object sender, EventArgs e)
        {
            CheckBox radio = sender as CheckBox;
            // Matches CANCELED plus several status codes given here as plain numbers.
            var ord = lstTemp.FindAll(o => o.Status == -2 || o.Status == (int)BeanStatusCode.CANCELED
               || o.Status == 7 || o.Status == 6 || o.Status == 8).ToList();
            this.SetStadeCheck(radio);
            this.SetData(ord);
        }

        void CbWorking_Click(object sender, EventArgs e)
        {
            CheckBox radio = sender as CheckBox;

            // Shows only CONFIRMED orders from the full list.
            var ord = lstTemp.FindAll(o => o.Status == (int)BeanStatusCode.CONFIRMED).ToList();
            this.SetStadeCheck(radio);
            this.SetData(ord);
        }

        void CbAllH_Click(object sender, EventArgs e)
        {
            CheckBox radio = sender as CheckBox;
            SetStadeCheck(radio);
            List<BeanOrder> ord = new List<BeanOrder>();
            // Rebinds the whole of lstTemp, so every loaded order is shown, not only the first
            // page.
            this.SetData(lstTemp);
        }

        /// <summary>
        /// Starts a new order from the chosen one: only the fields listed below are copied into a
        /// fresh BeanOrder, which is then opened in OrderService1Fragment.
        /// </summary>
        private void Adapter_ReOrders(object sender, HistoryAdapter.ReOrderEventArgs args)
        {
            BeanOrder ord1 = args.Order as BeanOrder;
            BeanOrder order = new BeanOrder();
            order.Address = ord1.Address;
            order.StartDate = ord1.StartDate;
            order.WeekDays = ord1.WeekDays;
            order.ServiceId = ord1.ServiceId;
            order.PriceService = ord1.PriceService;
            order.CostManage = ord1.CostManage;
            order.CostTransport = ord1.CostTransport;
            order.ServiceCateTitle = ord1.ServiceCateTitle;
            order.ServiceTitle = ord1.ServiceTitle;
            order.Price = ord1.Price;
            order.CustomerId = ord1.CustomerId;
            order.ProvinceId = ord1.ProvinceId;
            order.AdLat = ord1.AdLat;
            order.PersonNum = ord1.PersonNum;
            order.AdLong = ord1.AdLong;
            // Replaces the StartDate copied above with default(DateTime), so the new order does
            // not reuse the old date.
            order.StartDate = new DateTime();
            OrderService1Fragment f = new OrderService1Fragment(order, CmmDroidFunction.GetServices(ord1.ServiceId), null, true, false, null);
            myActivity.ShowFragment(this.FragmentManager, f, "orderService1", 0);
        }

        /// <summary>
        /// Toggles the shown list between StartDate orders. After GetList returns newest first, the
        /// first tap sorts ascending and sets sortDateIndex to 2, and the next tap sorts descending
        /// and sets it back to 1. The button is disabled while sorting and re-enabled in finally,
        /// and exceptions are swallowed. An empty or null lst leaves everything as it is.
        /// </summary>
        private void BtnSortH_Click(object sender, EventArgs e)
        {
            ImageView img = sender as Android.Widget.ImageView;
            img.Enabled = false;
            try
            {
                if (lst != null && lst.Count > 0)
                {
                    if (sortDateIndex == 1)
                    {
                        lst = lst.OrderBy(o => o.StartDate.Value).ToList();
                        this.SetData(lst);
                        sortDateIndex = 2;
                    }
                    else
                    {
                        lst = lst.OrderByDescending(o => o.StartDate.Value).ToList();
                        this.SetData(lst);
                        sortDateIndex = 1;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                img.Enabled = true;
            }
        }

        /// <summary>
        /// Resets the sort state and drops view references; the static lstTemp is kept.
        /// </summary>
        public override void OnDestroyView()
        {
            sortDateIndex = 1;
            lstBox = null;
            lst = null;
            adapter = null;
            myActivity = null;
            _rootView = null;
            base.OnDestroyView();
        }

        /// <summary>
        /// Binds ord to the list. With isUpdate set, it first runs ProviderOrder.UpdateOrder on a
        /// worker thread and then replaces ord with the fresh first page from GetList. A processing
        /// dialog covers the whole call and is hidden in finally, including on failure.
        /// </summary>
        private async void SetData(List<BeanOrder> ord, bool isUpdate = false)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                ProviderOrder proOrder = new ProviderOrder();
                bool result = false;
                await Task.Run(() =>
                {
                    if (isUpdate)
                    {
                        result = proOrder.UpdateOrder(true, 1000);
                    }
                });
                if (isUpdate)
                    ord = GetList();
                // A copy is bound, so later paging and sorting change lst and not the caller's
                // list, such as lstTemp when "All" is chosen.
                lst = new List<BeanOrder>(ord);
                adapter = new HistoryAdapter(lst, _rootView.Context);
                if (adapter != null)
                {
                    this.lstHistory.Adapter = adapter;
                    adapter.NotifyDataSetChanged();
                    // Removing each handler before adding it keeps a handler from being attached
                    // twice to the same adapter.
                    adapter.Detail -= Adapter_Detail;
                    adapter.Detail += Adapter_Detail;
                    adapter.ReOrders -= Adapter_ReOrders;
                    adapter.ReOrders += Adapter_ReOrders;
                    adapter.CallPhone -= Adapter_CallPhone;
                    adapter.CallPhone += Adapter_CallPhone;
                }
                else
                {
                    adapter.NotifyDataSetChanged();
                    this.lstHistory.Adapter = adapter;
                    this.lstHistory.Invalidate();
                }
                // The empty-state text shows only when the bound list has no orders.
                if (ord.Count > 0)
                {
                    empty.Visibility = Android.Views.ViewStates.Invisible;
                }
                else
                {
                    empty.Visibility = Android.Views.ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                Alnefen.Class.CmmFunction.logErr(ex, "HistoryFragment SetData", "");
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Opens the dialer with the number filled in; ActionDial does not place the call itself.
        /// </summary>
        private void Adapter_CallPhone(object sender, HistoryAdapter.CallEventArgs args)
        {
            var uri = Android.Net.Uri.Parse("tel:" + args.phone);
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionDial, uri);
            myActivity.StartActivity(intent);
        }

        /// <summary>
        /// Opens the detail screen for the tapped row. It reads the order at args.postion from
        /// args.lstB, fetches its worker by WorkerId on a worker thread, and shows
        /// DetailServiceFragment only if a user came back.
        /// </summary>
        private async void Adapter_Detail(object sender, HistoryAdapter.DialogEventArgs args)
        {
            try
            {
                if (args.lstB != null && args.lstB.Count > 0)
                {
                    CmmDroidFunction.showProcessingDialog("", myActivity, false);
                    BeanOrder order = args.lstB[args.postion];
                    BeanUser user = null;
                    ProviderUser p = new ProviderUser();
                    List<string> lst = new List<string>();
                    lst.Add(order.WorkerId);
                    await Task.Run(() =>
                    {
                        // Takes the first result, since only one id is requested.
                        user = p.GetUsersInfo(lst)[0];
                    });

                    if (user != null)
                    {
                        DetailServiceFragment detailService = new DetailServiceFragment(order, user, 1, null);
                        myActivity.ShowFragment(this.FragmentManager, detailService, "detailServices", 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Alnefen.Class.CmmFunction.logErr(ex, "click chi tiết history", "");
            }
            finally
            {
                Alnefen.Droid.Code.Class.CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Syncs orders through UpdateOrder on a worker thread behind a processing dialog; the
        /// result is not used here and the list is not rebound.
        /// </summary>
        private async void RefreshOrder()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("please wait ...", this.Activity, false);
                ProviderOrder proOrder = new ProviderOrder();
                bool result = false;
                await Task.Run(() =>
                {
                    result = proOrder.UpdateOrder(true, 1000);
                });
            }
            catch (Exception ex)
            {
                Alnefen.Class.CmmFunction.logErr(ex, "Lỗi làm mới Order trong menu", "");
            }
            finally
            {
                Alnefen.Droid.Code.Class.CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Runs the same sync as RefreshOrder, but on the calling thread and with no dialog.
        /// </summary>
        private void RefreshOrder2()
        {
            try
            {
                Alnefen.DataProvider.ProviderOrder proOrder = new ProviderOrder();
                proOrder.UpdateOrder(true, 1000);
            }
            catch (Exception ex)
            {
                Alnefen.Class.CmmFunction.logErr(ex, "Lỗi làm mới Order trong menu", "");
            }
        }

        private void ImgMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.OpenDawer();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Reads every BeanOrder row, newest StartDate first, into lstTemp and returns the first
        /// page. totalPage is a ceiling division by the page size: 12 orders give (12 + 4) / 5 = 3
        /// pages. The first page holds min(count, 5) orders. It also builds an adapter on that page
        /// and sets the empty-state text, so _rootView and empty must already be set.
        /// </summary>
        private List<BeanOrder> GetList()
        {
            using (var db = new SQLite.SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true))
            {
                var queryAddRole = "SELECT * FROM BeanOrder  ORDER BY StartDate desc ";
                lstTemp = db.Query<BeanOrder>(queryAddRole);
            }

            totalPage = (lstTemp.Count + visibleThreshold - 1) / visibleThreshold;
            lst = new List<BeanOrder>();

            if (lstTemp.Count > 0)
            {
                int take = 0;
                if (lstTemp.Count > visibleThreshold)
                {
                    take = visibleThreshold;
                }
                else
                {
                    take = lstTemp.Count;
                }
                lst = lstTemp.Skip(0).Take(take).ToList<BeanOrder>();
            }
            adapter = new HistoryAdapter(lst, _rootView.Context);

            if (lst.Count > 0)
            {
                empty.Visibility = Android.Views.ViewStates.Invisible;
            }
            else
            {
                empty.Visibility = Android.Views.ViewStates.Visible;
            }
            return lst;
        }

        /// <summary>
        /// Makes the filter checkboxes act as a radio group: the box with cbk's Id is checked and
        /// every other box is unchecked.
        /// </summary>
        private void SetStadeCheck(CheckBox cbk)
        {
            if (lstBox != null && lstBox.Count > 0)
            {
                foreach (CheckBox rd in lstBox)
                {
                    if (rd.Id == cbk.Id)
                    {
                        rd.Checked = true;
                    }
                    else
                    {
                        rd.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the next page when the user has touch-scrolled and the last row is on screen. For
        /// example, firstVisibleItem 2 plus visibleItemCount 3 equals totalItemCount 5. Clearing
        /// userScrolled first stops repeated scroll callbacks from starting more loads.
        /// </summary>
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            if (userScrolled && (firstVisibleItem + visibleItemCount == totalItemCount))
            {
                userScrolled = false;
                UpdateListView();

            }
        }

        /// <summary>
        /// Appends the next page of lstTemp to lst after a one-second delay, with the bottom
        /// indicator shown. With 12 orders and totalPage 3, a call from currentPage 1 adds indices
        /// 5 to 9 and moves to page 2. The next call adds 10 and 11, where it is stopped by
        /// lstTemp.Count. At page 3 nothing is added. Errors are swallowed.
        /// </summary>
        async void UpdateListView()
        {
            try
            {
                bottomLayout.Visibility = ViewStates.Visible;
                await Task.Delay(1000);
                if (lstTemp.Count > 0)
                {
                    if (currentPage < totalPage)
                    {
                        startingPageIndex = currentPage * visibleThreshold;

                        currentPage++;

                        int endingPageIndex = currentPage * visibleThreshold;

                        for (int i = startingPageIndex; i < endingPageIndex && i < lstTemp.Count; i++)
                            lst.Add(lstTemp[i]);
                        // Redraws the list now that lst has grown.
                        adapter.NotifyDataSetChanged();
                    }
                }
                bottomLayout.Visibility = ViewStates.Gone;
            }

            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Only a touch scroll arms userScrolled, so paging waits until the user drags the list.
        /// </summary>
        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            if (scrollState == ScrollState.TouchScroll)
            {
                userScrolled = true;
            }
        }
    }

}
