/*
 * This launcher activity hosts the app's screens as fragments in one content frame, with a left
 * drawer menu, and runs start-up. At start-up it rebases the storage paths under the app files
 * directory, checks the installed version against a server setting, and then shows an update
 * prompt, the start screen or an auto-login. Language, master and dynamic data are synced in
 * background tasks. Notification intents reaching OnNewIntent are routed by action to order, mail
 * or voucher screens after a lookup in the local SQLite database. Sign-out wipes and recreates the
 * database and settings, resyncs, and returns to the start screen. State is shared through static
 * CmmVariable fields, so CheckLogin must rebase paths before anything touches the database or
 * settings.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using System;
using System.Collections.Generic;
using System.Linq;
using Alnefen.Bean;
using Alnefen.DataProvider;
using Alnefen.Class;
using Alnefen.Droid.Code.Class;
using Android.Support.V4.Widget;
using Android.Preferences;
using JalvoNo.Droid.Code.Fragment;
using Android.Gms.Gcm;
using JalvoNo.Droid.Code.Class;
using Android.Locations;
using Android.Runtime;
using Android.Graphics;
using Android.Util;
using System.Net.Http;
using System.IO;
using Java.Net;
using System.Threading.Tasks;

namespace JalvoNo.Droid
{
    /// <summary>
    /// The activity is the launcher entry, pans instead of resizing when the keyboard opens, and
    /// uses a theme with no action bar. It implements IOnTouchListener so that views can hand their
    /// touches to OnTouch to hide the keyboard.
    /// </summary>
    [Activity(Label = "Alnefen", MainLauncher = true, Icon = "@drawable/IconCus72", WindowSoftInputMode = SoftInput.AdjustPan, Theme = "@style/Theme.AppCompat.NoActionBar")]
    public class MainActivity : AppCompatActivity, View.IOnTouchListener
    {
        /// <summary>
        /// Filled in OnCreate from the package VersionName and compared in CheckLogin against the
        /// version setting fetched from the server.
        /// </summary>
        string version = "";
        /// <summary>
        /// Delegate type of the refreshMenu event. Inside this class the nested name hides
        /// System.EventHandler.
        /// </summary>
        public delegate void EventHandler(object sender, EventArgs args);
        /// <summary>
        /// Holds whatever Bundle a fragment passes to saveMainFragmentState. It lives only in this
        /// field and is not written to the activity's saved instance state.
        /// </summary>
        Bundle mainBundle;
        /// <summary>
        /// Static left menu fragment. MenuLeft replaces it with a new instance every time the Main
        /// screen is shown.
        /// </summary>
        public static LeftMenuNewFragment leftMenu;
        /// <summary>
        /// Set to FilesDir in OnCreate so that other classes can reach the app's private storage
        /// path statically.
        /// </summary>
        public static string pathMain = null;
        public static int check_view = 0;
        ProviderAppLang proLangs;
        public static string check_hoi_thoai = "";
        public static string tokenDeiveis = "";
        public static string chooseVoucher = null;
        /// <summary>
        /// Lifecycle marker written by the overrides below: -1 before the first resume, 0 after
        /// OnResume, 1 or 2 after OnPause, and 3 after OnDestroy.
        /// </summary>
        public static int checkStatusActivity = -1;
        public static int statusActivity = -1;
        public bool isChangeAcc;
        /// <summary>
        /// Personal folder of the app. AutoLogin stores the customer avatar under it, at
        /// documentFolder/UserId/avatar.jpg.
        /// </summary>
        string documentFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        public static MainActivity INSTANCE = null;
        public static int check_view_main = 0;
        /// <summary>
        /// Cached in OnCreate and used by BackFragment. It stays null until OnCreate has reached
        /// this assignment.
        /// </summary>
        private InputMethodManager imm;
        /// <summary>
        /// LangID picked in the language spinner: 1 or 2 after a pick, and -1 until the first
        /// selection event. Being static, it keeps its value across activity instances.
        /// </summary>
        static int lang = -1;
        /// <summary>
        /// Created in RegNotify during OnCreate, registered in OnResume and unregistered in
        /// OnPause. Registration therefore relies on RegNotify having run.
        /// </summary>
        BroadcastReceiver mRegistrationBroadcastReceiver;
        /// <summary>
        /// The drawer container, and the frame it slides in as the left menu. The frame is the view
        /// passed to OpenDrawer, CloseDrawer and IsDrawerOpen.
        /// </summary>
        DrawerLayout mDrawerLayout;
        FrameLayout lsttest;
        /// <summary>
        /// The current language dialog. ShowPopupLang creates a new one on each call, and the
        /// cancel button or a successful language change dismisses and disposes it.
        /// </summary>
        Dialog digLang;
        ImageView imgNotify;
        /// <summary>
        /// Language choices for the spinner, filled by GetLang. SetdataLang and
        /// CbxLang_ItemSelected reorder it in place so the chosen language sits at index 0.
        /// </summary>
        public List<LangStyle> lstLang;
        public static List<BeanFile> lstFile = null;
        /// <summary>
        /// Read once per process from the GoogleApi key of the settings.json asset, because the
        /// null check skips the read once it is set.
        /// </summary>
        public static string GoogleApi;
        /// <summary>
        /// Empty override: the hardware back key neither pops a fragment nor closes the activity.
        /// Back navigation happens only through explicit calls such as BackFragment.
        /// </summary>
        public override void OnBackPressed()
        {
        }
        /// <summary>
        /// Start-up order matters here. The language provider is created first, then the domain and
        /// key are loaded from assets, then the layout and drawer views, then CheckLogin.
        /// CheckLogin is async void and runs synchronously up to its first await, so the paths are
        /// rebased before RegNotify starts the registration service. Any exception ends the
        /// sequence silently, and later steps such as GetLang are then skipped.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                proLangs = new ProviderAppLang();
                base.OnCreate(bundle);
                // The domain is read from the Domain key of the settings.json asset only while the
                // static value is empty, so a domain set earlier in the process is kept.
                if (string.IsNullOrEmpty(CmmVariable.M_Domain)) using (var sr = new StreamReader(Assets.Open("settings.json"))) CmmVariable.M_Domain = (string)Newtonsoft.Json.Linq.JObject.Parse(sr.ReadToEnd())["Domain"];
                if (GoogleApi == null) using (var sr = new StreamReader(Assets.Open("settings.json"))) GoogleApi = (string)Newtonsoft.Json.Linq.JObject.Parse(sr.ReadToEnd())["GoogleApi"];
                RequestedOrientation = ScreenOrientation.Portrait;
                imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                leftMenu = new LeftMenuNewFragment();
                pathMain = this.FilesDir.ToString();
                SetContentView(Resource.Layout.DrawerLayoutLeft);
                // The installed VersionName, for example "1.2.0". CheckLogin passes it to
                // CmmFunction.CheckIsNewVer together with the server value.
                version = Android.App.Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Android.App.Application.Context.ApplicationContext.PackageName, 0).VersionName;
                TextView test = FindViewById<TextView>(Resource.Id.tvversion);
                // JavaCast re-wraps the found view as the support DrawerLayout type so that the
                // drawer calls bind to the right Java class.
                mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerlayoutright).JavaCast<DrawerLayout>();
                lsttest = FindViewById<FrameLayout>(Resource.Id.leftmenu);
                // Each += adds one more invocation. CheckLogin subscribes again in some branches,
                // so the handler can run more than once per event; it only rewrites LangCode with
                // the same value.
                CmmEvent.UpdateLangComplete += CmmEvent_UpdateLangComplete;
                // Rebases the storage paths, creates the database if missing, and picks the first
                // screen. The method is async, so OnCreate continues once CheckLogin reaches its
                // first await.
                CheckLogin();
                RegNotify();
                CheckKey();//check ho tro ban phim o
                // The list must exist before GetLang, which adds its entries only when lstLang is
                // non-null.
                lstLang = new List<LangStyle>();
                GetLang();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Handles intents delivered to the existing activity, as from tapped notifications. The
        /// extras carry ItemId, CategoryId, Title, Message and a check subtype, and the action
        /// chooses the branch. Errors are logged, and the finally block hides the processing dialog
        /// after all awaited work has ended, including failed runs.
        /// </summary>
        protected async override void OnNewIntent(Intent intent)
        {
            try
            {
                // If the intent has no extras, this line throws, and the catch below logs the
                // exception.
                Bundle bundle = intent.Extras;
                string itemID = bundle.GetString("ItemId");
                string categogyID = bundle.GetString("CategoryId");
                string title = bundle.GetString("Title");
                string mess = bundle.GetString("Message");
                string check = intent.Extras.GetString("check");

                // A check value of "69" opens the chat for order ItemId whatever the action is.
                // The action branches below still run afterwards.
                if (!string.IsNullOrEmpty(check) && check == "69")
                {
                    ChangeAcceptQuestion(itemID);
                }

                // Each action branch compares intent.Action. An intent without an action throws
                // here, and the exception is logged.
                if (intent.Action.Equals("PushTestNotify"))
                {
                    CloseDawer();
                    ProfileCusFragment cusInfo = new ProfileCusFragment();
                    ShowFragment(FragmentManager, cusInfo, "cusInfo", 0);
                }
                if (intent.Action.Equals("MailReceive"))
                {
                    // Within MailReceive, the check subtype chooses between showing a mailbox
                    // message and showing a voucher.
                    if (check.Equals("thongbao"))
                    {
                        List<BeanMailbox> lstMailBox = new List<BeanMailbox>();

                        // The sqlite-net connection is opened with storeDateTimeAsTicks set to
                        // true, matching the other connections in this method.
                        SQLite.SQLiteConnection p_DB = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                        string strSql = "SELECT * FROM BeanMailbox WHERE ID = ?";
                        // The ? placeholder is bound to itemID, so the ID is passed as a parameter
                        // and not spliced into the SQL.
                        lstMailBox = p_DB.Query<BeanMailbox>(strSql, itemID);
                        if (lstMailBox.Count > 0)
                        {
                            // Only when the mail exists is a BeanUserJobNotify row stored from the
                            // notification's title and message, keyed by the mail ID, before the
                            // mail detail opens.
                            BeanUserJobNotify noti = new BeanUserJobNotify();
                            noti.Subject = title;
                            noti.OrderId = lstMailBox[0].ID.ToString();
                            noti.Content = mess;
                            // Convert.ToInt16 turns a null CategoryId into 0 and "12" into 12.
                            // Non-numeric or out-of-range text throws, which aborts the branch
                            // through the catch.
                            noti.CategoryId = Convert.ToInt16(categogyID);
                            noti.CurrentTime = DateTime.Now;
                            // The mail's Created date is used when present, otherwise the current
                            // time.
                            if (lstMailBox[0].Created.HasValue == true)
                                noti.OrderStartDate = lstMailBox[0].Created;
                            else noti.OrderStartDate = DateTime.Now;

                            p_DB.Insert(noti);
                            p_DB.Close();
                            MailBoxDetailFragment mail = new MailBoxDetailFragment(lstMailBox[0]);
                            ShowFragment(FragmentManager, mail, "mailBoxDetail", 0);
                        }
                    }
                    if (check.Equals("thongbaokhuyenmai"))
                    {
                        // The voucher screen receives ItemId and the literal 3 as passed here.
                        VoucherFragment gf = new VoucherFragment(itemID.ToString(), 3);
                        ShowFragment(FragmentManager, gf, "Voucher", 0);
                    }
                }
                // Opens the order screen that matches a newly booked order.
                if (intent.Action.Equals("bookorderSuccess"))
                {
                    List<BeanOrder> lstOrder = new List<BeanOrder>();
                    SQLite.SQLiteConnection p_DB = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                    if (!string.IsNullOrEmpty(itemID))
                    {
                        // The ID is lowercased before lookup. SQLite's = is case-sensitive for
                        // text, so a match needs the stored ID to be lowercase as well.
                        itemID = itemID.ToLower();
                    }
                    string strSql = "SELECT * FROM BeanOrder WHERE ID = ?";
                    lstOrder = p_DB.Query<BeanOrder>(strSql, itemID);
                    if (lstOrder.Count > 0)
                    {
                        // Adds the worker-facing status title and the parent category of the
                        // order's service. With inner joins, an order that lacks a matching status
                        // or category row returns nothing, and no screen opens.
                        string strSql3 = @"SELECT OD.*, OS.TitleWorker AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                                        FROM BeanOrder OD 
                                        INNER JOIN BeanOrderStatus OS 
                                            ON OD.Status = OS.ID 
                                        INNER JOIN BeanServiceCategory CAT 
                                            ON CAT.ID = OD.ServiceCategoryId
                                        WHERE OD.ID = ?";
                        List<OrderClone> ColOrder = p_DB.Query<OrderClone>(strSql3, lstOrder[0].ID);
                        if (ColOrder.Count > 0)
                        {
                            // Orders whose parent category equals the TUTOR_SERVICEID app setting
                            // open the chat. Car orders open the car detail. All others open the
                            // service detail with their workers.
                            if (ColOrder[0].ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
                            {
                                var chat = new ChatFragment(lstOrder[0]);
                                ShowFragment(FragmentManager, chat, "chat", 0);
                            }
                            else if (ColOrder[0].IsCar) // oto co
                            {
                                var carService = new CarDetailServiceFragment(lstOrder[0]);
                                ShowFragment(FragmentManager, carService, "CarDetailService", 0);
                            }
                            else
                            {
                                List<BeanUser> lst_user = null;
                                // Takes ListWorkers, or WorkerId when ListWorkers is null, and
                                // splits it on ';'. For example, "u1;u2" fetches two users, and
                                // lst_user[0], the first returned, becomes the main worker. The
                                // lookup runs off the UI thread.
                                await Task.Run(() => { lst_user = new ProviderUser().GetUsersInfo((lstOrder[0].ListWorkers ?? lstOrder[0].WorkerId).Split(';').ToList()); });
                                var serviceDetail = new DetailServiceFragment(lstOrder[0], lst_user[0], 0, lst_user);
                                ShowFragment(FragmentManager, serviceDetail, "detailServices", 0);
                            }
                        }
                    }
                }
                // Builds the screen for an order the worker cancelled. It loads the order, fetches
                // its workers, resolves the customer status title, downloads the worker's avatar,
                // and then routes with the same category rules as above.
                if (intent.Action.Equals("WorkerCancelJob"))
                {
                    List<BeanOrder> lst_orderItem = new List<BeanOrder>();
                    ProviderUser p_user = new ProviderUser();
                    List<BeanUser> lst_user = new List<BeanUser>();

                    SQLite.SQLiteConnection p_DB = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                    string strSql = "SELECT * FROM BeanOrder WHERE ID = ?";
                    lst_orderItem = p_DB.Query<BeanOrder>(strSql, itemID);
                    // The processing dialog covers the network calls. It is hidden once the data
                    // is ready and again in the finally block.
                    CmmDroidFunction.showProcessingDialog("", this);

					List<BeanUser> users0 = new List<BeanUser>();
					List<String> users0ID = new List<string>();
					// The order row is indexed here before the count check further down. If the ID
					// is not found, the exception goes to the catch. ListWorkers is used only when
					// it contains ';': "u1;u2" gives two IDs, while "u1" falls back to WorkerId.
					if (lst_orderItem[0].ListWorkers != null && lst_orderItem[0].ListWorkers.Contains(";"))
					{
						string[] lstId = lst_orderItem[0].ListWorkers.Split(';');
						for (int i = 0; i < lstId.Length; i++)
						{
							users0ID.Add(lstId[i]);
						}
					}
					else
					{
						if (!string.IsNullOrEmpty(lst_orderItem[0].WorkerId))
						{
							users0ID.Add(lst_orderItem[0].WorkerId);
						}
					}
					// GetUsersInfo runs on a worker thread, and the awaited result is read back on
					// the UI thread.
					await Task.Run(() =>
					{
						lst_user = p_user.GetUsersInfo(users0ID);
					});

					string status = string.Empty;
					List<BeanOrderStatus> lstOrder0 = new List<BeanOrderStatus>();
					string strSql2 = "SELECT * FROM BeanOrderStatus WHERE ID = ?";
					// The customer-facing status title. It stays empty when the status ID has no
					// row.
					lstOrder0 = p_DB.Query<BeanOrderStatus>(strSql2, lst_orderItem[0].Status);
					if (lstOrder0.Count > 0)
					{
						status = lstOrder0[0].TitleCustomer;
					}
					string workerId = lst_orderItem[0].WorkerId;
					// The avatar URL is Domain/Data/Users/{WorkerId}/avatar.jpg. The file is saved
					// to the shared M_Avatar path, overwriting the previous avatar.
					string url = CmmVariable.sysConfig.Domain + "/Data/Users/" + workerId + "/avatar.jpg";
					Bitmap avatar = null;
					ProviderBase pro = new ProviderBase();
					bool result = false;
					await Task.Run(() =>
					{
						result = pro.DownloadFile(url, CmmVariable.M_Avatar, CmmVariable.M_AuthenticatedHttpClient);
					});

					// The bitmap is decoded only after a successful download. Otherwise the
					// closed-order screen receives a null avatar.
					if (result == true)
					{
						avatar = BitmapFactory.DecodeFile(CmmVariable.M_Avatar);
					}
					CmmDroidFunction.hideProcessingDialog();
					if (lst_orderItem.Count > 0)
					{
		                    string strSql3 = @"SELECT OD.*, OS.TitleWorker AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                                        FROM BeanOrder OD 
                                        INNER JOIN BeanOrderStatus OS 
                                            ON OD.Status = OS.ID 
                                        INNER JOIN BeanServiceCategory CAT 
                                            ON CAT.ID = OD.ServiceCategoryId
                                        WHERE OD.ID = ?";
						// A second connection for the join query. Routing matches the booking
						// branch, except that non-car, non-tutor orders go to the closed-orders
						// screen.
						SQLite.SQLiteConnection p_DB2 = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
						List<OrderClone> ColOrder = p_DB2.Query<OrderClone>(strSql3, lst_orderItem[0].ID);
						if (ColOrder.Count > 0)
						{
							if (ColOrder[0].ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
							{
								var chat = new ChatFragment(ColOrder[0]);
								ShowFragment(FragmentManager, chat, "chat", 0);
							}
							else if (ColOrder[0].IsCar) // oto co
							{
								var carService = new CarDetailServiceFragment(ColOrder[0]);
								ShowFragment(FragmentManager, carService, "CarDetailService", 0);
							}
							else
							{
								var output = new ClosedOrdersFragment(lst_orderItem[0], lst_user[0], status, avatar, null);
								ShowFragment(FragmentManager, output, "closedOrders", 0);
							}
						}
					}
				}


				    // The completed-job counterpart of the cancel branch. It additionally stores
				    // the notification as a BeanUserJobNotify row, opens the car info screen for
				    // car orders, and hides the dialog right before each navigation.
				    if (intent.Action.Equals("WorkerCompletedJob"))
					{
					 SQLite.SQLiteConnection p_DB = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
					     string strSql = "SELECT * FROM BeanOrder WHERE ID = ?";
					 	List<BeanOrder> lst_orderItem = p_DB.Query<BeanOrder>(strSql, itemID);
					CmmDroidFunction.showProcessingDialog("", this);

					
					   // Unlike the cancel branch, the order's existence is checked before any of
					   // its fields are read.
					   if (lst_orderItem.Count > 0)
					{
						List<string> users0ID = new List<string>();
						if (lst_orderItem[0].ListWorkers != null && lst_orderItem[0].ListWorkers.Contains(";"))
						{
							string[] lstId = lst_orderItem[0].ListWorkers.Split(';');
							for (int i = 0; i < lstId.Length; i++)
							{
								users0ID.Add(lstId[i]);
							}
						}
						else
						{
							if (!string.IsNullOrEmpty(lst_orderItem[0].WorkerId))
							{
								users0ID.Add(lst_orderItem[0].WorkerId);
							}
						}
						ProviderUser p_user = new ProviderUser();
		                List<BeanUser> lst_user = new List<BeanUser>();
		                await Task.Run(() =>
		                {
		                    lst_user = p_user.GetUsersInfo(users0ID);

		                });

		                string workerId = lst_orderItem[0].WorkerId;
		                string url = CmmVariable.sysConfig.Domain + "/Data/Users/" + workerId + "/avatar.jpg";
		                Bitmap avatar = null;
		                ProviderBase pro = new ProviderBase();
		                bool result = false;
		                await Task.Run(() =>
		                {
		                    result = pro.DownloadFile(url, CmmVariable.M_Avatar, CmmVariable.M_AuthenticatedHttpClient);
		                });

		                if (result == true)
		                {
		                    avatar = BitmapFactory.DecodeFile(CmmVariable.M_Avatar);
		                }
		                string status = string.Empty;
		                List<BeanOrderStatus> lstOrder = new List<BeanOrderStatus>();
		                string strSql2 = "SELECT * FROM BeanOrderStatus WHERE ID = ?";
		                // Status lookup as above: TitleCustomer of the order's status, or an empty
		                // string.
		                lstOrder = p_DB.Query<BeanOrderStatus>(strSql2, lst_orderItem[0].Status);
		                if (lstOrder.Count > 0)
		                {
		                    status = lstOrder[0].TitleCustomer;
		                }
		                BeanUserJobNotify noti = new BeanUserJobNotify();
		                noti.Subject = title;
		                noti.OrderId = lst_orderItem[0].ID.ToString();
		                noti.Content = mess;
		                noti.CategoryId = Convert.ToInt16(categogyID);
		                noti.CurrentTime = DateTime.Now;
		                if (lst_orderItem[0].Created.HasValue == true)
		                    noti.OrderStartDate = lst_orderItem[0].Created;
		                else noti.OrderStartDate = DateTime.Now;
		                // The insert runs inside a transaction, so the row is committed as one
		                // unit before the join query reads the database.
		                p_DB.RunInTransaction(() =>
		                {
		                    p_DB.Insert(noti);
		                });
							string strSql3 = @"SELECT OD.*, OS.TitleWorker AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                                        FROM BeanOrder OD 
                                        INNER JOIN BeanOrderStatus OS 
                                            ON OD.Status = OS.ID 
                                        INNER JOIN BeanServiceCategory CAT 
                                            ON CAT.ID = OD.ServiceCategoryId
                                        WHERE OD.ID = ?";
		                List<OrderClone> ColOrder = p_DB.Query<OrderClone>(strSql3, lst_orderItem[0].ID);
		                if (ColOrder.Count > 0)
						{
							if (ColOrder[0].ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
							{
								CmmDroidFunction.hideProcessingDialog();
								var chat = new ChatFragment(lst_orderItem[0]);
								ShowFragment(FragmentManager, chat, "chat", 0);
							}
							else if (ColOrder[0].IsCar) // oto co
							{
								CmmDroidFunction.hideProcessingDialog();
								var carInfo = new CarInfoServiceFragment(ColOrder[0]);
								ShowFragment(FragmentManager, carInfo, "CarDetailService", 0);
							}
							else
							{
								CmmDroidFunction.hideProcessingDialog();
		                    	var output = new ClosedOrdersFragment(lst_orderItem[0], lst_user[0], status, avatar, null);
								ShowFragment(FragmentManager, output, "closedOrders", 0);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure in the branches ends up here, with the full exception text logged
				// under this tag.
				Android.Util.Log.Error("MainActivity - OnNewIntent", ex.ToString());
			}
			finally
			{
				// Runs after the awaited tasks, whichever branch ran or failed, so no processing
				// dialog stays on screen.
				CmmDroidFunction.hideProcessingDialog();
			}
		}
		/// <summary>
		/// Opens the chat for one order looked up by ID. If no row matches, indexing throws and the
		/// exception is silently swallowed, so nothing opens.
		/// </summary>
		private void ChangeAcceptQuestion(string orderID)
		{
			try
			{
				SQLite.SQLiteConnection p_DB = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
				string strSql = "SELECT * FROM BeanOrder Where  Id = ?  ";
				List<BeanOrder> listOrder = p_DB.Query<BeanOrder>(strSql, orderID);

				BeanOrder order = listOrder[0];
				ChatFragment chat = new ChatFragment(order);
				ShowFragment(FragmentManager, chat, "chat", 0);

			}
			catch (Exception ex)
			{

			}
		}
		/// <summary>
		/// Marks the activity as resumed and registers the receiver for both the
		/// registration-complete and auto-logout broadcasts. OnPause undoes this.
		/// </summary>
		protected override void OnResume()
		{
			checkStatusActivity = 0;
			base.OnResume();
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(mRegistrationBroadcastReceiver, new IntentFilter("registrationComplete"));
			LocalBroadcastManager.GetInstance(this).RegisterReceiver(mRegistrationBroadcastReceiver, new IntentFilter("AutoLogout"));
		}
		/// <summary>
		/// Records 2 when the activity's Intent equals the screen-off action string, otherwise 1.
		/// It then unregisters the receiver before handing control to the base class.
		/// </summary>
		protected override void OnPause()
		{
			if (Intent.Equals("android.intent.action.SCREEN_OFF"))
			{
				checkStatusActivity = 2;
			}
			else
			{
				checkStatusActivity = 1;
			}
			// LocalBroadcastManager removes the receiver from every filter it was registered with,
			// so the two registrations in OnResume are both undone.
			LocalBroadcastManager.GetInstance(this).UnregisterReceiver(mRegistrationBroadcastReceiver);
			base.OnPause();
		}
		/// <summary>
		/// Records 3 so that static readers can tell the activity has been destroyed.
		/// </summary>
		protected override void OnDestroy()
		{
			checkStatusActivity = 3;
			base.OnDestroy();
		}
		/// <summary>
		/// Keeps a fragment's Bundle in memory. getSavedMainFragmentState hands the same object
		/// back.
		/// </summary>
		public void saveMainFragmentState(Bundle args)
		{
			mainBundle = args;
		}
		public Bundle getSavedMainFragmentState()
		{
			return mainBundle;
		}

		/// <summary>
		/// Returns InputMethodManager.IsAcceptingText, which is true while a text editor is
		/// connected to the soft keyboard. OnCreate discards the result.
		/// </summary>
		public bool CheckKey()//check ho tro ban phim
		{
			InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
			IMMResult result = new IMMResult();

			if (inputMethodManager.IsAcceptingText == true)
			{
				return true;

			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// The single navigation path. MenuLeft runs first to unlock or lock the drawer for the
		/// tag. The call is skipped when the top back-stack entry already has the same tag.
		/// Otherwise the content frame is replaced and the tag is pushed onto the back stack. Type
		/// 0 slides the new screen in from the right, and any other type slides it in from the
		/// left.
		/// </summary>
		public void ShowFragment(Android.App.FragmentManager fm, Android.App.Fragment fragToShow, string fragTag, int type = 0)
		{
			string nameInMgr = "";
			Android.App.Fragment fragInMgr = null;
			try
			{
				// MenuLeft runs before the duplicate check, so the drawer state follows the tag
				// even when nothing is replaced.
				MenuLeft(fragTag);

				if (fm.BackStackEntryCount > 0)
				{
					// The top entry's name is the tag it was pushed with. With a stack of [Main,
					// History], calling with "History" does nothing.
					nameInMgr = fm.GetBackStackEntryAt(fm.BackStackEntryCount - 1).Name;
					fragInMgr = fm.FindFragmentByTag(nameInMgr);
				}
				if (fragTag != nameInMgr)
				{
					Android.App.FragmentTransaction transaction = fm.BeginTransaction();
					if (type == 0)
					{
						// The last two animations play when the entry is popped, so the screen
						// goes back in the reverse direction.
						transaction.SetCustomAnimations(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);
					}
					else
					{
						transaction.SetCustomAnimations(Resource.Animation.slide_in_left, Resource.Animation.slide_out_right, Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);
					}
					transaction.Replace(Resource.Id.content_frame, fragToShow, fragTag);
					// The tag is used both as the fragment tag and as the back-stack entry name,
					// which is what the duplicate check and LeftMenuClick rely on.
					transaction.AddToBackStack(fragTag);
					transaction.SetTransition(Android.App.FragmentTransit.FragmentFade);
					transaction.Commit();
					// Runs the commit at once, so the next back-stack read in this or another call
					// already sees the new entry. It uses the activity's own FragmentManager,
					// which is the manager every caller here passes in.
					FragmentManager.ExecutePendingTransactions();
				}
			}
			catch (Exception ex)
			{
				Android.Util.Log.Error("MainActivity - ShowFragment", ex.ToString());
			}
		}
		/// <summary>
		/// Builds the language dialog: it fills the spinner, wires the selection handler and the
		/// buttons, then shows the dialog centred and at full screen width. Cancel closes it, and
		/// Change applies the language stored in the static lang field.
		/// </summary>
		private void ShowPopupLang()
		{
			try
			{
				LayoutInflater inflater = LayoutInflater.From(this);
				View promptView = inflater.Inflate(Resource.Layout.layout_change_lang, null);
				if (promptView != null)
				{
					Spinner cbxLang = promptView.FindViewById<Spinner>(Resource.Id.cbxLang);
					Button btnChange = promptView.FindViewById<Button>(Resource.Id.btnChange);
					Button btnCancel = promptView.FindViewById<Button>(Resource.Id.btnCancel);
					SetdataLang(cbxLang);
					cbxLang.ItemSelected += CbxLang_ItemSelected;
					digLang = new Dialog(this);
					Window dialogWindow = digLang.Window;
					digLang.RequestWindowFeature(1);
					digLang.SetCanceledOnTouchOutside(false);
					digLang.SetCancelable(true);
					dialogWindow.SetGravity(GravityFlags.Center);

					// The width is set after Show to the screen width in pixels, so the dialog
					// spans the display.
					DisplayMetrics metrics = Resources.DisplayMetrics;
					digLang.SetContentView(promptView);
					digLang.Show();

					var lp = dialogWindow.Attributes;
					lp.Width = metrics.WidthPixels;
					dialogWindow.Attributes = lp;

					btnCancel.Click += ImgCancelLang_Click;
					// The lambda captures this spinner so that the change handler checks the
					// selection of the dialog it belongs to.
					btnChange.Click += (ss, v) => { ImgOkLang_Click(cbxLang); };
					CmmDroidFunction.SetTitleToView(promptView);
				}
			}
			catch (Exception ex)
			{
				CmmFunction.logErr(ex, "Lỗi hiện thì popup ngôn ngữ");
			}
		}
		/// <summary>
		/// Moves the current language to the front so the spinner opens on it: LangID 1 when
		/// LangCode is VN, otherwise LangID 2. For example, [1,2] with EN: at i=1 the entry with ID
		/// 2 is inserted at 0, giving [2,1,2], and RemoveAt(2) then leaves [2,1].
		/// </summary>
		private void SetdataLang(Spinner cbxLang)
		{
			if (lstLang != null && lstLang.Count > 0)
			{
				if (CmmVariable.sysConfig.LangCode == "VN")
				{
					for (int i = 0; i < lstLang.Count; i++)
					{
						if (lstLang[i].LangID == 1 && i != 0)
						{
							lstLang.Insert(0, lstLang[i]);
							lstLang.RemoveAt(i + 1);
						}
					}
				}
				else
				{
					for (int i = 0; i < lstLang.Count; i++)
					{
						if (lstLang[i].LangID == 2 && i != 0)
						{
							lstLang.Insert(0, lstLang[i]);
							lstLang.RemoveAt(i + 1);
						}
					}
				}
				// The adapter uses the reordered list with a custom spinner row layout and the
				// platform's dropdown item layout.
				ArrayAdapter adapter = new ArrayAdapter<LangStyle>(this, Resource.Drawable.spinner_vietten_gkl, lstLang);
				adapter.SetDropDownViewResource(global::Android.Resource.Layout.SimpleSpinnerDropDownItem);
				cbxLang.Adapter = adapter;
			}
		}
		/// <summary>
		/// Appends the two fixed languages, Vietnamese with ID 1 and English with ID 2. Each call
		/// adds both again.
		/// </summary>
		private void GetLang()
		{
			if (lstLang != null)
			{
				LangStyle lang = new LangStyle();
				lang.LangID = 1;
				lang.LangName = "Tiếng việt";
				lstLang.Add(lang);
				lang = new LangStyle();
				lang.LangID = 2;
				lang.LangName = "English";
				lstLang.Add(lang);
			}
		}
		/// <summary>
		/// Wipes the local session. It deletes the database and settings file, writes a fresh
		/// ConfigVariable with blank Subsite, Email and OTP, recreates the database, and reloads
		/// language data in the background. Being async void, its callers continue before that
		/// reload finishes.
		/// </summary>
		public async void Authen()
		{
			try
			{
				if (System.IO.File.Exists(CmmVariable.M_DataPath))
				{
					System.IO.File.Delete(CmmVariable.M_DataPath);
				}
				if (System.IO.File.Exists(CmmVariable.M_settingFileName))
				{
					System.IO.File.Delete(CmmVariable.M_settingFileName);
				}
				// A fresh ConfigVariable drops every stored field. The language reload below uses
				// whatever LangCode the new object holds.
				CmmVariable.sysConfig = new ConfigVariable();
				CmmVariable.sysConfig.Subsite = "";
				CmmVariable.sysConfig.Email = "";
				CmmVariable.sysConfig.OTP = "";
				CmmFunction.writeSetting();
				CmmFunction.instanceDB(CmmVariable.M_DataPath);
				await Task.Run(() =>
				{
					proLangs.updateLangData(CmmVariable.sysConfig.LangCode, false, true);

				});

			}
			catch (Exception ex)
			{
				CmmFunction.logErr(ex, "Lỗi xóa file signout");
			}
		}
		/// <summary>
		/// Reads settings from disk and classifies the user. It returns 1 when Mobile and OTP are
		/// set with Status 0, and 2 when they are set with Status 1. It returns 0 when either is
		/// missing, Status has another value, or reading fails.
		/// </summary>
		private int CheckUser()
		{
			try
			{
				CmmFunction.readSetting();
				if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Mobile) && !string.IsNullOrEmpty(CmmVariable.sysConfig.OTP) && CmmVariable.sysConfig.Status == 0)
				{
					return 1;
				}
				else if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Mobile) && !string.IsNullOrEmpty(CmmVariable.sysConfig.OTP) && CmmVariable.sysConfig.Status == 1)
				{
					return 2;
				}
			}
			catch (Exception ex)
			{
				return 0;
			}
			return 0;
		}
		/// <summary>
		/// Hides the keyboard for the touched view. Returning true consumes the touch, so the view
		/// gets no further handling of it.
		/// </summary>
		public bool OnTouch(View v, MotionEvent e)
		{
			hideSoftKeyboard(v);
			return true;
		}
		public void hideSoftKeyboard(View v)
		{
			// The manager is taken from the view's context and not from the cached imm, so this
			// also works before OnCreate has set that field.
			InputMethodManager imm = (InputMethodManager)v.Context.GetSystemService(Context.InputMethodService);
			imm.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.NotAlways);
			imm.HideSoftInputFromInputMethod(v.WindowToken, HideSoftInputFlags.ImplicitOnly);
		}
		/// <summary>
		/// Creates the local broadcast receiver, whose handler only reads the sentTokenToServer
		/// flag from default shared preferences. It then starts RegistrationIntentService, but only
		/// when Google Play services are usable.
		/// </summary>
		public void RegNotify()
		{
			mRegistrationBroadcastReceiver = new BroadcastReceiver();
			mRegistrationBroadcastReceiver.Receive += (object sender, BroadcastEventArgs e) =>
			{
				ISharedPreferences sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(sender as Android.Content.Context);
				var sentToken = sharedPreferences.GetBoolean("sentTokenToServer", false);
			};
			if (CheckPlayServices())
			{
				var intent = new Intent(this, typeof(RegistrationIntentService));
				StartService(intent);
			}
		}
		/// <summary>
		/// Returns true only for ConnectionResult.Success. For a user-resolvable error it shows the
		/// platform's error dialog with request code 9000. Otherwise it logs and finishes the
		/// activity. Both failure paths return false, so no registration starts.
		/// </summary>
		private bool CheckPlayServices()
		{
			int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
			if (resultCode != ConnectionResult.Success)
			{
				if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
				{
					GoogleApiAvailability.Instance.GetErrorDialog(this, resultCode, 9000).Show();
				}
				else
				{
					Android.Util.Log.Info("Error", "This device is not supported.");
					Finish();
				}
				return false;
			}
			return true;
		}
		/// <summary>
		/// Maps drawer positions to screens: 0 history, 1 mailbox, 2 account, 3 favourites, 5
		/// share, 6 profile, 7 language dialog. Position 4 and any other value do nothing. Each
		/// screen is opened only when it is not already on top, and the drawer is closed, except at
		/// 7, which leaves the drawer open.
		/// </summary>
		public void LeftMenuClick(int position)
		{
			try
			{
				// With an empty back stack the index is -1, this call throws, and the catch logs
				// it, so no screen opens.
				string nameInMgr = FragmentManager.GetBackStackEntryAt(FragmentManager.BackStackEntryCount - 1).Name;
				switch (position)
				{
						case 0:
						if (nameInMgr != "History")
						{
							var historyJb = new HistoryFragment2();
							ShowFragment(FragmentManager, historyJb, "History", 0);
						}
						CloseDawer();

						break;
						case 1:
						if (nameInMgr != "Mail")
						{
							var mailBoxFragment = new MailBoxFragment();
							ShowFragment(FragmentManager, mailBoxFragment, "Mail", 0);
						}
						CloseDawer();
						break;
						case 2:
						if (nameInMgr != "accInfo")
						{
							var usInfo = new AccountInfoFragment();
							ShowFragment(FragmentManager, usInfo, "accInfo", 0);
						}
						CloseDawer();
						break;
						case 3:
						if (nameInMgr != "favorite")
						{
							var favrit = new FavoriteFragment();
							ShowFragment(FragmentManager, favrit, "favorite", 0);
						}
						CloseDawer();

						break;
						case 5:
						if (nameInMgr != "share")
						{
							var favrit = new ShareFragment();
							ShowFragment(FragmentManager, favrit, "share", 0);
						}
						CloseDawer();

						break;
						case 6:
						if (nameInMgr != "cusInfo")
						{
							var profile = new ProfileCusFragment();
							ShowFragment(FragmentManager, profile, "cusInfo", 0);
						}
						CloseDawer();

						break;
						case 7:
						ShowPopupLang();
						break;
				}
			}
			catch (Exception ex)
			{
				CmmFunction.logErr(ex, "Lỗi khi click Menu trái");

			}
		}
		/// <summary>
		/// Applies the language stored in the static lang field. A value of 1 saves VN and 2 saves
		/// EN before the language data is reloaded in the background. On success, on the UI thread,
		/// it closes the dialog, re-attaches the Main fragment, rebuilds the left menu and raises
		/// refreshMenu.
		/// </summary>
		private async void ImgOkLang_Click(Spinner cbxLang)
		{
			try
			{
				if (cbxLang != null && cbxLang.SelectedItem != null)
				{
					// With lang still -1 nothing is saved and no dialog is shown, but the reload
					// below still runs with the current LangCode.
					if (lang == 1)
					{
						CmmDroidFunction.showProcessingDialog("xin đợi...", this);
						CmmVariable.sysConfig.LangCode = "VN";
						CmmFunction.writeSetting();
					}
					else if (lang == 2)
					{
						CmmDroidFunction.showProcessingDialog("please wait...", this);
						CmmVariable.sysConfig.LangCode = "EN";
						CmmFunction.writeSetting();
					}
					bool result = false;
					await Task.Run(() =>
					{
						result = proLangs.updateLangData(CmmVariable.sysConfig.LangCode, false, true);
						if (result)
						{
							RunOnUiThread(() =>
							{
								if (digLang != null)
								{
									digLang.Dismiss();
									digLang.Dispose();
								}
								Android.App.Fragment frag = FragmentManager.FindFragmentByTag("Main");
								Android.App.FragmentTransaction ft = FragmentManager.BeginTransaction();
								// Detaching and re-attaching the same fragment makes it rebuild
								// its view, so the Main screen picks up the new texts.
								ft.Detach(frag);
								ft.Attach(frag);
								ft.Commit();
								// Passing isLang true rebuilds the left menu for Main in the new
								// language.
								MenuLeft("Main", true);
								refreshMenu?.Invoke(this, new EventArgs());
							});
						}
						else
						{
							CmmDroidFunction.showDialog(ApplicationContext, CmmFunction.getTitle("CHANGELANGUAGE_LB_ERROR"), CmmFunction.getTitle("TITLE_ERROR"));
						}
					});
				}
			}
			catch (Exception ex)
			{
				CmmFunction.logErr(ex, "Lỗi khi đổi ngôn ngữ");
			}
			finally
			{
				// Posted to the UI thread, this blocks that thread for one second before hiding
				// the processing dialog, on success and failure alike.
				this.RunOnUiThread(() =>
				{
					System.Threading.Thread.Sleep(1000);
					CmmDroidFunction.hideProcessingDialog();
				});
			}
		}
		/// <summary>
		/// Raised after a successful language change so that subscribers can rebuild menu texts.
		/// </summary>
		public event EventHandler refreshMenu;


		/// <summary>
		/// Closes and releases the language dialog without touching the stored language.
		/// </summary>
		private void ImgCancelLang_Click(object sender, EventArgs e)
		{
			if (digLang != null)
			{
				digLang.Dismiss();
				digLang.Dispose();
			}
		}
		/// <summary>
		/// Local sign-out without a server call, used when auto-login credentials are rejected. It
		/// wipes the session through Authen, which is not awaited, then sets up a new HTTP client
		/// and the storage paths. It recreates the database, syncs language, master and service
		/// data, and returns to the start screen with the reverse slide.
		/// </summary>
		public async void SighOut_TK()
		{
			 ProviderUser providers = new ProviderUser();
		    try
			{
				Authen();

		        // Nulling the client and then testing for null always leads to a new instance from
		        // InstanceHttpClient.
		        CmmVariable.M_AuthenticatedHttpClient = null;
		        if (CmmVariable.M_AuthenticatedHttpClient == null)
		        {
		            var httpClient = CmmFunction.InstanceHttpClient();
		            CmmVariable.M_AuthenticatedHttpClient = httpClient;
		        }
		        var PathFile = this.FilesDir.ToString();
		        // CheckLogin rebases these paths at start-up. In the same process, this block runs
		        // only if that rebasing did not happen.
		        if (!CmmVariable.M_DataPath.StartsWith(PathFile))
		        {
		            CmmVariable.M_DataPath = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_DataPath;
		            CmmVariable.M_settingFileName = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_settingFileName;
		            CmmVariable.M_Avatar = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Avatar;
		            CmmVariable.M_AvatarCus = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_AvatarCus;
		            CmmVariable.M_DataLangPath = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_DataLangPath;
		            CmmVariable.M_Folder_imgServiceCategory = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Folder_imgServiceCategory;
		            CmmVariable.M_Folder_Avatar = PathFile + "/" + CmmVariable.M_Folder_Avatar;
		            CmmVariable.M_Folder_Advertise = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Folder_Advertise;
		            CmmVariable.M_Folder_imgService = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Folder_imgService;

		            if (!System.IO.Directory.Exists(CmmVariable.M_Folder_imgServiceCategory))
		            {
		                System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_imgServiceCategory);
		            }
		            if (!System.IO.Directory.Exists(CmmVariable.M_Folder_Avatar))
		            {
		                System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_Avatar);
		            }
		            if (!System.IO.Directory.Exists(CmmVariable.M_Folder_Advertise))
		            {
		                System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_Advertise);
		            }
		            if (!System.IO.Directory.Exists(CmmVariable.M_Folder_imgService))
		            {
		                System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_imgService);
		            }

		            if (CmmDroidFunction.checkSDCard())
		            {
		                var path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
		                CmmVariable.M_LogPath = path + "/" + CmmVariable.M_LogPath;
		            }
		            else
		            {
		                CmmVariable.M_LogPath = PathFile + "/" + CmmVariable.M_LogPath;
		            }
		        }
		        if (CmmVariable.sysConfig == null)
		        {
		            CmmVariable.sysConfig = new ConfigVariable();
		        }
		        // The database is recreated so that the sync below has tables to write into.
		        CmmFunction.instanceDB(CmmVariable.M_DataPath);
		        // Makes MenuLeft aware of the account change when it next builds the menu for
		        // Main.
		        isChangeAcc = true;
		        ProviderBase pro = new ProviderBase();
		        ProviderService proser = new ProviderService();
		        ProviderAppLang proLang = new ProviderAppLang();
		        await Task.Run(() =>
		        {
		            proLang.updateLangData(CmmVariable.sysConfig.LangCode, false, true);
		            pro.UpdateAllMasterData(false, CmmVariable.sysConfig.DataLimitDay, true);
		            proser.GetService(false, 1000);
		        });
		        RunOnUiThread(() =>
		        {
		            var fragStartNew = new StartViewNewFragment();
		            ShowFragment(FragmentManager, fragStartNew, "startviewnew", 1);
		        });

		    }
		    catch (Exception ex)
		    {
		        CmmFunction.logErr(ex, "Lỗi khi singOut");
		    }
		    finally
		    {
		        CmmDroidFunction.hideProcessingDialog();
		    }
		}
		/// <summary>
		/// Server sign-out. Authen, the server SignOut call and dropping the HTTP client all run on
		/// a worker thread, so the local data is wiped whether or not the server call succeeds.
		/// Only a true result goes on to recreate the paths, database and data and to show the
		/// start screen. Otherwise a warning dialog is shown.
		/// </summary>
		public async void SighOut()
		{
			CmmDroidFunction.showProcessingDialog("", this);
			ProviderUser providers = new ProviderUser();
			bool result = false;
			try
			{
				await Task.Run(() =>
				{
					Authen();
					result = providers.SignOut();

					CmmVariable.M_AuthenticatedHttpClient = null;
				});
				// A new HTTP client is created after the background step, before the result is
				// checked.
				if (CmmVariable.M_AuthenticatedHttpClient == null)
				{
					var httpClient = CmmFunction.InstanceHttpClient();
					CmmVariable.M_AuthenticatedHttpClient = httpClient;
				}
				if (result == true)
				{
					var PathFile = this.FilesDir.ToString();
					if (!CmmVariable.M_DataPath.StartsWith(PathFile))
					{
						CmmVariable.M_DataPath = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_DataPath;
						CmmVariable.M_settingFileName = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_settingFileName;
						CmmVariable.M_Avatar = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Avatar;
						CmmVariable.M_AvatarCus = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_AvatarCus;
						CmmVariable.M_DataLangPath = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_DataLangPath;
						CmmVariable.M_Folder_imgServiceCategory = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Folder_imgServiceCategory;
						CmmVariable.M_Folder_Avatar = PathFile + "/" + CmmVariable.M_Folder_Avatar;
						CmmVariable.M_Folder_Advertise = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Folder_Advertise;
						CmmVariable.M_Folder_imgService = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Folder_imgService;

						if (!System.IO.Directory.Exists(CmmVariable.M_Folder_imgServiceCategory))
						{
							System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_imgServiceCategory);
						}
						if (!System.IO.Directory.Exists(CmmVariable.M_Folder_Avatar))
						{
							System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_Avatar);
						}
						if (!System.IO.Directory.Exists(CmmVariable.M_Folder_Advertise))
						{
							System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_Advertise);
						}
						if (!System.IO.Directory.Exists(CmmVariable.M_Folder_imgService))
						{
							System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_imgService);
						}

						if (CmmDroidFunction.checkSDCard())
						{
							var path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
							CmmVariable.M_LogPath = path + "/" + CmmVariable.M_LogPath;
						}
						else
						{
							CmmVariable.M_LogPath = PathFile + "/" + CmmVariable.M_LogPath;
						}
					}
					if (CmmVariable.sysConfig == null)
					{
						CmmVariable.sysConfig = new ConfigVariable();
					}
					CmmFunction.instanceDB(CmmVariable.M_DataPath);
					isChangeAcc = true;
					ProviderBase pro = new ProviderBase();
					ProviderService proser = new ProviderService();
					ProviderAppLang proLang = new ProviderAppLang();
					await Task.Run(() =>
					{
						proLang.updateLangData(CmmVariable.sysConfig.LangCode, false, true);
						pro.UpdateAllMasterData(false, CmmVariable.sysConfig.DataLimitDay, true);
						proser.GetService(false, 1000);
					});
					RunOnUiThread(() =>
					{
						var fragStartNew = new StartViewNewFragment();
						ShowFragment(FragmentManager, fragStartNew, "startviewnew", 1);
					});
				}
				else
				{
					RunOnUiThread(() =>
					{
						CmmDroidFunction.showDialog(this, CmmFunction.getTitle("NOTIFY_ERROR"), CmmFunction.getTitle("TITLE_WARING"));
					});
				}
			}
			catch (Exception ex)
			{
				CmmFunction.logErr(ex, "Lỗi khi singOut");
			}
			finally
			{
				CmmDroidFunction.hideProcessingDialog();
			}
		}
		/// <summary>
		/// Hides the keyboard first. With a tag, it shows the existing fragment with that tag
		/// again, pushed with the reverse slide. Without one, it pops the top back-stack entry.
		/// </summary>
		public void BackFragment(String name = null)
		{
			//Cancel soft keyboard when Swipe back			
			imm.HideSoftInputFromWindow(CurrentFocus?.WindowToken, 0);
			if (!string.IsNullOrEmpty(name))
			{
				Android.App.Fragment f = FragmentManager.FindFragmentByTag(name);
				ShowFragment(FragmentManager, f, name, 1);
			}
			else
			{
				FragmentManager.PopBackStack();
			}
		}
		/// <summary>
		/// Sets up the drawer for a tag. For Main it unlocks the drawer, sizes the menu frame to
		/// the screen width minus 120 pixels (1080 gives 960), puts a new left menu fragment in,
		/// and attaches a drawer toggle. For any other tag it closes the drawers and locks them
		/// closed.
		/// </summary>
		public void MenuLeft(String fragTag, bool isLang = false)
		{
			if (fragTag == "Main")
			{
				// The drawer is looked up again if it is not cached yet, as when called before
				// OnCreate has set the field.
				if (mDrawerLayout == null)
					mDrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerlayoutright).JavaCast<DrawerLayout>();
				mDrawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
				if (lsttest == null)
				{
					lsttest = FindViewById<FrameLayout>(Resource.Id.leftmenu);
					DisplayMetrics metrics = Resources.DisplayMetrics;
					int nxWidth = int.Parse((metrics.WidthPixels * 4 / 4).ToString());
					lsttest.SetMinimumWidth(metrics.WidthPixels);
					FrameLayout.LayoutParams layoutParams = (FrameLayout.LayoutParams)lsttest.LayoutParameters;
					layoutParams.Width = metrics.WidthPixels - 120;
					lsttest.LayoutParameters = layoutParams;
				}
				else
				{
					DisplayMetrics metrics = Resources.DisplayMetrics;
					int nxWidth = int.Parse((metrics.WidthPixels * 4 / 4).ToString());
					mDrawerLayout.SetMinimumWidth(metrics.WidthPixels);
					lsttest.SetMinimumWidth(metrics.WidthPixels);

					ViewGroup.LayoutParams layoutParams = lsttest.LayoutParameters;
					layoutParams.Width = metrics.WidthPixels - 120;
					lsttest.LayoutParameters = layoutParams;
				}
					Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
					// A new menu fragment is made on every call, so the menu content is rebuilt
					// each time Main is shown.
					leftMenu = new LeftMenuNewFragment();
					if (isLang || isChangeAcc)
					{
						leftMenu = new LeftMenuNewFragment();
					}
					transaction.Replace(Resource.Id.leftmenu, leftMenu, "");
					transaction.Commit();

				SmoothActionBarDrawerToggle mDrawerToggle = new SmoothActionBarDrawerToggle(this,
    mDrawerLayout,
    Resource.Drawable.ic_drawer,
    Resource.String.open_drawer,
    Resource.String.close_drawer);
				// SetDrawerListener replaces any earlier listener, so only the newest toggle
				// receives drawer events.
				mDrawerLayout.SetDrawerListener(mDrawerToggle);
			}
			else
			{
				if (mDrawerLayout != null)
				{
					// Queued on the thread pool and then posted back to the UI thread, so the
					// closing and locking happen after the current call returns.
					System.Threading.ThreadPool.QueueUserWorkItem(o => Close());
				}
			}
		}
		/// <summary>
		/// Opens the left menu frame. It does nothing until the drawer has been found.
		/// </summary>
		public void OpenDawer()
		{
			if (mDrawerLayout != null)
			{
				mDrawerLayout.OpenDrawer(lsttest);
			}
		}
		/// <summary>
		/// Closes the left menu only when it is open. It does nothing until the drawer has been
		/// found.
		/// </summary>
		public void CloseDawer()
		{
			if (mDrawerLayout != null)
			{
				if (mDrawerLayout.IsDrawerOpen(lsttest))
				{
					mDrawerLayout.CloseDrawer(lsttest);
				}
			}
		}
		/// <summary>
		/// Must run its drawer calls on the UI thread, because MenuLeft invokes it from a
		/// thread-pool thread.
		/// </summary>
		void Close()
		{
			RunOnUiThread(() =>
			{
				mDrawerLayout.CloseDrawers();
				mDrawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
			});
		}

        /// <summary>
        /// Start-up decision. It rebases all paths under FilesDir once per process, ensures a
        /// config object and database exist, and fetches the server's customer version settings. It
        /// then shows the update prompt, the start screen or the auto-login screen. The two large
        /// branches differ in their first condition: whether AppConfigVersion is empty or
        /// CheckIsNewVer(version, stored value) is true.
        /// </summary>
        private async void CheckLogin()
        {
            try
            {
                var PathFile = this.FilesDir.ToString();
                // Rebasing runs only while M_DataPath is still relative, so repeated calls do not
                // prefix FilesDir twice.
                if (!CmmVariable.M_DataPath.StartsWith(PathFile))
                {
                    CmmVariable.M_DataPath = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_DataPath;
                    CmmVariable.M_settingFileName = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_settingFileName;
                    CmmVariable.M_Avatar = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Avatar;
                    CmmVariable.M_AvatarCus = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_AvatarCus;
                    CmmVariable.M_DataLangPath = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_DataLangPath;
                    CmmVariable.M_Folder_imgServiceCategory = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Folder_imgServiceCategory;
                    CmmVariable.M_Folder_Avatar = PathFile + "/" + CmmVariable.M_Folder_Avatar;
                    CmmVariable.M_Folder_Advertise = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Folder_Advertise;
                    CmmVariable.M_Folder_imgService = PathFile + System.IO.Path.PathSeparator + CmmVariable.M_Folder_imgService;

                    if (!System.IO.Directory.Exists(CmmVariable.M_Folder_imgServiceCategory))
                    {
                        System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_imgServiceCategory);
                    }
                    if (!System.IO.Directory.Exists(CmmVariable.M_Folder_Avatar))
                    {
                        System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_Avatar);
                    }
                    if (!System.IO.Directory.Exists(CmmVariable.M_Folder_Advertise))
                    {
                        System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_Advertise);
                    }
                    if (!System.IO.Directory.Exists(CmmVariable.M_Folder_imgService))
                    {
                        System.IO.Directory.CreateDirectory(CmmVariable.M_Folder_imgService);
                    }

                    // Logs go to external storage when CmmDroidFunction.checkSDCard reports a
                    // card, otherwise under FilesDir.
                    if (CmmDroidFunction.checkSDCard())
                    {
                        var path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
                        CmmVariable.M_LogPath = path + "/" + CmmVariable.M_LogPath;
                    }
                    else
                    {
                        CmmVariable.M_LogPath = PathFile + "/" + CmmVariable.M_LogPath;
                    }
                }
                if (CmmVariable.sysConfig == null)
                {
                    CmmVariable.sysConfig = new ConfigVariable();
                }
                //create defaut databese file
                if (!System.IO.File.Exists(CmmVariable.M_DataPath))
                {
                    CmmFunction.instanceDB(CmmVariable.M_DataPath);
                }
                ProviderUser prouser = new ProviderUser();
                ProviderBase pro = new ProviderBase();
                ProviderAppLang proLang = new ProviderAppLang();
                ProviderService proser = new ProviderService();

                // Evaluated after the database creation step above, so setUp is true when either
                // file is still missing at this point.
                bool setUp = (!System.IO.File.Exists(CmmVariable.M_DataPath) || !System.IO.File.Exists(CmmVariable.M_settingFileName)) ? true : false;
                // CheckUser also reloads sysConfig from the settings file, so the config read
                // below reflects the stored values.
                int checkuser = CheckUser();
                List<BeanSettings> lst_setting = new List<BeanSettings>();
                bool isCusNext = false;
                if (String.IsNullOrEmpty(CmmVariable.sysConfig.AppConfigVersion) || CmmFunction.CheckIsNewVer(version, CmmVariable.sysConfig.AppConfigVersion))
                {
                    if (CmmVariable.M_AuthenticatedHttpClient == null)
                    {
                        var httpClient = CmmFunction.InstanceHttpClient();
                        CmmVariable.M_AuthenticatedHttpClient = httpClient;
                    }                    
                    // The version settings are fetched on a worker thread, with a new HTTP client
                    // if none existed.
                    await Task.Run(() =>
                    {
                        lst_setting = prouser.getCustomerAppVersion();
                    });

                    // isCusNext is CheckIsNewVer(server value, installed version). A missing
                    // CUSTOMER_ANDROID_VER key forces the update prompt.
                    var item = lst_setting.Where(i => i.KEY == "CUSTOMER_ANDROID_VER").ToList();
                    if (item.Count > 0)
                    {
                        isCusNext = CmmFunction.CheckIsNewVer(item[0].VALUE, version);
                    }
                    else
                    {
                        isCusNext = true;
                    }
					// The update prompt has a single button that opens the store page through
					// ACTION_VIEW. No other branch runs, so start-up stops at this dialog.
					if (isCusNext == true)
					{
						this.RunOnUiThread(() =>
						{
							Android.Support.V7.App.AlertDialog.Builder check_success = new Android.Support.V7.App.AlertDialog.Builder(this);

							check_success
								.SetTitle(CmmFunction.getTitle("CUS_APP_MENU_THONGBAO"))
								.SetMessage(CmmFunction.getTitle("NOTIFY_APP_UPDATE"))
								.SetPositiveButton(CmmFunction.getTitle("CMM_BUTTON_AGREE"), (senderAlert, args) =>
								{
									Android.Net.Uri uri = Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=jalvoNo.Droid&hl=en");
									Intent rateIntent = new Intent(Intent.ActionView, uri);
									StartActivity(rateIntent);

								})
								.Show();
						});
					}
					else if (setUp && checkuser == 0 || (!setUp && checkuser == 0) || (!setUp && checkuser == 1))
					{
						// This branch always creates a new HTTP client, even when one existed.
						var httpClient = CmmFunction.InstanceHttpClient();
						CmmVariable.M_AuthenticatedHttpClient = httpClient;
						var fragStartNew = new StartViewNewFragment();
						ShowFragment(FragmentManager, fragStartNew, "startviewnew", 0);
						CmmEvent.UpdateLangComplete += CmmEvent_UpdateLangComplete;
						await Task.Run(() =>
						{
							proLang.updateLangData(CmmVariable.sysConfig.LangCode, false, true);
							pro.UpdateAllMasterData(false, CmmVariable.sysConfig.DataLimitDay, true);
							proser.GetService(false, 1000);
						});
						// item is non-empty here, because an empty lookup set isCusNext to true
						// and took the prompt branch. After the sync, the server version and
						// LangCode VN are saved.
						CmmVariable.sysConfig.AppConfigVersion = item[0].VALUE;
						CmmVariable.sysConfig.LangCode = "VN";
						CmmFunction.writeSetting();
					}
					else if (!setUp && checkuser == 2)
					{
						// Auto-login for a stored user with Status 1 and existing files. The
						// server version is stored and the settings are re-read before the
						// auto-login screen opens.
						if (CmmVariable.M_AuthenticatedHttpClient == null)
						{
							var httpClient = CmmFunction.InstanceHttpClient();
							CmmVariable.M_AuthenticatedHttpClient = httpClient;
						}
						// do auto login
						CmmVariable.sysConfig.AppConfigVersion = item[0].VALUE;
						CmmFunction.writeSetting();
						CmmFunction.readSetting();
						// The auto-login screen and AutoLogin start on the UI thread while the
						// data sync below runs in the background at the same time.
						RunOnUiThread(() =>
						{
							AutoLoginFragment autoLog = new AutoLoginFragment();
							ShowFragment(FragmentManager, autoLog, "autoLogin", 0);
							AutoLogin();
						});
						// When the database file exists, the providers get false as the first
						// argument. Otherwise they get true, and the same calls run.
						if (System.IO.File.Exists(CmmVariable.M_DataPath))
						{
							CmmFunction.instanceDB(CmmVariable.M_DataPath);
							// thuc hien dong bo update database
							await Task.Run(() =>
							{
								proLang.updateLangData(CmmVariable.sysConfig.LangCode, false, true);
								pro.UpdateAllMasterData(false, CmmVariable.sysConfig.DataLimitDay, true);
								pro.UpdateAllDynamicData(false, CmmVariable.sysConfig.DataLimitDay, true);
								proser.GetService(false, 1000);
							});
						}
						else
						{
							await Task.Run(() =>
							{
								proLang.updateLangData(CmmVariable.sysConfig.LangCode, false, true);
								pro.UpdateAllMasterData(true, CmmVariable.sysConfig.DataLimitDay, true);
								pro.UpdateAllDynamicData(true, CmmVariable.sysConfig.DataLimitDay, true);
								proser.GetService(true, 1000);
							});
						}
					}
				}
                else
                {
                    if (CmmVariable.M_AuthenticatedHttpClient == null)
                    {
                        var httpClient = CmmFunction.InstanceHttpClient();
                        CmmVariable.M_AuthenticatedHttpClient = httpClient;
                    }
                    await Task.Run(() =>
                    {
                        lst_setting = prouser.getCustomerAppVersion();
                    });

                    var tam = lst_setting.Where(i => i.KEY == "CUSTOMER_ANDROID_VER").ToList();
                    if (tam.Count > 0)
                    {
                        isCusNext = CmmFunction.CheckIsNewVer(tam[0].VALUE, version);
                    }
                    else
                    {
                        isCusNext = true;
                    }
                    if (isCusNext == true)
                    {
                        this.RunOnUiThread(() =>
                        {
                            Android.Support.V7.App.AlertDialog.Builder check_success = new Android.Support.V7.App.AlertDialog.Builder(this);

                            check_success
                                .SetTitle(CmmFunction.getTitle("CUS_APP_MENU_THONGBAO"))
                                .SetMessage(CmmFunction.getTitle("NOTIFY_APP_UPDATE"))
                                .SetPositiveButton(CmmFunction.getTitle("CMM_BUTTON_AGREE"), (senderAlert, args) =>
                                {
                                    Android.Net.Uri uri = Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=jalvoNo.Droid&hl=en");
                                    Intent rateIntent = new Intent(Intent.ActionView, uri);
                                    StartActivity(rateIntent);

                                })
                                .Show();
                        });
                    }
                    else if (setUp && checkuser == 0 || (!setUp && checkuser == 0) || (!setUp && checkuser == 1))
                    {
                        var httpClient = CmmFunction.InstanceHttpClient();
                        CmmVariable.M_AuthenticatedHttpClient = httpClient;
                        var fragStartNew = new StartViewNewFragment();
                        ShowFragment(FragmentManager, fragStartNew, "startviewnew", 0);
                        CmmEvent.UpdateLangComplete += CmmEvent_UpdateLangComplete;
                        await Task.Run(() =>
                        {
                            proLang.updateLangData(CmmVariable.sysConfig.LangCode, false, true);
                            pro.UpdateAllMasterData(false, CmmVariable.sysConfig.DataLimitDay, true);
                            proser.GetService(false, 1000);
                        });
                        // After the sync the language is forced to VN and saved.
                        CmmVariable.sysConfig.LangCode = "VN";
                        CmmFunction.writeSetting();
                    }
                    else if (!setUp && checkuser == 2)
                    {
                        if (CmmVariable.M_AuthenticatedHttpClient == null)
                        {
                            var httpClient = CmmFunction.InstanceHttpClient();
                            CmmVariable.M_AuthenticatedHttpClient = httpClient;
                        }
                        // do auto login
                        CmmVariable.sysConfig.AppConfigVersion = tam[0].VALUE;
                        CmmFunction.writeSetting();
                        CmmFunction.readSetting();
                        RunOnUiThread(() =>
                        {
                            AutoLoginFragment autoLog = new AutoLoginFragment();
                            ShowFragment(FragmentManager, autoLog, "autoLogin", 0);
                            AutoLogin();
                        });
                        if (System.IO.File.Exists(CmmVariable.M_DataPath))
                        {
                            CmmFunction.instanceDB(CmmVariable.M_DataPath);
                            // thuc hien dong bo update database
                            await Task.Run(() =>
                            {
                                pro.UpdateAllMasterData(false, CmmVariable.sysConfig.DataLimitDay, true);
                                pro.UpdateAllDynamicData(false, CmmVariable.sysConfig.DataLimitDay, true);
                                proser.GetService(false, 1000);
                            });
                        }
                        else
                        {
                            await Task.Run(() =>
                            {
                                pro.UpdateAllMasterData(true, CmmVariable.sysConfig.DataLimitDay, true);
                                pro.UpdateAllDynamicData(true, CmmVariable.sysConfig.DataLimitDay, true);
                                proser.GetService(true, 1000);
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during start-up is only logged, so the activity may stay without a
                // content screen.
                CmmFunction.logErr(ex, "Lổi khi checkLogin-MainActivity");
            }
        }
        /// <summary>
        /// Logs in with the stored Mobile and OTP at Domain, plus "/"+Subsite when that is set,
        /// followed by M_ApiLogin. It returns 1 on success, -1 when login fails while the network
        /// is up, -3 when it fails offline, and -2 on an exception. Both branches run the same
        /// steps, whether or not a client already existed.
        /// </summary>
        private int UpdateData()
        {
            try
            {
                var client = CmmVariable.M_AuthenticatedHttpClient;
                if (client == null)
                {
                    var domain = CmmVariable.sysConfig.Domain;
                    if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                        domain = domain + "/" + CmmVariable.sysConfig.Subsite;
                    var userId = CmmVariable.sysConfig.OTP;
                    // Subscribed before login so the relogin result can update the profile. The
                    // handler unsubscribes itself in its finally block.
                    CmmEvent.ReloginRequest += CmmEvent_ReloginRequest;
                    var httpClient = CmmFunction.Login(domain + CmmVariable.M_ApiLogin, CmmVariable.sysConfig.Mobile, CmmVariable.sysConfig.OTP, true, 1);
                    // A null client is classified through isInternetAvailable, which is called
                    // again in the next check.
                    if (httpClient == null && !isInternetAvailable()) return -3;
                    if (httpClient == null && isInternetAvailable()) return -1;
                    CmmVariable.M_AuthenticatedHttpClient = httpClient;
                    CmmFunction.writeSetting();
                }
                else
                {
                    var domain = CmmVariable.sysConfig.Domain;
                    if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                        domain = domain + "/" + CmmVariable.sysConfig.Subsite;
                    var userId = CmmVariable.sysConfig.OTP;
                    CmmEvent.ReloginRequest += CmmEvent_ReloginRequest;
                    var httpClient = CmmFunction.Login(domain + CmmVariable.M_ApiLogin, CmmVariable.sysConfig.Mobile, CmmVariable.sysConfig.OTP, true, 1);
                    if (httpClient == null && !isInternetAvailable()) return -3;
                    if (httpClient == null && isInternetAvailable()) return -1;
                    CmmVariable.M_AuthenticatedHttpClient = httpClient;
                    CmmFunction.writeSetting();
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Lỗi khi UpdateData MainActivity");
                return -2;
            }
            return 1;
        }
        /// <summary>
        /// Treats a successful DNS resolution of a fixed host name as being online. A failed lookup
        /// throws, and the method returns false.
        /// </summary>
        private bool isInternetAvailable()
        {
            try
            {
                InetAddress address = InetAddress.GetByName("google.com.vn");
                return !address.Equals("");
            }
            catch (Exception e)
            {
                return false;
            }
        }
        /// <summary>
        /// Runs UpdateData on a worker thread and acts on its code. On 1 it refreshes the language
        /// data, downloads the customer avatar and opens Main. On -2 it warns and finishes the
        /// activity. On -1 it offers a local sign-out or exit. On -3 it offers to continue offline
        /// to Main or exit.
        /// </summary>
        private async void AutoLogin()
        {
            int authent_result = -2;
            try
            {
                await Task.Run(() =>
                {
                    authent_result = UpdateData();
                    if (authent_result == 1)
                    {
                        proLangs.updateLangData(CmmVariable.sysConfig.LangCode, true, false);

                        var userId = CmmVariable.sysConfig.UserId;	
                        var pro = new ProviderBase();
                        var url = CmmVariable.sysConfig.Domain + "/Data/Users/" + CmmVariable.sysConfig.UserId + "/avatar.jpg";
                        // Path.Combine gives documentFolder/UserId/avatar.jpg. M_AvatarCus points
                        // there only after a successful download.
                        var localFile = System.IO.Path.Combine(documentFolder, CmmVariable.sysConfig.UserId, "avatar.jpg");
                        if (pro.DownloadFile(url, localFile, CmmVariable.M_AuthenticatedHttpClient))
                        {
                            CmmVariable.M_AvatarCus = localFile;
                        }
                        // Fragment work must run on the UI thread, since this code runs inside
                        // Task.Run.
                        this.RunOnUiThread(() =>
                        {
                            MainFragment mainFrag = new MainFragment();
                            ShowFragment(FragmentManager, mainFrag, "Main", 0);
                        });
                    }
                    else if (authent_result == -2)
                    {
                        this.RunOnUiThread(() =>
                        {
                            Android.Support.V7.App.AlertDialog.Builder check_success = new Android.Support.V7.App.AlertDialog.Builder(this);

                            check_success
                                .SetTitle(CmmFunction.getTitle("TITLE_WARING"))
                                .SetMessage(CmmFunction.getTitle("SIGNIN_AUTO_MESS!"))
                                .SetNegativeButton(CmmFunction.getTitle("REGISTERB2_BT_CLOSE"), (EventHandler<DialogClickEventArgs>)null)
                                .Show();
                        });
                        // Called from the worker thread right after posting the warning, so the
                        // activity finishes without waiting for the dialog.
                        Finish();
                    }
                    else if (authent_result == -1)
                    {
                        this.RunOnUiThread(() =>
                        {
                            Android.Support.V7.App.AlertDialog.Builder check_success = new Android.Support.V7.App.AlertDialog.Builder(this);

                            // The NO-labelled positive button exits the app, and the
                            // AGREE-labelled negative button signs out locally to start over.
                            check_success
                                .SetTitle(CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND"))
                                .SetMessage("Thông tin đăng nhập không chính xác! Bạn có muốn đăng nhập lại không?")
                                .SetPositiveButton(CmmFunction.getTitle("CMM_BUTTON_NO"), (EventHandler<DialogClickEventArgs>)((senderAlert, args) =>
                                {
                                    Finish();
                                })
                                )
                                .SetNegativeButton(CmmFunction.getTitle("CMM_BUTTON_AGREE"), (EventHandler<DialogClickEventArgs>)((senderAlert, args) =>
                                {
                                    SighOut_TK();
                                })
                                )
                                .Show();
                        });
                    }
					else if (authent_result == -3)
                    {
                        this.RunOnUiThread(() =>
                        {
                            Android.Support.V7.App.AlertDialog.Builder check_success = new Android.Support.V7.App.AlertDialog.Builder(this);

                            // The offline choice lets the user open Main without a fresh login, or
                            // exit.
                            check_success
                                .SetTitle(CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND"))
								.SetMessage(CmmFunction.getTitle("LOGIN_LB_OFFLINE"))
                                .SetPositiveButton(CmmFunction.getTitle("CMM_BUTTON_NO"), (EventHandler<DialogClickEventArgs>)((senderAlert, args) =>
                                {
                                    Finish();
                                })
                                )
                                .SetNegativeButton(CmmFunction.getTitle("CMM_BUTTON_AGREE"), (EventHandler<DialogClickEventArgs>)((senderAlert, args) =>
                                {
                                    MainFragment mainFrag = new MainFragment();
                                    ShowFragment(FragmentManager, mainFrag, "Main", 0);
                                })
                                    )
                .Show();
                        });
                    }
                });
            }
            catch (Exception e)
            {
                // The exception is written to the console and the log file.
                System.Console.Write("ERR HomeFragenmet - getDataFromServer - detail: " + e.Message);
                CmmFunction.logErr(e, "Lỗi autologin");
            }
        }
        /// <summary>
        /// Saves the chosen LangID in the static lang field for the Change button. It then moves
        /// the chosen entry to the front of the list: picking position 1 in [1,2] sets lang to 2
        /// and leaves [2,1].
        /// </summary>
        private void CbxLang_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (lstLang != null && lstLang.Count > 0)
            {
                LangStyle temp = lstLang[e.Position];
                if (temp != null)
                {
                    lang = temp.LangID;
                }
                if (e.Position != 0)
                {
                    LangStyle tam = lstLang[e.Position];
                    lstLang.Insert(0, tam);
                    lstLang.RemoveAt(e.Position + 1);
                }
            }
        }
        /// <summary>
        /// Keeps the stored language in step with a finished language update. It is saved only when
        /// the update succeeded.
        /// </summary>
        private void CmmEvent_UpdateLangComplete(object sender, CmmEvent.UpdateEventArgs e)
        {
            if (e.IsSuccess)
            {
                CmmVariable.sysConfig.LangCode = e.LangSelected;
                CmmFunction.writeSetting();
            }
        }
        /// <summary>
        /// Copies the profile returned by a successful relogin into sysConfig and saves it. The
        /// finally block always unsubscribes, so each subscription made in UpdateData handles at
        /// most one event.
        /// </summary>
        private void CmmEvent_ReloginRequest(object sender, CmmEvent.LoginEventArgs e)
        {
            try
            {
                if (e.IsSuccess)
                {
                    CmmVariable.sysConfig.Point = e.UserInfo.PointSave.ToString();
                    CmmVariable.sysConfig.CusGrade = e.UserInfo.LevelName;
                    CmmVariable.sysConfig.Status = e.UserInfo.Status;
                    CmmVariable.sysConfig.UserId = e.UserInfo.ID;
                    CmmVariable.sysConfig.Title = CmmDroidFunction.GetLastName(e.UserInfo.FullName);
                    CmmVariable.sysConfig.DisplayName = e.UserInfo.FullName;
                    CmmVariable.sysConfig.PinCode = e.UserInfo.PinCode;
                    CmmVariable.sysConfig.Money = e.UserInfo.Money;
                    CmmVariable.sysConfig.MoneyPromotion = e.UserInfo.MoneyPromotion;
                    CmmVariable.sysConfig.Address = e.UserInfo.Address;
                    CmmVariable.sysConfig.Email = e.UserInfo.Email;
                    CmmVariable.sysConfig.Description = e.UserInfo.Description;
                    CmmVariable.sysConfig.IdentityNum = e.UserInfo.IdentityNum;
                    CmmVariable.sysConfig.Birthday = e.UserInfo.Birthday;
                    CmmVariable.sysConfig.Birthplace = e.UserInfo.Birthplace;
                    CmmVariable.sysConfig.Tel = e.UserInfo.Tel;
                    CmmVariable.sysConfig.RefernceCode = e.UserInfo.RefernceCode;
                    CmmVariable.sysConfig.MyRefernceCode = e.UserInfo.MyRefernceCode;
                    CmmFunction.writeSetting();
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                CmmEvent.ReloginRequest -= CmmEvent_ReloginRequest;
            }
        }
    }
}
