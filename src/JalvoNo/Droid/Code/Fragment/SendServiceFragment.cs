/*
 * Shows an order form for one service category: it previews the photo at realPath, lists that
 * category's services from the local SQLite table as tappable rows, and builds a BeanOrder from
 * sysConfig plus the chosen service. OnCreate restores realPath and the category from the saved
 * bundle before createOrder runs. OnCreateView must run before SetDichVu, ThemGiChu and the
 * popups, because they use _inflater, _rootView and myActivity. The send button needs a note and a
 * selected service, then prices the order and fetches details and workers on a background task.
 * Depending on the user's balance it opens a bill popup or a top-up popup, and confirming the bill
 * submits the order with the photo path and moves to WaitingChuyenGiaFragment.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Android.OS;
using Android.Content;
using Android.Widget;
using Android.Net;
using Newtonsoft.Json;
using Android.Provider;
using Android.Graphics;
using Android.App;
using Android.Util;
using Alnefen.Bean;
using Android.Views;
using SQLite;
using System.Threading.Tasks;
using System.Globalization;
using Alnefen.DataProvider;

namespace JalvoNo.Droid.Code.Fragment
{
    public class SendServiceFragment : Android.App.Fragment
    {
        LayoutInflater _inflater;
        MainActivity myActivity;
        RelativeLayout relative_back;
        TextView tv_title;
        TextView tv_gichu;
        Button btn_gui;
        ImageView img_qua;
        ImageView img_anh;
        ImageView img_info;
        LinearLayout linear_themgichu;
        LinearLayout linear_makhuyenmai;
        LinearLayout linear_dichvu;
        /// <summary>
        /// Shared by every popup in this class. Each popup assigns a new Dialog here, so a Dismiss
        /// in any handler closes the dialog shown most recently.
        /// </summary>
        Dialog dig;

        View _rootView;
        Bitmap myBitmap;

        BeanServiceCategory beanServiceCategory;
        BeanOrder order;
        string realPath;

        string ID;
        /// <summary>
        /// When non-empty, Gui parses this with int.Parse into order.VoucherId.
        /// </summary>
        string VUID;
        string code;
        /// <summary>
        /// Starts as an empty string rather than null because ThemGiChu calls note.Trim() on it,
        /// and Gui treats an empty note as a reason to open the note dialog.
        /// </summary>
        string note = "";
        List<BeanService> lst_service = new List<BeanService>();
        List<BeanUser> lst_workers;
        /// <summary>
        /// Filled by reference in GetDetailOrder and passed again by reference to OfferOrder, whose
        /// resulting OrderObject opens the waiting fragment.
        /// </summary>
        BeanSubOrder sub = new BeanSubOrder();

        /// <summary>
        /// Row TextViews added in the same order as lst_service, so TaoListChil can use one index
        /// for both the row and its service.
        /// </summary>
        List<TextView> lst_chuyenmuc;
        BeanUser worker;
        BeanService serviceSelected;
        CultureInfo cul;
        /// <summary>
        /// Loop index used by TaoListChil. It is reset to 0 in OnPause, OnResume and OnDestroyView.
        /// </summary>
        int i;
        /// <summary>
        /// Public parameterless constructor for when the platform recreates the fragment; in that
        /// case the state comes back through the bundle in OnCreate.
        /// </summary>
        public SendServiceFragment()
        {
        }
        /// <summary>
        /// Used when navigating here. Both values are also written to the bundle in
        /// OnSaveInstanceState so they survive recreation.
        /// </summary>
        public SendServiceFragment(BeanServiceCategory beanServiceCategory, string realPath)
        {
            this.beanServiceCategory = beanServiceCategory;
            this.realPath = realPath;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // On recreation the category arrives as JSON. The default "null" deserializes to a
            // null category when the key is missing, and SetDichVu then fails into its catch.
            if (savedInstanceState != null)
            {
                realPath = savedInstanceState.GetString("realPath");
                beanServiceCategory = JsonConvert.DeserializeObject<BeanServiceCategory>(savedInstanceState.GetString("beanServiceCategory", "null"));
            }
            // Runs on every OnCreate, so each creation starts a fresh order and drops any earlier
            // service choice.
            createOrder();
        }
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString("realPath", realPath);
            // Stored as JSON because a Bundle cannot hold the category object directly.
            outState.PutString("beanServiceCategory", JsonConvert.SerializeObject(beanServiceCategory));
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            myActivity = (MainActivity)Activity;
            _inflater = inflater;
            _rootView = inflater.Inflate(Resource.Layout.layout_send_service, null);

            tv_title = _rootView.FindViewById<TextView>(Resource.Id.tv_title);
            relative_back = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_back);
            btn_gui = _rootView.FindViewById<Button>(Resource.Id.btn_gui);
            img_anh = _rootView.FindViewById<ImageView>(Resource.Id.img_anh);
            img_qua = _rootView.FindViewById<ImageView>(Resource.Id.img_qua);
            linear_makhuyenmai = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_makhuyenmai);
            linear_themgichu = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_themgichu);
            linear_dichvu = _rootView.FindViewById<LinearLayout>(Resource.Id.linear_dichvu);
            img_info = _rootView.FindViewById<ImageView>(Resource.Id.img_qua);
            tv_gichu = _rootView.FindViewById<TextView>(Resource.Id.tv_gichu);

            // Both calls need the views looked up above: SetImage fills img_anh, and SetDichVu
            // adds rows to linear_dichvu using _inflater.
            SetImage();
            SetDichVu();

            img_info.Click += Web;
            img_anh.Click += XemAnh;
            linear_themgichu.Click += ThemGiChu;
            linear_makhuyenmai.Click += MaKhuyenMai;
            btn_gui.Click += Gui;
            relative_back.Click += Back;

            return _rootView;
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _inflater = null;
            _rootView = null;
            i = 0;
        }
        public override void OnPause()
        {
            base.OnPause();
            i = 0;
        }
        public override void OnResume()
        {
            base.OnResume();
            i = 0;
        }
        void Back(object sender, EventArgs e)
        {
            myActivity.BackFragment(null);
        }
        /// <summary>
        /// Writes myBitmap into MediaStore with InsertImage, which returns a content URI string,
        /// then asks another app to display it with ACTION_VIEW. Each tap inserts another copy of
        /// the image.
        /// </summary>
        void XemAnh(object sender, EventArgs e)
        {
            var uri = Android.Net.Uri.Parse(realPath);
            var bitmapPath = MediaStore.Images.Media.InsertImage(_rootView.Context.ContentResolver, myBitmap, "title", null);
            var bitmapUri = Android.Net.Uri.Parse(bitmapPath);

            var intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(bitmapUri, "image/*");
            // NewTask lets the viewer start outside this activity's task. If no app handles the
            // intent, StartActivity throws and the catch shows an error dialog.
            intent.SetFlags(ActivityFlags.ClearWhenTaskReset | ActivityFlags.NewTask);
            try
            {
                Activity.StartActivity(intent);
            }
            catch (System.Exception)
            {
                Alnefen.Droid.Code.Class.CmmDroidFunction.showDialog(Activity, " Non support for format this file !", Alnefen.Class.CmmFunction.getTitle("cmm_title_error", ""));
            }
        }

        /// <summary>
        /// Queries the BeanService rows whose ServiceCategory equals the category ID and adds one
        /// inflated row per service with its title upper-cased. Tapping a row passes the row's text
        /// to TaoListChil, which matches rows by text. For example, services titled "Math" and
        /// "Physics" appear as "MATH" and "PHYSICS".
        /// </summary>
        void SetDichVu()
        {
            try
            {
                lst_chuyenmuc = new List<TextView>();
                // The using block closes the connection before any view work starts. The second
                // argument opens it with dates stored as ticks.
                using (SQLiteConnection M_Cnn = new SQLiteConnection(Alnefen.Class.CmmVariable.M_DataPath, true))
                {
                    string cmText = "SELECT * FROM BeanService where ServiceCategory = ?";
                    // The ? is bound to beanServiceCategory.ID. A null category throws here, and
                    // the catch shows a toast and logs the error.
                    lst_service = M_Cnn.Query<BeanService>(cmText, beanServiceCategory.ID);
                }
                string abc = "";
                for (int tam = 0; tam < lst_service.Count; tam++)
                {
                    myActivity.RunOnUiThread(() =>
                    {
                        var view = _inflater.Inflate(Resource.Layout.layout_menu_service, null, false);
                        TextView tv_mess = view.FindViewById<TextView>(Resource.Id.textview_lichsugiaodich);
                        tv_mess.Text = lst_service[tam].Title.ToUpper();
                        tv_mess.Click += (s, v) =>
                        {
                            abc = tv_mess.Text;
                            TaoListChil(abc, lst_service);
                        };
                        linear_dichvu.AddView(view);
                        lst_chuyenmuc.Add(tv_mess);
                    });
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(myActivity, "Thao tác không thực hiện được, vui lòng thử lại sau. Xin cảm ơn.", ToastLength.Long).Show();
                Alnefen.Class.CmmFunction.logErr(ex, "SendServiceFragment - SetDichVu", "");
            }
        }
        /// <summary>
        /// Opens Domain plus "/giasu/huongdan/" in a browser. Failures, such as no app handling the
        /// URL, are ignored.
        /// </summary>
        void Web(object sender, EventArgs e)
        {
            try
            {
                string c = Alnefen.Class.CmmVariable.sysConfig.Domain + "/giasu/huongdan/";
                var url = Android.Net.Uri.Parse(c);
                Intent intenw = new Intent(Intent.ActionView, url);
                StartActivity(intenw);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Walks every row. The row whose text equals tam gets a dark red background with white
        /// text, and the service at the same index becomes serviceSelected, with its prices copied
        /// into order through updateOrderInfo. Every other row is reset to a white background with
        /// black text.
        /// </summary>
        void TaoListChil(string tam, List<BeanService> lst_service)
        {
            try
            {
                for (i = 0; i < lst_chuyenmuc.Count; i++)
                {
                    myActivity.RunOnUiThread(() =>
                    {
                        if (lst_chuyenmuc[i].Text == tam)
                        {
                            lst_chuyenmuc[i].SetBackgroundColor(Color.ParseColor("#b3000a"));
                            lst_chuyenmuc[i].SetTextColor(Color.ParseColor("#ffffff"));
                            serviceSelected = lst_service[i];
                            updateOrderInfo();
                        }
                        else
                        {
                            lst_chuyenmuc[i].SetBackgroundColor(Color.ParseColor("#ffffff"));
                            lst_chuyenmuc[i].SetTextColor(Color.ParseColor("#000000"));
                        }
                    });
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Keeps only the ASCII digits, so "1,200 đ" becomes "1200". Null or empty input returns
        /// "".
        /// </summary>
        string RemoveFormat(string outs)
        {
            string theResult = "";
            if (!string.IsNullOrEmpty(outs))
            {
                var acceptedChars = "0123456789";
                foreach (var c in outs)
                {
                    if (acceptedChars.IndexOf(c) >= 0)
                    {
                        theResult += c;
                    }
                }
            }
            return theResult.Trim();
        }
        /// <summary>
        /// Decodes the whole file at realPath. BitmapFactory returns null when the file cannot be
        /// decoded, and the ImageView then shows no image.
        /// </summary>
        void SetImage()
        {
            myBitmap = BitmapFactory.DecodeFile(realPath);
            img_anh.SetImageBitmap(myBitmap);
        }

        /// <summary>
        /// Copies customer, address and coordinates from sysConfig as they are at creation, and
        /// sets the start time one hour from now.
        /// </summary>
        void createOrder()
        {
            order = new BeanOrder();
            order.CustomerId = Alnefen.Class.CmmVariable.sysConfig.UserId;
            order.CustomerMobile = Alnefen.Class.CmmVariable.sysConfig.Mobile;
            order.Address = Alnefen.Class.CmmVariable.sysConfig.Address;
            order.AdLat = Alnefen.Class.CmmVariable.sysConfig.AdLat;
            order.AdLong = Alnefen.Class.CmmVariable.sysConfig.AdLong;
            order.StartDate = DateTime.Now.AddHours(1);
        }

        /// <summary>
        /// Price is the sum of the three costs, and the service's own Price goes separately into
        /// PriceService. With CostManage 10000, CostService 20000 and CostTransport 5000, Price is
        /// 35000. Gui later overwrites order.Price.
        /// </summary>
        void updateOrderInfo()
        {
            try
            {
                order.ServiceId = serviceSelected.ID;
                order.ServiceTitle = serviceSelected.Title;
                order.ServiceCateTitle = beanServiceCategory.Title;
                order.Price = serviceSelected.CostManage + serviceSelected.CostService + serviceSelected.CostTransport;
                order.PriceService = serviceSelected.Price;

                order.CostManage = serviceSelected.CostManage;
                order.CostService = serviceSelected.CostService;
                order.CostTransport = serviceSelected.CostTransport;

            }
            catch (Exception ex)
            {
                Toast.MakeText(myActivity, "Thao tác không thực hiện được, vui lòng thử lại sau. Xin cảm ơn.", ToastLength.Long).Show();
                Alnefen.Class.CmmFunction.logErr(ex, "SendServiceFragment - CreateOrderInfo", "");
            }
        }
        /// <summary>
        /// If worker is set, the list holds only that worker. Otherwise it asks ProviderUser for
        /// workers around the order's location. An exception is only written to the console and
        /// leaves lst_workers as the empty list created first.
        /// </summary>
        void loadListWorkers()
        {
            try
            {
                lst_workers = new List<BeanUser>();
                if (worker != null)
                {
                    lst_workers.Add(worker);
                }
                else
                {
                    ProviderUser pro_worker = new ProviderUser();
                    lst_workers = pro_worker.GetWorkersRoundLocation(order);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR - ConfirmServiceView - loadListWorkers: " + ex.ToString());
            }
        }
        /// <summary>
        /// Async void click handler. Without a note it opens the note dialog, and without a
        /// selected service it shows a toast.
        /// </summary>
        async void Gui(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(note))
            {
                if (serviceSelected != null)
                {
                    try
                    {
                        // Disabled so the order cannot be submitted twice while the task runs; the
                        // finally block enables it again.
                        btn_gui.Enabled = false;
                        if (!String.IsNullOrEmpty(VUID))
                        {
                            // A non-numeric VUID makes int.Parse throw, and the catch below
                            // reports it.
                            order.VoucherId = int.Parse(VUID);
                        }
                        order.Notes = note;
                        ProviderOrder pro = new ProviderOrder();

                        bool result = false;
                        float phi_tanggiam = 0;
                        // Network calls run off the UI thread. Exceptions thrown inside surface at
                        // the await and reach the catch, and popups are posted back with
                        // RunOnUiThread.
                        await Task.Run(() =>
                        {
                            // Fills sub by reference. When result is false, no popup is shown and
                            // only the button is enabled again.
                            result = pro.GetDetailOrder(order, ref sub);
                            loadListWorkers();
                            if (sub.TotalPriceDiscount >= 0)
                            {
                                // PriceDiscount is negated so that it lowers the total: a discount
                                // of 20000 becomes -20000.
                                phi_tanggiam = sub.PriceDiscount * (-1);
                            }
                            else
                            {
                                phi_tanggiam = sub.PriceDiscount * (-1);
                            }

                            order.PersonNum = 1;

                            long phi_dkkm = (long)(phi_tanggiam * order.PersonNum);
                            long tienSP = (order.PriceService + order.CostTransport + order.CostManage + phi_dkkm);

                            int ntu_time = 1;

                            long thue = 0;
                            long tratruoc = 0;

                            // With PriceService 100000, CostTransport 10000, CostManage 5000,
                            // PriceDiscount 20000 and PromotionValue 0, tienSP is 95000 and
                            // order.Price becomes 95000. With PersonNum and ntu_time both 1, the
                            // multiplications change nothing.
                            thue = (tienSP + tratruoc + System.Convert.ToInt32(order.PromotionValue)) * ntu_time;
                            order.Price = thue;

                            if (result)
                            {
                                ProviderUser pro_ = new ProviderUser();
                                // The balance string is split on commas and its first field is
                                // parsed as a long. A non-numeric field throws and is reported by
                                // the catch.
                                var tam = pro_.getMoneyOfUser();
                                var tam_split = tam.Split(',');
                                long tientrenmang = long.Parse(tam_split[0]);

                                // Compares only PriceService, not the full order.Price, with the
                                // balance. A balance of 100000 against a PriceService of 100000
                                // opens the bill popup.
                                if (order.PriceService <= tientrenmang)
                                {
                                    myActivity.RunOnUiThread(() =>
                                    {
                                        HienPopupBill(tientrenmang);

                                    });
                                }
                                else
                                {
                                    myActivity.RunOnUiThread(() =>
                                    {
                                        HienPopupThieuTien(tientrenmang);

                                    });
                                }
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(myActivity, "Thao tác không thực hiện được, vui lòng thử lại sau. Xin cảm ơn.", ToastLength.Long).Show();
                        Alnefen.Class.CmmFunction.logErr(ex, "SendServiceFragment - Gui", "");
                    }
                    finally
                    {
                        btn_gui.Enabled = true;
                        Alnefen.Droid.Code.Class.CmmDroidFunction.hideProcessingDialog();
                    }
                }
                else
                {
                    btn_gui.Enabled = true;
                    Toast.MakeText(myActivity, "Vui lòng chọn gói dịch vụ cần hỗ trợ, xin cảm ơn.", ToastLength.Long).Show();
                }
            }
            else
            {
                btn_gui.Enabled = true;
                ThemGiChu(null, null);
            }
        }

        /// <summary>
        /// Shows the user's balance in a non-cancel-on-outside dialog. Both payment buttons open
        /// PaymentInfoFragment and close the dialog.
        /// </summary>
        void HienPopupThieuTien(long tiencon)
        {
            View dialogOfflineClip = _inflater.Inflate(Resource.Layout.layout_thanhtoanantoan, null);
            TextView tv_tientoithieu = dialogOfflineClip.FindViewById<TextView>(Resource.Id.tv_tientoithieu);
            ImageView tv_cancel = dialogOfflineClip.FindViewById<ImageView>(Resource.Id.tv_cancel);
            Button btn_napthemthenoidia = dialogOfflineClip.FindViewById<Button>(Resource.Id.btn_napthemthenoidia);
            Button btn_epaytienmat = dialogOfflineClip.FindViewById<Button>(Resource.Id.btn_epaytienmat);
            cul = CultureInfo.InvariantCulture;
            // "#,###" with the invariant culture turns 1500000 into "1,500,000". A zero value
            // gives "", so the else branch shows "0". A one-digit value such as 5 also takes that
            // branch and shows "05".
            var testfinalcost = tiencon.ToString("#,###", cul.NumberFormat);
            if (testfinalcost.Length > 1)
            {
                tv_tientoithieu.Text = testfinalcost;
            }
            else
            {
                tv_tientoithieu.Text = "0" + testfinalcost;
            }
            if (dialogOfflineClip != null)
            {
                // Builds a centered dialog with no title, then sets its width to the screen width
                // in pixels after Show. The back key can still close it because it is cancelable.
                dig = new Dialog(_rootView.Context);
                Window window = dig.Window;
                dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dig.SetCanceledOnTouchOutside(false);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);
                DisplayMetrics displaymetrics = Resources.DisplayMetrics;
                var tam = dialogOfflineClip.LayoutParameters;

                dig.SetContentView(dialogOfflineClip);
                dig.Show();
                WindowManagerLayoutParams wlp = window.Attributes;
                wlp.Width = displaymetrics.WidthPixels;
                window.Attributes = wlp;

                // SetOnTouchListener takes a View.IOnTouchListener, so MainActivity must implement
                // that interface to receive these touches.
                dialogOfflineClip.SetOnTouchListener(myActivity);
            }

            btn_epaytienmat.Click += (ee, vv) =>
            {
                var frag_pay = new PaymentInfoFragment();
                myActivity.ShowFragment(this.FragmentManager, frag_pay, "payment", 0);
                dig.Dismiss();
            };

            btn_napthemthenoidia.Click += (ee, vv) =>
            {
                var frag_pay = new PaymentInfoFragment();
                myActivity.ShowFragment(this.FragmentManager, frag_pay, "payment", 0);
                dig.Dismiss();
            };

            tv_cancel.Click += (ee, vv) =>
            {
                dig.Dismiss();
            };
        }
        /// <summary>
        /// Builds a centered, full-width dialog with serial and card-code fields. The cancel icon
        /// dismisses it.
        /// </summary>
        void HienPopupTheCaoDienThoai()
        {
            View dialogOfflineClip = _inflater.Inflate(Resource.Layout.layout_thecaodienthoai, null);
            EditText btn_seri = dialogOfflineClip.FindViewById<EditText>(Resource.Id.btn_seri);
            EditText btn_mathe = dialogOfflineClip.FindViewById<EditText>(Resource.Id.btn_mathe);
            ImageView tv_cancel = dialogOfflineClip.FindViewById<ImageView>(Resource.Id.tv_cancel);
            Button btn_nap = dialogOfflineClip.FindViewById<Button>(Resource.Id.btn_nap);
            cul = CultureInfo.InvariantCulture;


            if (dialogOfflineClip != null)
            {
                dig = new Dialog(_rootView.Context);
                Window window = dig.Window;
                dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dig.SetCanceledOnTouchOutside(false);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);
                DisplayMetrics displaymetrics = Resources.DisplayMetrics;
                var tam = dialogOfflineClip.LayoutParameters;

                dig.SetContentView(dialogOfflineClip);
                dig.Show();
                WindowManagerLayoutParams wlp = window.Attributes;
                wlp.Width = displaymetrics.WidthPixels;
                window.Attributes = wlp;

                dialogOfflineClip.SetOnTouchListener(myActivity);
            }


            btn_nap.Click += (ee, vv) =>
            {
            };


            tv_cancel.Click += (ee, vv) =>
            {
                dig.Dismiss();
            };
        }

        /// <summary>
        /// Shows order.Price per use and the user's balance, with the discount and expert rows
        /// hidden. Unlike the top-up popup, this one also closes on an outside touch.
        /// </summary>
        void HienPopupBill(long tiencon)
        {
            View dialogOfflineClip = _inflater.Inflate(Resource.Layout.layout_popup_bill, null);
            TextView tv_count = dialogOfflineClip.FindViewById<TextView>(Resource.Id.tv_count);
            TextView tv_count_total = dialogOfflineClip.FindViewById<TextView>(Resource.Id.tv_count_total);
            TextView tv_tiencon = dialogOfflineClip.FindViewById<TextView>(Resource.Id.tv_tiencon);
            TextView tv_giam_total = dialogOfflineClip.FindViewById<TextView>(Resource.Id.tv_giam_total);
            Button btn_dongy = dialogOfflineClip.FindViewById<Button>(Resource.Id.btn_dongy);
            Button btn_huy = dialogOfflineClip.FindViewById<Button>(Resource.Id.btn_huy);
            RelativeLayout relative_no_discount = dialogOfflineClip.FindViewById<RelativeLayout>(Resource.Id.relative_no_discount);
            RelativeLayout relative_chuyengiachenh = dialogOfflineClip.FindViewById<RelativeLayout>(Resource.Id.relative_chuyengiachenh);
            relative_no_discount.Visibility = ViewStates.Gone;
            relative_chuyengiachenh.Visibility = ViewStates.Gone;

            cul = CultureInfo.InvariantCulture;
            // Adds the suffix "đ/lượt" after the grouped number, so a Price of 95000 shows as
            // "95,000đ/lượt".
            var testfinalcost = order.Price.ToString("#,###", cul.NumberFormat) + "đ/lượt";
            if (testfinalcost.Length > 1)
            {
                tv_count.Text = testfinalcost;
            }
            else
            {
                tv_count.Text = "0" + testfinalcost;
            }
            tv_count_total.Text = tiencon.ToString("#,###", cul.NumberFormat) + "đ";

            if (dialogOfflineClip != null)
            {
                dig = new Dialog(_rootView.Context);
                Window window = dig.Window;
                dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dig.SetCanceledOnTouchOutside(true);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);
                DisplayMetrics displaymetrics = Resources.DisplayMetrics;
                var tam = dialogOfflineClip.LayoutParameters;

                dig.SetContentView(dialogOfflineClip);
                dig.Show();
                WindowManagerLayoutParams wlp = window.Attributes;
                wlp.Width = displaymetrics.WidthPixels;
                window.Attributes = wlp;
                dialogOfflineClip.SetOnTouchListener(myActivity);
            }

            // Both buttons stay disabled while OfferOrder runs and are enabled again on either
            // result.
            btn_dongy.Click += async (ee, vv) =>
            {
                btn_dongy.Enabled = false;
                btn_huy.Enabled = false;

                bool result = false;
                ProviderOrder pro = new ProviderOrder();
                var setting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.MicrosoftDateFormat
                };

                List<BeanFileAttach> lst_image_send = new List<BeanFileAttach>();
                if (lst_image_send == null)
                {
                    lst_image_send = new List<BeanFileAttach>();
                }
                // Builds one attachment for the photo, taking its title and extension from
                // realPath. Each attachment becomes a pair of its ID as a string and its local
                // path.
                BeanFileAttach xx = new BeanFileAttach();
                var uri = Android.Net.Uri.Parse(realPath);
                xx.Path = realPath;
                xx.Type = System.IO.Path.GetExtension(realPath);
                xx.Title = System.IO.Path.GetFileName(realPath);
                lst_image_send.Add(xx);
                List<KeyValuePair<string, string>> lstSendFile = new List<KeyValuePair<string, string>>();
                if (lst_image_send != null && lst_image_send.Count > 0)
                {
                    foreach (BeanFileAttach itm in lst_image_send)
                    {
                        lstSendFile.Add(new KeyValuePair<string, string>(itm.ID.ToString(), itm.Path));
                    }
                }

                await Task.Run(() =>
                {
                    // Sends the order, sub by reference, the file pairs, and the lst_workers list
                    // that loadListWorkers filled during Gui.
                    result = pro.OfferOrder(order, ref sub, lstSendFile, lst_workers);

                    myActivity.RunOnUiThread(() =>
                    {
                        if (result == true)
                        {
                            btn_dongy.Enabled = true;
                            btn_huy.Enabled = true;

                            // On success, sub.OrderObject and the photo path go to the waiting
                            // fragment, and the bill dialog is closed.
                            var frag_waiting_confirm_chuyengia = new WaitingChuyenGiaFragment(sub.OrderObject, false, realPath);
                            myActivity.ShowFragment(this.FragmentManager, frag_waiting_confirm_chuyengia, "waitingchuyengia", 0);
                            dig.Dismiss();

                        }
                        else
                        {
                            btn_dongy.Enabled = true;
                            btn_huy.Enabled = true;

                            // On failure, an error dialog is shown and the bill popup stays open
                            // so the user can confirm again.
                            Alnefen.Droid.Code.Class.CmmDroidFunction.showDialog(_rootView.Context, Alnefen.Class.CmmFunction.getTitle("ACCOUNTINFO_LB_NOTICE", ""), Alnefen.Class.CmmFunction.getTitle("TITLE_ERROR", ""));
                        }
                    });
                });
            };
            btn_huy.Click += (ee, vv) =>
            {
                dig.Dismiss();
            };
        }
        /// <summary>
        /// Shows a toast only; the order and VUID are not changed.
        /// </summary>
        void MaKhuyenMai(object sender, EventArgs e)
        {
            Toast.MakeText(myActivity, "Dịch vụ sẽ được cập nhật sau", ToastLength.Long).Show();
        }
        /// <summary>
        /// Opens the note dialog, prefilled with the current note when it is not blank. Gui also
        /// calls this with null arguments when no note exists yet.
        /// </summary>
        void ThemGiChu(object sender, EventArgs e)
        {
            View dialogOfflineClip = _inflater.Inflate(Resource.Layout.layout_thegchu, null);
            EditText edt_text = dialogOfflineClip.FindViewById<EditText>(Resource.Id.edt_text);
            Button btn_send = dialogOfflineClip.FindViewById<Button>(Resource.Id.btn_send);
            if (!string.IsNullOrEmpty(note.Trim()))
            {
                edt_text.Text = note;
            }
            if (dialogOfflineClip != null)
            {
                dig = new Dialog(_rootView.Context);
                Window window = dig.Window;
                dig.RequestWindowFeature((int)WindowFeatures.NoTitle);
                dig.SetCanceledOnTouchOutside(true);
                dig.SetCancelable(true);
                window.SetGravity(GravityFlags.Center);
                DisplayMetrics displaymetrics = Resources.DisplayMetrics;
                var tam = dialogOfflineClip.LayoutParameters;

                dig.SetContentView(dialogOfflineClip);
                dig.Show();
                WindowManagerLayoutParams wlp = window.Attributes;
                wlp.Width = displaymetrics.WidthPixels;
                window.Attributes = wlp;
                dialogOfflineClip.SetOnTouchListener(myActivity);
            }

            btn_send.Click += (ee, vv) =>
            {
                // Saving blank text stores an empty note, so Gui reopens this dialog.
                // Whitespace-only text is not empty to IsNullOrEmpty, so Gui accepts it as a note.
                note = edt_text.Text;
                tv_gichu.Text = note;
                edt_text.Text = "";
                dig.Dismiss();
            };
        }
    }
}
