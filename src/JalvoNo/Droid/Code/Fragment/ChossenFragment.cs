/*
 * Lists the services that belong to the subcategories of one service category, with a second grid
 * of those subcategories plus an "All" entry used as a filter. The constructor keeps its arguments
 * in fields and also writes them into the Arguments bundle. When the system recreates the fragment
 * with the parameterless constructor, OnCreate restores them from there. OnViewCreated sets the
 * title and calls LoadData. LoadData queries subcategories from the local SQLite file, optionally
 * narrows them to the supplied list, loads their services into lst and wires both adapters.
 * Choosing a filter rebuilds the service adapter through SetFilter and records lstShown. Tapping a
 * service builds a BeanOrder from its prices and opens DescriptionServiceFragment.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Adapter;
using System.Collections.Generic;
using SQLite;
using Alnefen.Class;
using System.Linq;
using System;
using JalvoNo.Droid.Code.Class;
using Alnefen.Droid.Code.Class;
using Android.Support.V7.Widget;
using BeanOrder = Alnefen.Bean.BeanOrder;
using BeanService = Alnefen.Bean.BeanService;
using BeanServiceCategory = Alnefen.Bean.BeanServiceCategory;

namespace JalvoNo.Droid.Code.Fragment
{
    public class ChossenFragment : Android.App.Fragment, CompoundButton.IOnCheckedChangeListener
    {
        MainActivity myActivity;
        Android.Views.View _rootView;
        BeanServiceCategory beanServiceCategory;
        /// <summary>
        /// lst holds every service returned by the last GetListServices query, and lstShown holds
        /// the subset currently bound to the grid; OnItemClick maps a tapped position through
        /// lstShown, or through lst when no filter has been applied.
        /// </summary>
        List<BeanService> lst;
        List<BeanService> lstShown;
        List<BeanServiceCategory> m_lstServiceCate;

        /// <summary>
        /// These three values are only passed on: when justOne is set, dt becomes the order's
        /// StartDate, and justOneID goes to DescriptionServiceFragment.
        /// </summary>
        bool justOne;
        string justOneID;
        System.DateTime dt;

        public ChossenFragment()
        {
        }

        /// <summary>
        /// The default startdate is default(DateTime), so 0 ticks are stored. A null lst is
        /// serialized as JSON "null", which OnCreate turns back into null.
        /// </summary>
        public ChossenFragment(BeanServiceCategory beanServiceCategory, bool _isJustOne = false, string _justOneID = null, System.DateTime startdate = new System.DateTime(), List<BeanServiceCategory> lst=null)
        {
            this.beanServiceCategory = beanServiceCategory;
            justOne = _isJustOne;
            justOneID = _justOneID;
            this.dt = startdate;
            this.m_lst = lst;
            // Mirrors every constructor argument into the bundle, because a fragment the system
            // restores is built with the parameterless constructor and keeps only Arguments.
            Arguments = new Bundle();
            Arguments.PutString("category", Newtonsoft.Json.JsonConvert.SerializeObject(beanServiceCategory));
            Arguments.PutBoolean("justOne", _isJustOne);
            Arguments.PutString("justOneID", _justOneID);
            Arguments.PutLong("startdate", startdate.Ticks);
            Arguments.PutString("lst", Newtonsoft.Json.JsonConvert.SerializeObject(lst));
        }

        int parentchossenID;
        List<BeanServiceCategory> m_lst;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Restores from the bundle only when the fields are empty, which happens when the
            // instance came from the parameterless constructor.
            if (beanServiceCategory == null && Arguments != null)
            {
                beanServiceCategory = Newtonsoft.Json.JsonConvert.DeserializeObject<BeanServiceCategory>(Arguments.GetString("category"));
                justOne = Arguments.GetBoolean("justOne");
                justOneID = Arguments.GetString("justOneID");
                // The date travels as Ticks and is rebuilt from the same tick count, so the value
                // returns unchanged except for its DateTimeKind, which comes back Unspecified.
                dt = new System.DateTime(Arguments.GetLong("startdate"));
                m_lst = Newtonsoft.Json.JsonConvert.DeserializeObject<List<BeanServiceCategory>>(Arguments.GetString("lst"));
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)base.Activity;
                _rootView = inflater.Inflate(Resource.Layout.fragment_chossen, null);
                var back = _rootView.FindViewById<ImageView>(Resource.Id.img_back);
                back.Click += ImgBack_Click;

                CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "ChossenFragment OnCreateView", "");
            }
            return null;
        }

        public override void OnViewCreated(Android.Views.View view, Bundle savedInstanceState)
        {
            try
            {
                var taiustext = _rootView.FindViewById<TextView>(Resource.Id.tv_title);
                // The "VN" language code selects TitleHome, and any other code selects
                // TitleHomeEN.
                taiustext.Text = CmmVariable.sysConfig.LangCode == "VN" ? beanServiceCategory.TitleHome : beanServiceCategory.TitleHomeEN;

                var lstServices = _rootView.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.lst_chossenServices);
                var lstParentServices = _rootView.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.lst_chossenParentServices);
                LoadData(lstServices, lstParentServices);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Drops the activity, view and list references along with the view; OnViewCreated reloads
        /// everything through LoadData when a new view is created.
        /// </summary>
        public override void OnDestroyView()
        {
            myActivity = null;
            _rootView = null;
            lst = null;
            lstShown = null;
            base.OnDestroyView();
        }

        private void LoadData(Android.Support.V7.Widget.RecyclerView lstServices, Android.Support.V7.Widget.RecyclerView lstParentServices)
        {
            try
            {

                // Both grids use two columns with orientation 1, which is vertical in
                // RecyclerView, and are not reversed.
                Android.Support.V7.Widget.RecyclerView.LayoutManager layoutManager1 = new GridLayoutManager(_rootView.Context, 2, 1, false);
                Android.Support.V7.Widget.RecyclerView.LayoutManager layoutManager2 = new GridLayoutManager(_rootView.Context, 2, 1, false);

                lstServices.SetLayoutManager(layoutManager1);
                lstParentServices.SetLayoutManager(layoutManager2);

                ChossenServiceAdapter chossenServiceAdapter = null;

                m_lstServiceCate = new List<BeanServiceCategory>();
                var parentServices = GetListParentServices();
                // When a category list was supplied, only database subcategories whose ID appears
                // in it are kept, in database order. Example: database [5, 6, 7] with supplied [6,
                // 7, 9] gives [6, 7].
                if (m_lst != null && m_lst.Count > 0)
                {
                    foreach (var serviceCateItem in parentServices)
                    {
                        var dataexists = m_lst.Exists(i => i.ID == serviceCateItem.ID);
                        if (dataexists)
                        {
                            m_lstServiceCate.Add(serviceCateItem);
                        }
                    }
                }
                else
                {
                    // Here the list returned by the query is used directly, so inserting the "All"
                    // item below changes that same list.
                    m_lstServiceCate = parentServices;
                }

                // ID 0 marks the "All" entry, and GetListServices skips ID 0 when building its IN
                // list.
                var allItem = new BeanServiceCategory();
                allItem.ID =0;
                allItem.Title = "Tất cả";
                allItem.TitleEN = "All";
                m_lstServiceCate.Insert(0,allItem);

                // GetListServices also assigns the lst field, which SetFilter and OnItemClick
                // depend on, so it must run before either handler can fire.
                chossenServiceAdapter = new ChossenServiceAdapter(GetListServices(), myActivity);
                chossenServiceAdapter.ItemClick += OnItemClick;
                lstServices.SetAdapter(chossenServiceAdapter);
                lstServices.Invalidate();

                // Sets the filter grid's height from the entry count, including "All".
                SetHeightList(lstParentServices, m_lstServiceCate);

                var parentServicesAdapter = new ServiceParentAdapter(m_lstServiceCate, myActivity);
                // The handler passes the chosen entry's ParentID to SetFilter, where -1 shows
                // every service and any other value filters by ServiceCategory.
                parentServicesAdapter.checkChange += (s, v) => {
                    SetFilter(v.ParentID, lstServices);
                };
                lstParentServices.SetAdapter(parentServicesAdapter);
                lstParentServices.Invalidate();

            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "lỗi load ds dich vu main", "");
            }
        }

        /// <summary>
        /// Each filter change binds a new adapter instead of updating the old one. When the filter
        /// matches no service, neither the adapter nor lstShown changes, so the previous list stays
        /// on screen.
        /// </summary>
        private void SetFilter(int parentID, Android.Support.V7.Widget.RecyclerView lstServices)
        {
            parentchossenID = parentID;
            if (lst != null && lst.Count > 0)
            {
                if (parentID != -1)
                {
                    // Example: with lst holding services in categories [6, 6, 7], parentID 6 shows
                    // the first two, and lstShown becomes that two-item list.
                    var lst_filter = lst.FindAll(o => o.ServiceCategory == parentID).ToList();
                    if (lst_filter != null && lst_filter.Count > 0)
                    {
                        ChossenServiceAdapter adapter=new ChossenServiceAdapter(lst_filter, myActivity);
                        adapter.NotifyDataSetChanged();
                        adapter.ItemClick += OnItemClick;
                        lstServices.SetAdapter(adapter);
                        lstServices.Invalidate();
                        lstShown = lst_filter;
                    }
                }
                else
                {
                    ChossenServiceAdapter adapter = new ChossenServiceAdapter(lst, myActivity);
                    adapter.NotifyDataSetChanged();
                    adapter.ItemClick += OnItemClick;
                    lstServices.SetAdapter(adapter);
                    lstServices.Invalidate();
                    lstShown = lst;
                }
            }
        }

        private void SetHeightList(Android.Support.V7.Widget.RecyclerView recyclerview, List<BeanServiceCategory> lst)
        {
            if (lst != null && lst.Count > 0)
            {
                var parms = recyclerview.LayoutParameters;
                // LayoutParameters height is in pixels, so 4 entries give 55 * 4 = 220 px whatever
                // the screen density.
                parms.Height = 55 * lst.Count;
                recyclerview.LayoutParameters = parms;
            }
        }

        private List<BeanService> GetListServices()
        {
            try
            {
                // Builds the list of subcategory IDs for the SQL IN clause, leaving out the "All"
                // sentinel.
                List<int> lstid = new List<int>();
                foreach (BeanServiceCategory item in m_lstServiceCate)
                {
                    if (item.ID != 0)
                        lstid.Add(item.ID);
                }

                // In sqlite-net, the second argument makes DateTime values be stored as ticks. IDs
                // are joined straight into the SQL text, so IDs 6 and 7 give "IN (6,7)". Only rows
                // with Status 0 are kept, ordered by Rank.
                SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath, true);
                string query = string.Format(@"SELECT * 
                                    FROM  BeanService 
                                    WHERE ServiceCategory IN ({0}) AND Status = 0 
                                    Order By [Rank] ASC ", string.Join(",", lstid));
                using (db)
                {
                    // Assigns the shared lst field, which later filtering and click handling read.
                    lst = db.Query<BeanService>(query);
                }
                return lst;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "ChossenFragment GetListServices", "");
                
            }
            // On a query failure an empty list is returned, so the service grid shows nothing.
            return new List<BeanService>();

        }

        private List<BeanServiceCategory> GetListParentServices()
        {
            try
            {
                SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath, true);
                // The category ID is bound to the ? placeholder instead of being formatted into
                // the SQL text.
                string query = @"SELECT * FROM BeanServiceCategory where ParentCategoryId = ? AND Status = 0 ";
                using (db)
                {
                    var lst = db.Query<BeanServiceCategory>(query, beanServiceCategory.ID);
                    return lst;
                }
            }
            catch (Exception ex)
            {
                
            }
            return new List<BeanServiceCategory>();

        }


        /// <summary>
        /// e is the position in the adapter currently bound, so it indexes lstShown when a filter
        /// has been applied and lst otherwise. The order's total Price is the service price plus
        /// the management and transport costs, for example 100 + 10 + 20 = 130.
        /// </summary>
        private void OnItemClick(object sender, int e)
        {
            try
            {
                if (lst != null && lst.Count > 0)
                {
                    var source = lstShown ?? lst;
                    var service = source[e];

                    BeanOrder order = new BeanOrder();
                    order.ServiceId = service.ID;
                    order.PriceService = service.Price;
                    order.CostManage = service.CostManage;
                    order.CostTransport = service.CostTransport;
                    order.ServiceCateTitle = beanServiceCategory.Title;
                    order.ServiceTitle = service.Title;
                    order.CustomerName = CmmVariable.sysConfig.DisplayName;
                    var employeeId = "";

                    // StartDate is set only in justOne mode; otherwise the order keeps its default
                    // start date.
                    if (justOne) order.StartDate = dt;
                    order.Price = service.Price + service.CostManage + service.CostTransport;
                    order.CustomerId = CmmVariable.sysConfig.UserId;
                    var fragment = new DescriptionServiceFragment(order, beanServiceCategory, service, false, justOne, justOneID, employeeId, true);
                    myActivity.ShowFragment(FragmentManager, fragment, "descriptionService", 0);
                }

            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "ChossenFragment OnItemClick", "");
            }
        }

        /// <summary>
        /// Goes back through BackFragment with a null tag, unlike the order screen, which passes
        /// "Main"; any exception is caught and ignored.
        /// </summary>
        private void ImgBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment(null);
                });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Required by CompoundButton.IOnCheckedChangeListener but does nothing; filtering runs
        /// through the adapter's checkChange event instead.
        /// </summary>
        public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
        {
        }
    }
}
