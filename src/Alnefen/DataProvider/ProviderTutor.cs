/*
 * Talks to the tutor messaging API. UpdateConversation syncs BeanTutorMessage rows through the
 * inherited UpdateMasterData. MakeTutorMessageConversation posts a serialized order to
 * createConversation and returns the conversation the server sends back. AddMessageConversation
 * posts a message with optional files and saves the server's copy of it in the local SQLite file.
 * Both posting methods build the base URL as ProviderService does. They return null for a null
 * response, for any status other than SUCCESS, and for any exception.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alnefen.Bean;
using Alnefen.Class;

namespace Alnefen.DataProvider
{
    public class ProviderTutor : ProviderBase
    {
        /// <summary>
        /// Each value is a distinct power of two, so the types can be combined as bit flags;
        /// DeleteMess is 2^20.
        /// </summary>
        public enum MESS_TYPE
        {
            ChatText = (1),
            Online = (2),
            Offline = (4),
            ChangeTitleGroupChat = (8),
            ReloadGroupChat = (16),
            CloseGroupChat = (32),
            GetUserId = (64),
            AddUser = (128),
            SelectCurrentConver = (256),
            InputTyping = (512),
            FirstLoad = (1024),
            SendFile = (2048),
            Busy = (4096),
            DeleteMess = (1048576),
            Announcement = (2097152),
            Notify = (4194304),
            CompleteOrder = (8388608)
        }

        /// <summary>
        /// Returns UpdateMasterData's result for BeanTutorMessage, or false if it throws. The last
        /// two arguments are passed as false.
        /// </summary>
        public bool UpdateConversation(bool flgChkUpdate = true, int dataLimitDay = 1000)
        {
            bool code = true;
            try
            {
                if (code)
                { 
                    code = UpdateMasterData<BeanTutorMessage>(null, flgChkUpdate, dataLimitDay, false, false);
                    if (!code) { return code; }
                }
                return code;
                
            }
            catch (Exception)
            {
                code = false;
            }
            return code;
        }

        public BeanTutorMessageConversation MakeTutorMessageConversation(
            BeanOrder order)
        {
            try
            {
                BeanTutorMessageConversation result = new BeanTutorMessageConversation();

                JsonSerializerSettings settings = new JsonSerializerSettings();
                // Dates in the posted JSON are written in the "\/Date(...)\/" form.
                settings.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;

                var _params = new List<KeyValuePair<string, string>>();

                // DATA
                var order_str = JsonConvert.SerializeObject(order, settings);
                _params.Add(new KeyValuePair<string, string>("data", order_str));

                // Here func is part of the URL string and the first PAR list is null;
                // AddMessageConversation sends func=add through that list instead.
                var par = new PAR(null, _params, null);

                string baseurl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    baseurl = baseurl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                baseurl += CmmVariable.M_ApiPath;
                var jsonObj = GetJsonDataFromAPI(baseurl + "/ApiTutor.ashx?func=createConversation", ref CmmVariable.M_AuthenticatedHttpClient, par, false);

                if (jsonObj == null)
                {
                    return null;
                }

                string codeApi = jsonObj.Value<string>("status");
                // A missing status leaves codeApi null, so Equals throws and the catch returns
                // null.
                if (codeApi.Equals("ERR"))
                {
                    return null;
                }
                // Any status other than ERR or SUCCESS falls through to null.
                if (codeApi.Equals("SUCCESS"))
                {
                    result = jsonObj["data"].ToObject<BeanTutorMessageConversation>();
                    return result; 
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error - OfferOrder  - Err:" + e.ToString());
                return null;
            }
            return null;
        }
        /// <summary>
        /// Optional attachments go to PAR as its third argument, next to the func=add query and the
        /// JSON body.
        /// </summary>
        public BeanTutorMessage AddMessageConversation(BeanTutorMessage tutormess, List<KeyValuePair<string,string>> lstFile = null)
        {
            try
            {
                BeanTutorMessage result = new BeanTutorMessage();

                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.DateFormatHandling = DateFormatHandling.MicrosoftDateFormat;

                var _params = new List<KeyValuePair<string, string>>();
                var _query = new List<KeyValuePair<string, string>>();
                _query.Add(new KeyValuePair<string, string>("func", "add"));
                // DATA
                var order_str = JsonConvert.SerializeObject(tutormess, settings);
                _params.Add(new KeyValuePair<string, string>("data", order_str));



                var par = new PAR(_query, _params, lstFile);

                string baseurl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    baseurl = baseurl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                baseurl += CmmVariable.M_ApiPath;
                var jsonObj = GetJsonDataFromAPI(baseurl + "/ApiTutor.ashx", ref CmmVariable.M_AuthenticatedHttpClient, par, false);

                if (jsonObj == null)
                {
                    return null;
                }

                string codeApi = jsonObj.Value<string>("status");
                if (codeApi.Equals("ERR"))
                {
                    return null;
                }
                if (codeApi.Equals("SUCCESS"))
                {
                    // What is stored is the message the server returned, not the one passed in.
                    result = jsonObj["data"].ToObject<BeanTutorMessage>();

                    // OPEN DB CONNECTION
                    var database = new SQLite.SQLiteConnection(CmmVariable.M_DataPath, true);
                    // The connection is closed even if Insert throws. The outer catch then returns
                    // null, although the server already accepted the message.
                    try
                    {
                        database.Insert(result);
                        database.Commit();
                    }
                    finally
                    {
                        database.Close();
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error - OfferOrder  - Err:" + e.ToString());
                return null;
            }
            return null;
        }
    }
}
