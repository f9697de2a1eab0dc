/*
 * Shows one order on a single screen, with its notes, category title, how long ago it was created
 * and the first attached image. OnCreateView finds the views and calls SetData, which fills the
 * text and starts SetImage. SetImage loads the image from a local Pictures cache, or downloads it
 * first if it is not there. The close control returns to the "Main" fragment. The cancel control
 * calls CancelOrderWaiting on a background task, then either returns to "Main" or shows a toast.
 * All work on views is sent back to the UI thread through the host MainActivity.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Class;

namespace JalvoNo.Droid.Code.Fragment
{
    public class ChoKetNoiFragment : Android.App.Fragment
    {
        /// <summary>
        /// Stores the order that SetData, SetImage and Huy read; their fields are read without null
        /// checks, so a non-null order is expected.
        /// </summary>
        public ChoKetNoiFragment(BeanOrder order)
        {
            this.order = order;
        }

        /// <summary>
        /// SetImage reassigns realPath whenever the order has at least one file, so the value
        /// passed here lasts only when no image is found.
        /// </summary>
        public ChoKetNoiFragment(BeanOrder order, string realPath) : this(order)
        {
            this.realPath = realPath;
        }

        /// <summary>
        /// Leaves order unset; because SetData reads order, a fragment built this way needs order
        /// assigned before its view is created.
        /// </summary>
        public ChoKetNoiFragment()
        {
        }

        LayoutInflater _inflater;

        MainActivity myActivity;

        View _rootView;
        private RelativeLayout relative_close;
        private TextView tv_title;
        private TextView tv_time;
        private TextView tv_note;
        private ImageView img_anh;
        private ImageView img_huy;
       BeanOrder orderObject;
        BeanSubOrder sub;
        BeanUser beanUser;
        int v;
        List<BeanUser> lst;

        BeanOrder order;

        string realPath;
        /// <summary>
        /// Cache folder under the public Pictures directory; SetImage looks here for an image by
        /// file name before downloading it.
        /// </summary>
        Java.IO.File file = new Java.IO.File(
                Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures),
                "CameraApp");
        Bitmap myBitmap;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The host is cast to MainActivity because navigation (BackFragment) and UI-thread
            // calls (RunOnUiThread) later go through it.
            myActivity = (MainActivity)base.Activity;

            _inflater = inflater;
            _rootView = inflater.Inflate(Resource.Layout.fragment_chokhetnoi, null);
         
            relative_close = _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_close);

            tv_note = _rootView.FindViewById<TextView>(Resource.Id.tv_note);
            tv_time = _rootView.FindViewById<TextView>(Resource.Id.tv_time);
            tv_title = _rootView.FindViewById<TextView>(Resource.Id.tv_title);
            img_anh = _rootView.FindViewById<ImageView>(Resource.Id.img_anh);
            img_huy= _rootView.FindViewById<ImageView>(Resource.Id.img_huy);

            // Runs after every FindViewById because it writes into tv_note, tv_title, tv_time and
            // img_anh.
            SetData();

            relative_close.Click += Close;
            img_huy.Click += Huy;
            return _rootView;
        }

        /// <summary>
        /// The blocking cancel call runs inside Task.Run, and its result is sent back to the UI
        /// thread for navigation or a toast. A false result shows the toast, while an exception
        /// thrown by the call is caught and shows nothing.
        /// </summary>
        private async void Huy(object sender, EventArgs e)
        {
            try {
                ProviderOrder pro = new ProviderOrder();
                bool result = false;
                await Task.Run(() => {
                    result = pro.CancelOrderWaiting(order.ID);
                    if (result)
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            myActivity.BackFragment("Main");
                        });
                    } else
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            Toast.MakeText(myActivity, "Hoạt động không thực hiện được", ToastLength.Long).Show();
                        });
                    }
                   
                });
            } catch (Exception )
            {
            }

        }

        private void Close(object sender, EventArgs e)
        {
            myActivity.BackFragment("Main");
           
        }

        private void SetData() {

            tv_note.Text = order.Notes;
            tv_title.Text = order.ServiceCateTitle;
            // With no Created value, the current local time is shown as an absolute dd/MM/yyyy
            // HH:mm:ss stamp instead of a relative label.
            if (order.Created.HasValue)
            {
                tinhtime(order.Created.Value, tv_time);
            } else
            {
                tv_time.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
            }
        
            SetImage();
        }

        /// <summary>
        /// Writes a relative age using the largest non-zero unit of now minus created. Example: 45
        /// days gives month 1 and a months label, 20 days gives a days label, and 0 days 3 h 10 min
        /// gives only an hours label. A span under one second matches no branch, so the text is
        /// left as it was.
        /// </summary>
        private void tinhtime(DateTime created, TextView tv_time)
        {
            DateTime oldDate = created;
            TimeSpan t;
            {
                t = DateTime.Now.Subtract(oldDate);

                int days = t.Days;
                int hour = t.Hours;
                int min = t.Minutes;
                int second = t.Seconds;

                if (days > 0)
                {
                    // Months are counted as whole 30-day blocks by integer division, so 59 days
                    // gives 1 and 29 days gives 0, which falls back to the day count.
                    int month = days / 30;
                    if (month > 0)
                    {
                        tv_time.Text = "Hơn " + month + " tháng trước";
                    } else
                    {
                        tv_time.Text = "Hơn " + days + " ngày trước";
                    }
                    
                }
                if (days == 0)
                {

                    if (hour > 0)
                    {
                        tv_time.Text = "Hơn " + hour + " giờ trước";
                    }

                    // The hour == 0 tests keep these branches exclusive, so a finer unit never
                    // overwrites a coarser one.
                    if (hour == 0 && min > 0)
                    {
                        tv_time.Text = "Hơn " + min + " phút trước";
                    }

                    if (hour == 0 && min == 0 && second > 0)
                    {
                        tv_time.Text = "Hơn " + second + " giây trước";
                    }


                }

            }
        }

        /// <summary>
        /// Only the first file in the order's JSON list is used. Its backslashes become slashes and
        /// it is appended to the configured Domain to form the URL. The last segment of the URL
        /// path becomes the cached file name. A cached file is decoded right away on the calling
        /// thread. Otherwise it is downloaded in the background and decoded on the UI thread, and a
        /// false download result leaves the image empty.
        /// </summary>
        private async void SetImage()
        {

            // A null or empty Files string skips parsing, and both that and an empty parsed list
            // end the method before any URL is built.
            var listFile = string.IsNullOrEmpty(order.Files) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<List<BeanFile>>(order.Files);
            if (listFile == null || listFile.Count == 0) return;
            string url_hinh_anh = listFile[0].Path.Replace('\\', '/');

            Android.Net.Uri uri = Android.Net.Uri.Parse(CmmVariable.sysConfig.Domain + url_hinh_anh);

            var name= System.IO.Path.GetFileName(uri.Path);
            realPath = System.IO.Path.Combine(file.ToString(), name);
            ProviderBase p_base = new ProviderBase();
            if (!System.IO.File.Exists(realPath))
            {
                await Task.Run(() =>
                {
                    if (p_base.DownloadFile(uri.ToString(), realPath, CmmVariable.M_AuthenticatedHttpClient))
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            myBitmap = BitmapFactory.DecodeFile(realPath);
                            img_anh.SetImageBitmap(myBitmap);
                        });
                    }
                });
            }
            else
            {
                myBitmap = BitmapFactory.DecodeFile(realPath);
                img_anh.SetImageBitmap(myBitmap);
            }
        }

    }
}
