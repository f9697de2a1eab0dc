using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Alnefen.Droid.Code.Class;
using JalvoNo.Droid.Code.Class;
using SQLite;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// The bell: stored notifications (BeanUserJobNotify) newest first. Opening one marks it read (Status 1, so the
    /// home badge goes down) and shows its mail (CategoryId 2) or its order.
    /// </summary>
    public class NotificationFragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private View _rootView;
        private ListView lstNotification;
        private TextView lbNoResult;
        private List<BeanUserJobNotify> lstNotify = new List<BeanUserJobNotify>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.Notification, null);
                _rootView.FindViewById<ImageView>(Resource.Id.lbNotificationBack).Click += (sender, e) => myActivity.BackFragment(null);
                lstNotification = _rootView.FindViewById<ListView>(Resource.Id.lstNotification);
                lbNoResult = _rootView.FindViewById<TextView>(Resource.Id.lbNotificationNoResult);
                lstNotification.ItemClick += LstNotification_ItemClick;
                LoadData();
                CmmDroidFunction.SetTitleToView(_rootView);
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "NotificationFragment - OnCreateView", "");
            }
            return _rootView;
        }

        private void LoadData()
        {
            using (var con = new SQLiteConnection(CmmVariable.M_DataPath, true))
            {
                lstNotify = con.Query<BeanUserJobNotify>("SELECT * FROM BeanUserJobNotify ORDER BY CurrentTime DESC, ID DESC");
            }
            lstNotification.Adapter = new NotifyAdapter(_rootView.Context, lstNotify);
            lbNoResult.Visibility = lstNotify.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
        }

        private void LstNotification_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var item = lstNotify[e.Position];
                if (item.Status == (int)BeanUserJobNotify.NotifyStatus.Waiting)
                {
                    using (var con = new SQLiteConnection(CmmVariable.M_DataPath, true))
                    {
                        con.Execute("UPDATE BeanUserJobNotify SET Status = 1 WHERE ID = ?", item.ID);
                    }
                    item.Status = 1;
                }
                if (item.CategoryId == 2)
                {
                    OpenMail(item.OrderId);
                }
                else
                {
                    OpenOrder(item.OrderId);
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "NotificationFragment - ItemClick", "");
            }
        }

        private void OpenMail(string mailId)
        {
            List<BeanMailbox> lstMail;
            using (var con = new SQLiteConnection(CmmVariable.M_DataPath, true))
            {
                lstMail = con.Query<BeanMailbox>("SELECT * FROM BeanMailbox WHERE ID = ?", mailId);
            }
            if (lstMail.Count == 0)
            {
                NotFound();
            }
            else if (lstMail[0].VoucherId != null)
            {
                myActivity.ShowFragment(FragmentManager, new VoucherFragment(lstMail[0].VoucherId.Value.ToString(), (int)Enum.VoucherType.Gift), "Voucher", 0);
            }
            else
            {
                myActivity.ShowFragment(FragmentManager, new MailBoxDetailFragment(lstMail[0]), "mailBoxDetail", 0);
            }
        }

        private async void OpenOrder(string orderId)
        {
            List<OrderClone> lstOrder;
            using (var con = new SQLiteConnection(CmmVariable.M_DataPath, true))
            {
                lstOrder = con.Query<OrderClone>(@"SELECT OD.*, OS.TitleCustomer AS StatusTitle, CAT.ParentCategoryId AS ParentCateID
                    FROM BeanOrder OD
                    INNER JOIN BeanOrderStatus OS ON OD.Status = OS.ID
                    INNER JOIN BeanServiceCategory CAT ON CAT.ID = OD.ServiceCategoryId
                    WHERE OD.ID = ?", orderId);
            }
            if (lstOrder.Count == 0)
            {
                NotFound();
                return;
            }
            var o = lstOrder[0];
            if (o.ParentCateID == CmmFunction.getAppSetting("TUTOR_SERVICEID"))
            {
                if (o.Status == (int)BeanStatusCode.WAITING)
                    myActivity.ShowFragment(FragmentManager, new ChoKetNoiFragment(o), "choketnoi", 0);
                else
                    myActivity.ShowFragment(FragmentManager, new ChatFragment(o, 2), "chat", 0);
            }
            else if (o.IsCar)
            {
                if (o.Status == (int)BeanStatusCode.FINISHED || o.Status == (int)BeanStatusCode.FINISHED_AUTO)
                    myActivity.ShowFragment(FragmentManager, new CarInfoServiceFragment(o), "CarDetailService", 0);
                else
                    myActivity.ShowFragment(FragmentManager, new CarDetailServiceFragment(o), "CarDetailService", 0);
            }
            else
            {
                var ids = (string.IsNullOrEmpty(o.ListWorkers) ? o.WorkerId ?? "" : o.ListWorkers).Split(';').Where(s => !string.IsNullOrEmpty(s)).ToList();
                List<BeanUser> users = null;
                try
                {
                    CmmDroidFunction.showProcessingDialog("", myActivity, false);
                    if (ids.Count > 0)
                    {
                        users = await Task.Run(() => new ProviderUser().GetUsersInfo(ids));
                    }
                }
                finally
                {
                    CmmDroidFunction.hideProcessingDialog();
                }
                if (users != null && users.Count > 0 && (o.Status > 3 || o.Status < 0))
                    myActivity.ShowFragment(FragmentManager, new ClosedOrdersFragment(o, users[0], o.StatusTitle, null, users), "closedOrders", 0);
                else
                    myActivity.ShowFragment(FragmentManager, new DetailServiceFragment(o, users != null && users.Count > 0 ? users[0] : null, 1, users), "detailServices", 0);
            }
        }

        private void NotFound()
        {
            CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", "Không tìm thấy nội dung của thông báo"), CmmFunction.getTitle("TITLE_ERROR", ""));
        }

        /// <summary>
        /// Rows in the mailbox row layout: subject, time, text, and the unread mark while Status is 0.
        /// </summary>
        private class NotifyAdapter : BaseAdapter<BeanUserJobNotify>
        {
            private readonly Context context;
            private readonly List<BeanUserJobNotify> lst;

            public NotifyAdapter(Context context, List<BeanUserJobNotify> lst)
            {
                this.context = context;
                this.lst = lst;
            }

            public override BeanUserJobNotify this[int position]
            {
                get { return lst[position]; }
            }

            public override int Count
            {
                get { return lst.Count; }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = lst[position];
                View v = LayoutInflater.From(context).Inflate(Resource.Layout.MailBoxItem, null);
                v.FindViewById<TextView>(Resource.Id.lbMailBoxSubject).Text = item.Subject;
                v.FindViewById<TextView>(Resource.Id.lbMailBoxSendDate).Text = item.CurrentTime.ToString("dd/MM/yyyy HH:mm");
                v.FindViewById<TextView>(Resource.Id.lbMailBoxShortDescript).Text = item.Content;
                v.FindViewById<ImageView>(Resource.Id.imgMailBoxThum).Visibility = item.Status == 0 ? ViewStates.Visible : ViewStates.Invisible;
                return v;
            }
        }
    }
}
