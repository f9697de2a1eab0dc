/*
 * Binds OrderClone items to History_item_new rows showing worker name, status, service title,
 * price, creation time and avatar. The name and status wording depend on whether the item's
 * ParentCateID equals the TUTOR_SERVICEID app setting. Avatars are downloaded in the background
 * into the avatar folder, and pendingAvatars lets rows for the same worker await one shared
 * download instead of starting another. Binding errors are swallowed and the inflated row is still
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Class;

namespace JalvoNo.Droid.Code.Adapter
{
    internal class HistoryNewAdapter : BaseAdapter<OrderClone>
    {
        private readonly Context context;
        private List<OrderClone> lst_parent;
        /// <summary>
        /// Holds the most recently inflated row; GetView reassigns it on each call and returns it.
        /// </summary>
        private View _rootView;
        private LayoutInflater mInflater;
        private CultureInfo cul;
        private string activePath = string.Empty;
        /// <summary>
        /// Maps a local avatar file path to its running download task. Entries are added when a
        /// download starts and removed in a finally block once it ends.
        /// </summary>
        private readonly Dictionary<string, Task> pendingAvatars = new Dictionary<string, Task>();
        public HistoryNewAdapter(List<OrderClone> _lst_parent, Context _context)
        {
            lst_parent = _lst_parent;
            context = _context;
        }
        public override OrderClone this[int position]
        {
            get { return lst_parent[position]; }
        }
        public override int Count
        {
            get
            {
                return lst_parent.Count;
            }
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// convertView is ignored; every call inflates a new row.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                mInflater = LayoutInflater.From(context);
                _rootView = mInflater.Inflate(Resource.Layout.History_item_new, null);
                ImageView img_avata = _rootView.FindViewById<ImageView>(Resource.Id.img_avata);
                TextView tv_name = _rootView.FindViewById<TextView>(Resource.Id.tv_name);
                TextView tv_price = _rootView.FindViewById<TextView>(Resource.Id.tv_price);
                TextView tv_time = _rootView.FindViewById<TextView>(Resource.Id.tv_time);
                TextView tv_day = _rootView.FindViewById<TextView>(Resource.Id.tv_day);
                TextView tv_date = _rootView.FindViewById<TextView>(Resource.Id.tv_date);
                TextView tv_name_service = _rootView.FindViewById<TextView>(Resource.Id.tv_name_service);
                TextView tv_status = _rootView.FindViewById<TextView>(Resource.Id.tv_status);
                cul  = CultureInfo.InvariantCulture;

                if (lst_parent[position].ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
                {
                    if (lst_parent[position].Status == (int)BeanStatusCode.WAITING)
                    {
                        tv_name.Text = "Chờ kết nối đến chuyên gia";
                    }
                    else
                    {
                        tv_name.Text = lst_parent[position].WorkerName; 
                    }

                    // Only WAITING, the accepted-like codes and the finished codes set a status
                    // text; any other status keeps the layout's default label. The same applies in
                    // the non-tutor branch.
                    if (lst_parent[position].Status == (int)BeanStatusCode.WAITING)
                    {
                        tv_status.Text = "Đang tìm chuyên gia";
                    }
                    if (lst_parent[position].Status == (int)BeanStatusCode.ACCEPTED || lst_parent[position].Status == (int)BeanStatusCode.CONFIRMED || lst_parent[position].Status == (int)BeanStatusCode.JOB_CONFIRMED)
                    {
                        tv_status.Text = "Đang giải đáp";
                        tv_status.SetTextColor(Color.ParseColor("#16b632"));
                    }
                    if (lst_parent[position].Status == (int)BeanStatusCode.FINISHED || lst_parent[position].Status == (int)BeanStatusCode.FINISHED_AUTO)
                    {
                        tv_status.Text = "Đã hoàn thành";
                    }
                }
                else
                {
                    if (lst_parent[position].Status == (int)BeanStatusCode.WAITING)
                    {
                        tv_name.Text = "Chờ kết nối đến nhân viên";
                    }
                    else
                    {
                        tv_name.Text = lst_parent[position].WorkerName;
                    }

                    if (lst_parent[position].Status == (int)BeanStatusCode.WAITING)
                    {
                        tv_status.Text = "Đang tìm nhân viên";
                    }
                    if (lst_parent[position].Status == (int)BeanStatusCode.ACCEPTED || lst_parent[position].Status == (int)BeanStatusCode.CONFIRMED || lst_parent[position].Status == (int)BeanStatusCode.JOB_CONFIRMED)
                    {
                        tv_status.Text = "Đang hỗ trợ";
                        tv_status.SetTextColor(Color.ParseColor("#16b632"));
                    }
                    if (lst_parent[position].Status == (int)BeanStatusCode.FINISHED || lst_parent[position].Status == (int)BeanStatusCode.FINISHED_AUTO)
                    {
                        tv_status.Text = "Đã hoàn thành";
                    }
                }
                
                tv_name_service.Text = lst_parent[position].ServiceTitle;

                // Price and material cost are summed and grouped with invariant commas: 1234567
                // becomes "1,234,567đ". Zero formats to an empty string under "#,###", leaving
                // just "đ" with length 1, so it is shown as "0đ".
                long txt = (lst_parent[position].Price + lst_parent[position].PriceMaterial);
                string format = txt.ToString("#,###", cul.NumberFormat) + "đ";
                if (format.Length > 1)
                {
                    tv_price.Text = format;
                }
                else
                {
                    tv_price.Text = "0" + format;
                }
                string arg, str_Day, str_Date, str_hour, str_minute;
                #region Date and Time
                // The Vietnamese weekday name is matched against fixed substrings. Each check
                // overwrites str_Day, so a later match wins. For a name containing "Nhật", the
                // culture's full name is kept with a comma. If nothing matches, the day label
                // stays empty.
                arg = lst_parent[position].Created.Value.ToString("dddd", CultureInfo.CreateSpecificCulture("vi-VN"));
                str_Day = "";
                if (arg.Contains("Hai"))
                {
                    str_Day = "Thứ 2, ";
                }
                if (arg.Contains("Ba"))
                {
                    str_Day = "Thứ 3, ";
                }
                if (arg.Contains("Tư"))
                {
                    str_Day = "Thứ 4, ";
                }
                if (arg.Contains("Năm"))
                {
                    str_Day = "Thứ 5, ";
                }
                if (arg.Contains("Sáu"))
                {
                    str_Day = "Thứ 6, ";
                }
                if (arg.Contains("Bảy"))
                {
                    str_Day = "Thứ 7, ";
                }
                if(arg.Contains("Nhật"))
                {
                    str_Day = lst_parent[position].Created.Value.ToString("dddd", CultureInfo.CreateSpecificCulture("vi-VN")) + ", ";
                }
                str_Date = lst_parent[position].Created.Value.Date.ToString("dd/MM/yyyy");
                // Zero-pads by hand: hour 9 becomes "09", and 14 stays "14". Minutes get the same
                // treatment, giving for example "09:05, ".
                str_hour = lst_parent[position].Created.Value.Hour.ToString();
                if(str_hour.Length < 2)
                {
                    str_hour = "0" + str_hour;
                }
                str_minute = lst_parent[position].Created.Value.Minute.ToString();
                if(str_minute.Length < 2)
                {
                    str_minute = "0" + str_minute;
                }
                tv_time.Text = str_hour + ":" + str_minute + ", ";
                tv_day.Text = str_Day;
                tv_date.Text = str_Date;
                #endregion
                // Fire-and-forget; the avatar appears whenever the async method finishes.
                SetAvata(lst_parent[position], img_avata);
            }
            catch (Exception e)
            { }
            return _rootView;
        }

        /// <summary>
        /// Sets the worker's avatar from disk, downloading it first when needed. An empty WorkerId
        /// leaves the image untouched, and all exceptions, including a faulted download rethrown at
        /// await, are swallowed.
        /// </summary>
        private async void SetAvata(OrderClone orderClone, ImageView img_avata)
        {
            string userID = orderClone.WorkerId;
            if (!string.IsNullOrEmpty(userID))
            {
                try
                {
                    string url = CmmVariable.sysConfig.Domain +
                                 "/Data/Users/" + userID + "/avatar.jpg";

                    ProviderBase pro = new ProviderBase();
                    bool result = true;


                    string localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, userID + ".jpg");

                    // A download starts only if none is pending for this path, the file is not on
                    // disk, and the path is not the last one started. In every other case the else
                    // branch reads from disk, waiting first on a pending task if one exists.
                    if (!pendingAvatars.ContainsKey(localpath) && !File.Exists(localpath) && localpath != activePath)
                    {
                        activePath = localpath;
                        Task download = Task.Run(() =>
                        {
                            // result is captured by the lambda and written on the background
                            // thread; it is read only after the await completes.
                            result = pro.DownloadFile(url, localpath, CmmVariable.M_AuthenticatedHttpClient);

                            // A successful download is re-saved as a 150x150 JPEG at quality 80.
                            // On failure any partial file is deleted, so File.Exists cannot later
                            // report a broken avatar.
                            Bitmap bitma = result ? BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150) : null;
                            if (bitma != null)
                            {
                                using (FileStream filess = new FileStream(localpath, FileMode.Create))
                                {
                                    bitma.Compress(Bitmap.CompressFormat.Jpeg, 80, filess);
                                }
                            }
                            else
                            {
                                result = false;
                                if (File.Exists(localpath))
                                    File.Delete(localpath);
                            }
                        });
                        // Registered before awaiting, so a row bound during the download finds the
                        // entry and awaits the same task.
                        pendingAvatars[localpath] = download;
                        try
                        {
                            await download;
                        }
                        finally
                        {
                            // The finally block clears the entry even when the task faults, so
                            // later binds do not wait on a finished download.
                            pendingAvatars.Remove(localpath);
                        }
                        // Clearing activePath after a failure lets a later bind try the same path
                        // again.
                        if (!result && activePath == localpath)
                            activePath = string.Empty;


                        if (result)
                        {
                            Bitmap bitmapAvatar = BitmapFactory.DecodeFile(localpath);
                            img_avata.SetImageBitmap(bitmapAvatar);
                        }

                    }
                    else
                    {
                        Task pending;
                        if (pendingAvatars.TryGetValue(localpath, out pending))
                            await pending;
                        Bitmap bitmapAvatar = BitmapFactory.DecodeFile(localpath);
                        img_avata.SetImageBitmap(bitmapAvatar);
                    }
                }
                catch (Exception e)
                {

                }

            }
        }
    }
}
