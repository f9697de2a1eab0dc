/*
 * Builds one History_item row per OrderClone for an Android list, and fills it in one of two ways
 * depending on whether the order is a car booking. Each bind reads status and service-category
 * titles from the local SQLite database. It stores the order id, parent id, periodic flag,
 * position and final status text as tags on the row, and registers the adapter as the row's click
 * listener. OnClick reads those tags back and raises ItemSelected, so the tag keys used in GetView
 * and OnClick must stay in step. The avatar helpers share the cache lists passed to the
 * constructor and the rounded default avatar built there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using JalvoNo.Droid.Code.Class;
using SQLite;

namespace JalvoNo.Droid.Code.Adapter
{
    public class HistoryAdapter2 : BaseAdapter<BeanOrder>, View.IOnClickListener
    {
        /// <summary>
        /// Tag keys for View.SetTag(int, object). The values only need to be distinct and to match
        /// between GetView and OnClick. GetView never sets TAG_AVATAR, so OnClick reads null for
        /// it.
        /// </summary>
        private const int TAG_ORDER_ID = -6;
        private const int TAG_PARENT_ID = -5;
        private const int TAG_PREOIC = -4;
        private const int TAG_POSITION = -3;
        private const int TAG_AVATAR = -2;
        private const int TAG_STATUS_TITLE = -1;

		List<OrderClone> lst;
		Context context;
        MainActivity myActivity;
        List<KeyValuePair<string, Bitmap>> lstIdAvatar;
        List<string> lstID;
        private string m_SearchingWorkerLable = "";
        private string m_OrderStatusWaiting = "";
        private Color m_OrderStatusCancel;
        private Color m_OrderStatusWorkingNotYet;
        /// <summary>
        /// Raw status codes that GetView paints with the working-not-yet colour, once it has ruled
        /// out codes below 0 or above 5.
        /// </summary>
        private List<int> m_orderStatusWorkingNotYet = new List<int> { 0, 1, 4, 5 };
        Bitmap m_defaultAvata;
        private string activePath = string.Empty;
        public delegate void DialogEventHandler(object sender, DialogEventArgs args);
        public delegate void DialogEventHandler4(object sender, PreoicClickEventArgs args);
        public event DialogEventHandler4 preoicClick;

        /// <summary>
        /// The two cache lists default to null, and SetAvatar dereferences both, so callers that
        /// load avatars must pass real lists. The default avatar is decoded from resources and
        /// rounded once, here, for reuse.
        /// </summary>
        public HistoryAdapter2(List<OrderClone> _lst, Context _context, List<KeyValuePair<string, Bitmap>> lstIdAvatar = null, List<string> lstID = null)
        {
            this.lst = _lst;
            this.context = _context;
            this.lstIdAvatar = lstIdAvatar;
            this.lstID = lstID;
            m_defaultAvata = ((BitmapDrawable)_context.Resources.GetDrawable(Resource.Drawable.user_avatar)).Bitmap;
            m_defaultAvata = getRoundedShape(m_defaultAvata);
        }
        /// <summary>
        /// OrderClone items are returned through their BeanOrder base type.
        /// </summary>
        public override BeanOrder this[int position]
        {
            get { return lst[position]; }
        }

        public delegate void DialogEventHandler3(object sender, ReOrderEventArgs args);
        public event DialogEventHandler3 ReOrders;

        public delegate void DialogEventHandler2(object sender, CallEventArgs args);
        public event DialogEventHandler2 CallPhone;

        public override int Count
        {
            get { return lst.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// convertView is never reused; a fresh row is inflated on every call. The car branch and
        /// the non-car branch fill different fields.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            bool preoic = false;
            string statusTitle = "";
            string parentID = "";
            string orderId = "";

			OrderClone o = lst[position];

            parentID = o.ParentId;
            orderId = o.ID;
            LayoutInflater mInflater = LayoutInflater.From(context);
            convertView = mInflater.Inflate(Resource.Layout.History_item, null, false);


            TextView tv_BookingDate_Day = convertView.FindViewById<TextView>(Resource.Id.tv_BookingDate_Day);
            TextView tv_BookingDate_Time = convertView.FindViewById<TextView>(Resource.Id.tv_BookingDate_Time);
            TextView tv_address = convertView.FindViewById<TextView>(Resource.Id.tv_address);
            TextView tv_addressCar = convertView.FindViewById<TextView>(Resource.Id.tv_addressCar);
            TextView tv_service_type = convertView.FindViewById<TextView>(Resource.Id.tv_service_type);
            TextView tv_status = convertView.FindViewById<TextView>(Resource.Id.tv_status);
            TextView tv_price = convertView.FindViewById<TextView>(Resource.Id.tv_price);

            LinearLayout lnl = convertView.FindViewById<LinearLayout>(Resource.Id.lnl);

            RelativeLayout car_info = convertView.FindViewById<RelativeLayout>(Resource.Id.car_info);

            TextView tv_periodic = convertView.FindViewById<TextView>(Resource.Id.tv_periodic);
            TextView tv_periodic_date = convertView.FindViewById<TextView>(Resource.Id.tv_periodic_date);

            if (lst != null && lst.Count > 0 && lst[position].IsCar)
            {//dat xe
                tv_price.Text = CmmFunction.formatNumberInt(o.Price + o.CustomerBonus, "") + "đ";
                tv_periodic.Text = "Khứ hồi - chỉ đưa đón";
                car_info.Visibility = ViewStates.Gone;
                // The trailing hyphen joins day and time visually, as in "05/03/2018-" followed by
                // "14:30". StartDate must have a value, because .Value on an empty nullable throws
                // InvalidOperationException.
                tv_BookingDate_Day.Text = o.StartDate.Value.ToString("dd/MM/yyyy-");
                tv_periodic_date.Text = "05/02/2018";
                tv_BookingDate_Time.Text = o.StartDate.Value.ToString("HH:mm");
                tv_addressCar.Text = o.CarAddress;
                tv_address.Text = o.Address;
                // Notes is only a starting value. Every status branch below overwrites it, except
                // WAITING, which hides the view but leaves Notes as the text that is later stored
                // in TAG_STATUS_TITLE.
                tv_status.Text = o.Notes;

                if (o.Status == (int)BeanStatusCode.ACCEPTED)
                {
                    tv_status.Text = "Chờ đón";
                }
                else if (o.Status == (int)BeanStatusCode.WAITING)
                {
                    tv_status.Visibility = ViewStates.Gone;
                }
                else if (o.Status == (int)BeanStatusCode.FINISHED || o.Status == (int)BeanStatusCode.FINISHED_AUTO)
                {
                    tv_status.Text = "Đã hoàn thành";
                }
                else if (o.Status == (int)BeanStatusCode.CANCELED || o.Status == -2 || o.Status == -3)
                {
                    tv_status.Text = "Đã hủy";
                }
                else
                {
                    tv_status.Text = "Trong chuyến đi";
                    tv_status.SetTextColor(Color.ParseColor("#4CAF50"));
                }

                // A connection is opened and disposed per bound row. The first matching category's
                // Description is shown; if nothing matches, an empty label is shown.
                SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath);
                string sql = "SELECT * FROM BeanServiceCategory  WHERE ID  = ?";
                List<BeanServiceCategory> lstServiceCategory = con.Query<BeanServiceCategory>(sql, o.ServiceCategoryId);
                con.Dispose();
                if (lstServiceCategory != null && lstServiceCategory.Count > 0)
                {
                    tv_service_type.Text = lstServiceCategory[0].Description;
                }
                else
                {
                    tv_service_type.Text = "";
                }
            }
            else if (lst != null && lst.Count > 0 && !lst[position].IsCar)
            {
                lnl.Visibility = ViewStates.Gone;
                // Multiplication binds first, so only the bonus scales with ServiceNum. For
                // example, Price 200000, CustomerBonus 10000 and ServiceNum 3 give 200000 + 30000
                // = 230000.
                tv_price.Text = CmmFunction.formatNumberInt(o.Price + o.CustomerBonus * o.ServiceNum, "") + "đ";
                tv_addressCar.Text = o.Address;
                tv_service_type.Text = o.ServiceTitle;
                tv_BookingDate_Day.Text = o.StartDate.Value.ToString("dd/MM/yyyy-");
                tv_BookingDate_Time.Text = o.StartDate.Value.ToString("HH:mm");

                // For WAITING orders this mutates the list item itself (StatusTitle, and
                // WorkerName for tutor orders) and the adapter-wide waiting labels. SetStatus
                // falls back to those labels when the database title is empty. The non-tutor path
                // clears m_OrderStatusWaiting, which makes SetStatus reload it from getTitle.
                if (o.Status == (int)BeanStatusCode.WAITING)
                {
                    // update Title when Waiting
                    if (o.ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
                    {
                        o.WorkerName = "Chờ kết nối đến chuyên gia";
                        o.StatusTitle = "Đang chờ chuyên gia";
                        m_SearchingWorkerLable = "Chờ kết nối đến chuyên gia";
                        m_OrderStatusWaiting = "Đang chờ chuyên gia";
                    }
                    else
                    {
                        o.StatusTitle = "Đang tìm NV";
                        m_SearchingWorkerLable = "Đang tìm nhân viên";
                        m_OrderStatusWaiting = "";
                    }
                }

                // langID 0 selects TitleWorker in SetStatus.
                tv_status.Text = SetStatus(o.Status, 0);


                // Set Status color
                if (default(Color) == m_OrderStatusCancel)
                {
                    m_OrderStatusCancel = parent.Resources.GetColor(Resource.Color.history_status_cancel);
                    m_OrderStatusWorkingNotYet = parent.Resources.GetColor(Resource.Color.history_status_working_not_yet);
                }

                // Status codes outside 0..5 replace whatever SetStatus returned with a cancel
                // label, chosen by LangCode, drawn struck through in the cancel colour.
                if (o.Status < 0 || o.Status > 5)
                {
                    tv_status.Text = CmmVariable.sysConfig.LangCode == "VN" ? "Đã hủy" : "Cancel";
                    tv_status.SetTextColor(m_OrderStatusCancel);
                    tv_status.PaintFlags |= PaintFlags.StrikeThruText;
                }
                else if (m_orderStatusWorkingNotYet.Contains(o.Status))
                {
                    tv_status.SetTextColor(m_OrderStatusWorkingNotYet);
                }


                // WeekDays above 0 marks a periodic order. In that case DueDate must also have a
                // value. Otherwise car_info, which holds the periodic text, is hidden.
                if (o.WeekDays.Value > 0)
                {
                    preoic = true;
                    tv_periodic.Text = CmmFunction.getTitle("ORDER_LB_PERIODIC", "") + " " + CmmFunction.calculatorPeriodic(o.WeekDays.Value);
                    tv_periodic_date.Text = "Đến ngày: " + o.DueDate.Value.ToString("dd/MM/yyyy");
                }
                else
                {
                    preoic = false;
                    car_info.Visibility = ViewStates.Gone;
                }
            }

            // These tags are the data OnClick forwards. The status title is taken from the label's
            // final text after all overrides above.
            convertView.SetTag(TAG_ORDER_ID, orderId);
            convertView.SetTag(TAG_PARENT_ID, parentID);
            convertView.SetTag(TAG_PREOIC, preoic);
            convertView.SetTag(TAG_POSITION, position);
            convertView.SetTag(TAG_STATUS_TITLE, statusTitle = tv_status.Text);

            convertView.SetOnClickListener(this);
            return convertView;
        }

        /// <summary>
        /// Fetches the worker's user record off the UI thread and posts the car type name back
        /// through myActivity.RunOnUiThread. Exceptions thrown inside Task.Run surface at the await
        /// and are swallowed by the catch.
        /// </summary>
        private async void GetTypeCar(TextView tv_typecar, OrderClone order)
        {
            try
            {
                ProviderUser pro = new ProviderUser();


                List<string> tam = new List<string>();
                tam.Add(order.WorkerId);

                await Task.Run(() =>
                {
                    List<BeanUser> lst_User = pro.GetUsersInfo(tam);
                    if (lst_User != null && lst_User.Count > 0)
                    {
                        myActivity.RunOnUiThread(() =>
                        {
                            tv_typecar.Text = lst_User[0].CarTypeName;
                        });
                    }
                });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Joins the WorkerName of every order under the given ParentId, newest Modified first. For
        /// example, rows "An" and "Binh" build "An, Binh, ", and the Substring drops the final two
        /// characters to give "An, Binh". It returns an empty string when nothing matches.
        /// </summary>
        private string GetName(string ID)
        {
            string rs = "";
            SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath);

            string sql = "SELECT WorkerName FROM BeanOrder Where ParentId = ? ORDER BY Modified desc";
            List<BeanOrder> beanO = con.Query<BeanOrder>(sql, ID);

            if (beanO.Count > 0)
            {
                string a = "";
                foreach (var i in beanO)
                {
                    a = a + i.WorkerName + ", ";
                }
                rs = a.Substring(0, a.Length - 2);
            }
            return rs;
        }

        /// <summary>
        /// Draws the source into a 130x120 ARGB_4444 bitmap clipped to a circle centred at (64.5,
        /// 59.5) with radius min(130, 120) / 2 = 60. The source is stretched to the full 130x120
        /// rectangle regardless of its aspect ratio, so the corners outside the circle stay
        /// transparent.
        /// </summary>
        public Android.Graphics.Bitmap getRoundedShape(Android.Graphics.Bitmap scaleBitmapImage)
        {
            int targetWidth = 130;
            int targetHeight = 120;
            Android.Graphics.Bitmap targetBitmap = Android.Graphics.Bitmap.CreateBitmap(targetWidth,
                                targetHeight, Android.Graphics.Bitmap.Config.Argb4444);

            Android.Graphics.Canvas canvas = new Android.Graphics.Canvas(targetBitmap);
            Android.Graphics.Path path = new Android.Graphics.Path();
            path.AddCircle(((float)targetWidth - 1) / 2,
            ((float)targetHeight - 1) / 2,
            (Java.Lang.Math.Min(((float)targetWidth), (targetHeight)) / 2),
            Android.Graphics.Path.Direction.Ccw);

            Android.Graphics.Paint paint = new Android.Graphics.Paint();
            paint.SetARGB(255, 200, 255, 0);
            paint.SetStyle(Android.Graphics.Paint.Style.FillAndStroke);
            paint.StrokeWidth = 40;
            canvas.ClipPath(path);
            Android.Graphics.Bitmap sourceBitmap = scaleBitmapImage;
            canvas.DrawBitmap(sourceBitmap,
            new Android.Graphics.Rect(0, 0, sourceBitmap.Width,
            sourceBitmap.Height),
            new Android.Graphics.Rect(0, 0, targetWidth,
            targetHeight), paint);
            return targetBitmap;
        }


        /// <summary>
        /// Raises preoicClick only when at least one handler is subscribed. ReOrder and Call below
        /// follow the same pattern.
        /// </summary>
        private void PreoicClick(string parentID)
        {
            if (preoicClick != null)
            {
                preoicClick(this, new PreoicClickEventArgs { parentID = parentID });
            }
        }
        private void ReOrder(BeanOrder Order)
        {
            if (ReOrders != null)
            {
                ReOrders(this, new ReOrderEventArgs { Order = Order });
            }
        }

        private void Call(string phone)
        {
            if (CallPhone != null)
            {
                CallPhone(this, new CallEventArgs { phone = phone });
            }
        }

        /// <summary>
        /// Shows a user's rounded avatar, using the in-memory cache first (lstID as the key list,
        /// lstIdAvatar as id and bitmap pairs), then the avatar folder on disk, then a download. An
        /// empty userID gets the default avatar. Exceptions, including First finding no cached
        /// pair, are logged rather than thrown.
        /// </summary>
        private async void SetAvatar(string userID, ImageView img, int pos)
        {
            if (!string.IsNullOrEmpty(userID))
            {
                try
                {
                    if (!lstID.Contains(userID))
                    {
                        string url = CmmVariable.sysConfig.Domain +
                                     "/Data/Users/" + userID + "/avatar.jpg";

                        ProviderBase pro = new ProviderBase();
                        bool result = true;

                        string localpath = System.IO.Path.Combine(CmmVariable.M_Folder_Avatar, userID + ".jpg");

                        // activePath remembers only the most recent path whose download started. A
                        // second call for that same path skips the download and goes to the disk
                        // branch.
                        if (!File.Exists(localpath) && localpath != activePath)
                        {
                            activePath = localpath;
                            // After downloading, the file is reloaded at 150x150 and overwritten
                            // in place as JPEG at quality 80, so later reads get the smaller file.
                            await Task.Run(() =>
                            {
                                result = pro.DownloadFile(url, localpath, CmmVariable.M_AuthenticatedHttpClient);

                                Bitmap bitma = BitmapHelpers.LoadAndResizeBitmap(localpath, 150, 150);
                                FileStream filess = new FileStream(localpath, FileMode.Create);
                                bitma.Compress(Bitmap.CompressFormat.Jpeg, 80, filess);
                                filess.Close();
                            });


                            // On success the rounded bitmap is both shown and cached, so the next
                            // bind for this user takes the lstID branch.
                            if (result)
                            {
                                Bitmap bitmapAvatar = BitmapFactory.DecodeFile(localpath);
                                Bitmap roundedShapeBitmapAvatar = getRoundedShape(bitmapAvatar);
                                img.SetImageBitmap(roundedShapeBitmapAvatar);

                                //cache
                                KeyValuePair<string, Bitmap> kp = new KeyValuePair<string, Bitmap>(userID, roundedShapeBitmapAvatar);
                                lstIdAvatar.Add(kp);
                                lstID.Add(userID);
                            }
                            else
                            {
                                img.SetImageBitmap(m_defaultAvata);
                            }

                        }
                        else
                        {
                            Bitmap bitmapAvatar = BitmapFactory.DecodeFile(localpath);
                            Bitmap roundedShapeBitmapAvatar = getRoundedShape(bitmapAvatar);
                            img.SetImageBitmap(roundedShapeBitmapAvatar);
                            KeyValuePair<string, Bitmap> kp = new KeyValuePair<string, Bitmap>(userID, roundedShapeBitmapAvatar);
                            lstIdAvatar.Add(kp);
                            lstID.Add(userID);
                        }
                    }
                    else
                    {
                        if (lstIdAvatar.Count > 0)
                        {
                            KeyValuePair<string, Bitmap> kp = lstIdAvatar.First(o => o.Key == userID);
                            img.SetImageBitmap(kp.Value);
                        }
                    }
                }
                catch (Exception e)
                {
                    Android.Util.Log.WriteLine(Android.Util.LogPriority.Error, "", e.ToString());
                }
            }
            else
            {
                img.SetImageBitmap(m_defaultAvata);
            }
        }

        /// <summary>
        /// Looks up the status title by id; langID 1 picks TitleEN and any other value picks
        /// TitleWorker. A missing row or an empty title falls back to m_OrderStatusWaiting, which
        /// is loaded from getTitle with a default when it is still empty.
        /// </summary>
        private string SetStatus(int statusID, int langID)
        {
            SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath);
            string sql = "SELECT * FROM BeanOrderStatus Where ID = ?";
            List<BeanOrderStatus> lstStatus = con.Query<BeanOrderStatus>(sql, statusID);
            con.Dispose();
            string result = "";

            if (lstStatus.Count > 0)
            {
                result = (langID == 1) ? lstStatus[0].TitleEN : lstStatus[0].TitleWorker;
            }

            if(string.IsNullOrEmpty(result))
            {
                // update commits when Waiting
                if (string.IsNullOrEmpty(m_OrderStatusWaiting))
                {
                    m_SearchingWorkerLable = CmmFunction.getTitle("ORDERREQUEST_LB_SEARCHING_WORKER", "Đang tìm người");
                    m_OrderStatusWaiting = CmmFunction.getTitle("ORDER_WAITING_STATUS", "Đang tìm người làm");
                }
                result = m_OrderStatusWaiting;
            }

            return result;
        }

        /// <summary>
        /// v is the clicked row. Its tags were written in GetView, and the int and bool unboxing
        /// casts depend on those exact types. lstB passes the adapter's own list reference.
        /// </summary>
        public void OnClick(View v)
        {
            View parent = (View)v.Parent;

            if (ItemSelected != null)
            {

                ItemSelected(this, new DialogEventArgs
                {
                    orderId = (string)v.GetTag(TAG_ORDER_ID),
                    postion = (int)v.GetTag(TAG_POSITION),
                    lstB = lst,
                    statusName = (string)v.GetTag(TAG_STATUS_TITLE),
                    avatar = (Bitmap)v.GetTag(TAG_AVATAR),
                    isPreioc = (bool)v.GetTag(TAG_PREOIC),
                    ParentID = (string)v.GetTag(TAG_PARENT_ID)
                });
            }
        }
        public event DialogEventHandler ItemSelected;

        /// <summary>
        /// Payload for ItemSelected; every field is filled in by OnClick from the row tags.
        /// </summary>
        public class DialogEventArgs
        {
            public string orderId { get; set; }
            public int postion { get; set; }
            public List<OrderClone> lstB { get; set; }
            public string statusName { get; set; }
            public Bitmap avatar { get; set; }
            public bool isPreioc { get; set; }
            public string ParentID { get; set; }
        }

        public class CallEventArgs
        {
            public string phone { get; set; }
        }

        public class ReOrderEventArgs
        {
            public int ID { get; set; }
            public BeanOrder Order { get; set; }
        }

        public class PreoicClickEventArgs
        {
            public string parentID { get; set; }
        }
    }
}
