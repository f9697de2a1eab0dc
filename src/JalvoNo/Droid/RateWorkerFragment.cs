/*
 * Shows a finished order's worker so the customer can rate them and mark them as a favourite.
 * OnCreateView binds the views and calls SetData, which fills in the order details. SetData starts
 * two background loads: SetAvata fetches the avatar and SetDiem fetches the worker's stats. Gui
 * sends the star rating. AddLike only changes local state (checkFavChange) and the display. Back
 * leaves the screen and then sends any favourite change to the server, so the favourite toggle is
 * only saved when Back runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Common;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Refractored.Controls;
using Alnefen.Class;
using Alnefen.Bean;
using Android.Graphics.Drawables;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Class;
using System.Globalization;

namespace JalvoNo.Droid
{
    public class RateWorkerFragment : Android.App.Fragment
    {
        /// <summary>
        /// Host activity, cast in OnCreateView; it handles back navigation and UI-thread posting,
        /// and is the root view's touch listener.
        /// </summary>
        private MainActivity myActivity;

        private TextView tv_name;

        private TextView tv_diem;

        private TextView tv_time;

        private TextView tv_like;

        private TextView tv_adress;

        private TextView tv_money;

        private TextView tv_danhgia;

        private TextView tv_danhgia1;

        private TextView tv_gui;

        private TextView tv_addlike;

        private EditText edt_note;

        private ImageView img_avata;

        private ImageView img_heat;

        private ImageView img_back;

        private ProgressBar probar;

        private RatingBar rating_small;

        private RatingBar rating_big;

        /// <summary>
        /// Worker details loaded by SetDiem; AddLike does nothing while this is still null.
        /// </summary>
        BeanUser worker;

        List<BeanUser> lst_worker;

        LinearLayout linear_addlike;

        /// <summary>
        /// Whether the worker was a favourite when the screen loaded, from
        /// CmmDroidFunction.IsWorkerFavourite.
        /// </summary>
        bool checkFav=false;

        /// <summary>
        /// The favourite state the user has chosen. Back only contacts the server when this differs
        /// from checkFav.
        /// </summary>
        bool checkFavChange = false;

        /// <summary>
        /// Love count from the server, which already includes this user if checkFav is true;
        /// AddLike uses it to work out the displayed count.
        /// </summary>
        int countfa = 0;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        #region Ánh xạ thuộc tính

        /// <summary>
        /// Avatar path whose download has already started, so a repeated SetAvata call does not
        /// start the same download again while the file is missing.
        /// </summary>
        private string activePath = string.Empty;
        Android.Views.View _rootView;
        /// <summary>
        /// The order being rated; almost every method here reads or writes it.
        /// </summary>
        private BeanOrder order;

        #endregion

        /// <summary>
        /// Takes the order whose worker is shown and rated.
        /// </summary>
        public RateWorkerFragment(BeanOrder _order)
        {
            this.order = _order;
        }

        public RateWorkerFragment()
        {
        }

        /// <summary>
        /// Inflates the layout, binds every view and fills it through SetData before any handler is
        /// attached. Because of that order, setting rating_big's rating inside SetData does not
        /// fire ChaneRating. Returns null if anything throws.
        /// </summary>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;

                _rootView = inflater.Inflate(Resource.Layout.layout_ratingworker, null);

                tv_adress = _rootView.FindViewById<TextView>(Resource.Id.tv_adress);
                tv_danhgia = _rootView.FindViewById<TextView>(Resource.Id.tv_danhgia);
                tv_danhgia1 = _rootView.FindViewById<TextView>(Resource.Id.tv_danhgia1);
                tv_diem = _rootView.FindViewById<TextView>(Resource.Id.tv_diem);
                tv_like = _rootView.FindViewById<TextView>(Resource.Id.tv_like);
                tv_money = _rootView.FindViewById<TextView>(Resource.Id.tv_money);
                tv_name = _rootView.FindViewById<TextView>(Resource.Id.tv_name);
                tv_time = _rootView.FindViewById<TextView>(Resource.Id.tv_time);
                probar = _rootView.FindViewById<ProgressBar>(Resource.Id.probar);
                probar.Visibility = ViewStates.Invisible;
                edt_note = _rootView.FindViewById<EditText>(Resource.Id.edt_note);
                img_avata = _rootView.FindViewById<ImageView>(Resource.Id.img_avata);
                img_back = _rootView.FindViewById<ImageView>(Resource.Id.img_back);
                img_heat = _rootView.FindViewById<ImageView>(Resource.Id.img_heat);
                rating_big = _rootView.FindViewById<RatingBar>(Resource.Id.rating_big);
                // Starts at zero stars so Gui rejects a send until the user picks a rating;
                // SetData overwrites this when the order was already rated.
                rating_big.Rating = 0;
                rating_small = _rootView.FindViewById<RatingBar>(Resource.Id.rating_small);
                // The small bar only shows the worker's average score, so it is made read-only.
                rating_small.Enabled = false;
                linear_addlike = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_addlike);
                tv_addlike = _rootView.FindViewById<TextView>(Resource.Id.tv_addlike);
                tv_gui = _rootView.FindViewById<TextView>(Resource.Id.tv_gui);
                SetData();

                img_back.Click += Back;

                linear_addlike.Click += AddLike;

                rating_big.RatingBarChange += ChaneRating;

                tv_gui.Click += Gui;
                _rootView.SetOnTouchListener(myActivity);
                return _rootView;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "view RateWorkerFragment", "");
            }
            return null;
        }

        /// <summary>
        /// Sends the rating chosen on rating_big along with the note. The button is disabled while
        /// this runs and re-enabled in finally. The processing dialog is also hidden in finally,
        /// which covers the error and validation paths.
        /// </summary>
        private async void Gui(object sender, EventArgs e)
        {
            try
            {
                tv_gui.Enabled = false;
                if (rating_big.Rating > 0)
                {
                    CmmDroidFunction.showProcessingDialog("", myActivity);
                    order.WorkerRateText = edt_note.Text;
                    // Converts stars to the server's 10-point scale: 4 stars gives 8, and 3.5
                    // stars gives "7" and then 7.
                    order.WorkerRateNum = int.Parse((rating_big.Rating * 2).ToString());
                    ProviderUser pro = new ProviderUser();
                    float isResult = -1f;

                    // EvaluateWorker runs off the UI thread, and any value of zero or more counts
                    // as success.
                    await Task.Run(() =>
                    {
                        isResult = pro.EvaluateWorker(order);
                    });

                    if (isResult >= 0)
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            CmmDroidFunction.hideProcessingDialog();
                            // Back is called with nulls, which also sends any favourite change
                            // before leaving.
                            Back(null, null);
                        });
                    }
                    else
                        CmmDroidFunction.showDialog(_rootView.Context,
                            CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""),
                            CmmFunction.getTitle("TITLE_ERROR", ""));
                }
                else
                    CmmDroidFunction.showDialog(_rootView.Context,
                        CmmFunction.getTitle("ORDERSRATE_LB_RATEERROR", ""),
                        CmmFunction.getTitle("TITLE_ERROR", ""));

            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "Gui RateWorkerFragment", "");
                CmmDroidFunction.showDialog(_rootView.Context,
                    CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""),
                    CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                tv_gui.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Sets the label that matches the number of stars now selected. Only whole ratings from 1
        /// to 5 have a text; any other value leaves the previous label in place. The second label
        /// is hidden as soon as the user rates.
        /// </summary>
        private void ChaneRating(object sender, RatingBar.RatingBarChangeEventArgs e)
        {
            try
            {
                tv_danhgia1.Visibility = ViewStates.Invisible;
                if (rating_big.Rating == 1)
                {
                    tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_1SAO",
                        "QUÁ TỆ, KHÔNG THỂ CHẤP NHẬN ĐƯỢC");
                }
                if (rating_big.Rating == 2)
                {
                    tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_2SAO",
                      "RẤT KÉM");
                }
                if (rating_big.Rating == 3)
                {
                    tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_3SAO",
                                    "TẠM ĐƯỢC");
                }
                if (rating_big.Rating == 4)
                {
                    tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_4SAO",
                                    "TỐT");
                }
                if (rating_big.Rating == 5)
                {
                    tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_5SAO",
                          "TUYỆT VỜI, TÔI RẤT HÀI LÒNG");
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Toggles the favourite choice on screen only; the server is updated by Back. The shown
        /// count follows from countfa and checkFav. For example, with countfa 10 and checkFav
        /// false, liking shows 11 and unliking shows 10 again. With checkFav true, unliking shows 9
        /// and liking shows 10.
        /// </summary>
        private void AddLike(object sender, EventArgs e)
        {
            try
            {
                // Ignored until SetDiem has loaded the worker, since Back needs worker.ID.
                if (worker == null) return;
                linear_addlike.Enabled = false;
                if (checkFavChange)
                {
                    checkFavChange = false;
  
                    img_heat.SetImageResource(Resource.Drawable.ic_heart);
                    tv_like.Text = (checkFav ? countfa - 1 : countfa).ToString();
                    tv_addlike.Text = "THÊM VÀO ƯA THÍCH";
                }
                else
                {
                    img_heat.SetImageResource(Resource.Drawable.ic_heart1);
                    checkFavChange = true;
                    tv_like.Text = (checkFav ? countfa : countfa + 1).ToString();
                    tv_addlike.Text = "BỎ ƯA THÍCH";
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                linear_addlike.Enabled = true;
            }
        }

        /// <summary>
        /// Leaves the screen first, then saves the favourite change in the background if the chosen
        /// state differs from the loaded one. The server result is stored but not checked, and
        /// exceptions are swallowed.
        /// </summary>
        private async void Back(object sender, EventArgs e)
        {
            try
            {
                myActivity.BackFragment();
                if (checkFavChange != checkFav)
                {
                    bool result = false;
                    ProviderUser pro = new ProviderUser();
                    // checkFav true here means the user removed a favourite that existed at load
                    // time. The matching row is looked up in the local SQLite store by user and
                    // worker, with FlgDel = 0.
                    if (checkFav)
                    {
                        var conn = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                        var sqlFav = "SELECT * FROM BeanFavorite where UserId = ? AND FavoriteId = ? AND FlgDel = 0";
                        var temp = conn.Query<BeanFavorite>(sqlFav, CmmVariable.sysConfig.UserId, worker.ID);
                        conn.Close();
                        // If no local row matches, nothing is sent to the server.
                        if (temp.Count >= 1)
                        {
                            temp[0].FlgDel = true;

                            await Task.Run(() =>
                            {
                                result = pro.RemoveWokerFavourite(temp[0]);
                                // Refreshes the local favourite table from the server after the
                                // change.
                                pro.UpdateMasterData<BeanFavorite>(null, true, 1000, false);
                            });
                        }
                    }
                    else
                    {
                        // Builds a new favourite record from the loaded worker's details.
                        BeanFavorite fav = new BeanFavorite();
                        fav.UserId = CmmVariable.sysConfig.UserId;
                        fav.FavoriteId = worker.ID;
                        fav.LoveCount = worker.LoveCount;
                        fav.Rate = worker.Rate;
                        fav.FlgDel = false;
                        fav.WorkerName = worker.FullName;

                        await Task.Run(() =>
                        {
                            result = pro.AddWorkerFavourite(fav);
                            pro.UpdateMasterData<BeanFavorite>(null, true, 1000, false);
                        });
                    }
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Loads the worker's avatar, cached under M_Folder_Avatar as &lt;WorkerId&gt;.jpg. The
        /// file is downloaded from the domain's user data folder only if it is not cached and not
        /// already downloading. It is then resized to 150x150 and given rounded corners.
        /// </summary>
        private async void SetAvata()
        {
            try
            {
                string url = CmmVariable.sysConfig.Domain + "/Data/Users/" + order.WorkerId + "/avatar.jpg";
                ProviderBase pro = new ProviderBase();

                bool result = true;

                string localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, order.WorkerId + ".jpg");

                // Setting activePath before the await blocks a second download of the same file
                // while this one is running.
                if (!System.IO.File.Exists(localpath) && localpath != activePath)
                {
                    activePath = localpath;

                   await Task.Run(() =>
                    {
                        result = pro.DownloadFile(url, localpath, CmmVariable.M_AuthenticatedHttpClient);

                    });

                    // The image is only updated when DownloadFile reports success.
                    if (result)
                    {
                       
                        myActivity.RunOnUiThread(() =>
                        {
                            Android.Graphics.Bitmap pic_avatar_origin = BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);
                            var rounder = BitmapHelpers.getRoundedShape(pic_avatar_origin, 180, 170);

                            img_avata.SetImageBitmap(rounder);
                        });
                    }
                }
                else
                {
                    // Cached file: the image is decoded and set directly on the current thread.
                    Android.Graphics.Bitmap pic_avatar_origin = BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);

                    var rounder = BitmapHelpers.getRoundedShape(pic_avatar_origin, 180, 170);
                    img_avata.SetImageBitmap(rounder);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Fills in the order details and, if the order was already rated, shows that rating. Then
        /// it starts SetDiem. SetAvata and SetDiem are async void, so they finish later and their
        /// errors are caught inside them.
        /// </summary>
        private void SetData()
        {
            try
            {
                SetAvata();
                tv_adress.Text = order.Address;
                tv_name.Text = order.WorkerName;

                long priceTour = 0;
                long pricePromotion = 0;
                // A null or zero promotion counts as no promotion.
                if (order.PromotionValue != null && order.PromotionValue != 0)
                {
                    pricePromotion = (long)order.PromotionValue;
                }

                // Orders with a ParentId add up their cost parts: for example 500000 − 50000 +
                // 20000 + 30000 + 0 − 10000 + 5000 = 495000. Other orders use Price plus the bonus
                // times ServiceNum, minus the promotion: 300000 + 5000×2 − 10000 = 300000.
                if (order.ParentId != null)
                {
                    priceTour = order.PriceService - order.PriceDiscount + order.CostManage + order.CostTransport + order.PriceMaterial - pricePromotion + order.CustomerBonus;
                }
                else
                {
                    priceTour = order.Price + order.CustomerBonus * order.ServiceNum - pricePromotion;
                }

                this.tv_money.Text = CmmFunction.formatNumberInt(priceTour, "") + "đ";

                // Gets the Vietnamese full weekday name and matches parts of it to build a short
                // "Thứ N, " prefix. Checks run in order and a later match overwrites an earlier
                // one; the "Nhật" case keeps the culture's own name.
                var dayOld = ((DateTime)order.StartDate).ToString("dddd", System.Globalization.CultureInfo.CreateSpecificCulture("vi-VN"));
                string strDayOfWeek = "";
                if (dayOld.Contains("Hai"))
                {
                    strDayOfWeek = "Thứ 2, ";
                }
                if (dayOld.Contains("Ba"))
                {
                    strDayOfWeek = "Thứ 3, ";
                }
                if (dayOld.Contains("Tư"))
                {
                    strDayOfWeek = "Thứ 4, ";
                }
                if (dayOld.Contains("Năm"))
                {
                    strDayOfWeek = "Thứ 5, ";
                }
                if (dayOld.Contains("Sáu"))
                {
                    strDayOfWeek = "Thứ 6, ";
                }
                if (dayOld.Contains("Bảy"))
                {
                    strDayOfWeek = "Thứ 7, ";
                }
                if (dayOld.Contains("Nhật"))
                {
                    strDayOfWeek = ((DateTime)order.StartDate).ToString("dddd", System.Globalization.CultureInfo.CreateSpecificCulture("vi-VN")) + ", ";
                }

                // Builds "HH:mm, <weekday>, dd/MM/yyyy". Hours and minutes are padded to two
                // digits, so 8:05 shows as "08:05".
                tv_time.Text = ((DateTime)order.StartDate).Hour.ToString().PadLeft(2, '0') + ":" + ((DateTime)order.StartDate).Minute.ToString().ToString().PadLeft(2, '0') + ", " + strDayOfWeek + ((DateTime)order.StartDate).ToString("dd/MM/yyyy");

                // The note hint names either a driver or an instructor, depending on whether the
                // order is a car order.
                if (order.IsCar)
                {
                    edt_note.Hint = "Bạn có muốn thêm nhận xét về Tài xế ?";
                }
                else
                {
                    edt_note.Hint = "Bạn có muốn thêm nhận xét về Giảng viên ?";
                }
                // The order is already rated, so the input controls are hidden. The stored
                // 10-point score is halved back to stars (8 gives 4) and the matching label is
                // shown.
                if (order.WorkerRateNum > 0)
                {
                    tv_gui.Visibility = ViewStates.Invisible;
                    edt_note.Visibility = ViewStates.Invisible;
                    rating_big.Visibility = ViewStates.Invisible;
                    tv_danhgia1.Visibility = ViewStates.Invisible;
                    rating_big.Rating = (float)order.WorkerRateNum.Value / 2;
                    if (rating_big.Rating == 1)
                    {
                        tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_1SAO",
                            "QUÁ TỆ, KHÔNG THỂ CHẤP NHẬN ĐƯỢC");
                    }
                    if (rating_big.Rating == 2)
                    {
                        tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_2SAO",
                      "RẤT KÉM");
                    }
                    if (rating_big.Rating == 3)
                    {
                        tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_3SAO",
                                        "TẠM ĐƯỢC");
                    }
                    if (rating_big.Rating == 4)
                    {
                        tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_4SAO",
                                        "TỐT");
                    }
                    if (rating_big.Rating == 5)
                    {
                        tv_danhgia.Text = CmmFunction.getTitle("CMM_WORKER_RATING_5SAO",
                              "TUYỆT VỜI, TÔI RẤT HÀI LÒNG");
                    }
                }
                SetDiem();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Fetches the worker's current info for order.WorkerId in the background, then on the UI
        /// thread shows the love count and the score. The score is halved to stars: Rate 9 shows
        /// 4.5. It also sets the favourite state, with checkFavChange starting equal to checkFav so
        /// Back saves nothing unless the user toggles. If no worker comes back, worker stays null.
        /// </summary>
        private async void SetDiem()
        {
            try
            {
                 ProviderUser p = new ProviderUser();
                var lst_us = new List<string>();
                lst_us.Add(order.WorkerId);

                await Task.Run(() =>
                {
                    lst_worker = p.GetUsersInfo(lst_us);
                });

                if (lst_worker.Count > 0)
                {
                    myActivity.RunOnUiThread(() =>
                    {
                        worker = lst_worker[0];
                        tv_like.Text = worker.LoveCount.ToString();
                        tv_diem.Text = (worker.Rate / 2f).ToString();
                        rating_small.Rating = float.Parse((worker.Rate / 2f).ToString());
                        countfa = worker.LoveCount;
                        checkFav = CmmDroidFunction.IsWorkerFavourite(worker.ID);
                        checkFavChange = checkFav;
                        if (checkFav)
                        {
                            img_heat.SetImageResource(Resource.Drawable.ic_heart1);
                            tv_addlike.Text = "BỎ ƯA THÍCH";
                        }
                        else
                        {
                            img_heat.SetImageResource(Resource.Drawable.ic_heart);
                            tv_addlike.Text = "THÊM VÀO ƯA THÍCH";
                        }
                    });
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Fills three labels passed in by the caller with the order id, service title and start
        /// date and time. The date format depends on whether the language code is "VN".
        /// </summary>
        private void SetData(Android.Widget.TextView lblOrderIDR, Android.Widget.TextView lblStartdateOrderR, Android.Widget.TextView lblServicesCatelNameR)
        {
            lblOrderIDR.Text = order.OrderId;
            lblServicesCatelNameR.Text = order.ServiceTitle;
            lblStartdateOrderR.Text = order.StartDate.Value.Date.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay) + " " + order.StartDate.Value.ToString(CmmVariable.M_WorkDateFormatTime);
        }

        /// <summary>
        /// Same send flow as Gui but for controls passed in by the caller. On success it calls
        /// BackFragment directly, so favourite changes are not saved, and exceptions are swallowed
        /// without a dialog.
        /// </summary>
        private async void BtnSendRateR_Click(Android.Widget.RatingBar rb, Android.Widget.EditText txt, Button btn)
        {
            btn.Enabled = false;

            try
            {

                if (rb.Rating > 0)
                {
                    CmmDroidFunction.showProcessingDialog("", myActivity);


                    order.WorkerRateText = txt.Text;
                    // Stars times two on the server's 10-point scale, as in Gui.
                    order.WorkerRateNum = int.Parse((rb.Rating * 2).ToString());

                    ProviderUser pro = new ProviderUser();
                    float isResult = -1f;

                    await Task.Run(() =>
                    {
                        isResult = pro.EvaluateWorker(order);
                    });

                    if (isResult >= 0)
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            myActivity.BackFragment();
                            CmmDroidFunction.hideProcessingDialog();
                        });
                    }
                    else
                        CmmDroidFunction.showDialog(_rootView.Context,
                            CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""),
                            CmmFunction.getTitle("TITLE_ERROR", ""));
                }
                else
                    CmmDroidFunction.showDialog(_rootView.Context,
                        CmmFunction.getTitle("ORDERSRATE_LB_RATEERROR", ""),
                        CmmFunction.getTitle("TITLE_ERROR", ""));

            }
            catch (Exception ex)
            {

            }
            finally
            {
                btn.Enabled = true;
                CmmDroidFunction.hideProcessingDialog();
            }
        }

        /// <summary>
        /// Goes back by posting BackFragment to the UI thread; unlike Back, it does not save
        /// favourite changes.
        /// </summary>
        private void IconRegMenuLeft_Click(object sender, EventArgs e)
        {
            try
            {
                myActivity.RunOnUiThread(() =>
                {
                    myActivity.BackFragment();
                });
            }
            catch (Exception ex)
            {

            }
        }


    }
}
