/*
 * Sends form and file data to an HTTP API and pulls lists of bean records into a local SQLite
 * database. GetStrDataFromAPI builds the query string, can sign the body by replacing PinCode with
 * a hash, posts it and returns the raw text. GetJsonDataFromAPI parses that text as JSON. On error
 * code 998 it logs in again and repeats the call, swapping the caller's HttpClient.
 * UpdateMasterData fetches rows changed since a per-type timestamp kept in the DBVariable table,
 * then inserts or updates them and saves the server's new timestamp in one transaction. The shared
 * state is CmmVariable's sysConfig, M_DataPath and M_AuthenticatedHttpClient.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using SQLite;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alnefen.Bean;
using System.Net;
using Alnefen.Class;
using Android.Widget;

namespace Alnefen.DataProvider
{
    public class ProviderBase
    {
        /// <summary>
        /// Parameters for one request. lstGet is appended to the URL, lstPost becomes form fields,
        /// and each lstFile entry pairs a form field name with a local file path to upload.
        /// </summary>
        public class PAR
        {
            public List<KeyValuePair<string, string>> lstGet { get; set; }
            public List<KeyValuePair<string, string>> lstPost { get; set; }
            public List<KeyValuePair<string, string>> lstFile { get; set; }
            public PAR() { }
            public PAR(List<KeyValuePair<string, string>> LstGet, List<KeyValuePair<string, string>> LstPost = null, List<KeyValuePair<string, string>> LstFile = null)
            {
                this.lstGet = LstGet;
                this.lstPost = LstPost;
                this.lstFile = LstFile;
            }
        }

        /// <summary>
        /// Always sends a POST, even with no post data, and blocks until it completes. It returns
        /// the body text only on 200 OK and null on any other status or on any exception, which is
        /// written to the console. The PAR passed in is changed in place: lstPost gains an HC entry
        /// and its PinCode value is replaced by the hash.
        /// </summary>
        public string GetStrDataFromAPI(string url, HttpClient httpClient, PAR parSendData = null)
        {
            string response = null;
            try
            {
                // A missing PAR becomes an empty one so the member checks below can run without
                // null tests on the object itself.
                if (parSendData == null) parSendData = new PAR();
                if (parSendData != null)
                {
                    if (parSendData.lstGet != null)
                    {
                        string stringGet = "";
                        foreach (var t_Get in parSendData.lstGet)
                        {
                            // Keys already in the URL are skipped so the URL keeps its own value;
                            // e.g. url "a?id=5" with lstGet id=7 sends only id=5.
                            if (url.Contains("?" + t_Get.Key + "=") || url.Contains("&" + t_Get.Key + "="))
                            {
                                continue;
                            }
                            if (stringGet != "") stringGet += "&";
                            stringGet = stringGet + t_Get.Key + "=" + WebUtility.UrlEncode(t_Get.Value);
                        }
                        // A '?' anywhere after position 0 means a query already exists, so pairs
                        // are joined with '&'. An lstGet whose keys were all skipped still appends
                        // a lone "?" or "&".
                        if (url.IndexOf("?") > 0)
                        {
                            stringGet = "&" + stringGet;
                        }
                        else
                        {
                            stringGet = "?" + stringGet;
                        }
                        url += stringGet;
                    }
                    // thêm mã hash
                    if (parSendData.lstPost == null) parSendData.lstPost = new List<KeyValuePair<string, string>>();
                    // Signing only happens when lstPost contains a PinCode entry whose value has 1
                    // to 99 characters; otherwise the fields are sent unchanged.
                    if (parSendData.lstPost.Count > 0)
                    {
                        KeyValuePair<string, string> PinCode = parSendData.lstPost.Find(i => i.Key == "PinCode");
                        // List.Find returns the default pair (null key and value) when no PinCode
                        // is present, hence the comparison with default.
                        if (!PinCode.Equals(default(KeyValuePair<string, string>)))
                        {
                            if (PinCode.Value.Length > 0 && PinCode.Value.Length < 100)
                            {
                                // The string to hash is the PinCode value, then every lstGet value
                                // and every other lstPost value in list order, then the JSON of
                                // their key names. For example, PinCode "1234", lstGet a="x" and
                                // lstPost b="y" give keys ["a","b","HC"] and the string "1234xy" +
                                // "[\"a\",\"b\",\"HC\"]".
                                List<string> lstKey = new List<string>();
                                string fullStr = PinCode.Value;
                                if (parSendData.lstGet != null)
                                {
                                    // thêm tham số Get vào chuỗi cần tạo mã hash
                                    foreach (KeyValuePair<string, string> para in parSendData.lstGet)
                                    {
                                        lstKey.Add(para.Key);
                                        fullStr += para.Value;
                                    }
                                }
                                if (parSendData.lstPost != null)
                                {
                                    // thêm tham số Post vào chuỗi cần tạo mã hash
                                    foreach (KeyValuePair<string, string> para in parSendData.lstPost)
                                    {
                                        if (para.Key == "PinCode") continue;
                                        lstKey.Add(para.Key);
                                        fullStr += para.Value;
                                    }
                                }
                                // HC is added to the key list before serialising, so the HC field
                                // names itself as the last key. Its value is the same JSON that is
                                // appended to the hashed string.
                                lstKey.Add("HC");
                                string strJson = JsonConvert.SerializeObject(lstKey);
                                parSendData.lstPost.Add(new KeyValuePair<string, string>("HC", strJson));
                                // thêm thông tin Header Code
                                fullStr += strJson;
                                // Remove drops the first pair equal by both key and value. The
                                // hashed PinCode is then re-added, so it ends up as the last form
                                // field.
                                parSendData.lstPost.Remove(PinCode);
                                parSendData.lstPost.Add(new KeyValuePair<string, string>(PinCode.Key, CmmFunction.GetMd5Hash(fullStr)));
                            }
                        }
                    }
                }

                HttpContent encodedContent = null;
                MultipartFormDataContent encodedContentFile = null;
                // Multipart is used whenever there is any post field or file. The url-encoded
                // branch is reached only with an empty lstPost, so it sends an empty form.
                if (parSendData.lstPost != null && parSendData.lstPost.Count > 0 || parSendData.lstFile != null && parSendData.lstFile.Count > 0)
                {
                    string boundary = "Upload----";
                    // The boundary includes the current time to the second, so parts sent in the
                    // same second share the same boundary text.
                    encodedContentFile = new MultipartFormDataContent(boundary + DateTime.Now.ToString("yyyyMMddHHmmss") + "----");
                    if (parSendData.lstPost != null && parSendData.lstPost.Count > 0)
                    {
                        foreach (var t_post in parSendData.lstPost)
                        {
                            HttpContent encodedContentPost = new StringContent(t_post.Value, Encoding.UTF8);
                            encodedContentFile.Add(encodedContentPost, t_post.Key);
                        }
                    }
                    if (parSendData.lstFile != null && parSendData.lstFile.Count > 0)
                    {
                        for (int i = 0; i < parSendData.lstFile.Count; i++)
                        {
                            var t_file = parSendData.lstFile[i];
                            // t_file.Value is a local path. The file is opened for reading and
                            // sent under its file name, without the directory, as the part's
                            // filename.
                            var stream = new StreamContent(File.OpenRead(t_file.Value));
                            encodedContentFile.Add(stream, t_file.Key, Path.GetFileName(t_file.Value));
                        }
                    }
                }
                else
                {
                    encodedContent = new FormUrlEncodedContent(parSendData.lstPost);
                }
                // The multipart content is disposed once the request has finished, whether it
                // succeeded or threw. Wait wraps failures in an AggregateException, which the
                // outer catch logs.
                var responseStatus = httpClient.PostAsync(url, encodedContentFile == null ? encodedContent : encodedContentFile);
                try
                {
                    responseStatus.Wait();
                }
                finally
                {
                    if (encodedContentFile != null) encodedContentFile.Dispose();
                }

                // Any other status, including other 2xx codes, returns null.
                if (responseStatus.Result.StatusCode != System.Net.HttpStatusCode.OK) return response;
                using (var streamReader = new StreamReader(responseStatus.Result.Content.ReadAsStreamAsync().Result))
                {
                    response = streamReader.ReadToEndAsync().Result;
                    streamReader.Dispose();
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ERR ProviderBase - GetStrDataFromAPI : " + ex.Message);
            }
            return response;
        }

        /// <summary>
        /// httpClient is passed by ref so that, after an automatic re-login, the caller's variable
        /// (for example CmmVariable.M_AuthenticatedHttpClient) holds the new authenticated client.
        /// It returns null for a null client, an empty or null body, or an HTML page. JObject.Parse
        /// is not inside a try, so a body that is not valid JSON throws to the caller.
        /// </summary>
        public JObject GetJsonDataFromAPI(string url, ref HttpClient httpClient, PAR parSendData = null, bool flgCheckLoginRequie = true)
        {
            JObject response = null;
            if(httpClient == null)
            {
                return null;
            }
            string responseString = GetStrDataFromAPI(url, httpClient, parSendData);
            if (responseString != null && responseString != "")
            {
                bool flgReLogin = false;
                // A body containing "DOCTYPE html" is treated as a web page rather than JSON and
                // is left unparsed, so response stays null and no re-login check runs.
                if (responseString.IndexOf("DOCTYPE html") < 0)
                    response = JObject.Parse(responseString);
                if (flgCheckLoginRequie)
                {
                    if (response != null)
                    {
                        string statusResult = response.Value<string>("status");
                        if (statusResult.Equals("ERR"))
                        {
                            // "mess" is read as an object with Key and Value properties. Only key
                            // "998" triggers a re-login, and only while
                            // CmmVariable.M_AutoReLoginNum is below M_AutoReLoginNumMax.
                            KeyValuePair<string, string> m_Mess = response["mess"].ToObject<KeyValuePair<string, string>>();
                            if (m_Mess.Key.Equals("998"))
                            {
                                if(CmmVariable.M_AutoReLoginNum < CmmVariable.M_AutoReLoginNumMax)
                                    flgReLogin = true;
                            }
                        }
                    }
                    if (flgReLogin)
                    {
                        // The base address is Domain, plus "/Subsite" when a subsite is set, built
                        // the same way as in GetListItem and UpdateMasterData.
                        string strDomain = CmmVariable.sysConfig.Domain;
                        if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                            strDomain += "/" + CmmVariable.sysConfig.Subsite;

                        HttpClient m_AuthenticatedHttpClient;
                        // Logs in with the mobile number and OTP stored in sysConfig. A null
                        // result leaves the original client and the error response in place.
                        if ((m_AuthenticatedHttpClient = CmmFunction.Login(strDomain + CmmVariable.M_ApiLogin, CmmVariable.sysConfig.Mobile, CmmVariable.sysConfig.OTP, true, 2)) != null)
                        {
                            httpClient = m_AuthenticatedHttpClient;
                            // The same URL and PAR are sent again with the new client. The result
                            // of this call replaces the error response.
                            response = GetJsonDataFromAPI(url, ref httpClient, parSendData, true);
                        }
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// T must derive from BeanBase and supply its own endpoint through GetServerUrl. A failed
        /// cast, a request error or bad data all end in the catch and give null. The "data" field
        /// is read as a string that itself holds a JSON array, which is then deserialised into
        /// List&lt;T&gt;.
        /// </summary>
        public List<T> GetListItem<T>(SQLiteConnection con = null, PAR parSendData = null)
        {
            List<T> response = null;
            try
            {
                Type t_Type = typeof(T);
                if (con == null)
                {
                    con = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    con.Close();
                }
                BeanBase t_item = (BeanBase)Activator.CreateInstance(t_Type);

                string strDomain = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                    strDomain += "/" + CmmVariable.sysConfig.Subsite;

                var jsonData = GetJsonDataFromAPI(strDomain + t_item.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, parSendData);
                // A null JSON result (no client, no body, HTML page) returns null without reading
                // data.
                if (jsonData == null) return response;
                string t_DataResult = jsonData.Value<string>("data");
                if (t_DataResult != null && t_DataResult.Length > 0)
                {
                    response = JsonConvert.DeserializeObject<List<T>>(t_DataResult);
                }
            }
            catch (Exception e)
            {
                response = null;
            }

            return response;
        }

        /// <summary>
        /// Syncs eleven master tables one after another through UpdateMasterData with a null
        /// connection, so each call opens its own. It stops at the first one that returns false and
        /// reports false, so later types are not attempted. An exception also gives false.
        /// </summary>
        public bool UpdateAllMasterData(bool flgChkUpdate = true, int dataLimitDay = 1000, bool flgGetAll = false)
        {
            bool blnResult = true;
            try
            {
                if (blnResult && !(blnResult = UpdateMasterData<BeanCountry>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanProvince>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanRegion>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanSettings>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanServiceCategory>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanMailCategory>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanActionCategory>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanOrderStatus>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanCarOrderStatus>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanCarRouting>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
                if (blnResult && !(blnResult = UpdateMasterData<BeanCarStation>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                    return blnResult;
            }
            catch (Exception ex)
            {
                blnResult = false;
            }
            return blnResult;
        }
        /// <summary>
        /// Syncs four user-specific tables only when sysConfig has both a mobile number and an OTP.
        /// Without them it returns true having done nothing. Like UpdateAllMasterData, it stops at
        /// the first failure.
        /// </summary>
        public bool UpdateAllDynamicData(bool flgChkUpdate = true, int dataLimitDay = 1000, bool flgGetAll = false)
        {
            bool blnResult = true;
            try
            {
                if(CmmVariable.sysConfig != null
                    && !string.IsNullOrEmpty(CmmVariable.sysConfig.Mobile)
                    && !string.IsNullOrEmpty(CmmVariable.sysConfig.OTP)
                    )
                {
                    if (blnResult && !(blnResult = UpdateMasterData<BeanFavorite>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                        return blnResult;
                    if (blnResult && !(blnResult = UpdateMasterData<BeanMailbox>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                        return blnResult;
                    if (blnResult && !(blnResult = UpdateMasterData<BeanMoneyHistory>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                        return blnResult;
                    if (blnResult && !(blnResult = UpdateMasterData<BeanTutorMessage>(null, flgChkUpdate, dataLimitDay, flgGetAll)))
                        return blnResult;
                }
            }
            catch (Exception ex)
            {
                blnResult = false;
            }
            return blnResult;
        }

        /// <summary>
        /// Incremental sync of one table T. The DBVariable row whose Id is T's type name holds the
        /// server "dateNow" from the last successful sync, and it is sent as "Modified". With
        /// flgChkUpdate, rows are matched against local rows by the priKeyS column and either
        /// updated or inserted. Without it, every row is inserted with OR REPLACE. Returns true
        /// only when the data and the new timestamp were both committed, or when the server sent no
        /// rows.
        /// </summary>
        public bool UpdateMasterData<T>(SQLiteConnection con = null, bool flgChkUpdate = true, int dataLimitDay = 1000, bool flgGetAll = false, bool flgDeleteOldData = false)
        {
            bool flgOwnCon = false;
            try
            {
                string variableId = typeof(T).Name;

                string fromDate = "";
                if (con == null)
                {
                    con = new SQLiteConnection(CmmVariable.M_DataPath);
                    flgOwnCon = true;
                }

                // An empty fromDate asks for everything. With no stored timestamp the window
                // starts dataLimitDay days before now; the default 1000 covers roughly the last
                // 2.7 years.
                if (flgGetAll)
                {
                    fromDate = "";
                }
                else
                {
                    TableQuery<DBVariable> query = con.Table<DBVariable>().Where(i => i.Id == variableId);

                    if (query.Count() > 0)
                    {
                        fromDate = query.First().Value;
                    }
                    else
                    {
                        DateTime previousDate = DateTime.Now;
                        previousDate = previousDate.AddDays(-1 * dataLimitDay);
                        fromDate = previousDate.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                }

                Type typeClass = typeof(T);
                BeanBase beanClass = (BeanBase)Activator.CreateInstance(typeClass);

                string requestURL = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                    requestURL += "/" + CmmVariable.sysConfig.Subsite;
                requestURL += CmmVariable.M_ApiPath;

                // Despite its name, stringsPost is the GET list of the PAR below: func and
                // Modified go in the query string, while the bean's GetParaPost fields form the
                // body. BeanFavorite is the only type that uses a different func value.
                List<KeyValuePair<string, string>> stringsPost = new List<KeyValuePair<string, string>>();
                if (typeClass.Name == "BeanFavorite")
                    stringsPost.Add(new KeyValuePair<string, string>("func", "GetWorkerFavourites"));
                else
                    stringsPost.Add(new KeyValuePair<string, string>("func", "get"));

                List<KeyValuePair<string, string>> lstPost = beanClass.GetParaPost();
                stringsPost.Add(new KeyValuePair<string, string>("Modified", fromDate));
                JObject jsonDataResponse = GetJsonDataFromAPI(requestURL + beanClass.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, new PAR(stringsPost, lstPost));

                // A failed request or any status other than "SUCCESS" returns false before
                // anything is written to the database.
                if (jsonDataResponse == null)
                {
                    return false;
                }
                string resultStatus = jsonDataResponse.Value<string>("status");
                if (resultStatus == null || !resultStatus.Equals("SUCCESS"))
                {
                    return false;
                }

                List<T> p_results = jsonDataResponse["data"].ToObject<List<T>>();
                // An empty result returns true but does not advance the stored timestamp, so the
                // next call asks from the same date again.
                if (p_results == null || p_results.Count == 0) return true;

                // priKeyS is the column used to find an existing local row for a server row.
                // priKey is then copied from that local row into the incoming object so UpdateAll
                // targets the existing record.
                string priKey = BeanBase.getPriKey(typeClass)[0];
                string priKeyS = BeanBase.getPriKeyS(typeClass)[0];

                List<T> addItem = new List<T>();
                List<T> updateItem = new List<T>();

                // Properties marked MobileKeyDiff are set to "" on rows about to be inserted.
                // Properties marked HtmlEncode are HTML-decoded before saving.
                List<string> lstKeyName = BeanBase.getLstProName(typeClass, typeof(MobileKeyDiffAttribute));

                List<string> lstHtmlDecode = BeanBase.getLstProName(typeClass, typeof(HtmlEncodeAttribute));
                if (flgChkUpdate)
                {
                    foreach (var dt in p_results)
                    {
                        string sSql;
                        object idCheck = CmmFunction.getPropertyValueByName(dt, priKeyS);

                        // Each BeanItemDeleted row names a table, a key column and a value, and
                        // causes a delete instead of a save. A table name not starting with "bean"
                        // (any case) gets the prefix, e.g. "Mailbox" becomes "BeanMailbox".
                        // Identifiers are quoted with embedded quotes doubled, and the value is
                        // bound lowercased. A failing delete skips only that row.
                        if (typeClass.Name == "BeanItemDeleted")
                        {
                            BeanItemDeleted itemDelete = CmmFunction.ChangeToRealType<BeanItemDeleted>(dt);
                            if (itemDelete.TableName.ToLower().IndexOf("bean") != 0)
                                itemDelete.TableName = "Bean" + itemDelete.TableName;

                            try
                            {
                                sSql = string.Format("DELETE FROM \"{0}\" WHERE \"{1}\" = ?", itemDelete.TableName.Replace("\"", "\"\""), itemDelete.Key.Replace("\"", "\"\""));

                                con.Execute(sSql, itemDelete.Value.ToLower());
                            }
                            catch (Exception ex)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            foreach(string str in lstHtmlDecode)
                            {
                                PropertyInfo prop1 = CmmFunction.GetProperty(dt, str);
                                object val1 = CmmFunction.getPropertyValue(dt, prop1);
                                if(val1 != null)
                                {
                                    val1 = WebUtility.HtmlDecode(val1 + string.Empty);
                                    CmmFunction.SetPropertyValue(dt, prop1, val1);
                                }
                            }

                            // When a mailbox row has no ShortContent, one is built from Content.
                            // It is HTML-decoded, line breaks are turned into spaces and it is cut
                            // to 100 characters. For example "Hi\r\nthere" becomes "Hi\n\nthere",
                            // then "Hi\nthere", then "Hi there".
                            if (typeClass.Name == "BeanMailbox")
                            {
                                string str1 = CmmFunction.getPropertyValueByName(dt, "ShortContent") + "";
                                if (string.IsNullOrEmpty(str1))
                                {
                                    object objTmp = CmmFunction.getPropertyValueByName(dt, "Content");
                                    if (objTmp != null)
                                    {
                                        string t = WebUtility.HtmlDecode(objTmp + string.Empty);
                                        t = t.Replace('\r', '\n');
                                        t = t.Replace("\n\n", "\n");
                                        t = t.Replace(" \n", " ");
                                        t = t.Replace("\n ", " ");
                                        t = t.Replace("\n", " ");
                                        int j = (t.Length > 100 ? 100 : t.Length);
                                        CmmFunction.SetPropertyValueByName(dt, "ShortContent", t.Substring(0, j));
                                    }
                                }
                            }

                            // The table name is T's type name and the id is bound as a parameter.
                            // TableMapping makes the returned objects instances of T.
                            sSql = string.Format("SELECT * FROM {0} WHERE {1} = ?", typeClass.Name, priKeyS);
                            List<object> lstCheckResult = con.Query(new TableMapping(typeClass), sSql, idCheck);

                            if (lstCheckResult.Count > 0)
                            {
                                T t_dbData = (T)lstCheckResult[0];

                                CmmFunction.SetPropertyValueByName(dt, priKey, CmmFunction.getPropertyValueByName(t_dbData, priKey));
                                updateItem.Add(dt);
                            }
                            else
                            {
                                foreach (string t in lstKeyName)
                                {
                                    CmmFunction.SetPropertyValueByName(dt, t, "");
                                }
                                addItem.Add(dt);
                            }
                        }
                    }
                }
                else
                {
                    // In this branch BeanItemDeleted results are ignored entirely, so no deletes
                    // are applied. With flgDeleteOldData the whole table is cleared first, and all
                    // rows are later inserted with OR REPLACE.
                    if (typeClass.Name != "BeanItemDeleted")
                    {
                        if (flgDeleteOldData)
                        {
                            //delete old data of this data table before insert
                            con.Execute("DELETE FROM " + typeClass.Name);
                        }
                        foreach (var dt in p_results)
                        {
                            foreach (string str in lstHtmlDecode)
                            {
                                object val1 = CmmFunction.getPropertyValueByName(dt, str);
                                if (val1 != null)
                                {
                                    val1 = WebUtility.HtmlDecode(val1 + string.Empty);
                                    CmmFunction.SetPropertyValueByName(dt, str, val1);
                                }
                            }
                            foreach (string t in lstKeyName)
                            {
                                CmmFunction.SetPropertyValueByName(dt, t, "");
                            }
                            if (typeClass.Name == "BeanMailbox")
                            {
                                string str1 = CmmFunction.getPropertyValueByName(dt, "ShortContent") + "";
                                if (string.IsNullOrEmpty(str1))
                                {
                                    object objTmp = CmmFunction.getPropertyValueByName(dt, "Content");
                                    if (objTmp != null)
                                    {
                                        string t = WebUtility.HtmlDecode(objTmp + string.Empty);
                                        t = t.Replace('\r', '\n');
                                        t = t.Replace("\n\n", "\n");
                                        t = t.Replace(" \n", " ");
                                        t = t.Replace("\n ", " ");
                                        t = t.Replace("\n", " ");
                                        int j = (t.Length > 100 ? 100 : t.Length);
                                        CmmFunction.SetPropertyValueByName(dt, "ShortContent", t.Substring(0, j));
                                    }
                                }
                            }
                        }

                        addItem.AddRange(p_results);
                    }
                }

                // Without a server "dateNow" nothing is saved. This keeps the rows and the
                // timestamp in step: data is never stored without the date to resume from.
                string newDate = jsonDataResponse.Value<string>("dateNow");
                if (string.IsNullOrEmpty(newDate)) return false;

                // Inserts, updates and the new timestamp share one transaction on the same
                // connection, so a failed timestamp write rolls back the rows too. "OR REPLACE"
                // lets inserted rows overwrite rows with the same primary key.
                con.BeginTransaction();
                if (addItem.Count > 0)
                    con.InsertAll(addItem, "OR REPLACE");
                if (updateItem.Count > 0)
                    con.UpdateAll(updateItem);
                if (!updateDBVariable(new DBVariable(variableId, newDate), con))
                {
                    con.Rollback();
                    return false;
                }
                con.Commit();
                con.Close();

                return true;
            }
            catch (Exception ex)
            {
                // Any exception after the transaction began undoes it, and the method falls
                // through to return false.
                con.Rollback();
            }
            finally
            {
                // Only a connection opened here is closed. A connection passed in by the caller is
                // left to the caller.
                if (flgOwnCon) con.Close();
            }
            return false;
        }

        /// <summary>
        /// Inserts or updates the DBVariable row with the same Id. It returns false instead of
        /// throwing on any error, which UpdateMasterData relies on to decide whether to roll back.
        /// </summary>
        public bool updateDBVariable(DBVariable variable, SQLiteConnection con = null)
        {
            bool flgOwnCon = false;
            try
            {
                if (con == null)
                {
                    con = new SQLiteConnection(CmmVariable.M_DataPath);
                    flgOwnCon = true;
                }
                TableQuery<DBVariable> query = con.Table<DBVariable>().Where(i => i.Id == variable.Id);
                if (query.Count() > 0)
                {
                    con.Update(variable);
                }
                else
                {
                    con.Insert(variable);
                }
                return true;
            }
            catch(Exception ex)
            {

            }
            finally
            {
                if (flgOwnCon) con.Close();
            }

            return false;
        }

        /// <summary>
        /// Returns the DBVariable row with this Id, or null when there is no such row or the lookup
        /// throws.
        /// </summary>
        public DBVariable getVariableFromDB(string ID, SQLiteConnection con = null)
        {
            DBVariable result = null;
            bool flgOwnCon = false;
            try
            {
                if (con == null)
                {
                    con = new SQLiteConnection(CmmVariable.M_DataPath);
                    flgOwnCon = true;
                }
                TableQuery<DBVariable> query = con.Table<DBVariable>().Where(i => i.Id == ID);
                if (query.Count() > 0)
                {
                    return query.First();
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                if (flgOwnCon) con.Close();
            }

            return result;
        }

        public bool DownloadFile(string url, string localpath, HttpClient httpClient)
        {
            try
            {
                Uri uri = new Uri(url);
                if (httpClient != null)
                {
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, uri);
                    request.Headers.Add("ACCEPT", "*/*");
                    var response = httpClient.SendAsync(request).Result;
                    if (!response.IsSuccessStatusCode) return false;

                    byte[] data = response.Content.ReadAsByteArrayAsync().Result;

                    File.WriteAllBytes(localpath, data);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                if (File.Exists(localpath))
                {
                    try
                    {
                        File.Delete(localpath);
                    }
                    catch
                    {

                    }
                }

                Console.WriteLine("ProviderBase - DownloadFile - Err: " + e.ToString());
                return false;
            }
        }
    }
}
