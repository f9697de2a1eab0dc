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
using SQLite;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Chat with the tutor of a tutoring order. Messages are synced (ProviderTutor.UpdateConversation) and kept in
    /// BeanTutorMessage; pushes for the open order arrive through CmmEvent.ChatmessageRequest; sending goes through
    /// ProviderTutor.AddMessageConversation. Mode 1 (opened right after the tutor accepted) goes back to home.
    /// </summary>
    public class ChatFragment : Android.App.Fragment
    {
        private MainActivity myActivity;
        private View _rootView;
        private BeanOrder order;
        private int mode;
        private ListView lstChat;
        private EditText edtChat;
        private List<BeanTutorMessage> lstMess = new List<BeanTutorMessage>();
        private BeanTutorMessageConversation conversation;

        public ChatFragment(BeanOrder order, int mode = 0)
        {
            this.order = order;
            this.mode = mode;
        }

        public ChatFragment()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                myActivity = (MainActivity)Activity;
                _rootView = inflater.Inflate(Resource.Layout.Chat, null);
                _rootView.FindViewById<TextView>(Resource.Id.tv_Chat_Title).Text = string.IsNullOrEmpty(order.WorkerName) ? CmmFunction.getTitle("CHAT_TITLE", "Chuyên gia") : order.WorkerName;
                _rootView.FindViewById<RelativeLayout>(Resource.Id.relative_Chat_Close).Click += Back;
                _rootView.FindViewById<ImageView>(Resource.Id.img_Chat_SendMess).Click += Send;
                lstChat = _rootView.FindViewById<ListView>(Resource.Id.myListView);
                edtChat = _rootView.FindViewById<EditText>(Resource.Id.edt_Chat_Chat);

                MainActivity.check_view = 2;
                MainActivity.check_hoi_thoai = order.ID;
                CmmEvent.ChatmessageRequest += CmmEvent_ChatmessageRequest;
                LoadData();
                CmmDroidFunction.SetTitleToView(_rootView);
                return _rootView;
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "ChatFragment - OnCreateView", "");
            }
            return _rootView;
        }

        public override void OnDestroyView()
        {
            CmmEvent.ChatmessageRequest -= CmmEvent_ChatmessageRequest;
            MainActivity.check_view = 0;
            MainActivity.check_hoi_thoai = "";
            base.OnDestroyView();
        }

        private async void LoadData()
        {
            try
            {
                ShowMessages(ReadMessages());
                var lst = await Task.Run(() =>
                {
                    var pro = new ProviderTutor();
                    pro.UpdateConversation(true, 1000);
                    conversation = pro.MakeTutorMessageConversation(order);
                    return ReadMessages();
                });
                ShowMessages(lst);
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "ChatFragment - LoadData", "");
            }
        }

        private List<BeanTutorMessage> ReadMessages()
        {
            using (var con = new SQLiteConnection(CmmVariable.M_DataPath, true))
            {
                return con.Query<BeanTutorMessage>("SELECT * FROM BeanTutorMessage WHERE OrderId = ? ORDER BY Created", order.ID);
            }
        }

        private void ShowMessages(List<BeanTutorMessage> lst)
        {
            if (lstChat == null)
            {
                return;
            }
            lstMess = lst;
            lstChat.Adapter = new ChatAdapter(_rootView.Context, lstMess);
        }

        private void CmmEvent_ChatmessageRequest(object sender, CmmEvent.ChatMessEventArgs e)
        {
            var mess = e.TutorMess;
            if (mess == null || mess.OrderId != order.ID || myActivity == null)
            {
                return;
            }
            myActivity.RunOnUiThread(() =>
            {
                if (!lstMess.Any(o => o.ID == mess.ID))
                {
                    ShowMessages(lstMess.Concat(new[] { mess }).ToList());
                }
            });
        }

        private async void Send(object sender, EventArgs e)
        {
            string text = edtChat.Text == null ? "" : edtChat.Text.Trim();
            if (text.Length == 0)
            {
                return;
            }
            try
            {
                edtChat.Text = "";
                var mess = new BeanTutorMessage
                {
                    Content = text,
                    OrderId = order.ID,
                    Author = CmmVariable.sysConfig.UserId,
                    Type = (int)ProviderTutor.MESS_TYPE.ChatText,
                    MessConversationId = conversation != null ? conversation.ID : 0,
                    Created = DateTime.Now,
                    Modified = DateTime.Now
                };
                var result = await Task.Run(() => new ProviderTutor().AddMessageConversation(mess));
                if (result != null)
                {
                    ShowMessages(lstMess.Concat(new[] { result }).ToList());
                }
                else
                {
                    edtChat.Text = text;
                    CmmDroidFunction.showDialog(_rootView.Context, CmmFunction.getTitle("MAIN_ERROR_NOTICE", "Gửi tin nhắn không thành công"), CmmFunction.getTitle("TITLE_ERROR", ""));
                }
            }
            catch (Exception ex)
            {
                CmmFunction.logErr(ex, "ChatFragment - Send", "");
            }
        }

        private void Back(object sender, EventArgs e)
        {
            myActivity.BackFragment(mode == 1 ? "Main" : null);
        }

        /// <summary>
        /// My messages on the right (TextChatCus), the tutor's on the left (TextChatWork).
        /// </summary>
        private class ChatAdapter : BaseAdapter<BeanTutorMessage>
        {
            private readonly Context context;
            private readonly List<BeanTutorMessage> lst;

            public ChatAdapter(Context context, List<BeanTutorMessage> lst)
            {
                this.context = context;
                this.lst = lst;
            }

            public override BeanTutorMessage this[int position]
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
                var mess = lst[position];
                bool mine = mess.Author == CmmVariable.sysConfig.UserId;
                View v = LayoutInflater.From(context).Inflate(mine ? Resource.Layout.TextChatCus : Resource.Layout.TextChatWork, null);
                v.FindViewById<TextView>(mine ? Resource.Id.tv_TextChatCus_TextChat : Resource.Id.tv_TextChatWork_TextChat).Text = mess.Content;
                v.FindViewById<TextView>(mine ? Resource.Id.tv_TextChatCus_Time : Resource.Id.tv_TextChatWork_Time).Text = mess.Created.ToString("HH:mm dd/MM");
                return v;
            }
        }
    }
}
