/*
 * Shows one order's details. It loads the full order row from the local SQLite database by the
 * OrderId taken from the OrderClone given to the constructor, fills the trip and price views, and
 * then fetches the assigned worker's profile from the server in the background. The user can
 * switch between three tabs (danhgia, hoadon, khieunai), submit a star rating and note for the
 * worker, send one of two fixed complaints by mail, or open KhieuNaiStep2. The `order` field is
 * the shared state. SetData must fill it before GetUser or any click handler runs, because all of
 * them read it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Refractored.Controls;
using Android.Graphics;
using Alnefen.Bean;
using JalvoNo.Droid.Code.Class;
using Alnefen.Droid.Code.Class;
using Alnefen.Class;
using SQLite;
using Alnefen.DataProvider;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Fragment that holds references to every view it updates. It keeps the loaded order in fields
    /// so that the event handlers attached in OnCreateView can reach both.
    /// </summary>
    public class CarInfoServiceFragment : Android.App.Fragment
    {
        #region Init

        View _rootView;
        MainActivity myActivity;
        LayoutInflater _inflater;
        ImageView img_back,img_avata, img_The;
        TextView tv_madatxe, tv_nameworker, tv_starworker, tv_bienso, tv_cartype, tv_day, tv_time, tv_from, tv_to, tv_money, tv_gui, tv_danhgia, tv_hoadon, tv_khieunai;
        TextView tv_moneydi, tv_moneyve, tv_phutroi, tv_moneyphutroi,tv_moneychuathanhtoan,tv_moneybound,tv_moneychietkhau,tv_moneyvoucher,tv_total;
        TextView tv_status;
        RelativeLayout relative_chieudi, relative_chieuve;
        RelativeLayout relative_khieunai1, relative_khieunai2, relative_khieunai3, relative_khieunai4;
        LinearLayout linear_danhgia, linear_hoadon, linear_khieunai, linear_bodyhoadon, linear_bodydanhgia, linear_bodykhieunai;
        View view_danhgia, view_hoadon, view_khieunai;
        RatingBar rating_danhgia;
        TextView tv_danhgia1, tv_danhgia2;
        EditText edt_note;
        /// <summary>
        /// Supplies only the OrderId used as the key for the SQLite lookup in SetData. The other
        /// fields of this object are not read here.
        /// </summary>
        OrderClone orderC;
        /// <summary>
        /// The full order row loaded by SetData. GetUser, SendVoteStar, Three, Four, One and Two
        /// all read or pass it, so it stays null if the lookup finds no row or fails.
        /// </summary>
        BeanOrder order;
        /// <summary>
        /// With this constructor orderC stays null. SetData's query then throws inside its try
        /// block, so no order data is shown.
        /// </summary>
        public CarInfoServiceFragment()
        {
        }

        public CarInfoServiceFragment(OrderClone pa_order)
        {
            orderC = pa_order;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Inflates the layout and binds every view. It then calls SetData before GetUser, because
        /// GetUser reads order.WorkerId. Click and rating handlers are attached only after SetData,
        /// so ratings set while loading do not trigger ChaneRating.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The cast throws InvalidCastException if the fragment is hosted by any activity other
            // than MainActivity. myActivity is used for dialogs, UI-thread posting and navigation.
            myActivity = (MainActivity)Activity;
            _inflater = inflater;
            _rootView = inflater.Inflate(Resource.Layout.carInfoServiceFragment, container, false);

            img_avata = _rootView.FindViewById<ImageView>(Resource.Id.img_avata);
            img_back = _rootView.FindViewById<ImageView>(Resource.Id.img_back);

            tv_bienso = _rootView.FindViewById<TextView>(Resource.Id.tv_bienso);
            tv_cartype = _rootView.FindViewById<TextView>(Resource.Id.tv_cartype);
            tv_day = _rootView.FindViewById<TextView>(Resource.Id.tv_day);
            tv_from = _rootView.FindViewById<TextView>(Resource.Id.tv_from);
            tv_gui = _rootView.FindViewById<TextView>(Resource.Id.tv_gui);
            tv_madatxe = _rootView.FindViewById<TextView>(Resource.Id.tv_madatxe);
            tv_money = _rootView.FindViewById<TextView>(Resource.Id.tv_money);
            tv_nameworker = _rootView.FindViewById<TextView>(Resource.Id.tv_nameworker);
            tv_starworker = _rootView.FindViewById<TextView>(Resource.Id.tv_starworker);
            tv_time = _rootView.FindViewById<TextView>(Resource.Id.tv_time);
            tv_to = _rootView.FindViewById<TextView>(Resource.Id.tv_to);
            relative_chieudi = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_chieudi);
            relative_chieuve = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_chieuve);

            tv_moneybound = _rootView.FindViewById<TextView>(Resource.Id.tv_moneybound);
            tv_moneychietkhau = _rootView.FindViewById<TextView>(Resource.Id.tv_moneychietkhau);
            tv_moneychuathanhtoan = _rootView.FindViewById<TextView>(Resource.Id.tv_moneychuathanhtoan);
            tv_moneydi = _rootView.FindViewById<TextView>(Resource.Id.tv_moneydi);
            tv_moneyphutroi = _rootView.FindViewById<TextView>(Resource.Id.tv_moneyphutroi);
            tv_moneyve = _rootView.FindViewById<TextView>(Resource.Id.tv_moneyve);
            tv_phutroi = _rootView.FindViewById<TextView>(Resource.Id.tv_phutroi);
            tv_total = _rootView.FindViewById<TextView>(Resource.Id.tv_total);
            tv_moneyvoucher = _rootView.FindViewById<TextView>(Resource.Id.tv_moneyvoucher);

            tv_danhgia = _rootView.FindViewById<TextView>(Resource.Id.tv_danhgia);
            tv_hoadon= _rootView.FindViewById<TextView>(Resource.Id.tv_hoadon);
            tv_khieunai = _rootView.FindViewById<TextView>(Resource.Id.tv_khieunai);
            linear_danhgia = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_danhgia);
            linear_hoadon = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_hoadon);
            linear_khieunai = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_khieunai);
            view_danhgia = _rootView.FindViewById<View>(Resource.Id.view_danhgia);
            view_hoadon= _rootView.FindViewById<View>(Resource.Id.view_hoadon);
            view_khieunai= _rootView.FindViewById<View>(Resource.Id.view_khieunai);
            linear_bodydanhgia= _rootView.FindViewById<LinearLayout>(Resource.Id.linear_bodydanhgia);
            linear_bodyhoadon = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_bodyhoadon);
            tv_status = _rootView.FindViewById<TextView>(Resource.Id.tv_status);
            linear_bodykhieunai= _rootView.FindViewById<LinearLayout>(Resource.Id.linear_bodykhieunai);

            relative_khieunai1 = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_khieunai1);
            relative_khieunai2 = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_khieunai2);
            relative_khieunai3= _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_khieunai3);
            relative_khieunai4= _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_khieunai4);


            rating_danhgia = _rootView.FindViewById<RatingBar>(Resource.Id.rating_danhgia);

            img_The = _rootView.FindViewById<ImageView>(Resource.Id.img_The);

            tv_danhgia1= _rootView.FindViewById<TextView>(Resource.Id.tv_danhgia1);
            tv_danhgia2= _rootView.FindViewById<TextView>(Resource.Id.tv_danhgia2);
            edt_note= _rootView.FindViewById<EditText>(Resource.Id.edt_note);

           

            // SetData runs synchronously on the UI thread, including its SQLite query. GetUser
            // returns at its first await, so the worker fields are filled in later.
            SetData();
            GetUser();
            tv_gui.Click += SendVoteStar;
            img_back.Click += Back;
            linear_danhgia.Click += DanhGia;
            linear_hoadon.Click += HoaDon;
            linear_khieunai.Click += KhieuNai;
            relative_khieunai1.Click += One;
            relative_khieunai2.Click += Two;
            relative_khieunai3.Click += Three;
            relative_khieunai4.Click += Four;
            rating_danhgia.RatingBarChange += ChaneRating;
            // Passes touches on the root view to the activity, which is therefore required to
            // implement the view touch listener interface.
            _rootView.SetOnTouchListener(myActivity);
            return _rootView;
        }

        /// <summary>
        /// Hides the first caption and picks the text of tv_danhgia2 from the current whole-star
        /// value, 1 to 5. A half-star value such as 2.5 matches no branch, so tv_danhgia2 keeps its
        /// previous text. Exceptions are swallowed.
        /// </summary>
        private void ChaneRating(object sender, RatingBar.RatingBarChangeEventArgs e)
        {
            try
            {
                tv_danhgia1.Visibility = ViewStates.Invisible;
                if (rating_danhgia.Rating==1)
                {
                    tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_1SAO", "QUÁ TỆ, KHÔNG THỂ CHẤP NHẬN ĐƯỢC");
                }
                if (rating_danhgia.Rating==2)
                {
                    tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_2SAO", "RẤT KÉM");
                }
                if (rating_danhgia.Rating==3)
                {
                    tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_3SAO", "TẠM ĐƯỢC");
                }
                if (rating_danhgia.Rating == 4)
                {
                    tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_4SAO", "TỐT");
                }
                if (rating_danhgia.Rating == 5)
                {
                    tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_5SAO", "TUYỆT VỜI, TÔI RẤT HÀI LÒNG");
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Submits the rating. The button is disabled for the whole call, and the finally block
        /// re-enables it only after the server call has finished or failed. A rating of 0 shows an
        /// error dialog and sends nothing.
        /// </summary>
        private async void SendVoteStar(object sender, EventArgs e)
        {
            try
            {
                tv_gui.Enabled = false;
                if(rating_danhgia.Rating>0)
                {
                    CmmDroidFunction.showProcessingDialog("", myActivity);

                    // An empty note is stored as an empty string rather than left at whatever
                    // WorkerRateText held before.
                    if(!string.IsNullOrEmpty(edt_note.Text))
                    {
                        order.WorkerRateText = edt_note.Text; 
                    }
                    else
                    {
                        order.WorkerRateText ="";
                    }


                    // Converts stars to a 0–10 scale. For example, 3.5 stars gives 7f, its
                    // ToString is "7", and the parsed value is 7. SetData and GetUser divide by 2
                    // to undo this.
                    order.WorkerRateNum = int.Parse((rating_danhgia.Rating * 2).ToString()); 
                    ProviderUser pro = new ProviderUser();
                    // -1 marks failure unless EvaluateWorker sets a non-negative result. If
                    // EvaluateWorker throws inside Task.Run, the await rethrows and the outer
                    // catch shows the error dialog instead.
                    float isResult = -1;
                    await Task.Run(() => { isResult = pro.EvaluateWorker(order); });
                    if (isResult>= 0)
                    {
                        // Hiding the dialog and navigating back are posted to the UI thread, so
                        // the fragment closes only after a successful save.
                        myActivity.RunOnUiThread(() =>
                        {
                            CmmDroidFunction.hideProcessingDialog();
                            Back(null,null);


                        });
                    }
                    else
                    {
                        CmmDroidFunction.hideProcessingDialog();
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context,CmmFunction.getTitle("ORDERSRATE_LB_RATEERROR", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
               

            }
            catch (Exception)
            {
                CmmDroidFunction.hideProcessingDialog();
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally { tv_gui.Enabled = true; }
        }

        /// <summary>
        /// Sends the fourth fixed complaint as a mailbox message. The inner try/catch reports
        /// failures through the error dialog. The outer try/finally re-enables the row afterwards,
        /// so a second tap while the send is running is ignored.
        /// </summary>
        private async void Four(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    relative_khieunai4.Enabled = false;
                    CmmDroidFunction.showProcessingDialog("", myActivity);

                    BeanMailbox obj = new BeanMailbox();
                    // The subject is the localized complaint title followed by the order's OrderId
                    // code. The OrderId property of the message, however, is set from order.ID.
                    obj.Subject = CmmFunction.getTitle("SERVICE_POPUP_COMPLAIN", "") + " (#" + order.OrderId + ")";
                    // The complaint text is a fixed string passed through getTextFromStr and
                    // trimmed. It does not include the note typed in edt_note.
                    obj.Content = CmmFunction.getTextFromStr("Nhân viên tới làm việc nhưng không trùng khớp hồ sơ trong ứng dụng").Trim();
                    obj.Created = DateTime.Now;
                    obj.Modified = DateTime.Now;
                    obj.CategoryId = 1;
                    obj.OrderId = order.ID;
                    obj.FromName = CmmVariable.sysConfig.DisplayName;
                    bool result = false;

                    ProviderMailbox pro = new ProviderMailbox();
                    // SendMail runs on a thread-pool thread. Any exception it throws comes back at
                    // the await and is handled by the inner catch.
                    await Task.Run(() => { result = pro.SendMail(obj); });
                    if (result)
                    {
                        // Navigation and hiding the processing dialog are queued to the UI thread,
                        // while the success dialog on the next line is shown immediately on the
                        // current thread.
                        myActivity.RunOnUiThread(() =>
                        {
                            myActivity.BackFragment(null);
                            CmmDroidFunction.hideProcessingDialog();
                        });
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("POPUP_NOTIFY_SUCESS", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                    }
                    else
                    {
                        CmmDroidFunction.hideProcessingDialog();
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
                catch (Exception)
                {
                    CmmDroidFunction.hideProcessingDialog();
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            finally
            {
                relative_khieunai4.Enabled = true;
            }
        }

        /// <summary>
        /// Same flow as Four, but it sends the third fixed complaint text and toggles
        /// relative_khieunai3. A change to the message format needs to be made in both methods.
        /// </summary>
        private async void Three(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    relative_khieunai3.Enabled = false;
                    CmmDroidFunction.showProcessingDialog("", myActivity);

                    BeanMailbox obj = new BeanMailbox();
                    obj.Subject = CmmFunction.getTitle("SERVICE_POPUP_COMPLAIN", "") + " (#" + order.OrderId + ")";
                    obj.Content = CmmFunction.getTextFromStr("Nhân viên không đến làm nhưng vẫn báo hoàn thành").Trim();
                    obj.Created = DateTime.Now;
                    obj.Modified = DateTime.Now;
                    obj.CategoryId =1;
                    obj.OrderId = order.ID;
                    obj.FromName = CmmVariable.sysConfig.DisplayName;
                    bool result = false;

                    ProviderMailbox pro = new ProviderMailbox();
                    await Task.Run(() => { result = pro.SendMail(obj); });
                    if (result)
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            myActivity.BackFragment(null);
                            CmmDroidFunction.hideProcessingDialog();
                        });
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("POPUP_NOTIFY_SUCESS", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                    }
                    else
                    {
                        CmmDroidFunction.hideProcessingDialog();
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }


                }
                catch (Exception)
                {
                    CmmDroidFunction.hideProcessingDialog();
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            finally
            {
                relative_khieunai3.Enabled = true;
            }
        }

        /// <summary>
        /// The second complaint row opens KhieuNaiStep2 with the current order under the tag
        /// "khieunaistep2". Its body is identical to One. Errors are swallowed.
        /// </summary>
        private void Two(object sender, EventArgs e)
        {
            try
            {
                KhieuNaiStep2 newFragment = new KhieuNaiStep2(order);
                myActivity.ShowFragment(FragmentManager, newFragment, "khieunaistep2", 0);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The first complaint row, which opens the same KhieuNaiStep2 screen as Two with the same
        /// order.
        /// </summary>
        private void One(object sender, EventArgs e)
        {
            try
            {
                KhieuNaiStep2 newFragment = new KhieuNaiStep2(order);
                myActivity.ShowFragment(FragmentManager, newFragment, "khieunaistep2", 0);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Fetches the assigned worker's profile from the server using a one-element list
        /// containing order.WorkerId. If the list comes back null or empty, the worker views keep
        /// their layout defaults. Exceptions, including a null order, are swallowed.
        /// </summary>
        private async void GetUser()
        {
            try
            {
                ProviderUser pro = new ProviderUser();
                List<string> tamList = new List<string>();
                tamList.Add(order.WorkerId);
                // The network call runs off the UI thread. Only the first returned user is used,
                // and the view updates are posted back with RunOnUiThread.
                await Task.Run(() => {
                    List<BeanUser> lst_user = pro.GetUsersInfo(tamList);
                    
                    if (lst_user != null && lst_user.Count > 0)
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            tv_nameworker.Text = lst_user[0].FullName;
                            // Rate is stored on the doubled scale used by SendVoteStar, so halving
                            // it gives stars. For example, a Rate of 9 displays as "4.5".
                            tv_starworker.Text = (lst_user[0].Rate / 2f).ToString();
                            tv_cartype.Text = lst_user[0].CarTypeName;
                            tv_bienso.Text = lst_user[0].CarNumberPlates;
                        });
                    }
                });
            }
            catch (Exception) { }


        }

        /// <summary>
        /// Selects the khieunai tab. The selected label uses regular sans-serif, the other two use
        /// sans-serif-light, the selected underline is orange, and only the matching body is
        /// visible. HoaDon, DanhGia and SetData apply the same pattern, so a new tab needs to be
        /// added to all four.
        /// </summary>
        private void KhieuNai(object sender, EventArgs e)
        {
            tv_khieunai.SetTypeface(Typeface.Create("sans-serif", TypefaceStyle.Normal), TypefaceStyle.Normal);
            tv_hoadon.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);
            tv_danhgia.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);

            view_khieunai.SetBackgroundResource(Resource.Color.bg_orange_dam);
            view_hoadon.SetBackgroundResource(Resource.Color.bg);
            view_danhgia.SetBackgroundResource(Resource.Color.bg);


            linear_bodydanhgia.Visibility = ViewStates.Gone;
            linear_bodyhoadon.Visibility = ViewStates.Gone;
            linear_bodykhieunai.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Selects the hoadon tab with the same label, underline and visibility pattern as
        /// KhieuNai.
        /// </summary>
        private void HoaDon(object sender, EventArgs e)
        {
            try
            {
                tv_hoadon.SetTypeface(Typeface.Create("sans-serif", TypefaceStyle.Normal), TypefaceStyle.Normal);
                tv_danhgia.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);
                tv_khieunai.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);

                view_hoadon.SetBackgroundResource(Resource.Color.bg_orange_dam);
                view_danhgia.SetBackgroundResource(Resource.Color.bg);
                view_khieunai.SetBackgroundResource(Resource.Color.bg);


                linear_bodydanhgia.Visibility = ViewStates.Gone;
                linear_bodyhoadon.Visibility = ViewStates.Visible;
                linear_bodykhieunai.Visibility = ViewStates.Gone;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Selects the danhgia tab. SetData applies the same state when the fragment opens, which
        /// makes this the default tab.
        /// </summary>
        private void DanhGia(object sender, EventArgs e)
        {
            try
            {
                tv_danhgia.SetTypeface(Typeface.Create("sans-serif", TypefaceStyle.Normal), TypefaceStyle.Normal);
                tv_hoadon.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);
                tv_khieunai.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);

                view_danhgia.SetBackgroundResource(Resource.Color.bg_orange_dam);
                view_hoadon.SetBackgroundResource(Resource.Color.bg);
                view_khieunai.SetBackgroundResource(Resource.Color.bg);

                linear_bodydanhgia.Visibility = ViewStates.Visible;
                linear_bodyhoadon.Visibility = ViewStates.Gone;
                linear_bodykhieunai.Visibility = ViewStates.Gone;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Loads the order from the local database and fills the views. Any exception, such as a
        /// missing StartDate, a null orderC or a view lookup failure, is swallowed. The views
        /// assigned before the failing line keep their new values, and the rest keep their layout
        /// defaults.
        /// </summary>
        private void SetData()
        {
            try
            {
                // A new connection is opened for each call. The finally block closes it even if
                // the query throws.
                SQLiteConnection db = new SQLiteConnection(CmmVariable.M_DataPath, true);
                string cmd = "SELECT * FROM BeanOrder  WHERE OrderId  = ?";
                List<BeanOrder> lst_order;
                // The OrderId is passed as a bound parameter to the ? placeholder rather than
                // concatenated into the SQL. If several rows match, only the first is used.
                try { lst_order = db.Query<BeanOrder>(cmd, orderC.OrderId); }
                finally { db.Close(); }
                if (lst_order != null && lst_order.Count > 0)
                {
                    order = lst_order[0];

                    //giao diện
                    if (order.WorkerRateNum != null)
                    {
                        // A stored rating above 0 means the worker was already rated. The screen
                        // then shows it read-only: the send button is disabled, the note is
                        // hidden, and the bar is disabled. A null or zero WorkerRateNum leaves
                        // everything editable.
                        if (order.WorkerRateNum > 0)
                        {
                            tv_gui.Enabled = false;
                            // Converts the stored 0–10 value back to stars. For example, 8 becomes
                            // 4 stars and 7 becomes 3.5. A half-star value matches none of the
                            // caption branches below.
                            rating_danhgia.Rating = (float)order.WorkerRateNum.Value / 2;
                            edt_note.Visibility = ViewStates.Invisible;
                            tv_danhgia1.Visibility = ViewStates.Invisible;
                            // These caption branches repeat ChaneRating. They are needed because
                            // the RatingBarChange handler is not attached yet when SetData runs.
                            if (rating_danhgia.Rating == 1)
                            {
                                tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_1SAO", "QUÁ TỆ, KHÔNG THỂ CHẤP NHẬN ĐƯỢC");
                            }
                            if (rating_danhgia.Rating == 2)
                            {
                                tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_2SAO", "RẤT KÉM");
                            }
                            if (rating_danhgia.Rating == 3)
                            {
                                tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_3SAO", "TẠM ĐƯỢC");
                            }
                            if (rating_danhgia.Rating == 4)
                            {
                                tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_4SAO", "TỐT");
                            }
                            if (rating_danhgia.Rating == 5)
                            {
                                tv_danhgia2.Text = CmmFunction.getTitle("CMM_WORKER_RATING_5SAO", "TUYỆT VỜI, TÔI RẤT HÀI LÒNG");
                            }

                            rating_danhgia.IsIndicator = false;
                            rating_danhgia.Enabled = false;
                        }
                    }



                    tv_danhgia.SetTypeface(Typeface.Create("sans-serif", TypefaceStyle.Normal), TypefaceStyle.Normal);
                    tv_hoadon.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);
                    tv_khieunai.SetTypeface(Typeface.Create("sans-serif-light", TypefaceStyle.Normal), TypefaceStyle.Normal);

                    view_danhgia.SetBackgroundResource(Resource.Color.bg_orange_dam);
                    view_hoadon.SetBackgroundResource(Resource.Color.bg);
                    view_khieunai.SetBackgroundResource(Resource.Color.bg);


                    linear_bodydanhgia.Visibility = ViewStates.Visible;
                    linear_bodyhoadon.Visibility = ViewStates.Gone;
                    linear_bodykhieunai.Visibility = ViewStates.Gone;
                    //gán thông tin của order

                    tv_madatxe.Text = order.OrderId;
                    // StartDate.Value throws if StartDate is null, which skips every assignment
                    // after this line. The trailing dash in the format joins the date to the HH:mm
                    // time shown in tv_time.
                    tv_day.Text = order.StartDate.Value.ToString("dd/MM/yyyy-");
                    tv_time.Text = order.StartDate.Value.ToString("HH:mm");
                    tv_to.Text = order.Address;
                    tv_from.Text = order.CarAddress;
                    // The headline amount is Price plus CustomerBonus, formatted by
                    // formatNumberInt with "đ" appended. For example, Price 100000 and
                    // CustomerBonus 20000 give 120000 formatted plus "đ".
                    tv_money.Text =CmmFunction.formatNumberInt(order.Price + order.CustomerBonus,"") + "đ";
                    // PaymentMethodId 0 or 1 shows one icon and 2 shows another. Any other value
                    // leaves img_The with its layout image.
                    if (order.PaymentMethodId == 1 || order.PaymentMethodId==0)
                    {
                        img_The.SetImageResource(Resource.Drawable.iconhttienmat);
                    }
                    else if (order.PaymentMethodId == 2)
                    {
                        img_The.SetImageResource(Resource.Drawable.logo_pay);
                    }
                    tv_moneydi.Text =  CmmFunction.formatNumberInt(order.Price,"");
                    if (order.CarOrverLongWay != null)
                    {
                        // The km label is set only when CarOrverLongWay has a value. Otherwise
                        // tv_phutroi keeps its layout text.
                        tv_phutroi.Text ="(" + order.CarOrverLongWay.Value + "km)";
                    }
                    // The extra-distance charge is km times the per-km price, with null taken as
                    // 0. For example, 5 km at 3000 gives 15000, and a missing distance gives 0.
                    tv_moneyphutroi.Text = CmmFunction.formatNumberInt(order.CarOrverLongWay.GetValueOrDefault() * order.CarPriceOver.GetValueOrDefault(), "");
                    // The discount is shown with a leading "- ", while the bonus and voucher
                    // amounts are shown without a sign.
                    tv_moneychietkhau.Text ="- "+ CmmFunction.formatNumberInt(order.TotalPriceDiscount, "");
                    tv_moneybound.Text =CmmFunction.formatNumberInt(order.CustomerBonus, "");
                    // The voucher amount is written only when PromotionValue is set. Otherwise
                    // tv_moneyvoucher keeps its layout text.
                    if (order.PromotionValue !=null)
                    {
                        tv_moneyvoucher.Text = CmmFunction.formatNumberInt(order.PromotionValue.Value, "");
                    }
                    // The total uses the same sum as tv_money, Price plus CustomerBonus. The
                    // discount, voucher and extra-distance amounts shown above are not included in
                    // it.
                    tv_total.Text =CmmFunction.formatNumberInt(order.Price + order.CustomerBonus, "")+"đ";
                    // Only ACCEPTED and the two confirmed statuses get a hard-coded label and
                    // background colour. Any other status leaves tv_status as it is in the layout.
                    if (order.Status == (int)BeanStatusCode.ACCEPTED)
                    {
                        tv_status.Text = "Chờ đón";
                        tv_status.SetBackgroundColor(Color.ParseColor("#00746b"));
                    }
                    else if (order.Status == (int)BeanStatusCode.CONFIRMED || order.Status == (int)BeanStatusCode.JOB_CONFIRMED)
                    {
                        tv_status.Text = "Trong chuyến đi";
                        tv_status.SetBackgroundColor(Color.ParseColor("#00746b"));
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Shared back action for the back arrow and for a successful rating submission, which
        /// calls it with null arguments. The arguments are ignored.
        /// </summary>
        private void Back(object sender, EventArgs e)
        {
            myActivity.BackFragment(null);
        }
        #endregion


    }
}
