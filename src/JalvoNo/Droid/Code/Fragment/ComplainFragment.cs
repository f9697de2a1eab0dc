/*
 * Shows a complaint screen for one order: it fills in the order's address, worker name, total
 * price and start time, and loads the worker's avatar and rating in the background. The screen
 * offers four complaint choices. The order comes in through the constructor, which also stores it
 * as JSON in Arguments, so OnCreate can restore it when Android rebuilds the fragment with the
 * empty constructor. OnCreateView inflates the layout, runs SetData (which starts SetDiem) and
 * SetAvata, then wires the clicks. Two choices open KhieuNaiStep2 for the order; the other two
 * post a fixed complaint through ProviderMailbox on a worker thread and, on success, go back one
 * screen.
 */
using System;


using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading.Tasks;
using System.IO;
using Android.Graphics;
using System.Collections.Generic;
using JalvoNo.Droid.Code.Class;
using Alnefen.Droid.Code.Class;
using Android.Content;
using Android.Provider;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Bean;

namespace JalvoNo.Droid.Code.Fragment
{
    public class ComplainFragment : Android.App.Fragment
    {
        LayoutInflater _inflater;
        MainActivity myActivity;
        View _rootView;
        BeanOrder order;
        ImageView img_avata;
        ImageView img_back;
        TextView tv_name;
        TextView tv_diem;
        TextView tv_time;
        TextView tv_like;
        TextView tv_adress;
        TextView tv_money;
        RelativeLayout relative_1;
        RelativeLayout relative_2;
        RelativeLayout relative_3;
        RelativeLayout relative_4;
        BeanUser worker;
        /// <summary>
        /// Filled by SetDiem from ProviderUser on a worker thread; only its first entry is ever
        /// read.
        /// </summary>
        List<BeanUser> lst_worker;
        /// <summary>
        /// Path of the avatar file whose download this instance has already started. SetAvata
        /// compares against it so that a second call for the same worker does not start another
        /// download. It is empty until the first download.
        /// </summary>
        private string activePath = string.Empty;
        RatingBar rating_small;
        /// <summary>
        /// Keeps the order in memory and also serializes it into Arguments, because Android
        /// restores a fragment through the parameterless constructor plus its saved Arguments
        /// bundle.
        /// </summary>
        public ComplainFragment(BeanOrder order)
        {
            this.order = order;
            Arguments = new Bundle();
            Arguments.PutString("order", Newtonsoft.Json.JsonConvert.SerializeObject(order));
        }
        /// <summary>
        /// Used when Android recreates the fragment; order stays null until OnCreate deserializes
        /// it from Arguments.
        /// </summary>
        public ComplainFragment()
        {
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Deserializes only when no order was passed in, so a freshly built fragment keeps its
            // live object rather than a JSON copy.
            if (order == null && Arguments != null) order = Newtonsoft.Json.JsonConvert.DeserializeObject<BeanOrder>(Arguments.GetString("order"));
        }

       


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _inflater = inflater;
                // Inflated without a parent. Any failure while finding or wiring views falls to
                // the catch below, which logs the error and returns null.
                _rootView = inflater.Inflate(Resource.Layout.fm_complain, null);
                img_avata = _rootView.FindViewById<ImageView>(Resource.Id.compant_service_avat);
                img_back = _rootView.FindViewById<ImageView>(Resource.Id.compant_service_back);
                tv_adress = _rootView.FindViewById<TextView>(Resource.Id.compant_service_address);
                tv_diem = _rootView.FindViewById<TextView>(Resource.Id.compant_service_star);
                tv_like = _rootView.FindViewById<TextView>(Resource.Id.compant_service_like);
                tv_money = _rootView.FindViewById<TextView>(Resource.Id.compant_service_money);
                tv_name = _rootView.FindViewById<TextView>(Resource.Id.compant_service_name);
                tv_time = _rootView.FindViewById<TextView>(Resource.Id.compant_service_time);
                rating_small = _rootView.FindViewById<RatingBar>(Resource.Id.stara);
                // The bar only displays the rating that SetDiem sets; disabling it stops the user
                // from changing it.
                rating_small.Enabled = false;

                relative_1 = _rootView.FindViewById<RelativeLayout>(Resource.Id.compant_service_lunch);
                relative_2 = _rootView.FindViewById<RelativeLayout>(Resource.Id.compant_service_takephoto);
                relative_3 = _rootView.FindViewById<RelativeLayout>(Resource.Id.compant_service_lunch_1);
                relative_4 = _rootView.FindViewById<RelativeLayout>(Resource.Id.compant_service_other);
                // SetData runs before SetAvata, and both read order. SetData also starts the async
                // rating lookup, so the text, avatar and rating can finish in any order.
                SetData();
                SetAvata();
                img_back.Click += Back;
                relative_1.Click += One;
                relative_2.Click += Two;
                relative_3.Click += Three;
                relative_4.Click += Four;
                _rootView.SetOnTouchListener(myActivity);
                
               
             
                return _rootView;
            }
            catch (Exception ex)
            {
                System.Console.Write("ERR ComplainFragment - OnCreateView: " + ex.Message);


            }

            return null;
        }
      
        /// <summary>
        /// Files a fixed complaint for this order without further input. It builds a BeanMailbox
        /// with the localized complaint title plus the order number, a fixed message text and
        /// category 1, then sends it with ProviderMailbox.SendMail on a worker thread.
        /// </summary>
        private async void Four(object sender, EventArgs e)
        {
            try
            {
                // Disabled for the whole send so that repeated taps cannot post the same complaint
                // twice; finally re-enables it on every path.
                relative_4.Enabled = false;

                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                BeanMailbox obj = new BeanMailbox();
                // The subject is the localized title followed by the order number; a title T and
                // OrderId A12 give "T (#A12)".
                obj.Subject = CmmFunction.getTitle("SERVICE_POPUP_COMPLAIN", "") + " (#" + order.OrderId + ")";
                obj.Content = CmmFunction.getTextFromStr("Nhân viên tới làm việc nhưng không trùng khớp hồ sơ trong ứng dụng").Trim();
                obj.Created = (DateTime?)DateTime.Now;
                obj.Modified = (DateTime?)DateTime.Now;
                obj.CategoryId = 1;
                // The mailbox OrderId takes order.ID, while the subject shows order.OrderId.
                obj.OrderId = order.ID;
                obj.FromName = CmmVariable.sysConfig.DisplayName;
                bool result = false;
                ProviderMailbox pro = new ProviderMailbox();
                // SendMail runs off the UI thread; result is written inside the lambda and read
                // after the await.
                await Task.Run(() =>
                {
                    result = pro.SendMail(obj);
                });

                if (result)
                {
                    // On success the activity goes back one screen and closes the progress dialog,
                    // then shows the success dialog through the root view's context.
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
            catch (Exception ex)
            {
                // Any exception, for example from a null order, ends the same way as a false
                // result: the dialog closes and an error is shown.
                CmmDroidFunction.hideProcessingDialog();
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                relative_4.Enabled = true;
            }
        }

        /// <summary>
        /// Same flow as Four with a different fixed complaint text; if the mailbox fields change,
        /// both methods must be changed together.
        /// </summary>
        private async void Three(object sender, EventArgs e)
        {
            try
            {
                relative_3.Enabled = false;

                CmmDroidFunction.showProcessingDialog("", myActivity, false);
                BeanMailbox obj = new BeanMailbox();
                obj.Subject = CmmFunction.getTitle("SERVICE_POPUP_COMPLAIN", "") + " (#" + order.OrderId + ")";
                obj.Content = CmmFunction.getTextFromStr("Nhân viên không đến làm nhưng vẫn báo hoàn thành").Trim();
                obj.Created = (DateTime?)DateTime.Now;
                obj.Modified = (DateTime?)DateTime.Now;
                obj.CategoryId = 1;
                obj.OrderId = order.ID;
                obj.FromName = CmmVariable.sysConfig.DisplayName;
                bool result = false;
                ProviderMailbox pro = new ProviderMailbox();
                await Task.Run(() =>
                {
                    result = pro.SendMail(obj);
                });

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
            catch (Exception ex)
            {
                CmmDroidFunction.hideProcessingDialog();
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
            }
            finally
            {
                relative_3.Enabled = true;
            }
        }

        /// <summary>
        /// One and Two open the same KhieuNaiStep2 screen for this order under the tag
        /// khieunaistep2. Any failure is ignored, and the user stays on this screen.
        /// </summary>
        private void Two(object sender, EventArgs e)
        {
            try
            {

                KhieuNaiStep2 fragment = new KhieuNaiStep2(order);
                myActivity.ShowFragment(FragmentManager, fragment, "khieunaistep2", 0);
            }
            catch (Exception ex)
            {

            }
        }

        private void One(object sender, EventArgs e)
        {
            try
            {
                KhieuNaiStep2 fragment = new KhieuNaiStep2(order);
                myActivity.ShowFragment(FragmentManager, fragment, "khieunaistep2", 0);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns to the previous screen through the activity's fragment stack.
        /// </summary>
        private void Back(object sender, EventArgs e)
        {
            try
            {
                myActivity.BackFragment(null);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Shows the worker's avatar from a per-worker cache file in CmmVariable.M_Folder_Avatar.
        /// When that file is missing, it first downloads the file from
        /// /Data/Users/{WorkerId}/avatar.jpg under the configured domain.
        /// </summary>
        private async void SetAvata()
        {

            try
            {
                string url = CmmVariable.sysConfig.Domain + "/Data/Users/" + order.WorkerId + "/avatar.jpg";
                ProviderBase pro = new ProviderBase();
                bool result = true;

                string localpath;
                localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, order.WorkerId + ".jpg");

                // Downloads only when no cached file exists and this path has not been started
                // before. Otherwise the else branch decodes the cached file directly, as on a
                // second opening for the same worker.
                if (!File.Exists(localpath) &&
                    localpath != activePath)
                {
                    // Set before the await, so a call made while the download is still running
                    // takes the else branch.
                    activePath = localpath;
                    await Task.Run(() =>
                    {
                        result = pro.DownloadFile(url, localpath, CmmVariable.M_AuthenticatedHttpClient);

                        // The downloaded image is shrunk by LoadAndResizeBitmap with 150 by 150
                        // arguments and written back over the same file as JPEG at quality 80, so
                        // later openings read the small copy.
                        Bitmap bm = result ? JalvoNo.Droid.Code.Class.BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150) : null;
                        if (bm != null)
                        {
                            using (FileStream fs = new FileStream(localpath, FileMode.Create))
                            {
                                bm.Compress(Bitmap.CompressFormat.Jpeg, 80, fs);
                                fs.Close();
                            }
                        }
                        else
                        {
                            // A failed download or decode deletes any partial file, so a later
                            // fragment instance retries the download instead of decoding a broken
                            // file.
                            result = false;
                            if (File.Exists(localpath))
                                File.Delete(localpath);
                        }

                    });
                    if (result)
                    {
                        // ImageView changes must happen on the UI thread, hence RunOnUiThread
                        // after the background work.
                        myActivity.RunOnUiThread(() =>
                        {
                            Bitmap bm = BitmapFactory.DecodeFile(localpath);
                            img_avata.SetImageBitmap(bm);
                        });

                    }

                }
                else
                {
                    myActivity.RunOnUiThread(() =>
                    {
                        Bitmap bm = BitmapFactory.DecodeFile(localpath);
                        img_avata.SetImageBitmap(bm);

                    });

                }

               

            }
            catch (Exception ex)
            {

            }
        }


        
        /// <summary>
        /// Fills the address, worker name, total price and start time from order, then starts the
        /// rating lookup. Any exception, such as a null StartDate, silently skips the remaining
        /// fills.
        /// </summary>
        private void SetData()
        {
            try
            {
                tv_adress.Text = order.Address;
                tv_name.Text = order.WorkerName;
                long amount = 0;
                long promotion = 0;
                // A null or zero PromotionValue leaves promotion at 0.
                if (order.PromotionValue != null)
                {
                    if (order.PromotionValue != 0)
                    {
                        promotion = (long)order.PromotionValue;
                    }
                }
                // Orders with a ParentId add up their parts. PriceService 200000, PriceDiscount
                // 20000, CostManage 10000, CostTransport 5000, PriceMaterial 0, promotion 15000
                // and CustomerBonus 0 give 180000.
                if (order.ParentId != null)
                {
                    amount = order.PriceService - order.PriceDiscount + order.CostManage + order.CostTransport + order.PriceMaterial - promotion + order.CustomerBonus;

                }
                else
                {
                    // Other orders use Price plus the bonus times the service count. Price 300000,
                    // CustomerBonus 10000, ServiceNum 2 and promotion 20000 give 300000.
                    amount = order.Price + order.CustomerBonus * order.ServiceNum - promotion;
                }
                // The formatted number is followed by the đ sign.
                tv_money.Text = CmmFunction.formatNumberInt(amount, "") + "đ";




                // The weekday name is taken in the vi-VN culture and matched by substring to a
                // numbered label such as "Thứ 2, ". The name containing "Nhật" keeps the full
                // culture name. If nothing matches, abc stays empty and only the time and date
                // appear.
                string thu = order.StartDate.Value.ToString("dddd", System.Globalization.CultureInfo.CreateSpecificCulture("vi-VN"));
                string abc = "";
                if (thu.Contains("Hai"))
                {
                    abc = "Thứ 2, ";
                }
                if (thu.Contains("Ba"))
                {
                    abc = "Thứ 3, ";
                }
                if (thu.Contains("Tư"))
                {
                    abc = "Thứ 4, ";
                }
                if (thu.Contains("Năm"))
                {
                    abc = "Thứ 5, ";
                }
                if (thu.Contains("Sáu"))
                {
                    abc = "Thứ 6, ";
                }
                if (thu.Contains("Bảy"))
                {
                    abc = "Thứ 7, ";
                }
                if (thu.Contains("Nhật"))
                {
                    abc = order.StartDate.Value.ToString("dddd", System.Globalization.CultureInfo.CreateSpecificCulture("vi-VN")) + ", ";
                }

                // Builds hh:mm, then the weekday label, then dd/MM/yyyy; hour 8 and minute 5 give
                // "08:05, " before the label.
                tv_time.Text = string.Format("{0}:{1}", (order.StartDate.Value.Hour).ToString().PadLeft(2, '0'), order.StartDate.Value.Minute.ToString().ToString().PadLeft(2, '0'))
           + ", " + abc + order.StartDate.Value.ToString("dd/MM/yyyy");

                SetDiem();

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Looks up the worker by WorkerId through ProviderUser on a worker thread. The like count
        /// and rating are shown only when at least one user comes back.
        /// </summary>
        private async void SetDiem()
        {
            try
            {
                ProviderUser p = new ProviderUser();
                List<string> lst_us = new List<string>();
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
                        tv_like.Text = worker.LoveCount + "";
                        // Rate is halved for both the text and the bar: a Rate of 9 shows 4.5 and
                        // sets Rating to 4.5.
                        tv_diem.Text = worker.Rate / 2f + "";
                        rating_small.Rating = float.Parse((worker.Rate / 2f).ToString());


                    });
                }

            }
            catch (Exception ex)
            {
            }
        }

    
        private void back(object sender, EventArgs e)
        {
            try
            {
                myActivity.BackFragment(null);

            }
            catch (Exception)
            {
                
            }
        }
       
        /// <summary>
        /// Fills six labels given by the caller from order. The date part uses the VN day format
        /// when LangCode is "VN" and the default day format otherwise, followed by the time format.
        /// </summary>
        void SetDataCompaint(TextView lblTitleComplain, TextView lblOrderID, TextView lblServicesCatelName, TextView lblStartdateOrder, TextView lblOrderAndress, TextView lblNameWokerK)
        {
            try
            {
                lblOrderAndress.Text = order.Address;
                lblNameWokerK.Text = order.WorkerName;
                lblOrderID.Text = order.OrderId;
                lblServicesCatelName.Text = order.ServiceTitle;
                lblStartdateOrder.Text = order.StartDate.Value.Date.ToString(CmmVariable.sysConfig.LangCode == "VN" ? CmmVariable.M_WorkDateFormatDayVN : CmmVariable.M_WorkDateFormatDay) + " "
                    + order.StartDate.Value.ToString(CmmVariable.M_WorkDateFormatTime);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Posts caller-supplied text as a complaint with the same mailbox fields as Three and
        /// Four, but stays on this screen after success. Null or empty content shows the
        /// POPUP_COMPLAINT_ERROR message and sends nothing.
        /// </summary>
        private async void SendComplain(Button btn, string content, View v)
        {
            try
            {
                btn.Enabled = false;
                if (!string.IsNullOrEmpty(content))
                {
                    BeanMailbox obj = new BeanMailbox();
                    obj.Subject = CmmFunction.getTitle("SERVICE_POPUP_COMPLAIN", "") + " (#" + order.OrderId + ")";
                    obj.Content = CmmFunction.getTextFromStr(content).Trim();
                    obj.Created = (DateTime?)DateTime.Now;
                    obj.Modified = (DateTime?)DateTime.Now;
                    obj.CategoryId = 1;
                    obj.OrderId = order.ID;
                    obj.FromName = CmmVariable.sysConfig.DisplayName;
                    bool result = false;
                    ProviderMailbox pro = new ProviderMailbox();
                    await Task.Run(() =>
                    {
                        result = pro.SendMail(obj);
                    });

                    if (result)
                    {
                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("POPUP_NOTIFY_SUCESS", ""), CmmFunction.getTitle("SERVICECOMPLETE_POP_BT_SEND", ""));
                    }
                    else
                    {

                        CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                    }
                }
                else
                {
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("POPUP_COMPLAINT_ERROR", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                }

            }
            catch (Exception ex)
            {
                btn.Enabled = true;
                CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", ""), CmmFunction.getTitle("TITLE_ERROR", ""));
                System.Console.Write("ERR MailboxDetail - SendMail: " + ex.Message);
            }

        }
    }
}
