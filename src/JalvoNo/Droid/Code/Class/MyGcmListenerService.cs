/*
 * Turns incoming GCM push bundles into phone notifications and in-app events. OnMessageReceived
 * reads the bundle fields and handles chat pushes (template 1000) at once. For every other push it
 * first refreshes mail or order data on a worker thread and then calls ShowNotification.
 * ShowNotification picks a builder by template id; each builder wraps an Intent for MainActivity
 * in a PendingIntent, and that Intent's action and extras are what the activity receives on tap.
 * Static flags on MainActivity decide whether an open screen gets a CmmEvent instead of a
 * notification (chat) or as well as one (order templates).
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Alnefen.Bean;
using Alnefen.Class;
using Alnefen.DataProvider;
using Android.Text;
using Android.Util;
using Android.Support.V4.Content;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace JalvoNo.Droid.Code.Class
{
    /// <summary>
    /// Exported = false keeps other apps from starting the service directly; the RECEIVE intent
    /// filter is how GCM pushes are routed to it.
    /// </summary>
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" })]
    public class MyGcmListenerService : GcmListenerService
    {
        const string TAG = "MyGcmListenerService";
        LocalBroadcastManager mBroadcaster;

        public event EventHandler showNotifyGMC;
        public delegate void EventHandler(object sender, EventArgs args);

        public override void OnCreate()
        {
            base.OnCreate();
            mBroadcaster = LocalBroadcastManager.GetInstance(this);
        }

        // Runs as async void, so the caller does not wait for the background refresh. The try
        // block still covers the awaited work, because await rethrows any exception from the
        // Task.Run body into this catch.
        public override async void OnMessageReceived(string from, Bundle data)
        {
            try
            {
                // Bundle.GetString returns null for a missing key, so these ids, title and mess
                // may be null. Only Content, UserJobNotifyId, OrderId and Message are guarded with
                // ContainsKey and default to an empty string.
                string categogyID = data.GetString("CategoryId");
                string itemId = data.GetString("ItemId");
                string userJobNotifyID = data.GetString("UserJobNotifyId");
                string templateId = data.GetString("TemplateId");
                string title = data.GetString("Title");
                string mess = data.GetString("Message");
                var content = "";
                if (data.ContainsKey("Content"))
                    content = data.GetString("Content");
                string notifyId = "";
                if (data.ContainsKey("UserJobNotifyId"))
                    notifyId = data.GetString("UserJobNotifyId");
                string orderId = "";
                if (data.ContainsKey("OrderId"))
                    orderId = data.GetString("OrderId");
                // When the push carries no OrderId, or an empty one, the order id falls back to
                // the UserJobNotifyId value.
                if (string.IsNullOrEmpty(orderId))
                    orderId = notifyId;
                string message_content = "";
                if (data.ContainsKey("Message"))
                    message_content = data.GetString("Message");
                // Template 1000 is a chat message. It skips both the data refresh and
                // ShowNotification below, and returns after either raising the chat event or
                // posting a notification.
                if (templateId == "1000")
                {
                    JObject rss = null;
                    // Content defaults to an empty string, so a push without Content, or with
                    // malformed JSON, throws here. The error is only logged and no notification is
                    // posted.
                    rss = JObject.Parse(content);
                    BeanTutorMessage tutor = JsonConvert.DeserializeObject<BeanTutorMessage>(content);
                    orderId = tutor.OrderId;
                    // If MainActivity.check_view is 2 and MainActivity.check_hoi_thoai equals this
                    // message's OrderId, the message goes to the open screen through
                    // ChatmessageRequest_Performence and no notification is shown. Any other state
                    // posts a notification with check value 69 for the order.
                    if (MainActivity.check_view == 2)
                    {
                        if (tutor.OrderId.Equals(MainActivity.check_hoi_thoai))
                            CmmEvent.ChatmessageRequest_Performence(null, new CmmEvent.ChatMessEventArgs(tutor));
                        else
                            SendMess4(orderId, message_content, title, "69", false);
                    }
                    else
                        SendMess4(orderId, message_content, title, "69", false);
                    return;

                }

                // The refresh runs on a thread-pool thread, so ShowNotification and the CmmEvent
                // handlers it raises also run off the main thread.
                await Task.Run(() =>
                {
                    // Category 2 calls getNewMail on a new ProviderMailbox. Every other category,
                    // including a missing one, calls UpdateOrder(true, 1000) on a new
                    // ProviderOrder. In both cases the call returns before the notification is
                    // built.
                    if (!string.IsNullOrEmpty(categogyID) && categogyID == "2")
                    {
                        ProviderMailbox mailbox = new ProviderMailbox();
                        mailbox.getNewMail();
                    }
                    else
                    {
                        ProviderOrder orderProvider = new ProviderOrder();
                        orderProvider.UpdateOrder(true, 1000);
                    }

                    ShowNotification(templateId, categogyID, itemId, title, mess);
                });
            }
            catch(Exception ex)
            {
                // Any failure from parsing, refreshing or building a notification is logged and
                // the push is dropped; nothing is retried.
                Log.WriteLine(LogPriority.Error, "OnMessageReceived", ex.ToString()); 
            }
        }

        // Chooses the notification by template id. A null or empty id becomes "test" and posts the
        // fixed test notification; any id not listed falls through the switch and posts nothing.
        void ShowNotification(string templateId, string categogyID, string itemID, string title, string mess)
        {

            if (string.IsNullOrEmpty(templateId))
                templateId = "test";

            switch (templateId)
            {
                case "test":
                    testNotificationTemplate("test - item ID", "test - category ID", "test - title", "test - message");
                    break;

                // Template 207 reuses the mail builder, so tapping it opens MainActivity with
                // action MailReceive and check value thongbaokhuyenmai.
                case "207":
                    //Send notify to Promotion job page
                    mailMessage(itemID, mess, title, "thongbaokhuyenmai");
                    break;

                //Push notification send to tutor after tuto book job success
                case "409":
                    bookOrderSuccess(itemID, mess, title, "0");
                    // Templates 409 and 411 post the notification first and then call
                    // UpdateMasterData for BeanOrder. EventPushAccept_Cancel_Server is raised only
                    // after that call returns, and only when MainActivity.check_view_main is 1.
                    bool ret = new ProviderBase().UpdateMasterData<BeanOrder>(null, true, 1000);
                    if (MainActivity.check_view_main == 1)
                        CmmEvent.EventPushAccept_Cancel_Server(null, null);
                    break;

                //Push notification send to tutor after tutor Cancel job
                case "411":
                    workerCancelOrder(itemID, mess, title, "0");

                    bool ret2 = new ProviderBase().UpdateMasterData<BeanOrder>(null, true, 1000);
                    if (MainActivity.check_view_main == 1)
                        CmmEvent.EventPushAccept_Cancel_Server(null, null);
                    break;
                //Push notification send to tutor to notify job completed
                case "412":
                    // Template 412 passes the category id through to the notification. Unlike 409
                    // and 411, it makes no master-data call of its own beyond the refresh already
                    // done in OnMessageReceived.
                    workerCompletedOrder(itemID, mess, title, categogyID);
                    if (MainActivity.check_view_main == 1)
                        CmmEvent.EventPushAccept_Cancel_Server(null, null);
                    break;
            }
        }
        // Posts the chat notification with action RemindLate; the only callers pass check value
        // "69". It has no try block of its own, so an exception here reaches the catch in
        // OnMessageReceived.
        private void SendMess4(string orderId, string mess, string titile, string type, bool cancel = false)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            Bundle _Bundle = new Bundle();
            _Bundle.PutString("ItemId", orderId);
            _Bundle.PutString("check", type);
            _Bundle.PutString("DATA", "");
            _Bundle.PutBoolean("Cancel", cancel);
            // NewTask is needed to start an activity from a service context. ClearTop reuses an
            // existing MainActivity in the task by removing the activities above it.
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
            intent.PutExtras(_Bundle);
            intent.SetAction("RemindLate");

            // PendingIntents match on action and component, not on extras. A request code taken
            // from the current time gives each chat notification its own PendingIntent, so a later
            // push does not replace the extras of an earlier one.
            var pendingIntent = PendingIntent.GetActivity(this, (int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks), intent, PendingIntentFlags.UpdateCurrent);

            // Uses the default ringtone rather than the default notification sound; every builder
            // in this class does the same.
            Android.Net.Uri defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Ringtone);

            ///Resize text in message
            NotificationCompat.BigTextStyle textStyle = new NotificationCompat.BigTextStyle();
            textStyle.BigText(mess);

            // The vibration pattern waits 2 s, vibrates 2 s, pauses 2 s, vibrates 2 s and pauses 2
            // s. The light blinks 1 s on and 1 s off in colorPrimaryDark. Public visibility shows
            // the full text on the lock screen. Every builder below repeats these settings.
            var notificationBuilder = new NotificationCompat.Builder(this)
                                .SetSortKey("3")
                                .SetSmallIcon(Resource.Drawable.launcher_round)
                                .SetContentTitle(titile)
                                .SetContentText(mess)
                                .SetAutoCancel(true)
                                .SetSound(defaultSoundUri)
                                .SetContentIntent(pendingIntent)
                                .SetVibrate(new long[] { 2000, 2000, 2000, 2000, 2000 })
                                .SetPriority((int)NotificationPriority.Max)
                                .SetVisibility((int)NotificationVisibility.Public)
                                .SetLights(Resources.GetColor(Resource.Color.colorPrimaryDark), 1000, 1000)
                                .SetStyle(textStyle);  //Resize text in message

            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            // The id is the elapsed ticks since a fixed reference, cast to int. The cast keeps
            // only the low 32 bits, which repeat every 2^32 ticks (about 429.5 s) and can be
            // negative. The id changes every 100 ns tick, so successive pushes add separate
            // notifications instead of replacing one another.
            notificationManager.Notify((int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks), notificationBuilder.Build());
        }
        // Posts a fixed test notification whose shown text ignores the values passed in; those
        // values travel only as extras under action PushTestNotify. Errors are logged, not
        // rethrown.
        void testNotificationTemplate(string _itemID, string _categoryID, string _title, string _mess)
        {
            try
            {
                Intent intent = new Intent(this, typeof(MainActivity));
                Bundle _Bundle = new Bundle();
                _Bundle.PutString("ItemId", _itemID);
                _Bundle.PutString("CategoryId", _categoryID);
                _Bundle.PutString("Title", _title);
                _Bundle.PutString("Message", _mess);

                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                intent.PutExtras(_Bundle);
                intent.SetAction("PushTestNotify");

                // Request code 0; the PushTestNotify action keeps this PendingIntent apart from the
                // other builders'.
                var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.UpdateCurrent);

                Android.Net.Uri defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Ringtone);

                ///Resize text in message
                NotificationCompat.BigTextStyle textStyle = new NotificationCompat.BigTextStyle();
                textStyle.BigText("Test push notify template");


                var notificationBuilder = new NotificationCompat.Builder(this)
                                    .SetSortKey("3") //The order of notification on top
                                    .SetSmallIcon(Resource.Drawable.launcher_round)
                                    .SetContentTitle("ALNEFEN")
                                    .SetContentText("Test push notify template")
                                    .SetAutoCancel(true)
                                    .SetSound(defaultSoundUri)
                                    .SetContentIntent(pendingIntent)
                                    .SetVibrate(new long[] { 2000, 2000, 2000, 2000, 2000 })
                                    .SetPriority((int)NotificationPriority.Max)
                                    .SetVisibility((int)NotificationVisibility.Public)
                                    .SetLights(Resources.GetColor(Resource.Color.colorPrimaryDark), 1000, 1000)
                                    .SetStyle(textStyle);  //Resize text in message


                var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                notificationManager.Notify((int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks), notificationBuilder.Build());
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "mailMessage", ex.ToString());
            }
        }
        // Builds the mail and promotion notification with action MailReceive. Unlike the order
        // builders, it catches and logs its own errors, so a failure here never reaches
        // OnMessageReceived.
        void mailMessage(string itemId, string mess, string title, string type, bool cancel = false)
        {
            try
            {
                Intent intent = new Intent(this, typeof(MainActivity));
                Bundle _Bundle = new Bundle();
                _Bundle.PutString("ItemId", itemId);
                _Bundle.PutString("check", type);
                _Bundle.PutString("DATA", "");
                _Bundle.PutBoolean("Cancel", cancel);
                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                intent.PutExtras(_Bundle);

                intent.SetAction("MailReceive");

                var pendingIntent = PendingIntent.GetActivity(this, (int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks), intent, PendingIntentFlags.UpdateCurrent);

                Android.Net.Uri defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Ringtone);

                ///Resize text in message
                NotificationCompat.BigTextStyle textStyle = new NotificationCompat.BigTextStyle();
                textStyle.BigText(mess);

                var notificationBuilder = new NotificationCompat.Builder(this)
                                    .SetSortKey("3") //The order of notification on top
                                    .SetSmallIcon(Resource.Drawable.launcher_round)
                                    .SetContentTitle(title)
                                    .SetContentText(mess)
                                    .SetAutoCancel(true)
                                    .SetSound(defaultSoundUri)
                                    .SetContentIntent(pendingIntent)
                                    .SetVibrate(new long[] { 2000, 2000, 2000, 2000, 2000 })
                                    .SetPriority((int)NotificationPriority.Max)
                                    .SetVisibility((int)NotificationVisibility.Public)
                                    .SetLights(Resources.GetColor(Resource.Color.colorPrimaryDark), 1000, 1000)
                                    .SetStyle(textStyle);  //Resize text in message

                var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                notificationManager.Notify((int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks),
                    notificationBuilder.Build());
            }
            catch (Exception ex)
            {
                Log.WriteLine(LogPriority.Error, "mailMessage", ex.ToString());
            }
        }
        // Notification for template 409, with action bookorderSuccess and the caller's check value
        // "0". Exceptions leave the Task.Run body and end in the catch of OnMessageReceived.
        void bookOrderSuccess(string itemId, string mess, string title, string type, bool cancel = false)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            Bundle _Bundle = new Bundle();
            _Bundle.PutString("ItemId", itemId);
            _Bundle.PutString("check", type);
            _Bundle.PutString("DATA", "");
            _Bundle.PutBoolean("Cancel", cancel);
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
            intent.PutExtras(_Bundle);

            intent.SetAction("bookorderSuccess");

            var pendingIntent = PendingIntent.GetActivity(this, (int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks), intent, PendingIntentFlags.UpdateCurrent);

            Android.Net.Uri defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Ringtone);

            ///Resize text in message
            NotificationCompat.BigTextStyle textStyle = new NotificationCompat.BigTextStyle();
            textStyle.BigText(mess);

            var notificationBuilder = new NotificationCompat.Builder(this)
                                .SetSortKey("3")
                                .SetSmallIcon(Resource.Drawable.launcher_round)
                                .SetContentTitle(title)
                                .SetContentText(mess)
                                .SetAutoCancel(true)
                                .SetSound(defaultSoundUri)
                                .SetContentIntent(pendingIntent)
                                .SetVibrate(new long[] { 2000, 2000, 2000, 2000, 2000 })
                                .SetPriority((int)NotificationPriority.Max)
                                .SetVisibility((int)NotificationVisibility.Public)
                                .SetLights(Resources.GetColor(Resource.Color.colorPrimaryDark), 1000, 1000)
                                .SetStyle(textStyle);  //Resize text in message

            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            notificationManager.Notify((int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks),
                notificationBuilder.Build());
        }
        // Notification for template 411, with action WorkerCancelJob. The Cancel extra stays false
        // because the caller passes no value for it.
        void workerCancelOrder(string itemId, string mess, string title, string type, bool cancel = false)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            Bundle _Bundle = new Bundle();
            _Bundle.PutString("ItemId", itemId);
            _Bundle.PutString("check", type);
            _Bundle.PutString("DATA", "");
            _Bundle.PutBoolean("Cancel", cancel);
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
            intent.PutExtras(_Bundle);

            intent.SetAction("WorkerCancelJob");

            var pendingIntent = PendingIntent.GetActivity(this, (int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks), intent, PendingIntentFlags.UpdateCurrent);

            Android.Net.Uri defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Ringtone);

            ///Resize text in message
            NotificationCompat.BigTextStyle textStyle = new NotificationCompat.BigTextStyle();
            textStyle.BigText(mess);

            var notificationBuilder = new NotificationCompat.Builder(this)
                                .SetSortKey("3")//The order of notification on top
                                .SetSmallIcon(Resource.Drawable.launcher_round)
                                .SetContentTitle(title)
                                .SetContentText(mess)
                                .SetAutoCancel(true)
                                .SetSound(defaultSoundUri)
                                .SetContentIntent(pendingIntent)
                                .SetVibrate(new long[] { 2000, 2000, 2000, 2000, 2000 })
                                .SetPriority((int)NotificationPriority.Max)
                                .SetVisibility((int)NotificationVisibility.Public)
                                .SetLights(Resources.GetColor(Resource.Color.colorPrimaryDark), 1000, 1000)
                                .SetStyle(textStyle);  //Resize text in message

            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            notificationManager.Notify((int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks),
                notificationBuilder.Build());
        }
        // Notification for template 412, with action WorkerCompletedJob. It carries CategoryId,
        // Title and Message extras instead of the check, DATA and Cancel extras set by the other
        // order builders.
        void workerCompletedOrder(string _itemId, string _mess, string _title, string _categoryID)
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            Bundle _Bundle = new Bundle();
            _Bundle.PutString("ItemId", _itemId);
            _Bundle.PutString("CategoryId", _categoryID);
            _Bundle.PutString("Title", _title);
            _Bundle.PutString("Message", _mess);
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
            intent.PutExtras(_Bundle);

            intent.SetAction("WorkerCompletedJob");

            var pendingIntent = PendingIntent.GetActivity(this, (int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks), intent, PendingIntentFlags.UpdateCurrent);

            Android.Net.Uri defaultSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Ringtone);

            ///Resize text in message
            NotificationCompat.BigTextStyle textStyle = new NotificationCompat.BigTextStyle();
            textStyle.BigText(_mess);

            var notificationBuilder = new NotificationCompat.Builder(this)
                                .SetSortKey("3")//The order of notification on top
                                .SetSmallIcon(Resource.Drawable.launcher_round)
                                .SetContentTitle(_title)
                                .SetContentText(_mess)
                                .SetAutoCancel(true)
                                .SetSound(defaultSoundUri)
                                .SetContentIntent(pendingIntent)
                                .SetVibrate(new long[] { 2000, 2000, 2000, 2000, 2000 })
                                .SetPriority((int)NotificationPriority.Max)
                                .SetVisibility((int)NotificationVisibility.Public)
                                .SetLights(Resources.GetColor(Resource.Color.colorPrimaryDark), 1000, 1000)
                                .SetStyle(textStyle);  //Resize text in message

            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
            notificationManager.Notify((int)(DateTime.Now.Ticks - new DateTime(2010, 1, 1).Ticks), notificationBuilder.Build());
        }
    }
}
