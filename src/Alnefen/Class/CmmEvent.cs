/*
 * Acts as a process-wide static event hub. Producers call one of the *_Performence or _Server
 * methods, and every handler subscribed to the matching static event runs synchronously on the
 * caller's thread, in subscription order. Because the events and the raisers are static,
 * subscriptions last until a subscriber removes them with -=. The nested EventArgs types carry
 * payloads for language updates, relogin results and chat messages, while the other events pass
 * plain EventArgs.
 */
using System;
using Alnefen.Bean;
using Alnefen.DataProvider;
using Android.Widget;

namespace Alnefen.Class
{
    public static class CmmEvent
    {

        //----------------------------------------
        public class UpdateEventArgs : EventArgs
        {
            public bool IsSuccess { get; set; }
            public string LangSelected { get; set; }
            public string ErrMess { get; set; }

            /// <summary>
            /// Sets both strings to empty so handlers can read LangSelected and ErrMess without a
            /// null check; IsSuccess stays false.
            /// </summary>
            public UpdateEventArgs()
            {
                this.LangSelected = "";
                this.ErrMess = "";
            }

            /// <summary>
            /// The optional parameters default to empty strings, so new UpdateEventArgs(true) gives
            /// IsSuccess true with both strings empty.
            /// </summary>
            public UpdateEventArgs(bool isSuccess, string langSelected = "", string errMess = "")
            {
                this.IsSuccess = isSuccess;
                this.LangSelected = langSelected;
                this.ErrMess = errMess;
            }


        }

        /** UpdateCount**/
        public static event EventHandler UpdateCount;

        /** UpdateLang**/
        public static event EventHandler<CmmEvent.UpdateEventArgs> UpdateLangComplete;

        // Login
        public static event EventHandler<CmmEvent.LoginEventArgs> ReloginRequest;

        // ピンコード認証
        public static event EventHandler PinCodeRequest;

        // 仕事通知プロバイダー
        public static event EventHandler JobNotifyRequest;

        //チャットメッセージ
        public static event EventHandler<CmmEvent.ChatMessEventArgs> ChatmessageRequest;


        /// <summary>
        /// 約束管理通知
        /// </summary>
        public static event EventHandler EventPushAccept_Cancel;


        public class LoginEventArgs : EventArgs
        {
            public bool IsSuccess { get; set; }
            public string UserName { get; set; }
            public string ErrCode { get; set; }
            public string Pass { get; set; }
            public BeanUser UserInfo { get; set; }

            /// <summary>
            /// Only UserName and Pass get empty strings here. ErrCode and UserInfo stay null,
            /// unlike the other constructor, which sets ErrCode to an empty string.
            /// </summary>
            public LoginEventArgs()
            {
                this.UserName = "";
                this.Pass = "";
            }

            public LoginEventArgs(bool isSuccess, string userName = "", string pass = "", BeanUser userInfo = null, string errCode = "")
            {
                this.IsSuccess = isSuccess;
                this.UserName = userName;
                this.Pass = pass;
                this.UserInfo = userInfo;
                this.ErrCode = errCode;
            }

        }


        public class ChatMessEventArgs : EventArgs
        {
            /// <summary>
            /// Neither constructor assigns ErrCode, so it stays null unless a caller sets it.
            /// </summary>
            public string ErrCode { get; set; }
            public BeanTutorMessage TutorMess { get; set; }
           

            public ChatMessEventArgs()
            {
                this.TutorMess = null;
            }

            /// <summary>
            /// Under C# overload rules, a call with no arguments binds to the parameterless
            /// constructor instead of this one; both leave TutorMess null in that case.
            /// </summary>
            public ChatMessEventArgs(BeanTutorMessage tutormess = null)
            {
                this.TutorMess = tutormess;
            }

        }


        //========================== Event =========

        public static void EventPushAccept_Cancel_Server(object sender, EventArgs e)
        {
            // The null check is needed because invoking an event with no subscribers would throw
            // NullReferenceException; with no subscribers, the call does nothing.
            if (EventPushAccept_Cancel != null)
            {
                EventPushAccept_Cancel(sender, e);
            }
        }
        
        public static void UpdateCount_Performence(object sender, EventArgs e)
        {
            if (UpdateCount != null)
            {
                UpdateCount(sender, e);
            }
        }

        public static void UpdateLangComplete_Performence(object sender, UpdateEventArgs e)
        {
            if (UpdateLangComplete != null)
            {
                UpdateLangComplete(sender, e);
            }
        }

        public static void ReloginRequest_Performence(object sender, LoginEventArgs e)
        {
            if (ReloginRequest != null)
            {
                ReloginRequest(sender, e);
            }
        }
        
        /// <summary>
        /// チャットメッセージ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void ChatmessageRequest_Performence(object sender, ChatMessEventArgs e)
        {
            // All handlers receive the same ChatMessEventArgs instance, so a change one handler
            // makes to TutorMess is seen by the handlers that run after it.
            if (ChatmessageRequest != null)
            {
                ChatmessageRequest(sender, e);
            }
        }

        /// <summary>
        /// ピンコード認証
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void PinCodeRequest_Performence(object sender, EventArgs e)
        {
            if (PinCodeRequest != null)
            {
                PinCodeRequest(sender, e);
            }
        }

        /// <summary>
        /// 仕事通知プロバイダー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void JobNotifyRequest_Performence(object sender, EventArgs e)
        {
            if (JobNotifyRequest != null)
            {
                JobNotifyRequest(sender, e);
            }
        }


        
    }
}
