/*
 * Shows the child categories of one service category as a single horizontally scrolling row.
 * OnCreateView inflates the layout and calls SetData. SetData reads every BeanServiceCategory row
 * from the local SQLite database whose ParentCategoryId equals the given category's ID, and binds
 * those rows to a CarPageAdapter. The adapter's two click events go to ChooseCar and Detail. These
 * raise static Events handlers with the tapped item, taken from lst_order or from lst_checkmoney1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using JalvoNo.Droid.Code.Adapter;
using JalvoNo.Droid.Code.Class;
using SQLite;
using Alnefen.Bean;
using Android.Graphics;
using Android.Telephony;
using Android.Util;
using Java.Lang;
using Alnefen.Class;
using Android.Gms.Maps;
using Android.Locations;
using Android.Gms.Maps.Model;
using Android.Gms.Maps.Android;
using Alnefen.DataProvider;
using Android.Support.V4;
using Android.Views.InputMethods;
using Android.Net;
using Refractored.Controls;
using Android.Support.V13.App;
using Android.Provider;
using Java.IO;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;
using Android.Support.V4.Content;

namespace JalvoNo.Droid.Code.Fragment
{
    public class PagerFragment : Android.App.Fragment
    {
        MainActivity myActivity;
        Android.Support.V7.Widget.RecyclerView recy;
        Android.Views.View view;
        BeanServiceCategory beanServiceCategory;
        TextView tv_title;
        TextView tv_note;
        int width;
        List<BeanServiceCategory> lst_order;
        CarServiceAdapter adapter;
        bool click;
        bool click1;
        private string money;
        List<string> price;
        private List<BeanOrder> lst_checkmoney1;
        /// <summary>
        /// Stays -1 unless the four-argument constructor supplies a value, and is passed unchanged
        /// to the adapter in SetData.
        /// </summary>
        private int parentServiceId = -1;

        public PagerFragment()
        {
        }
        /// <summary>
        /// Stores the values SetData later binds; parentServiceId keeps its -1 default here.
        /// </summary>
        public PagerFragment(BeanServiceCategory beanServiceCategory, int width, List<BeanOrder> _lst_checkmoney1)
        {
            this.beanServiceCategory = beanServiceCategory;
            this.width = width;
            this.lst_checkmoney1 = _lst_checkmoney1;
        }
        public PagerFragment(BeanServiceCategory beanServiceCategory, int width, List<BeanOrder> _lst_checkmoney1, int parentServiceId)
        {
            this.beanServiceCategory = beanServiceCategory;
            this.width = width;
            this.lst_checkmoney1 = _lst_checkmoney1;
            this.parentServiceId = parentServiceId;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            myActivity = (MainActivity)Activity;
            view = inflater.Inflate(Resource.Layout.fragment_serivce_page, container, false);
            recy = view.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.List_Service);
            tv_title = view.FindViewById<TextView>(Resource.Id.tv_title);

            SetData();

            return view;
        }
        /// <summary>
        /// Splits money on '|' into price: "100|200" gives ["100","200"], while a null, empty or
        /// separator-free string leaves price as an empty list.
        /// </summary>
        private void CheckMoney()
        {
            try
            {
                price = new List<string>();
                if (!string.IsNullOrEmpty(money) && money.Contains("|"))
                {
                    price = money.Split('|').ToList();

                }
            }
            catch (System.Exception e)
            {

            }

        }
        /// <summary>
        /// Takes parentServiceId before the order list, unlike the constructor it forwards to, so
        /// callers must follow this parameter order.
        /// </summary>
        internal static Android.App.Fragment NewInstance(BeanServiceCategory beanServiceCategory, int width, int parentServiceId, List<BeanOrder> _lst_checkmoney1)
        {
            PagerFragment fragment = new PagerFragment(beanServiceCategory, width, _lst_checkmoney1, parentServiceId);
            return fragment;
        }
        internal static Android.App.Fragment NewInstance(BeanServiceCategory beanServiceCategory, int width, List<BeanOrder> _lst_checkmoney1)
        {
            PagerFragment fragment = new PagerFragment(beanServiceCategory, width, _lst_checkmoney1);
            return fragment;
        }
        /// <summary>
        /// Drops the view and adapter references so the fragment does not keep the destroyed
        /// hierarchy; OnCreateView rebuilds both through SetData.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            this.view = null;
            this.adapter = null;
        }
        private void SetData()
        {
            try
            {
                tv_title.Text = beanServiceCategory.Title;


                // The connection is opened only for this query, and the using block closes it
                // before the list is bound.
                using (SQLiteConnection sql = new SQLiteConnection(CmmVariable.M_DataPath, true))
                {
                    string query = "SELECT * FROM BeanServiceCategory  WHERE ParentCategoryId  = ?";
                    lst_order = new List<BeanServiceCategory>();
                    lst_order = sql.Query<BeanServiceCategory>(query, beanServiceCategory.ID);
                }

                GridLayoutManager manager = new GridLayoutManager(view.Context, 3, Android.Support.V7.Widget.GridLayoutManager.Horizontal, false);
                // One span with orientation 0, which is horizontal, lays the child categories out
                // in a single scrolling row.
                StaggeredGridLayoutManager manager1 = new StaggeredGridLayoutManager(1, 0);
                recy.SetLayoutManager(manager1);
                var adapter = new CarPageAdapter(lst_order, view.Context, width, parentServiceId, lst_checkmoney1, myActivity);
                recy.SetAdapter(adapter);
                recy.ScrollBarSize = 1;
                // The two handlers index different lists with the position each event reports:
                // ChooseCar uses lst_order, Detail uses lst_checkmoney1.
                adapter.ItemClick += ChooseCar;
                adapter.ItemClick1 += Detail;

            }
            catch (System.Exception e)
            {

            }
        }

        /// <summary>
        /// The flag is set and cleared within the same synchronous call, so it only blocks a click
        /// raised again while Events.detail is running. A position beyond lst_checkmoney1 throws
        /// and is swallowed, and nothing is raised.
        /// </summary>
        private void Detail(object sender, int e)
        {
            try
            {
                if (click1 == false)
                {
                    click1 = true;
                    int position = e;
                    Events.detail(null, new Events.service(lst_checkmoney1[e]) { });
                    click1 = false;
                }
            }
            catch (System.Exception es)
            {

            }
        }

        /// <summary>
        /// Same guard pattern as Detail, but the position selects from lst_order, the rows loaded
        /// in SetData, and the item goes through Events.baocaomet.
        /// </summary>
        private void ChooseCar(object sender, int e)
        {

            try
            {
                if (click == false)
                {
                    click = true;
                    int position = e;

                    Events.baocaomet(null, new Events.service1(lst_order[e]) { });
                    click = false;
                };
            }

            catch (System.Exception)
            {
            }

        }
    }
}
