/*
 * Drives the order detail screen for one booked order. The constructors take the order and,
 * optionally, the assigned worker, the worker list and a screen type. OnCreateView inflates the
 * layout, chooses single-worker or pager mode and wires the buttons. The map callback OnMapReady
 * later loads the avatar, fills the labels through SetData, places markers and asks for a driving
 * route per worker. Pop-ups go through SetPopupView, which keeps the newest dialog in the field
 * dig for DismissPopup. Server calls run in Task.Run and post results to views on the UI thread,
 * while favourites, services and parent orders are also read from the local SQLite file at
 * CmmVariable.M_DataPath.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Media;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using System.IO;
using System.Globalization;
using Java.IO;
using Environment = Android.OS.Environment;
using Org.Json;
using Newtonsoft.Json;
using System.Net.Http;
using Android.Graphics.Drawables;
using Alnefen.DataProvider;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Class;
using Alnefen.Class;
using Alnefen.Droid.Code.Class;
using Android.Net;
using Android.Support.V7.Widget;
using JalvoNo.Droid.Code.Adapter;
using System.Threading.Tasks;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Android.Support.V4.View;
using DK.Ostebaronen.Droid.ViewPagerIndicator;
using Android.Support.V4.App;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Fragment that implements IOnMapReadyCallback, so the map fragment in its layout calls
    /// OnMapReady once GetMapAsync(this) has a map ready.
    /// </summary>
    public class DetailServiceFragment : Android.App.Fragment, IOnMapReadyCallback, View.IOnScrollChangeListener
    {
        public delegate void EventHandler(object sender, EventArgs args);
        public event EventHandler callWorker;
        MapFragment mapFragment;
        MainActivity myActivity;
        View _rootView;
        LayoutInflater _inflater;
        /// <summary>
        /// Holds the most recent dialog opened by ShowNotice or SetPopupView; close handlers and
        /// CancelOrder read this field when they run, not when they were attached.
        /// </summary>
        Dialog dig;
        BeanOrder orderObject;
        /// <summary>
        /// Starts as an empty user. Constructors that take a user may set it to null, and a null
        /// userT switches the screen to the searching layout and skips the worker marker and
        /// avatar.
        /// </summary>
        BeanUser userT = new BeanUser();
        GoogleMap mMap;
        /// <summary>
        /// Screen mode from the caller. 1 shows a back icon that returns to history, 2 takes the
        /// pager decision from lstuserAp, and 3 opens ShowNotice when the view is built. -1 is the
        /// default and is restored in OnDestroyView.
        /// </summary>
        int type = -1;

        ImageView imgAvatar;
        TextView lblNameWorker;
        bool checkFirstTime = true;
        /// <summary>
        /// Favourite row for the shown worker as last read by CheckFavour; Favourite uses its ID
        /// and FlgDel to choose between adding and removing.
        /// </summary>
        BeanFavorite workerFa = new BeanFavorite();
        TextView lblCountLove;
        TextView lblRateIndex;
        RatingBar ratingbarDetail;
        BeanSubOrder sub;
        /// <summary>
        /// Number written into lblCountLove by Favourite: the worker's LoveCount (SetData), changed by
        /// one for each successful add or remove and reset to 0 in OnDestroyView.
        /// </summary>
        int isLove = 0;
        ImageView btnCountLoveO;
        LinearLayout linearCountLoveO;
        /// <summary>
        /// Rounded avatar kept after OnMapReady draws it; SetSubOrder copies it into a local
        /// variable.
        /// </summary>
        Bitmap tempImage;
        TextView lblPriceServicesX;
        TextView lblServicesDetailX;
        /// <summary>
        /// Workers of the order. It is filled from a constructor argument or in the background by
        /// GetInfoListUser, and it feeds the pager adapter, the map markers and the call button.
        /// </summary>
        List<BeanUser> lstuserAp;
        /// <summary>
        /// The GetInfoListUser lookup a constructor started; OnMapReady awaits it before it reads
        /// lstuserAp.
        /// </summary>
        Task lookupUsers;
        public static string multiPhone = "";
        /// <summary>
        /// True when OnCreateView chose the pager layout; SetData and OnMapReady then leave the
        /// single-worker labels and avatar alone.
        /// </summary>
        bool checkMulti;
        /// <summary>
        /// Static, so every instance of this fragment hands the same list of id/bitmap pairs to its
        /// MultiPerAdapter.
        /// </summary>
        private static List<KeyValuePair<string, Bitmap>> lstIdAvatarD = new List<KeyValuePair<string, Bitmap>>();
        bool check_periodic;
        /// <summary>
        /// m_chager holds the fee from WokerCheckCancelJob for this order, and m_totalchager the
        /// fee from CheckFeeCusCancelOrder for the parent order. The cancel pop-up shows one or the
        /// other as the cancel-all box is toggled.
        /// </summary>
        private long m_chager, m_totalchager;
        float phi_tanggiam = 0;
        private RecyclerView recyclerFileDetail;
        private bool checkFav;
        private ViewPager pagerMultiPerson;
        /// <summary>
        /// Index into lstuserAp of the worker the call button dials; it stays 0 until
        /// OnScrollChange copies the pager's current item.
        /// </summary>
        private int currentTab;

        /// <summary>
        /// Leaves userT as the default empty user, so OnCreateView takes the assigned-worker
        /// branch.
        /// </summary>
        public DetailServiceFragment(BeanOrder orderObject, BeanSubOrder sub)
        {
            this.orderObject = orderObject;
            this.sub = sub;
        }

        public DetailServiceFragment(BeanOrder orderObject)
        {
            this.orderObject = orderObject;
        }

        public DetailServiceFragment()
        {
        }

        /// <summary>
        /// Full constructor. A null user selects the searching layout, and _lstUserAp feeds the
        /// pager and map markers directly.
        /// </summary>
        public DetailServiceFragment(BeanOrder orderObject, BeanSubOrder sub, BeanUser user, int _type, List<BeanUser> _lstUserAp)
        {
            this.orderObject = orderObject;
            this.sub = sub;
            userT = user;
            type = _type;
            lstuserAp = _lstUserAp;
        }

        /// <summary>
        /// When no worker list is passed, GetInfoListUser starts a lookup kept in lookupUsers, so
        /// lstuserAp may still be null when OnCreateView reads it; OnMapReady awaits it.
        /// </summary>
        public DetailServiceFragment(BeanOrder orderObject, BeanUser user, int _type, List<BeanUser> _lstUserAp = null)
        {
            this.orderObject = orderObject;
            userT = user;
            type = _type;
            if (_lstUserAp == null)
            {
                lookupUsers = GetInfoListUser(orderObject.ListWorkers);
            }
            else
                lstuserAp = _lstUserAp;
        }

        #region
        //--------------------------------Load and hien thi fragment-----------------------------------------//
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Builds the screen each time the view is created. Any exception is swallowed and null is
        /// returned, so a failure leaves the fragment without a view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _inflater = inflater;
                myActivity = (MainActivity)this.Activity;
                _rootView = inflater.Inflate(Resource.Layout.DetailService, null);
                var imgMenuRight = _rootView.FindViewById<ImageView>(Resource.Id.imgMenuRight);
                if (type == 1) //type=1 is visible history
                {
                    imgMenuRight.SetImageResource(Resource.Drawable.back);
                    imgMenuRight.SetColorFilter(Android.Graphics.Color.Black);
                }
                else
                {
                    imgMenuRight.SetImageResource(Resource.Drawable.Menu_right_button);
                }

                // Makes sure the pictures folder exists before anything is saved into it; a
                // failure is only logged.
                CreateDirectoryForPictures();

                pagerMultiPerson = _rootView.FindViewById<ViewPager>(Resource.Id.pagerMultiPerson);
                pagerMultiPerson.SetOnScrollChangeListener(this);
                var linearOrderMorePerson = _rootView.FindViewById<LinearLayout>(Resource.Id.linearOrderMorePerson);
                var lnWorkerInfo = _rootView.FindViewById<LinearLayout>(Resource.Id.lnWorkerInfo);
                LinearLayout btnOrderMore = null;
                LinearLayout btnCallWorker = null;
                LinearLayout btnCancelOrder = null;
                LinearLayout btnCancelOrderWaiting = null;
                LinearLayout btnFindMoreWorker = null;
                if (userT != null) //chi tiet don syd tung user va dang lam viec
                {
                    // With a known worker, the favourite state is read now and the re-order, call
                    // and cancel buttons are looked up. The waiting-order buttons stay null, and
                    // the null checks below skip their handlers.
                    checkFav = CmmDroidFunction.IsWorkerFavourite(userT.ID);
                    LinearLayout lnCountLoveO = _rootView.FindViewById<LinearLayout>(Resource.Id.lnCountLoveO);
                    ((ViewGroup)lnCountLoveO.Parent).RemoveView((LinearLayout)lnCountLoveO);

                    btnOrderMore = _rootView.FindViewById<LinearLayout>(Resource.Id.btnOrderMore);
                    btnCallWorker = _rootView.FindViewById<LinearLayout>(Resource.Id.btnCallWorker);
                    btnCancelOrder = _rootView.FindViewById<LinearLayout>(Resource.Id.btnCancelOrder);
                }
                else //het nguoi
                {
                    // Without a worker there is nothing to rate, so the rate button is taken out
                    // of the layout. The find-more button is left visible but disabled at 40%
                    // opacity.
                    LinearLayout btnRateWorkerC = _rootView.FindViewById<LinearLayout>(Resource.Id.btnRateWorkerC);
                    ((ViewGroup)btnRateWorkerC.Parent).RemoveView((LinearLayout)btnRateWorkerC);
                    btnCancelOrderWaiting = _rootView.FindViewById<LinearLayout>(Resource.Id.btnCancelOrderWaiting);
                    btnFindMoreWorker = _rootView.FindViewById<LinearLayout>(Resource.Id.btnFindMoreWorker);
                    btnFindMoreWorker.Enabled = false;
                    btnFindMoreWorker.Alpha = 0.4f;
                }
                // Pager mode is chosen for type 2 when lstuserAp holds at least two workers. For
                // other types it is chosen when PersonNum is at least 2 and ListWorkers contains a
                // ',' or ';'. Example: PersonNum 2 with ListWorkers "a;b" selects the pager, while
                // PersonNum 2 with a single id keeps the single-worker row.
                if ((type == 2 && lstuserAp != null && lstuserAp.Count >= 2) || (type != 2 && orderObject.PersonNum >= 2 && (orderObject.ListWorkers.Contains(',') || orderObject.ListWorkers.Contains(';'))))
                {
                    pagerMultiPerson.Visibility = ViewStates.Visible;
                    lnWorkerInfo.Visibility = ViewStates.Gone;
                    checkMulti = true;
                }
                else
                {
                    pagerMultiPerson.Visibility = ViewStates.Gone;
                    lnWorkerInfo.Visibility = ViewStates.Visible;
                    checkMulti = false;
                }

                // The map fragment is found by id in the fragment manager rather than through
                // _rootView, which is why OnDestroyView removes it explicitly.
                mapFragment = FragmentManager.FindFragmentById<MapFragment>(Resource.Id.mapFragment);


                #region : //thiet lap value text
                var txtServicesTitle = _rootView.FindViewById<TextView>(Resource.Id.txtServicesTitle);
                if (orderObject != null)
                {
                    txtServicesTitle.Text = orderObject.ServiceTitle;
                }
                var txtAddress = _rootView.FindViewById<EditText>(Resource.Id.txtAddress);
                lblPriceServicesX = _rootView.FindViewById<TextView>(Resource.Id.lblPriceServicesX);
                lblServicesDetailX = _rootView.FindViewById<TextView>(Resource.Id.lblServicesDetailX);

                //hiển thị tên người làm
                if (userT == null)//Nếu không có thong tin user 
                {
                    lblNameWorker = _rootView.FindViewById<TextView>(Resource.Id.lblNameWorker);
                    lblNameWorker.Text = CmmFunction.getTitle("ORDERREQUEST_LB_SEARCHING_WORKER", "Đang tìm người");
                }
                else
                {
                    //hien thi thong tin ng lam
                    if (!checkMulti)
                    {
                        // Single-worker views are kept in fields because SetData, Love, Favourite
                        // and OnMapReady write to them later.
                        imgAvatar = _rootView.FindViewById<ImageView>(Resource.Id.imgAvatar);
                        lblNameWorker = _rootView.FindViewById<TextView>(Resource.Id.lblNameWorker);
                        lblNameWorker.Text = orderObject.WorkerName;

                        lblCountLove = _rootView.FindViewById<TextView>(Resource.Id.lblCountLove);
                        lblRateIndex = _rootView.FindViewById<TextView>(Resource.Id.lblRateIndex);
                        ratingbarDetail = _rootView.FindViewById<RatingBar>(Resource.Id.ratingbarDetail);
                        btnCountLoveO = _rootView.FindViewById<ImageView>(Resource.Id.btnCountLoveO);
                        btnCountLoveO.Enabled = false;
                        linearCountLoveO = _rootView.FindViewById<LinearLayout>(Resource.Id.lnCountLoveO);
                        linearCountLoveO.Enabled = false;
                        linearCountLoveO.Click += BtnCountLoveO_Click;
                    }
                    else if (lstuserAp != null && lstuserAp.Count > 0)
                    {
                        // In pager mode the whole worker list and the shared avatar list go to the
                        // adapter, with the activity cast to FragmentActivity to reach its support
                        // fragment manager.
                        var multiAdapter = new MultiPerAdapter(_rootView.Context, ((FragmentActivity)myActivity).SupportFragmentManager, lstuserAp, lstIdAvatarD);
                        multiAdapter.NotifyDataSetChanged();
                        pagerMultiPerson.Adapter = multiAdapter;
                    }
                }

                //hien thi dia diem
                txtAddress.Focusable = false;
                txtAddress.Text = orderObject.Address;

                ImageView btnDescrip = _rootView.FindViewById<ImageView>(Resource.Id.btnDescrip);

                // Opens the service description from the local service table.
                btnDescrip.Click += BtnDescrip_Click;

                LinearLayout btnDetailServices = _rootView.FindViewById<LinearLayout>(Resource.Id.btnDetailServices);

                if (btnOrderMore != null)
                {
                    btnOrderMore.Click += BtnOrderMore_Click;
                }
                if (btnCancelOrder != null)
                {
                    // The lambda passes btnCancelOrder itself, so ShowViewCancelOrder can disable
                    // it while the fees are fetched.
                    btnCancelOrder.Click += (object s, EventArgs v) =>
                    {
                        ShowViewCancelOrder(btnCancelOrder);
                    };

                }
                if (btnCallWorker != null)
                {
                    btnCallWorker.Click += BtnCallWorker_Click;
                }
                if (btnCancelOrderWaiting != null)
                {
                    btnCancelOrderWaiting.Click += BtnCancelOrderWaiting_Click;
                }
                if (btnFindMoreWorker != null)
                {
                    btnFindMoreWorker.Click += BtnFindMoreWorker_Click;
                }
                #endregion
                // Asynchronous: OnMapReady runs later, and that is where SetData fills the price
                // and worker labels, so those labels stay at their layout text until the map is
                // ready.
                mapFragment.GetMapAsync(this);

                // Both the address field and the more-persons row open the price-breakdown pop-up
                // through Show.
                txtAddress.Click += (object ddd, EventArgs v) =>
                {
                    Show(userT, lnWorkerInfo);
                };

                linearOrderMorePerson.Click += (object ddd, EventArgs v) =>
                {
                    Show(userT, lnWorkerInfo);
                };
                // The profile tap is only wired when a worker is known, since lnWorkerInfo_Click
                // looks up orderObject.WorkerId.
                if (userT != null)
                {
                    lnWorkerInfo.Click += (object s, EventArgs v) =>
                    {
                        lnWorkerInfo_Click(lblNameWorker);
                    };
                }


                imgMenuRight.Click += ImgRegMenuLefthis_Click;
                if (type == 3)// kiem tra va hien thi thong bao huy don
                {
                    ShowNotice();
                }
                return _rootView;
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        /// <summary>
        /// Shows the PopupNotice layout as a centred dialog with no title. It stays open on outside
        /// taps, can be cancelled with Back, and is as wide as the screen minus 50 px (1030 px on a
        /// 1080 px screen).
        /// </summary>
        private void ShowNotice()
        {
            View tView = _inflater.Inflate(Resource.Layout.PopupNotice, null);
            var imgClose = tView.FindViewById<ImageView>(Resource.Id.imgClose);
            if (tView != null)
            {
                dig = new Dialog(_rootView.Context);
                Window window = dig.Window;
                dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dig.SetCanceledOnTouchOutside(false);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);
                DisplayMetrics d = Resources.DisplayMetrics;
                ViewGroup.LayoutParams activityLayout = tView.LayoutParameters;
                dig.SetContentView(tView);
                dig.Show();
                WindowManagerLayoutParams lp = window.Attributes;
                lp.Width = d.WidthPixels - 50;
                window.Attributes = lp;
                // Hands touches on the pop-up to MainActivity's touch listener.
                tView.SetOnTouchListener(myActivity);
            }

            imgClose.Click += (object s, EventArgs v) =>
            {
                dig.Dismiss();
                CmmDroidFunction.hideProcessingDialog();
            };
        }

        /// <summary>
        /// Drops view references and the dialog, removes the map fragment and resets state. Because
        /// type goes back to -1, a later view creation on this instance no longer applies the
        /// history icon, the type-2 pager rule or the notice pop-up.
        /// </summary>
        public override void OnDestroyView()
        {
            //xoa tham bien
            _inflater = null;
            _rootView = null;
            lblPriceServicesX = null;
            lblServicesDetailX = null;
            dig = null;
            //Remove map fragment
            if (mapFragment != null)
            {
                // The map fragment is registered with the fragment manager rather than owned by
                // this view, so it is removed here or it would outlive the view.
                FragmentManager.BeginTransaction().Remove(mapFragment).Commit();
            }
            myActivity = null;
            mMap = null;
            isLove = 0;
            btnCountLoveO = null;
            imgAvatar = null;
            lblNameWorker = null;
            tempImage = null;
            checkFirstTime = true;
            type = -1;
            base.OnDestroyView();
        }

        /// <summary>
        /// Splits an id list separated by ',' or ';', trims each id and asks ProviderUser for their
        /// details on a worker thread. For example " a; b" becomes "a" and "b". A single id leaves
        /// lstuserAp unchanged, and errors are swallowed.
        /// </summary>
        async Task GetInfoListUser(string listWorkers)
        {
            try
            {
                if (!string.IsNullOrEmpty(listWorkers))
                {
                    if (listWorkers.Contains(",") || listWorkers.Contains(";"))
                    {
                        Alnefen.DataProvider.ProviderUser p = new Alnefen.DataProvider.ProviderUser();
                        List<string> lstUser = new List<string>();
                        string[] strs = listWorkers.Split(',', ';');
                        for (int i = 0; i < strs.Length; i++)
                        {
                            lstUser.Add(strs[i].Trim());
                        }
                        await Task.Run(() =>
                        {
                            lstuserAp = p.GetUsersInfo(lstUser);
                        });
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills the price label and, in single-worker mode, the worker's rating, name, love count
        /// and heart icon. It is called from OnMapReady after the avatar step, and any exception
        /// stops the remaining updates silently.
        /// </summary>
        private void SetData()
        {
            try
            {
                lblServicesDetailX.Text = orderObject.ServiceTitle;

                #region : //Neu la dat dich vu lloix
                // Every branch here shows Price plus CustomerBonus. The bonus is counted once for
                // an order with a ParentId and ServiceNum times otherwise. Example: Price 300000,
                // bonus 10000 and ServiceNum 3 give 330000đ with no parent and 310000đ with a
                // parent.
                if (type == 0)
                {
                    if (orderObject.ParentId != null)
                    {
                        if (orderObject.PromotionValue != null)
                        {
                            lblPriceServicesX.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus, "") + "đ";
                        }
                        else
                        {
                            lblPriceServicesX.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus, "") + "đ";

                        }
                    }
                    else if (orderObject.PromotionValue != null)
                    {
                        lblPriceServicesX.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus * orderObject.ServiceNum, "") + "đ";
                    }
                    else
                    {
                        lblPriceServicesX.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus * orderObject.ServiceNum, "") + "đ";

                    }


                }
                else
                {
                    if (orderObject.ParentId != null)
                    {
                        if (orderObject.PromotionValue != null)
                        {
                            lblPriceServicesX.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus, "") + "đ";
                        }
                        else
                        {
                            lblPriceServicesX.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus, "") + "đ";

                        }
                    }
                    else if (orderObject.PromotionValue != null)
                    {
                        lblPriceServicesX.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus * orderObject.ServiceNum, "") + "đ";
                    }
                    else
                    {
                        lblPriceServicesX.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus * orderObject.ServiceNum, "") + "đ";

                    }
                }
                #endregion
                // The rate is halved for display: a Rate of 9 shows "4.5" and sets the rating bar
                // to 4.5 stars.
                if (!checkMulti)
                {
                    lblRateIndex.Text = (userT.Rate / 2f).ToString();
                    lblNameWorker.Text = userT.FullName;
                    ratingbarDetail.Rating = float.Parse((userT.Rate / 2f).ToString());
                    lblCountLove.Text = userT.LoveCount.ToString();
                    isLove = userT.LoveCount;
                    linearCountLoveO.Enabled = btnCountLoveO.Enabled = true;
                    if (userT != null)
                    {
                        // The heart icon follows checkFav as it was read in OnCreateView.
                        if (checkFav)
                        {
                            btnCountLoveO.SetImageResource(Resource.Drawable.iconfavouritey);
                        }
                        else
                        {
                            btnCountLoveO.SetImageResource(Resource.Drawable.iconfavouritew);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the assigned worker's full profile from the server by WorkerId and opens
        /// ProfileWorkerFragment. If no user comes back the screen stays as it is, and the
        /// processing dialog is always hidden afterwards.
        /// </summary>
        async void lnWorkerInfo_Click(TextView liner)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                List<string> lst = new List<string>();
                lst.Add(orderObject.WorkerId);
                BeanUser t = new BeanUser();
                ProfileWorkerFragment ex = null;
                Alnefen.DataProvider.ProviderUser p = new Alnefen.DataProvider.ProviderUser();
                List<BeanUser> lstUser = new List<BeanUser>();
                await Task.Run(() =>
                {
                    lstUser = p.GetUsersInfo(lst);

                });
                if (lstUser != null && lstUser.Count > 0)
                {
                    ex = new ProfileWorkerFragment(lstUser[0]);
                    if (ex != null)
                    {
                        myActivity.ShowFragment(this.FragmentManager, ex, "profileWorker");
                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Builds the cancel pop-up: it fetches fees, fills the order id and start date, wires the
        /// cancel-all box for periodic orders and shows the result through SetPopupView. The tapped
        /// button is disabled only while this method runs, and any exception means no pop-up
        /// appears.
        /// </summary>
        async void ShowViewCancelOrder(LinearLayout btn)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                btn.Enabled = false;
                View viewPopupVoucher = _inflater.Inflate(Resource.Layout.PopupCancelOrder, null);
                var iconRegMenuLeft = viewPopupVoucher.FindViewById<ImageView>(Resource.Id.iconRegMenuLeft);
                var lblOrderIDCancel = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblOrderIDCancel);
                var lblStartDate = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblStartDate);
                var lblTypeOrder = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblTypeOrder);
                var lblNumOrder = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblNumOrder);
                var lblChargeCancel = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblChargeCancel);
                var cbDelAll = viewPopupVoucher.FindViewById<CheckBox>(Resource.Id.cbDelAll);
                var txtContentCancel = viewPopupVoucher.FindViewById<EditText>(Resource.Id.txtContentCancel);
                var btnCondiCancel = viewPopupVoucher.FindViewById<TextView>(Resource.Id.btnCondiCancel);

                //Khong cho cham vao ngoai vung pospup
                viewPopupVoucher.SetOnTouchListener(myActivity);
                long feeCancel = 0;
                // The CheckFeeCusCancelOrder result only decides whether the label shows a
                // formatted m_totalchager or 0đ; the WokerCheckCancelJob fee below replaces that
                // text before the pop-up is shown.
                await Task.Run(() =>
                {
                    ProviderOrder pror = new ProviderOrder();
                    feeCancel = pror.CheckFeeCusCancelOrder(orderObject.ID);
                });
                if (feeCancel > 0)
                {
                    lblChargeCancel.Text = CmmFunction.formatNumberInt(m_totalchager, "") + "đ";
                }
                else
                {
                    lblChargeCancel.Text = "0đ";
                }
                // StartDate is cast directly to DateTime, so a null start date throws and no
                // pop-up is shown.
                lblStartDate.Text = ((DateTime)orderObject.StartDate).ToString("dd/MM/yyyy HH:mm");
                // A WeekDays value of 0 marks an order that is not periodic, so the cancel-all box
                // is cleared and disabled and no change handler is attached.
                if (orderObject.WeekDays == 0)
                {
                    cbDelAll.Checked = false;
                    cbDelAll.Enabled = false;
                }
                else
                {
                    cbDelAll.CheckedChange += delegate (object s, CompoundButton.CheckedChangeEventArgs v)
                    {
                        // Checking the box switches the pop-up to the parent order, or to this
                        // order when it has no parent. It counts that parent's local child orders
                        // with status 1 or 2, shows the parent's id, start date and schedule (this
                        // order's id and date when the parent is not stored locally), and lets
                        // cancelOrderFee fetch the fee for the whole parent. Unchecking shows the
                        // single-order fee in m_chager again but leaves the parent's id, date and
                        // count on screen.
                        if (v.IsChecked)
                        {
                            SQLite.SQLiteConnection conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                            string sql = string.Format("SELECT * FROM BeanOrder WHERE ParentID = ? AND (STATUS = 1 OR STATUS = 2)");
                            List<BeanOrder> lstOrder = conn.Query<BeanOrder>(sql, orderObject.ParentId ?? orderObject.ID);

                            string sqlParent = string.Format("SELECT * FROM BeanOrder WHERE ID = ?");
                            BeanOrder objParent = conn.Query<BeanOrder>(sqlParent, orderObject.ParentId)?.FirstOrDefault() ?? orderObject;
                            lblOrderIDCancel.Text = objParent.OrderId;
                            lblStartDate.Text = ((DateTime)objParent.StartDate).ToString("dd/MM/yyyy HH:mm");
                            lblTypeOrder.Text = "Định kỳ: " + CmmFunction.calculatorPeriodic((int)orderObject.WeekDays);
                            lblNumOrder.Text = "Số đơn hủy: " + lstOrder.Count.ToString();
                            cancelOrderFee(orderObject.ParentId ?? orderObject.ID, lblChargeCancel);
                        }
                        else
                        {
                            lblChargeCancel.Text = CmmFunction.formatNumberInt(m_chager, "") + "đ";
                        }
                    };
                }
                Button btnSendCancel = viewPopupVoucher.FindViewById<Button>(Resource.Id.btnSendCancel);

                if (orderObject != null)
                {
                    // Runs after the checkbox wiring and before the pop-up is visible, so the
                    // order's own id is shown until the box is checked.
                    lblOrderIDCancel.Text = orderObject.OrderId;
                }

                txtContentCancel.Text = "";
                m_chager = 0;
                // Sets the fee text that is actually displayed when the pop-up opens; the same
                // m_chager value is shown again when the cancel-all box is cleared.
                await Task.Run(() =>
                {
                    Alnefen.DataProvider.ProviderOrder p = new ProviderOrder();
                    m_chager = p.WokerCheckCancelJob(orderObject.ID);
                });
                if (m_chager > 0)
                {
                    lblChargeCancel.Text = CmmFunction.formatNumberInt(m_chager, "") + "đ";
                }
                else
                {
                    lblChargeCancel.Text = "0đ";
                }

                btnCondiCancel.Click += BtnCondiCancel_Click;

                // Each tap reads the checkbox and the reason text as they are at that moment.
                btnSendCancel.Click += (object s, EventArgs v) =>
                {
                    CancelOrder(cbDelAll, btnSendCancel, txtContentCancel, viewPopupVoucher);
                };

                // 110 matches neither -1 nor -2, so the pop-up is centred and sized to the screen
                // width minus 50 px.
                SetPopupView(viewPopupVoucher, 110, iconRegMenuLeft);
            }
            catch (Exception)
            {
            }
            finally
            {
                btn.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Sends the customer's cancellation. An empty reason only shows a prompt. Otherwise, when
        /// the cancel-all box is checked and a ParentId is present, the parent order loaded by
        /// GetParentById is sent instead of this one. Local orders are refreshed with
        /// UpdateOrder(true) whatever the server answers. On success the dialog in dig is closed, a
        /// success message is shown and the app returns to Main. The send button stays disabled for
        /// the whole call.
        /// </summary>
        private async void CancelOrder(CheckBox cbDelAll, Button btnSendCancel, EditText txtContentCancel, View v)
        {
            btnSendCancel.Enabled = false;
            try
            {
                if (!string.IsNullOrEmpty(txtContentCancel.Text))
                {
                    CmmDroidFunction.showProcessingDialog("", this.Activity, false);
                    Alnefen.DataProvider.ProviderOrder pro = new ProviderOrder();
                    bool result = false;
                    await Task.Run(() =>
                    {
                        if (cbDelAll.Checked && orderObject.ParentId != null)
                        {
                            result = pro.CusCancelOrder(txtContentCancel.Text, GetParentById(orderObject.ParentId));
                        }
                        else
                        {
                            result = pro.CusCancelOrder(txtContentCancel.Text, orderObject);
                        }
                        pro.UpdateOrder(true);
                    });
                    if (result)
                    {
                        DismissPopup(v, dig);
                        this.myActivity.RunOnUiThread(() =>
                        {
                            CmmDroidFunction.showDialog(
                        _rootView.Context,
                        CmmFunction.getTitle("TITLE_ERROR", ""),
                                    CmmFunction.getTitle("CMM_MESS_CANCELORDER_SUCCESS", "Bạn đã hủy dịch vụ thành công."));
                            myActivity.BackFragment("Main");
                        });
                    }
                    else
                    {
                        CmmDroidFunction.showDialog(
                       _rootView.Context,
                        CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""),
                                    CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
                else
                {
                    CmmDroidFunction.showDialog(
                        _rootView.Context,
                        CmmFunction.getTitle("ORDERCANCEL_LB_REASON", ""),
                                    CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi hủy đơn hàng", "");
            }
            finally
            {
                btnSendCancel.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Toggles the favourite for userT on the server. When checkFav is set, it looks up the
        /// local row for this customer and worker and removes it, and a missing row does nothing.
        /// Otherwise it builds a new favourite from userT and adds it. On success the count shows
        /// LoveCount minus or plus one and the heart icon changes. checkFav itself is left
        /// unchanged here.
        /// </summary>
        private async void Love()
        {
            btnCountLoveO.Enabled = false;
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                Alnefen.DataProvider.ProviderUser pro = new ProviderUser();
                bool result = false;
                if (checkFav == true) //da luu favourite
                {

                    BeanFavorite f = new BeanFavorite();
                    f.UserId = CmmVariable.sysConfig.UserId;
                    f.FavoriteId = userT.ID;

                    var conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                    string sql = "SELECT * FROM BeanFavorite Where FavoriteId = ? And UserId = ?";
                    // Arguments follow the order of the placeholders in the SQL: FavoriteId first,
                    // then UserId.
                    var temp = conn.Query<BeanFavorite>(sql, userT.ID, CmmVariable.sysConfig.UserId);
                    if ((temp != null) && (temp.Count > 0))
                    {
                        await Task.Run(() =>
                        {
                            result = pro.RemoveWokerFavourite(temp[0]);
                        });
                        if (result) //xoa worker oiu set lai
                        {
                            this.myActivity.RunOnUiThread(() =>
                            {
                                userT.LoveCount--;
                                lblCountLove.Text = userT.LoveCount.ToString();
                                btnCountLoveO.SetImageResource(Resource.Drawable.iconfavouritew);
                            });
                        }
                        else
                        {
                            this.myActivity.RunOnUiThread(() =>
                            {
                                CmmDroidFunction.showDialog(
                           _rootView.Context,
                            CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""),
                                        CmmFunction.getTitle("TITLE_ERROR", ""));
                            });
                        }
                    }
                }
                else //chua luu favourite nao het
                {
                    BeanFavorite fav = new BeanFavorite();
                    fav.UserId = CmmVariable.sysConfig.UserId;
                    fav.FavoriteId = userT.ID;
                    fav.LoveCount = userT.LoveCount;
                    fav.Rate = userT.Rate;
                    fav.WorkerName = userT.FullName;
                    await Task.Run(() =>
                    {
                        result = pro.AddWorkerFavourite(fav);
                    });
                    if (result)
                    {
                        this.myActivity.RunOnUiThread(() =>
                        {
                            CmmDroidFunction.IsWorkerFavourite(userT.ID);
                            userT.LoveCount++;
                            lblCountLove.Text = userT.LoveCount.ToString();
                            btnCountLoveO.SetImageResource(Resource.Drawable.iconfavouritey);
                        });
                    }
                    else
                    {
                        this.myActivity.RunOnUiThread(() =>
                        {
                            CmmDroidFunction.showDialog(
                       _rootView.Context,
                        CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""),
                                    CmmFunction.getTitle("TITLE_ERROR", ""));
                        });
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                btnCountLoveO.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Adds or removes the favourite according to workerFa, which BtnCountLoveO_Click refreshes
        /// through CheckFavour just before the confirm dialog. With a stored row, FlgDel false
        /// leads to RemoveWokerFavourite and FlgDel true leads to AddWorkerFavourite. With no
        /// stored row (ID null), workerFa is filled from userT and added. After a successful call
        /// the local favourites are refreshed with UpdateMasterData and isLove moves by one.
        /// </summary>
        private async void Favourite()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, true);
                btnCountLoveO.Enabled = false;
                linearCountLoveO.Enabled = false;
                Alnefen.DataProvider.ProviderUser p = new ProviderUser();
                Alnefen.DataProvider.ProviderBase pro = new ProviderBase();
                bool result = false;

                //chua luu thi luu
                if (workerFa.ID != null)
                {
                    if (!workerFa.FlgDel) //check de xoa hay luu vao bang fav
                    {
                        //neu xoa
                        await Task.Run(() =>
                        {
                            result = p.RemoveWokerFavourite(workerFa);
                            if (result)
                            {
                                pro.UpdateMasterData<BeanFavorite>(null, true);
                                this.myActivity.RunOnUiThread(() =>
                                {
                                    isLove--;
                                    lblCountLove.Text = isLove.ToString();
                                    btnCountLoveO.SetImageResource(Resource.Drawable.iconfavouritew);
                                });
                            }
                            else
                            {
                                this.myActivity.RunOnUiThread(() =>
                                {
                                    Toast.MakeText(myActivity, "Thao tác không thực hiện được ! Vui lòng thực hiện lại", ToastLength.Long).Show();
                                });
                            }

                        });
                    }
                    else
                    {
                        //neu luu
                        await Task.Run(() =>
                        {
                            result = p.AddWorkerFavourite(workerFa);
                            if (result)
                            {
                                pro.UpdateMasterData<BeanFavorite>(null, true);
                                this.myActivity.RunOnUiThread(() =>
                                {
                                    isLove++;
                                    lblCountLove.Text = isLove.ToString();
                                    btnCountLoveO.SetImageResource(Resource.Drawable.iconfavouritey);
                                });
                            }
                            else
                            {
                                this.myActivity.RunOnUiThread(() =>
                                {
                                    Toast.MakeText(myActivity, "Thao tác không thực hiện được ! Vui lòng thực hiện lại", ToastLength.Long).Show();
                                });
                            }
                        });
                    }
                }
                else //cap nhat thong tin fav
                {
                    workerFa.UserId = CmmVariable.sysConfig.UserId;
                    workerFa.FavoriteId = userT.ID;
                    workerFa.LoveCount = userT.LoveCount;
                    workerFa.Rate = userT.Rate;
                    workerFa.WorkerName = userT.FullName;
                    await Task.Run(() =>
                    {
                        result = p.AddWorkerFavourite(workerFa);
                        if (result)
                        {
                            pro.UpdateMasterData<BeanFavorite>(null, true);
                            this.myActivity.RunOnUiThread(() =>
                            {
                                isLove++;
                                lblCountLove.Text = isLove.ToString();
                                btnCountLoveO.SetImageResource(Resource.Drawable.iconfavouritey);
                            });
                        }
                        else
                        {
                            this.myActivity.RunOnUiThread(() =>
                            {
                                Toast.MakeText(myActivity, "Thao tác không thực hiện được ! Vui lòng thực hiện lại", ToastLength.Long).Show();
                            });

                        }
                    });
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after failures as well, so the favourite controls can be tapped again.
                linearCountLoveO.Enabled = true;
                btnCountLoveO.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();


            }
        }

        /// <summary>
        /// ShowDetailServices is synchronous, so lay is disabled only while the pop-up is built and
        /// is enabled again as soon as it has been shown.
        /// </summary>
        private void Show(BeanUser user, LinearLayout lay)
        {
            try
            {
                lay.Enabled = false;
                ShowDetailServices(user);

            }
            catch (Exception ex)
            {
            }
            finally
            {
                lay.Enabled = true;
            }
        }

        /// <summary>
        /// Builds the price-breakdown pop-up from orderObject: service title, weekday and date,
        /// time, address, attached files and periodic schedule. SetSubOrder then fills the price
        /// rows and shows the dialog. Errors are swallowed, so a failure before SetSubOrder leaves
        /// no pop-up.
        /// </summary>
        private void ShowDetailServices(BeanUser user)
        {
            try
            {
                View viewPopupVoucher = _inflater.Inflate(Resource.Layout.PopupShareWorker, null);
                ImageView btnXShareUser = viewPopupVoucher.FindViewById<ImageView>(Resource.Id.btnXShareUser);
                ImageView btnShareCos = viewPopupVoucher.FindViewById<ImageView>(Resource.Id.btnShareCos);
                ImageView btnDiscountPrice = viewPopupVoucher.FindViewById<ImageView>(Resource.Id.btnDiscountPrice);
                ImageView imgMenuRight = viewPopupVoucher.FindViewById<ImageView>(Resource.Id.imgMenuRight);
                ImageView btnCloseDetai = viewPopupVoucher.FindViewById<ImageView>(Resource.Id.btnCloseDetai);
                TextView lblDistance = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblDistance);
                TextView lblComeToWorks = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblComeToWorks);
                TextView lblPay = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblPay);
                EditText txtWorkerDescrip = viewPopupVoucher.FindViewById<EditText>(Resource.Id.txtWorkerDescrip);
                TextView lblWorkerNameShare = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblWorkerNameShare);
                TextView lblMarriedStatus = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblMarriedStatus);
                TextView lblDueDate = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblDueDate);
                TextView lblServicesPriceTotalP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblServicesPriceTotalP);
                TextView blCostManageP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.blCostManageP);
                TextView lblCostTransportP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblCostTransportP);
                TextView lblDiscountValueP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblDiscountValueP);
                TextView lblTotalPerP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblTotalPerP);
                TextView lblTotalFinalPerP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblTotalFinalPerP);
                TextView lblBonusP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblBonusP);
                TextView lblPromotion = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblPromotion);
                TextView lblNoteP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblNoteP);
                TextView lblDiscountPirceP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblDiscountPirceP);
                TextView lblFInalP = viewPopupVoucher.FindViewById<TextView>(Resource.Id.lblFInalP);
                recyclerFileDetail = viewPopupVoucher.FindViewById<RecyclerView>(Resource.Id.recyclerFileDetail);
                LinearLayout LayoutNote = viewPopupVoucher.FindViewById<LinearLayout>(Resource.Id.LayoutNote);
                LinearLayout lnOrderInfo = viewPopupVoucher.FindViewById<LinearLayout>(Resource.Id.lnOrderInfo);
                LinearLayout layoutDiscount = viewPopupVoucher.FindViewById<LinearLayout>(Resource.Id.layoutDiscount);
                LinearLayout LayoutBonusPromotion = viewPopupVoucher.FindViewById<LinearLayout>(Resource.Id.LayoutBonusPromotion);
                LinearLayout lnBonusPromo = viewPopupVoucher.FindViewById<LinearLayout>(Resource.Id.lnBonusPromo);
                txtWorkerDescrip.Focusable = false;

                // The three info icons open fixed explanations, in order: management fee,
                // transport fee, and discount or surcharge.
                btnXShareUser.Click += ImgDesCosManP_Click;
                btnShareCos.Click += ImgDesCosTranP_Click;
                btnDiscountPrice.Click += ImgDesDisCountP_Click;

                lblWorkerNameShare.Text = orderObject.ServiceTitle;
                // "dddd" gives the full weekday name in the thread's current culture, followed by
                // the date in the M_WorkDateFormatDayVN format.
                lblDistance.Text = ", " + orderObject.StartDate.Value.ToString("dddd") + " " + orderObject.StartDate.Value.ToString(CmmVariable.M_WorkDateFormatDayVN);
                lblComeToWorks.Text = orderObject.StartDate.Value.ToString(CmmVariable.M_WorkDateFormatTime);
                txtWorkerDescrip.Text = orderObject.Address;
                if ((orderObject != null) && (orderObject.Files != null))
                {
                    // Files holds a JSON array of BeanFile. Each Path has its backslashes turned
                    // into slashes and is appended to the configured domain, so a Path of
                    // \Data\a.jpg becomes Domain + "/Data/a.jpg".
                    List<BeanFile> listFiles = JsonConvert.DeserializeObject<List<BeanFile>>(orderObject.Files);
                    if ((listFiles != null) && (listFiles.Count > 0))
                    {
                        List<Android.Net.Uri> listUriImages = new List<Android.Net.Uri>();
                        foreach (var objFile in listFiles)
                        {
                            string newPath = objFile.Path.Replace("\\", "/");
                            Android.Net.Uri uriimage = Android.Net.Uri.Parse(CmmVariable.sysConfig.Domain + newPath);
                            listUriImages.Add(uriimage);
                        }

                        // A grid with one column, so the files appear as a single vertical list.
                        RecyclerView.LayoutManager mLayoutManager = new GridLayoutManager(_rootView.Context, 1);
                        recyclerFileDetail.SetLayoutManager(mLayoutManager);

                        FileAdapter mAdapter = new FileAdapter(listFiles, _rootView.Context, 1, listUriImages);
                        // The adapter reports the tapped position, and OnItemClick uses it to
                        // index the same listFiles.
                        mAdapter.ItemClick += delegate (object s, int v)
                        {
                            OnItemClick(listFiles, v);
                        };
                        recyclerFileDetail.SetAdapter(mAdapter);
                        recyclerFileDetail.Invalidate();
                    }
                }
                else
                {
                    recyclerFileDetail.SetAdapter(null);
                }              

                // Only periodic orders that also have a due date show the schedule and end date.
                // The date format follows the language code, with "VN" selecting the Vietnamese
                // day format.
                if (orderObject.WeekDays > 0 && orderObject.DueDate != null)
                {
                    lblMarriedStatus.Text = CmmFunction.calculatorPeriodic((int)orderObject.WeekDays);
                    lblDueDate.Text = ((DateTime)orderObject.DueDate).Date.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay);
                }
                else
                {
                    lblMarriedStatus.Text ="";
                    lblDueDate.Text = "";
                }

                // SetSubOrder fills the remaining price rows and then shows viewPopupVoucher as
                // the tall pop-up closed by btnCloseDetai.
                SetSubOrder(lblTotalFinalPerP, layoutDiscount, lblDiscountPirceP, lblDiscountValueP, LayoutNote, lblNoteP, lblBonusP, lblFInalP, lblServicesPriceTotalP, lblCostTransportP, blCostManageP, lblTotalPerP, viewPopupVoucher, btnCloseDetai, LayoutBonusPromotion, LayoutBonusPromotion, lblPay, lblPromotion);


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Makes sure PictureAlnefen exists under the shared Pictures directory and keeps its
        /// handle in file; Mkdirs also creates any missing parent folders.
        /// </summary>
        private void CreateDirectoryForPictures()
        {
            try
            {
                file = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "PictureAlnefen");

                if (!file.Exists())
                {
                    file.Mkdirs();
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi khi tạo thư mục lưu ảnh acceptQuestion", "");
            }
        }

        Java.IO.File file;

        /// <summary>
        /// Reads one order by ID from the local database and returns null when the id is unknown or
        /// the query fails.
        /// </summary>
        private BeanOrder GetParentById(string parentId)
        {
            try
            {
                var conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                string sql = "SELECT * FROM BeanOrder Where ID = ? ";
                var temp = conn.Query<BeanOrder>(sql, parentId);
                if ((temp != null) && (temp.Count > 0))
                {
                    return temp[0];
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Cancels the order through ProviderOrder.CancelOrder without a reason and returns to Main
        /// on success. A refused cancel shows nothing, and errors are only logged.
        /// </summary>
        private async void CancelOrder()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", this.Activity, false);
                Alnefen.DataProvider.ProviderOrder pro = new ProviderOrder();
                bool result = false;
                await Task.Run(() =>
                {
                    result = pro.CancelOrder(orderObject);
                });
                if (result)
                {
                    this.myActivity.RunOnUiThread(() =>
                    {
                        myActivity.BackFragment("Main");
                    });
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi hủy đơn hàng", "");
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Shows v in a new dialog with no title, stored in dig, with a transparent window
        /// background so the layout's own shape shows. heigth picks the placement: -2 sets top
        /// gravity and full screen height, -1 sets bottom gravity at full width, and any other
        /// value stays centred at the screen width minus 50 px. The -2 case also passes through the
        /// else below, so its final width is the screen width minus 50 (1030 px on 1080 px).
        /// </summary>
        private void SetPopupView(View v, int heigth, View close)
        {
            try
            {
                if (v != null)
                {
                    dig = new Dialog(_rootView.Context);
                    Window window = dig.Window;
                    dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    window.SetGravity(GravityFlags.Center);
                    DisplayMetrics d = Resources.DisplayMetrics;
                    ViewGroup.LayoutParams activityLayout = v.LayoutParameters;
                    int x = d.WidthPixels - 50;
                    dig.SetContentView(v);
                    dig.Show();
                    WindowManagerLayoutParams lp = window.Attributes;

                    if (heigth == -2) // Top
                    {
                        lp.Gravity = GravityFlags.Top;
                        lp.Height = d.HeightPixels;
                        lp.Width = d.WidthPixels;
                    }

                    if (heigth == -1) // Bottom
                    {
                        lp.Gravity = GravityFlags.Bottom;
                        lp.VerticalWeight = 0.57f;
                        lp.Width = d.WidthPixels;
                    }
                    else
                    {
                        lp.Width = d.WidthPixels - 50;
                    }
                    window.Attributes = lp;
                    window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                    // The handler reads the dig field when tapped, so it closes whichever dialog
                    // SetPopupView stored last.
                    close.Click += (object t, EventArgs y) =>
                    {
                        DismissPopup(v, dig);
                    };
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closes and disposes the dialog, then detaches v from its parent. An Android view can
        /// have only one parent, so this lets the same view go into a new dialog. A null dialog
        /// leaves everything as it is.
        /// </summary>
        private void DismissPopup(View v, Dialog dig)
        {
            try
            {
                if (dig != null)
                {
                    dig.Dismiss();
                    dig.Dispose();
                    ViewGroup _mContainerView = (ViewGroup)v.Parent;
                    if (_mContainerView != null)
                        _mContainerView.RemoveView(v);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Formats with the en-GB culture so the decimal separator is always a dot. Under a culture
        /// such as vi-VN, 21.0285 would become "21,0285" and break the comma-separated coordinate
        /// pair in the URL.
        /// </summary>
        public string ToGBString(double value)
        {
            return value.ToString(CultureInfo.GetCultureInfo("en-GB"));
        }

        /// <summary>
        /// Builds a Directions API request for a driving route from the first coordinate pair to
        /// the second, for example origin=21.0285,105.8542. Alternative routes are requested, but
        /// GetListLatLng only reads the first one.
        /// </summary>
        public string makeURL(double sourcelat, double sourcelog, double destlat, double destlog)
        {
            string urlString = "";
            urlString += (MainActivity.GoogleApi + "/maps/api/directions/json");
            urlString += ("?origin=");// from
            urlString += (ToGBString(sourcelat));
            urlString += (",");
            urlString += (ToGBString(sourcelog));
            urlString += ("&destination=");// to
            urlString += (ToGBString(destlat));
            urlString += (",");
            urlString += (ToGBString(destlog));
            urlString += ("&sensor=false&mode=driving&alternatives=true");
            urlString += ("&key=YOUR_GOOGLE_MAPS_API_KEY");
            return urlString;
        }

        /// <summary>
        /// Parses a Directions response and decodes routes[0].overview_polyline.points into
        /// coordinates, returning null when the response has no routes. The text is parsed by
        /// Newtonsoft and written back out before Org.Json reads it. A missing key makes Org.Json
        /// throw, and SetLine catches that when it awaits the task.
        /// </summary>
        LatLng[] GetListLatLng(string content)
        {
            LatLng[] paths = null;
            object result = Newtonsoft.Json.JsonConvert.DeserializeObject<Object>(content);
            JSONObject testt;
            testt = new JSONObject(result.ToString());
            JSONArray routeArray = testt.GetJSONArray("routes");
            int count = routeArray.Length();
            if (count > 0)
            {
                JSONObject routes = routeArray.GetJSONObject(0);
                JSONObject overviewPolylines = routes.GetJSONObject("overview_polyline");
                string encodedString = overviewPolylines.GetString("points");
                paths = decodePoly(encodedString).ToArray();
            }
            return paths;
        }

        /// <summary>
        /// Decodes the encoded polyline format. Each coordinate is a signed delta stored in 5-bit
        /// chunks, with 63 added to every character and 0x20 set on every chunk but the last. Each
        /// inner loop removes the offset, places the low 5 bits at the next shift and stops on a
        /// chunk below 0x20. An odd result is negative (~(r &gt;&gt; 1)) and an even one positive
        /// (r &gt;&gt; 1), so r = 3 gives -2 and r = 2 gives 1.
        /// </summary>
        List<LatLng> decodePoly(string encoded)
        {
            List<LatLng> poly = new List<LatLng>();
            int index = 0, len = encoded.Length;
            int lat = 0, lng = 0;

            // The string is read as latitude/longitude pairs until it ends; a string cut off in
            // the middle of a pair reads past its end and throws.
            while (index < len)
            {
                int b, shift = 0, result = 0;
                do
                {
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
                int dlat = ((result & 1) != 0 ? ~(result >> 1) : (result >> 1));
                // Deltas accumulate, so each point is relative to the previous one, and the
                // running totals are in units of 1e-5 degrees.
                lat += dlat;

                shift = 0;
                result = 0;
                do
                {
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
                int dlng = ((result & 1) != 0 ? ~(result >> 1) : (result >> 1));
                lng += dlng;

                // Converts back to degrees rounded to five decimals, for example 2102850 becomes
                // 21.0285.
                LatLng p = new LatLng(Math.Round((double)lat / 1E5, 5),
                     Math.Round((double)lng / 1E5, 5));
                poly.Add(p);
            }
            return poly;
        }

        /// <summary>
        /// Does most of the screen's data loading once the map is ready: it places the customer
        /// marker at the order address, loads the avatar for userT, calls SetData, adds the worker
        /// markers and routes, and moves the camera. Errors are logged, and the processing dialog
        /// is hidden in finally after a 500 ms pause.
        /// </summary>
        public async void OnMapReady(GoogleMap googleMap)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", this.Activity, false);
                googleMap.Clear();
                mMap = googleMap;
                LatLng current = new LatLng(orderObject.AdLat, orderObject.AdLong);
                LatLngBounds.Builder boundsBuilder = new LatLngBounds.Builder();
                Marker customerMarker = mMap.AddMarker(new MarkerOptions().SetPosition(current).SetTitle(orderObject.CustomerName).InvokeIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.usercustomer)));
                boundsBuilder.Include(customerMarker.Position);
                Alnefen.DataProvider.ProviderOrder pro = new ProviderOrder();
                List<BeanUser> result = new List<BeanUser>();
                string urlImage = "";
                ProviderBase pBase = new ProviderBase();
                bool checkD = false;

                #region

                if (userT != null)
                {
                    // Avatars are cached per worker as <id>.jpg in CmmVariable.M_Folder_Avatar,
                    // and the download only happens when that file is missing.
                    urlImage = CmmVariable.sysConfig.Domain + "/Data/Users/" + userT.ID + "/avatar.jpg";
                    var localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, userT.ID + ".jpg");
                    if (!string.IsNullOrEmpty(urlImage))
                    {
                        if (!System.IO.File.Exists(localpath))
                        {
                            await Task.Run(() =>
                            {
                                result = pro.GetWorkerApprovedJob(orderObject);
                                // After the download the image is reloaded at 150x150 and written
                                // back over the same file as JPEG at quality 80, so later reads
                                // get the smaller copy.
                                checkD = pro.DownloadFile(urlImage, localpath, CmmVariable.M_AuthenticatedHttpClient);
                                Bitmap b = BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);
                                if (b == null)
                                    return;
                                using (var stream = new FileStream(localpath, FileMode.Create))
                                    b.Compress(Bitmap.CompressFormat.Jpeg, 80, stream);
                            });
                            // The avatar view only exists in single-worker mode; in pager mode
                            // nothing is drawn here.
                            if (checkD)
                            {
                                if (!checkMulti)
                                {
                                    // The rounded bitmap is made at 180 by 170 and also kept in
                                    // tempImage.
                                    var bb = BitmapHelpers.getRoundedShape(BitmapFactory.DecodeFile(localpath), 180, 170);
                                    tempImage = bb;
                                    imgAvatar.SetImageBitmap(bb);
                                }

                            }
                        }
                        else if (!checkMulti)
                        {
                            var bb = BitmapHelpers.getRoundedShape(BitmapFactory.DecodeFile(localpath), 180, 170);
                            tempImage = bb;
                            imgAvatar.SetImageBitmap(bb);
                        }
                    }
                }
                else // User dummy
                {
                    Bitmap imageBitmap = ((BitmapDrawable)Resources.GetDrawable(Resource.Drawable.noimage)).Bitmap;
                    imageBitmap = BitmapHelpers.getRoundedShape(imageBitmap, 180, 170);
                }
                #endregion
                // Runs after the avatar step, so the labels are filled even when the download
                // failed, as long as nothing above threw.
                SetData();

                // A worker lookup still pending from the constructor is awaited first; a pager
                // built before it came has its adapter set now.
                if (lookupUsers != null)
                {
                    await lookupUsers;
                    if (checkMulti && userT != null && pagerMultiPerson.Adapter == null && lstuserAp != null && lstuserAp.Count > 0)
                        pagerMultiPerson.Adapter = new MultiPerAdapter(_rootView.Context, ((FragmentActivity)myActivity).SupportFragmentManager, lstuserAp, lstIdAvatarD);
                }

                // With more than one worker, each one gets a marker with a busy or free icon
                // according to UserBusy and its own route from the customer's address. Otherwise
                // only userT is drawn, and nothing is drawn when userT is null.
                if (lstuserAp != null && lstuserAp.Count > 1)
                {
                    foreach (BeanUser o in lstuserAp)
                    {
                        LatLng locationUser = new LatLng(o.AdLat, o.AdLong);

                        Marker strathfield = mMap.AddMarker(new MarkerOptions()
                .SetPosition(locationUser)
                .SetTitle(o.FullName)
                .InvokeIcon(o.UserBusy ? BitmapDescriptorFactory.FromResource(Resource.Drawable.userbusy) : BitmapDescriptorFactory.FromResource(Resource.Drawable.userfree)));

                        var url = makeURL(orderObject.AdLat, orderObject.AdLong, o.AdLat, o.AdLong);
                        // SetLine is async void and not awaited, so routes appear later and in
                        // whatever order the requests finish.
                        SetLine(url);
                        LatLngBounds bounds = boundsBuilder.Build();
                    }

                }
                else
                {
                    if (userT != null)
                    {
                        LatLng locationUser = new LatLng(userT.AdLat, userT.AdLong);

                        Marker strathfield = mMap.AddMarker(new MarkerOptions()
        .SetPosition(locationUser)
        .SetTitle(userT.FullName)
        .InvokeIcon(userT.UserBusy ? BitmapDescriptorFactory.FromResource(Resource.Drawable.userbusy) : BitmapDescriptorFactory.FromResource(Resource.Drawable.userfree)));
                        var url = makeURL(orderObject.AdLat, orderObject.AdLong, userT.AdLat, userT.AdLong);
                        SetLine(url);
                        LatLngBounds bounds = boundsBuilder.Build();
                    }
                }
                // The camera centres on the customer's address at zoom level 15.
                CameraUpdate center = CameraUpdateFactory.NewLatLngZoom(current, 15);
                mMap.MoveCamera(center);
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi thông tin Map- Mapinfo", "");
            }
            finally
            {
                System.Threading.Thread.Sleep(500);
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Downloads the Directions JSON on a worker thread, decodes it with GetListLatLng and adds
        /// a 12-px polyline in #05b1fb on the UI thread, after Distinct drops repeated points. A
        /// response without usable points leads to an error dialog, while network and parse errors
        /// are only written to the Android log.
        /// </summary>
        private async void SetLine(string url)
        {
            try
            {
                if (!string.IsNullOrEmpty(url))
                {

                    var polyline = default(Polyline);
                    HttpClient hc = new HttpClient();
                    await Task.Run(() =>
                    {
                        // .Result blocks only the pool thread that Task.Run provides, not the UI
                        // thread.
                        var result = hc.GetStringAsync(url).Result;
                        if (!string.IsNullOrEmpty(result.ToString()))
                        {
                            var listLatLng = GetListLatLng(result.ToString());
                            if (listLatLng != null && listLatLng.Length > 0)
                            {
                                myActivity.RunOnUiThread(() =>
                                {
                                    if (polyline != null)
                                    {
                                        polyline.Remove();
                                    }
                                    var t = listLatLng.Distinct().ToArray();
                                    var polylineOptions = new PolylineOptions().Add(t);
                                    polyline = mMap.AddPolyline(polylineOptions);
                                    polyline.Width = 12;
                                    polyline.Color = Color.ParseColor("#05b1fb");
                                    polyline.Geodesic = false;
                                });
                            }
                            else
                            {
                                CmmDroidFunction.showDialog(
                            _rootView.Context,
                             CmmFunction.getTitle("MAP_LB_ERROR", ""),
                                         CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""));
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", ex.ToString());
            }
        }

        /// <summary>
        /// Downloads a user's avatar into the single path CmmVariable.M_Avatar and shows it in img;
        /// each call overwrites that same file.
        /// </summary>
        private async void SetAvatar(string userID, ImageView img)
        {
            var url = CmmVariable.sysConfig.Domain + "/Data/Users/" + userID + "/avatar.jpg";
            Alnefen.DataProvider.ProviderBase pro = new ProviderBase();
            string nameOfFile = "";
            bool result = false;
            await Task.Run(() =>
            {
                result = pro.DownloadFile(url, CmmVariable.M_Avatar, CmmVariable.M_AuthenticatedHttpClient);
            });
            if (result)
            {
                Bitmap x = BitmapFactory.DecodeFile(CmmVariable.M_Avatar);
                img.SetImageBitmap(x);

            }
        }

        /// <summary>
        /// Fetches the cancellation fee for the given order id into m_totalchager and writes it, or
        /// 0đ, into lblChargeCancel. From the cancel-all box this id is the parent order's.
        /// </summary>
        private async void cancelOrderFee(string orderId, TextView lblChargeCancel)
        {
            try
            {
                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                await Task.Run(() =>
                {
                    Alnefen.DataProvider.ProviderOrder p = new ProviderOrder();
                    m_totalchager = p.CheckFeeCusCancelOrder(orderId);
                });
                if (m_totalchager > 0)
                {
                    lblChargeCancel.Text = CmmFunction.formatNumberInt(m_totalchager, "") + "đ";
                }
                else
                {
                    lblChargeCancel.Text = "0đ";
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Works like SetPopupView but returns the dialog instead of storing it in dig, and
        /// attaches no close handler. The width is always the full screen, and -1 moves the dialog
        /// to the bottom. On failure or a null v it returns a new Dialog that has not been shown.
        /// </summary>
        private Dialog SetPopView2(View v, int hegit)
        {
            try
            {
                if (v != null)
                {
                    Dialog dig = new Dialog(_rootView.Context);
                    Window window = dig.Window;
                    dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                    dig.SetCanceledOnTouchOutside(false);
                    dig.SetCancelable(true);
                    window.SetGravity(GravityFlags.Center);
                    DisplayMetrics d = Resources.DisplayMetrics;
                    ViewGroup.LayoutParams activityLayout = v.LayoutParameters;
                    int x = d.WidthPixels - 50;
                    dig.SetContentView(v);
                    dig.Show();
                    WindowManagerLayoutParams lp = window.Attributes;
                    if (hegit == -1) // Bottom
                    {
                        lp.Gravity = GravityFlags.Bottom;
                        lp.VerticalWeight = 0.57f;
                    }
                    lp.Width = d.WidthPixels;
                    window.Attributes = lp;
                    window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));

                    return dig;
                }
            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", ex.ToString());
            }
            return new Dialog(_rootView.Context);
        }

        /// <summary>
        /// Rebuilds layout with one Item_AttachFile row per entry in the order's Files JSON,
        /// labelled Title.Type, for example "scan.jpg". Each handler captures its own m, because a
        /// foreach variable is new on every iteration. A tap asks Android to open the URL as an
        /// image and shows an error dialog if no app accepts it.
        /// </summary>
        private void LoadFileAcctact(LinearLayout layout)
        {
            if (layout.ChildCount > 0)
            {
                layout.RemoveAllViews();
            }
            if (!string.IsNullOrEmpty(orderObject.Files))
            {
                var back_test6 = JsonConvert.DeserializeObject<List<BeanFile>>(orderObject.Files);
                if (back_test6.Count > 0)
                {
                    foreach (BeanFile m in back_test6)
                    {
                        View si = _inflater.Inflate(Resource.Layout.Item_AttachFile, null, false);
                        LinearLayout bt_down = si.FindViewById<LinearLayout>(Resource.Id.btn_download);
                        TextView tv_filename = si.FindViewById<TextView>(Resource.Id.lblAttachFile);
                        tv_filename.Text = (m.Title + "." + m.Type);


                        bt_down.Click += (object s, EventArgs v) =>
                        {
                            string newPath = m.Path.Replace("\\", "/");
                            Android.Net.Uri uriimage = Android.Net.Uri.Parse(CmmVariable.sysConfig.Domain + newPath);
                            Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                            intent.SetDataAndType(uriimage, "image/*");
                            intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);
                            try
                            {
                                this.Activity.StartActivity(intent);
                            }
                            catch (Exception)
                            {
                                CmmDroidFunction.showDialog(
                                    this.Activity,
                                    " Non support for format this file !",
                                    CmmFunction.getTitle("cmm_title_error", ""));
                            }
                        };

                        layout.AddView(si);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the price rows of the breakdown pop-up from orderObject, then shows it with
        /// SetPopupView(-2). When ParentId or WorkerId is empty, amounts are split per session by
        /// ServiceNum; otherwise the order counts as one session. Errors are logged, and the
        /// processing dialog is hidden in finally.
        /// </summary>
        async void SetSubOrder(TextView lblTotalFinalPerP, LinearLayout layoutDiscount, TextView lblDiscountPirceP, TextView lblDiscountValueP, LinearLayout LayoutNote, TextView lblNoteP, TextView lblBonusP, TextView lblFInalP, TextView lblServicesPriceTotalP, TextView lblCostTransportP, TextView blCostManageP, TextView lblTotalPerP, View viewPopupVoucher, ImageView imgClose, LinearLayout LayoutBonusPromotion, LinearLayout LayoutBonusPromotion2, TextView lblPay, TextView lblPromotion)
        {
            try
            {
                if (orderObject != null)
                {
                    Bitmap b = tempImage;
                    // A negative TotalPriceDiscount means a surcharge: the label switches to the
                    // incurred-price title and the amount is shown with its sign flipped. Example:
                    // -60000 with ServiceNum 3 and no ParentId shows 20000.
                    if (orderObject.TotalPriceDiscount < 0)
                    {
                        if (orderObject.ParentId == null)
                        {
                            lblDiscountPirceP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá") + " (%)";
                        }
                        else
                        {
                            lblDiscountPirceP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá") + " (" + orderObject.PercentDiscount*-1 + "%)";
                        }
                        // When ParentId or WorkerId is empty the amount is divided by ServiceNum;
                        // otherwise the full amount is shown.
                        if (string.IsNullOrEmpty(orderObject.ParentId) || string.IsNullOrEmpty(orderObject.WorkerId))
                        {
                            lblDiscountValueP.Text = CmmFunction.formatNumberInt(orderObject.TotalPriceDiscount * -1 / orderObject.ServiceNum, "");
                                phi_tanggiam = orderObject.PriceDiscount*-1;
                        }
                        else
                        {
                               lblDiscountValueP.Text = CmmFunction.formatNumberInt(orderObject.TotalPriceDiscount*-1, "");
                            phi_tanggiam = orderObject.PriceDiscount*-1;
                        }
                    }
                    else
                    {
                        if (orderObject.ParentId == null)
                            lblDiscountPirceP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá") + " (%)";
                        else
                        {
                            lblDiscountPirceP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá") + " (" + orderObject.PercentDiscount + "%)";
                        }
                        lblDiscountPirceP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá") + " (" + orderObject.PercentDiscount + "%)";
                        // The discount amount is only written when PriceDiscount is non-zero, so
                        // with no discount the value label keeps its layout text.
                        if (string.IsNullOrEmpty(orderObject.ParentId) || string.IsNullOrEmpty(orderObject.WorkerId))
                        {
                            if (orderObject.PriceDiscount != 0)
                            {
                                lblDiscountValueP.Text = CmmFunction.formatNumberInt(orderObject.TotalPriceDiscount / orderObject.ServiceNum, "");
                                phi_tanggiam = orderObject.PriceDiscount * -1;
                            }
                        }
                        else
                        {
                            if (orderObject.PriceDiscount != 0)
                            {
                                lblDiscountValueP.Text = CmmFunction.formatNumberInt(orderObject.TotalPriceDiscount, "");
                                phi_tanggiam = orderObject.PriceDiscount * -1;
                            }
                        }
                    }
                    // Taken together, the two tests show the note row whenever Notes is not null,
                    // including when it is an empty string.
                    if (orderObject != null && (orderObject.Notes != null || !string.IsNullOrEmpty(orderObject.Notes)))
                    {
                        LayoutNote.Visibility = ViewStates.Visible;
                        lblNoteP.Text = orderObject.Notes;
                    }
                    else
                    {
                        LayoutNote.Visibility = ViewStates.Gone;
                    }
                    // A zero or negative bonus is shown as 0.
                    if (orderObject.CustomerBonus <= 0)
                    {
                        lblBonusP.Text = "0";
                    }
                    else
                    {
                        lblBonusP.Text = CmmFunction.formatNumberInt(orderObject.CustomerBonus, "");
                    }

                    // Example with ParentId empty, Price 300000, ServiceNum 3 and CustomerBonus
                    // 10000: the total shows 330000đ and the per-session row 110000, or 130000
                    // when PromotionValue is 20000.
                    if (string.IsNullOrEmpty(orderObject.ParentId) || string.IsNullOrEmpty(orderObject.WorkerId))
                    {
                        lblFInalP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SUM", "") + " " + orderObject.ServiceNum + " " + CmmFunction.getTitle("ORDER_LB_SPELL", "");
                        if (orderObject.PromotionValue != null)
                        {
                            lblTotalFinalPerP.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus * orderObject.ServiceNum , "") + "đ";
                            lblTotalPerP.Text = CmmFunction.formatNumberInt(orderObject.Price / orderObject.ServiceNum + orderObject.CustomerBonus + (long)orderObject.PromotionValue, "");
                        }
                        else
                        {
                            lblTotalFinalPerP.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus * orderObject.ServiceNum, "") + "đ";
                            lblTotalPerP.Text = CmmFunction.formatNumberInt(orderObject.Price / orderObject.ServiceNum + orderObject.CustomerBonus, "");
                        }
                    }
                    else
                    {
                        // A child order counts as one session: the total is Price + CustomerBonus,
                        // and the per-session row also adds PromotionValue, treating null as 0.
                        lblFInalP.Text = CmmFunction.getTitle("SERVICECOMPLETE_LB_SUM", "") + " 1 " + CmmFunction.getTitle("ORDER_LB_SPELL", "");
                        lblTotalFinalPerP.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus, "") + "đ";
                        lblTotalPerP.Text = CmmFunction.formatNumberInt(orderObject.Price + orderObject.CustomerBonus + (long)(orderObject.PromotionValue ?? 0), "");
                    }
                    lblServicesPriceTotalP.Text = CmmFunction.formatNumberInt(orderObject.PriceService, "");
                    // Shows the per-time label followed by "x", PersonNum and the persons label.
                    lblPay.Text = CmmFunction.getTitle("ORDERFINISH_LB_SUMTIMEPER", "") + " x " + orderObject.PersonNum + " " + CmmFunction.getTitle("ORDER_LB_PERSIONAL", "");
                    lblCostTransportP.Text = CmmFunction.formatNumberInt(orderObject.CostTransport, "");
                    blCostManageP.Text = CmmFunction.formatNumberInt(orderObject.CostManage, "");

                    // With no promotion, lblPromotion keeps its layout text.
                    if (orderObject.PromotionValue != null)
                    {
                        lblPromotion.Text = CmmFunction.formatNumberInt((long)orderObject.PromotionValue, "");
                    }

                    // Showing the pop-up is the last step, so an exception above leaves the
                    // breakdown unshown.
                    SetPopupView(viewPopupVoucher, -2, imgClose);
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi detail", "");
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }
        #endregion
        #region TaskCreate

        private void BtnFindMoreWorker_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Asks for confirmation first. Only Yes calls cancelOrderWaiting, and No just closes the
        /// dialog.
        /// </summary>
        private void BtnCancelOrderWaiting_Click(object sender, EventArgs e)
        {
            try
            {
                string notice = CmmFunction.getTitle("MESS_CANCEL_ORDER_WAITING", "Bạn thực sự muốn hủy đơn hàng này?");
                Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(_rootView.Context);
                builder.SetTitle(notice);
                builder.SetNegativeButton(CmmFunction.getTitle("CMM_BUTTON_NO", ""), delegate (object senderAlert, DialogClickEventArgs args)
                {

                });
                builder.SetPositiveButton(CmmFunction.getTitle("MAIN_LB_YES", ""), delegate (object senderAlert, DialogClickEventArgs args)
                {
                    cancelOrderWaiting();
                });
                builder.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Cancels an order that is still waiting for a worker and refreshes local orders only when
        /// the server accepts. It returns to Main in both cases, so a refused cancel shows no
        /// message.
        /// </summary>
        async void cancelOrderWaiting()
        {
            try
            {
                CmmDroidFunction.showProcessingDialog(CmmFunction.getTitle("ORDER_NOTICE_WAIT", "Xin đợi..."), this.Activity, false);
                bool flgCancelOrderWaiting = true;
                await Task.Run(() =>
                {
                    ProviderOrder pro = new ProviderOrder();
                    flgCancelOrderWaiting = pro.CancelOrderWaiting(orderObject.ID);
                    if (flgCancelOrderWaiting)
                    {
                        pro.UpdateOrder(true);//cập nhật local
                    }
                });
                CmmDroidFunction.hideProcessingDialog();
                myActivity.BackFragment("Main");
            }
            catch (Exception)
            {
            }
            finally
            {
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Opens the rating screen only for an order whose Status is 4; with any other status the
        /// tap does nothing.
        /// </summary>
        private void BtnRateWorkerC_Click(object sender, EventArgs e)
        {
            if ((orderObject != null) && (orderObject.Status == (int)BeanStatusCode.FINISHED))
            {
                try
                {
                    RateWorkerFragment frag = new RateWorkerFragment(orderObject);
                    myActivity.ShowFragment(FragmentManager, frag, "ratingOrders");
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Looks up the order's service in the local BeanService table and opens its description
        /// with a category that holds only the title. If the service is not stored locally, nothing
        /// happens.
        /// </summary>
        private void BtnDescrip_Click(object sender, EventArgs e)
        {
            try
            {
                BeanService beanServices = new BeanService();
                var conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                string sql = "SELECT * FROM BeanService where BeanService.ID = ? ";
                List<BeanService> lstService = conn.Query<BeanService>(sql, orderObject.ServiceId);
                if ((lstService != null) && (lstService.Count > 0))
                {
                    BeanServiceCategory cate = new BeanServiceCategory();
                    cate.Title = orderObject.ServiceCateTitle;
                    DescriptionServiceFragment frg = new DescriptionServiceFragment(null, cate, lstService[0], true);
                    myActivity.ShowFragment(FragmentManager, frg, "descriptionService");
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts a new booking prefilled from this order. Address, start date, weekdays, service,
        /// prices, fees, customer, province, person count and coordinates are copied. ID, ParentId,
        /// WorkerId, notes, files, bonus, discounts and promotion stay at their defaults.
        /// </summary>
        private void BtnOrderMore_Click(object sender, EventArgs e)
        {
            try
            {
                BeanOrder q = new BeanOrder();
                q.Address = orderObject.Address;
                q.StartDate = orderObject.StartDate;
                q.WeekDays = orderObject.WeekDays;
                q.ServiceId = orderObject.ServiceId;
                q.PriceService = orderObject.PriceService;
                q.CostManage = orderObject.CostManage;
                q.CostTransport = orderObject.CostTransport;
                q.ServiceCateTitle = orderObject.ServiceCateTitle;
                q.ServiceTitle = orderObject.ServiceTitle;
                q.Price = orderObject.Price;
                q.CustomerId = orderObject.CustomerId;
                q.ProvinceId = orderObject.ProvinceId;
                q.PersonNum = orderObject.PersonNum;
                q.AdLat = orderObject.AdLat;
                q.AdLong = orderObject.AdLong;
                OrderService1Fragment frag = new OrderService1Fragment(q, CmmDroidFunction.GetServices(orderObject.ServiceId));
                myActivity.ShowFragment(FragmentManager, frag, "orderService1");

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the phone dialer with the worker's number; ACTION_DIAL leaves the call for the
        /// user to place. With several workers, currentTab picks the entry in lstuserAp; otherwise
        /// the assigned worker userT is used. Exceptions are swallowed.
        /// </summary>
        private void BtnCallWorker_Click(object sender, EventArgs e)
        {
            try
            {
                if (lstuserAp != null && lstuserAp.Count > 1)
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + lstuserAp[currentTab].Mobile);
                    Intent intent = new Intent(Intent.ActionDial, uri);
                    myActivity.StartActivity(intent);
                }
                else
                {
                    if (orderObject != null)
                    {
                        Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + userT.Mobile);
                        Intent intent = new Intent(Intent.ActionDial, uri);
                        myActivity.StartActivity(intent);
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the local favourite row for the current customer and workerID. When a row exists
        /// it is copied into workerFa, and the method returns true only if that row's FlgDel is
        /// set. No row, FlgDel false or a query error all return false, and with no row workerFa
        /// keeps its previous value.
        /// </summary>
        public bool CheckFavour(string workerID)
        {
            try
            {
                List<BeanFavorite> listFavor = new List<BeanFavorite>();
                var conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                string sql = "SELECT * FROM BeanFavorite where UserId = ? AND FavoriteId = ?  ";
                listFavor = conn.Query<BeanFavorite>(sql, CmmVariable.sysConfig.UserId, workerID);
                if (listFavor.Count > 0)
                {
                    workerFa = listFavor[0];
                    if (listFavor[0].FlgDel == true)
                    {
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "IsWorkerFavourite", ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Refreshes workerFa and checkFav from the local table, then asks a yes/no question. The
        /// wording asks to add unless a stored row with FlgDel clear (a favourite) exists, and Yes runs Favourite.
        /// </summary>
        private void BtnCountLoveO_Click(object sender, EventArgs e)
        {
            try
            {
                checkFav = CheckFavour(userT.ID);
                string title = "";
                if (workerFa.ID == null || workerFa.FlgDel)
                {
                    title = CmmFunction.getTitle("WORKERINFO_LB_FAVORITEQES2", "");                      
                }
                else
                    title = CmmFunction.getTitle("WORKERINFO_LB_FAVORITEQES", "");
                Android.Support.V7.App.AlertDialog.Builder builder = new Android.Support.V7.App.AlertDialog.Builder(_rootView.Context);
                builder.SetTitle(title);
                builder.SetNegativeButton(CmmFunction.getTitle("CMM_BUTTON_NO", ""), delegate (object senderAlert, DialogClickEventArgs args)
                {

                });
                builder.SetPositiveButton(CmmFunction.getTitle("MAIN_LB_YES", ""), delegate (object senderAlert, DialogClickEventArgs args)
                {
                    Favourite();
                });
                builder.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the cancellation policy in a one-button pop-up. The text is a fixed Vietnamese
        /// string rather than a getTitle key, and OnClick closes it.
        /// </summary>
        private void BtnCondiCancel_Click(object sender, EventArgs e)
        {
            View viewPopup_normalall = null;
            viewPopup_normalall = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("ORDERCANCEL_LB_TITLE", ""),
            "Hủy trước thời gian cần thực hiện 01 giờ: miễn phí.\n\nHủy sau thời gian cần thực hiện 01 giờ: quý khách sẽ bị tính phí quản lý và 30% phí dịch vụ ngoại trừ các trường hợp công nhân không đến hoặc đến muộn quá 30 phút mà không được sự đồng ý của quý khách. \n\n Đối với dịch vụ đặt định kỳ, quý khách có thể hủy một phần hoặc toàn bộ các buổi chưa thực hiện miễn phí với điều kiện buổi gần nhất phải được báo trước tối thiểu 01 giờ trước giờ thực hiện.",
            CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), new System.Action<View, Dialog>(OnClick), _rootView.Context, Resources.DisplayMetrics);
        }

        /// <summary>
        /// Matches the icon chosen in OnCreateView: type 1 opens HistoryNewFragment, and every
        /// other type returns to Main.
        /// </summary>
        private void ImgRegMenuLefthis_Click(object sender, EventArgs e)
        {
            try
            {
                if (type == 1) //type=1 is visible history
                {
                    HistoryNewFragment history = new HistoryNewFragment();
                    myActivity.ShowFragment(FragmentManager, history, "History");
                }
                else
                {
                    myActivity.BackFragment("Main");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the tapped attachment by URL in any app that views images. If none accepts the
        /// intent, StartActivity throws and an error dialog is shown.
        /// </summary>
        private void OnItemClick(List<BeanFile> listFiles, int position)
        {
            try
            {
                string newPath = listFiles[position].Path.Replace("\\", "/");
                Android.Net.Uri uriimage = Android.Net.Uri.Parse(CmmVariable.sysConfig.Domain + newPath);
                Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
                intent.SetDataAndType(uriimage, "image/*");
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);
                this.Activity.StartActivity(intent);
            }
            catch (Exception)
            {
                CmmDroidFunction.showDialog(
                    this.Activity,
                    " Non support for format this file !",
                    CmmFunction.getTitle("cmm_title_error", ""));
            }
        }

        /// <summary>
        /// Explains the row that SetSubOrder labelled: zero or positive TotalPriceDiscount gets the
        /// discount text, and a negative one gets the surcharge text.
        /// </summary>
        private void ImgDesDisCountP_Click(object sender, EventArgs e)
        {
            try
            {
                View viewPopup_normalall = null;
                if (orderObject.TotalPriceDiscount >= 0)
                {
                    viewPopup_normalall = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("SERVICECOMPLETE_LB_SALEPRICE", "Giảm giá"),
                CmmFunction.getTitle("CMM_GIAMGIAM_QUESTION", "Đây là mức giảm giá hỗ trợ khách hàng từ Alnefen"),
                CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), new System.Action<View, Dialog>(OnClick), _rootView.Context, Resources.DisplayMetrics);
                }
                else
                {
                    viewPopup_normalall = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("SERVICECOMPLETE_LB_INCURRED_PRICE", "Tăng giá"),
                CmmFunction.getTitle("CMM_TANGGIA_QUESTION", "Đây là mức phí phát sinh khi đơn hàng đặt vào ngày thường ngoài giờ hành chính hoặc ngày Thứ 7, Chủ Nhật"),
               CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), new System.Action<View, Dialog>(OnClick), _rootView.Context, Resources.DisplayMetrics);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the fixed transport-fee explanation in a one-button pop-up closed through OnClick.
        /// </summary>
        private void ImgDesCosTranP_Click(object sender, EventArgs e)
        {
            View viewPopup_normalall = null;
            viewPopup_normalall = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("CMM_TEXT_21", "Phí đi lại"),
        CmmFunction.getTitle("CMM_PHIDILAI_QUESTION", "Phí đi lại là mức phí Alnefen đề nghị khách hàng hỗ trợ người lao động. Tuy nhiên, tại thời điểm hiện nay, Alnefen sẽ hỗ trợ người lao động chi phí này và miễn phí hoàn toàn cho khách hàng."),
        CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), new System.Action<View, Dialog>(OnClick), _rootView.Context, Resources.DisplayMetrics);
        }

        /// <summary>
        /// Shows the fixed management-fee explanation in a one-button pop-up closed through
        /// OnClick.
        /// </summary>
        private void ImgDesCosManP_Click(object sender, EventArgs e)
        {
            View viewPopup_normalall = null;
            viewPopup_normalall = CmmDroidFunction.GetPopup1Button(_inflater, CmmFunction.getTitle("CMM_TEXT_20", "Phí quản lý"),
        CmmFunction.getTitle("CMM_PHIQUANLY_QUESTION", "Đây là mức phí nhỏ Alnefen thu của khách hàng để duy trì hệ thống và để bù đắp chi phí trong một số trường hợp đặc biệt ví dụ như giờ cao điểm hoặc các ngày lễ Tết."),
        CmmFunction.getTitle("REGISTERB2_BT_CLOSE", ""), new System.Action<View, Dialog>(OnClick), _rootView.Context, Resources.DisplayMetrics);
        }

        /// <summary>
        /// Callback handed to GetPopup1Button, which passes the pop-up view and its dialog;
        /// DismissPopup closes the dialog and detaches the view.
        /// </summary>
        private void OnClick(View v, Dialog dig2)
        {
            DismissPopup(v, dig2);
        }

        private void BtnDetailServices_Click(object sender, EventArgs e)
        {
            try
            {
                View viewPopupVoucher = _inflater.Inflate(Resource.Layout.PopupShareWorker, null);
                ImageView imgMenuRight = viewPopupVoucher.FindViewById<ImageView>(Resource.Id.imgMenuRight);
                ImageView btnCloseDetai = _rootView.FindViewById<ImageView>(Resource.Id.btnCloseDetai);

                SetPopupView(viewPopupVoucher, -2, btnCloseDetai);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies the pager's current page into currentTab, which BtnCallWorker_Click uses as the
        /// index into lstuserAp.
        /// </summary>
        public void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
        {
            currentTab = pagerMultiPerson.CurrentItem;
        }

        /// <summary>
        /// Runs the same server profile lookup as tapping the worker row.
        /// </summary>
        private void WorkerInfo_Click(object s, EventArgs v)
        {
            lnWorkerInfo_Click(lblNameWorker);
        }
        #endregion
    }
}
