/*
 * Sends order, job-notification, promotion, voucher and worker requests to the server and copies
 * some of the answers into the local SQLite database. Nearly every method builds the same target
 * address (Domain, then "/" and Subsite when one is set, then M_ApiPath and an endpoint), packs
 * two key/value lists into a PAR, and calls the inherited GetJsonDataFromAPI with the shared
 * CmmVariable.M_AuthenticatedHttpClient passed by ref. Each method then reads "status" and "data"
 * from the returned JSON object. Methods that write locally open their own SQLiteConnection on
 * M_DataPath, and getJobNotify and SaveMaterial group their writes in a transaction. No method
 * lets an exception escape: errors are logged to the console and turned into null, false, an empty
 * pair or a numeric sentinel, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Alnefen.Bean;
using Newtonsoft.Json.Linq;
using Alnefen.Class;
using SQLite;

namespace Alnefen.DataProvider
{
    /// <summary>
    /// Stateless apart from the shared configuration, HTTP client and database path read from
    /// CmmVariable, so every method can be called on its own without setup beyond what the base
    /// class and configuration provide.
    /// </summary>
    public class ProviderOrder : ProviderBase
    {
        //get order
        public bool UpdateOrder(bool flgChkUpdate = true, int dataLimitDay = 1000)
        {
            // Refreshes three cached tables through the base class in a fixed order: material
            // details first, then orders, then deleted items. The result starts false and is only
            // changed by the calls below.
            bool flgRes = false;

            // Orders and deleted items are fetched only when the material details succeed. If the
            // material step fails, neither of the later calls runs and false is returned.
            flgRes = this.UpdateMasterData<BeanOrderMaterialDetail>(null, flgChkUpdate, dataLimitDay, false, false);
            if (flgRes)
            {
                // The result of the whole method comes from the order refresh alone. The
                // deleted-item refresh below runs whenever materials succeeded, even if the order
                // refresh failed, and its own result is discarded.
                flgRes = this.UpdateMasterData<BeanOrder>(null, flgChkUpdate, dataLimitDay, false, false);
                this.UpdateMasterData<BeanItemDeleted>(null, flgChkUpdate, dataLimitDay, false, false);
            }

            return flgRes;
        }

        //get JobNotify
        public bool getJobNotify()
        {
            // One connection serves the whole sync. It is closed and reopened before the write
            // phase, committed and closed on success, rolled back in the catch, and closed again
            // in the finally block on every path.
            SQLiteConnection objDB = new SQLiteConnection(CmmVariable.M_DataPath, true);
            try
            {
                // Stays empty when no watermark row exists yet, so the first ever request sends an
                // empty Modified value.
                string modifiedDate = "";
                BeanUserJobNotify BeanUserJobNotifyClone = new BeanUserJobNotify();
                // Local clock at entry, used only for the early purge below. It is taken again
                // once the server reply arrives.
                DateTime dtmCurrUpdateTime = DateTime.Now;
                //get Modified
                var _idDbVariable = objDB.Table<DBVariable>().Where(i => i.Id == BeanUserJobNotifyClone.GetType().Name);
                if (_idDbVariable.Count() > 0)
                {
                    modifiedDate = _idDbVariable.First().Value;
                }

                //delete data job notify
                string sqlCommandDeleteTableJobNotify = "DELETE FROM BeanUserJobNotify WHERE status <> 0 AND LocalDueDate <= ? ";
                // Purges local rows whose status is non-zero and whose LocalDueDate falls within
                // three seconds from now, before the server is asked. This runs outside any
                // transaction and stays done even if the request later fails.
                objDB.Execute(sqlCommandDeleteTableJobNotify, new object[] { dtmCurrUpdateTime.AddSeconds(3) });

                // Three buckets are filled from the server data: IDs to delete, rows to update and
                // rows to insert. Nothing is written until all three are complete.
                List<int> lstJobNotifyPopup = new List<int>();
                List<BeanUserJobNotify> lstBeanInsert = new List<BeanUserJobNotify>();
                List<BeanUserJobNotify> lstBeanUpdate = new List<BeanUserJobNotify>();
                string postUrl = CmmVariable.sysConfig.Domain;
                // Subsite is optional; when it is empty the API path is appended straight onto
                // Domain. Unlike the other methods, Domain is not trimmed of a trailing "/" here
                // before joining.
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl += "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "getjobnotify"));

                // Starts from the parameter list that BeanUserJobNotify supplies and appends the
                // stored watermark as Modified.
                List<KeyValuePair<string, string>> pList = BeanUserJobNotifyClone.GetParaPost();
                // The server's "dateNow" from the previous successful sync is sent back here, so
                // each call is anchored to the last committed point.
                pList.Add(new KeyValuePair<string, string>("Modified", modifiedDate));

                //send request
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanUserJobNotifyClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, new PAR(gList, pList), true);
                // With no response or a status other than SUCCESS the method returns false before
                // the watermark or any row is written. Only the early purge above has already run.
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");
                if (status == null || !status.Equals("SUCCESS"))
                {
                    return false;
                }

                // Re-sampled after the network round trip so that the offset below compares the
                // server's clock with the local clock at the moment the data arrived, not when the
                // request started.
                dtmCurrUpdateTime = DateTime.Now;
                List<BeanUserJobNotify> lstServerData = jsonObj["data"].ToObject<List<BeanUserJobNotify>>();
                // An empty or missing data list counts as a successful sync but returns early, so
                // the watermark is not advanced and no event is raised.
                if (lstServerData == null || lstServerData.Count == 0)
                {
                    return true;
                }
                //caculator delayTime
                int delayTimeToServer = Convert.ToInt32(lstServerData[0].CurrentTime.Subtract(dtmCurrUpdateTime).TotalSeconds);
                foreach (BeanUserJobNotify item in lstServerData)
                {
                    // Items no longer in the Waiting state are queued for local deletion rather
                    // than stored.
                    if (item.Status != (int)BeanUserJobNotify.NotifyStatus.Waiting)
                    {
                        lstJobNotifyPopup.Add(item.ID);
                    }
                    else
                    {
                        // Converts the server due time to local clock time. It subtracts the clock
                        // offset plus the configured M_DelayGetDataTime. With an offset of 30 and
                        // a delay of 5, a DueDate of 10:00:00 becomes a LocalDueDate of 09:59:25.
                        item.LocalDueDate = item.DueDate.AddSeconds(((delayTimeToServer + CmmVariable.M_DelayGetDataTime) * -1));
                        // A waiting item whose local due time has already passed is treated like a
                        // finished one: it is queued for deletion and never inserted or updated.
                        if (item.LocalDueDate < DateTime.Now)
                        {
                            lstJobNotifyPopup.Add(item.ID);
                            continue;
                        }
                        //check item is not exist
                        string sqlCommand = "SELECT * FROM BeanUserJobNotify WHERE ID = ?";
                        // Existence is checked row by row against the local table, and the result
                        // decides whether UpdateAll or InsertAll handles the item.
                        List<BeanUserJobNotify> lsObject = objDB.Query<BeanUserJobNotify>(sqlCommand, new object[] { item.ID });
                        if (lsObject != null && lsObject.Count > 0)
                        {
                            lstBeanUpdate.Add(item);
                        }
                        else
                        {
                            lstBeanInsert.Add(item);
                        }
                    }
                }

                // The read connection is closed and a fresh one opened for the transactional write
                // phase. The early returns below still reach the finally block that closes it.
                objDB.Close();
                objDB = new SQLiteConnection(CmmVariable.M_DataPath, true);
                // The server's current date becomes the new watermark. Without it the method fails
                // before any of the collected changes are written.
                string serverDate = jsonObj.Value<string>("dateNow");
                if (string.IsNullOrEmpty(serverDate))
                {
                    //cannot get date from server
                    return false;
                }

                // The deletes, updates, inserts and watermark write all belong to this single
                // transaction. The watermark therefore only moves forward together with the data
                // it describes.
                objDB.BeginTransaction();
                if (lstJobNotifyPopup.Count > 0)
                {
                    // Builds one "?" placeholder per queued ID, so three IDs give "ID IN (?,?,?)".
                    // The IDs are bound as parameters, and rows whose status is 0 are kept even if
                    // their ID is listed.
                    sqlCommandDeleteTableJobNotify = "DELETE FROM BeanUserJobNotify WHERE status <> 0 AND ID IN (" + string.Join(",", lstJobNotifyPopup.Select(x => "?")) + ") ";
                    objDB.Execute(sqlCommandDeleteTableJobNotify, lstJobNotifyPopup.Cast<object>().ToArray());
                }

                if (lstBeanUpdate.Count > 0)
                {
                    objDB.UpdateAll(lstBeanUpdate);
                }

                if (lstBeanInsert.Count > 0)
                {
                    objDB.InsertAll(lstBeanInsert);
                }

                // If the watermark cannot be saved, the rollback discards the deletes, updates and
                // inserts made above, so the next sync repeats the same request with the old
                // Modified value.
                if (!updateDBVariable(new DBVariable(BeanUserJobNotifyClone.GetType().Name, serverDate), objDB))
                {
                    objDB.Rollback();
                    return false;
                }
                objDB.Commit();
                objDB.Close();

                //event JobNotifyRequest
                CmmEvent.JobNotifyRequest_Performence(null, null);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception after the connection opened, including one from the parsing above,
                // lands here. Pending writes are rolled back and the method falls through to
                // return false.
                objDB.Rollback();
                Console.WriteLine("Error - ProviderOrder - getJobNotify - Err:" + ex.ToString());
            }
            finally
            {
                objDB.Close();
            }
            return false;
        }

        //bid notify
        public KeyValuePair<string, string> bidJobNotify(int notifyId)
        {
            // Places a bid on one job notification. The result pair means: (SUCCESS, data) on
            // success; the server's Key/Value message, or (ERR, data), on ERR; and (null, null) on
            // no response, any other status or an exception.
            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "bid"));
                // The notification ID is sent as text under "data". The same integer is used below
                // to mark the local row.
                pList.Add(new KeyValuePair<string, string>("data", notifyId.ToString()));
                PAR para = new PAR(gList, pList);
                BeanUserJobNotify BeanUserJobNotifyClone = new BeanUserJobNotify();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    // TrimEnd keeps a Domain that ends in "/" from producing "//" before the
                    // Subsite. The same join is repeated in every method below.
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanUserJobNotifyClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return new KeyValuePair<string, string>(null, null);
                }

                string status = jsonObj.Value<string>("status");
                string id = jsonObj["data"].ToObject<string>();
                // A missing status makes Equals throw, which is caught below and turns into the
                // (null, null) result.
                if (status.Equals("SUCCESS"))
                {
                    SQLiteConnection objDB = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    // After a successful bid the local notification row is set to Status 1. Only
                    // that one row, selected by the original notifyId, changes.
                    string sqlCommand = "UPDATE BeanUserJobNotify Set Status = 1 WHERE ID = ?";
                    objDB.Execute(sqlCommand, new object[] { notifyId });
                    objDB.Close();

                    return new KeyValuePair<string, string>(status, id);
                }
                else if (status.Equals("ERR"))
                {


                    // On ERR the server may send a "mess" object. When present, its Key and Value
                    // replace the status and data in the returned pair, so callers get the
                    // server's message directly.
                    JObject err_obj = jsonObj.Value<JObject>("mess");
                    if (err_obj != null)
                    {
                        var key = err_obj.Value<string>("Key");
                        var value = err_obj.Value<string>("Value");
                        return new KeyValuePair<string, string>(key, value);
                    }

                    return new KeyValuePair<string, string>(status, id);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - bidJobNotify - Err:" + ex.ToString());
            }

            return new KeyValuePair<string, string>(null, null);
        }

        //get order by notify id
        public BeanOrder getOrderByNotifyId(int notifyId)
        {
            // Asks the server for the order linked to a notification via the "seeJobNotify"
            // function. Returns the deserialized BeanOrder, or null on no response, a non-SUCCESS
            // status or an exception. Nothing is stored locally.
            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "seeJobNotify"));
                pList.Add(new KeyValuePair<string, string>("data", notifyId.ToString()));
                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanOrderClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return null;
                }

                string status = jsonObj.Value<string>("status");
                if (status == null || !status.Equals("SUCCESS"))
                {
                    return null;
                }
                // The whole "data" token is mapped onto BeanOrder, so JSON properties without a
                // matching member are ignored by the deserializer.
                BeanOrder BeanOrderCloneResul = jsonObj["data"].ToObject<BeanOrder>();
                return BeanOrderCloneResul;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - bidJobNotify - Err:" + ex.ToString());
            }

            return null;
        }

        //Worker Arrived
        public string WorkerArrived(string iD)
        {

            // Reports that the worker has arrived for an order. The return value carries three
            // outcomes: null on no response or an exception, "ERR" on any non-SUCCESS status, and
            // "SUCCESS|" plus the server data otherwise.
            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "working"));
                // The ID passes through CmmFunction.getTextFromStr and is trimmed before sending;
                // the same treatment is applied to every "oid" below that goes through that
                // helper.
                pList.Add(new KeyValuePair<string, string>("oid", CmmFunction.getTextFromStr(iD).Trim()));
                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanOrderClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return null;
                }

                string status = jsonObj.Value<string>("status");
                if (status == null || !status.Equals("SUCCESS"))
                {
                    return "ERR";
                }
                // Joins status and data with a bar, so data "7" yields "SUCCESS|7" and a caller
                // can split on "|" to recover the value.
                string id = "SUCCESS|" + jsonObj["data"].ToObject<string>();
                return id;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - GetOrder - Err:" + ex.ToString());
            }


            return null;
        }


        //Check Promotion Code
        public KeyValuePair<string, string> GetVoucherByPromotionCode(string promotionCode)
        {

            // Validates a promotion code against ApiPromotion.ashx. Returns (status, value of the
            // first matching code), where the value stays empty unless the status is SUCCESS and
            // at least one code came back. On no response or an exception it returns (null, null).
            try
            {
                //Check có tồn tại code này ko
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "getCode"));
                // The code is normalized with getTextFromStr and trimmed, so surrounding spaces
                // typed by a user do not reach the server.
                pList.Add(new KeyValuePair<string, string>("data", CmmFunction.getTextFromStr(promotionCode).Trim()));
                PAR para = new PAR(gList, pList);

                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                // Unlike the order calls, this endpoint is named directly and ends in "?". The
                // voucher methods below follow the same pattern.
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiPromotion.ashx?", ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return new KeyValuePair<string, string>(null, null);
                }


                //check dung ko
                string status = jsonObj.Value<string>("status");
                string valReturn = string.Empty;
                List<BeanPromotionCode> lstPromotionCode = jsonObj["data"].ToObject<List<BeanPromotionCode>>();

                if (status == "SUCCESS" && lstPromotionCode != null && lstPromotionCode.Count > 0)
                {
                    // Only the first returned code is used. Value is converted with ToString, so a
                    // numeric value such as 50000 becomes "50000".
                    valReturn = lstPromotionCode[0].Value.ToString();
                }

                // The local copy is written whenever codes came back, even if the status was not
                // SUCCESS, and again only the first code is kept.
                if (lstPromotionCode != null && lstPromotionCode.Count > 0)
                {
                    //luu PC vao DB local
                    SQLiteConnection objDB = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    string sqlCommand = string.Format("SELECT * FROM BeanPromotionCode WHERE PromotionCode = ?");

                    List<BeanPromotionCode> lstpromotion = objDB.Query<BeanPromotionCode>(sqlCommand, new object[] { lstPromotionCode[0].PromotionCode });
                    // Upsert by PromotionCode: an existing row is overwritten through Update,
                    // otherwise the code is inserted as a new row.
                    if (lstpromotion.Count > 0)//Neu co roi thi update ko thi insert
                    {
                        objDB.Update(lstPromotionCode[0]);
                    }
                    else
                    {
                        objDB.Insert(lstPromotionCode[0]);
                    }
                    objDB.Close();

                }
                return new KeyValuePair<string, string>(status, valReturn);

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - GetVoucherByPromotionCode - Err:" + ex.ToString());
            }

            return new KeyValuePair<string, string>(null, null);
        }

        //Get Voucher By ID
        public BeanVourcherUser GetVoucherByID(string vuid)
        {

            // Preset to an empty voucher, which is what the caller receives when the status is not
            // SUCCESS or an exception occurs. Only a missing response returns null.
            BeanVourcherUser BeanVourcherUser_ = new BeanVourcherUser();

            try
            {
                //Check có tồn tại code này ko
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "getMyVoucher"));
                // Both the function name and the voucher id go in the first list; the PAR is built
                // with no second list and no third argument.
                gList.Add(new KeyValuePair<string, string>("vid", vuid));
                PAR para = new PAR(gList, null, null);

                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;

                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiVoucher.ashx?", ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return null;
                }

                //check dung ko
                string status = jsonObj.Value<string>("status");
                string valReturn = string.Empty;
                // Any status other than SUCCESS leaves the empty voucher in place, so callers must
                // tell "not found" from "found" by its contents, not by null.
                if (status == "SUCCESS")
                {
                    BeanVourcherUser_ = jsonObj["data"].ToObject<BeanVourcherUser>();
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - GetVoucherByPromotionCode - Err:" + ex.ToString());
            }

            return BeanVourcherUser_;
        }

        //GetVoucherAuto
        public BeanVourcherUser GetVoucherAuto(string serviceId)
        {

            // Same three outcomes as GetVoucherByID: a filled voucher on SUCCESS, an empty voucher
            // on another status or an exception, and null when there is no response.
            BeanVourcherUser BeanVourcherUser_ = new BeanVourcherUser();

            try
            {
                //Check có tồn tại code này ko
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "AutoGetVoucher"));
                // The service id goes out as "sid" in the first list, alongside the AutoGetVoucher
                // function name.
                gList.Add(new KeyValuePair<string, string>("sid", serviceId));
                PAR para = new PAR(gList, null, null);

                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;

                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiVoucher.ashx?", ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return null;
                }


                //check dung ko
                string status = jsonObj.Value<string>("status");
                string valReturn = string.Empty;
                if (status == "SUCCESS")
                {
                    BeanVourcherUser_ = jsonObj["data"].ToObject<BeanVourcherUser>();
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - GetVoucherByPromotionCode - Err:" + ex.ToString());
            }

            return BeanVourcherUser_;
        }

        //Get Voucher By User
        public KeyValuePair<string, string> GetVoucherByUser(string userId)
        {

            // Asks ApiPromotion.ashx for a code tied to a user. Returns (status, key), where the
            // key is read from a Key/Value object in "data" and stays empty unless the status is
            // SUCCESS. On no response or an exception it returns (null, null).
            try
            {

                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "getPromotionCode"));
                pList.Add(new KeyValuePair<string, string>("cid", userId));
                // The fixed text "Auto" is sent as "data" together with the user id as "cid".
                pList.Add(new KeyValuePair<string, string>("data", "Auto"));
                PAR para = new PAR(gList, pList);


                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiPromotion.ashx?", ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return new KeyValuePair<string, string>(null, null);
                }
                string status = jsonObj.Value<string>("status");
                string valReturn = string.Empty;
                if (status == "SUCCESS")
                {
                    // "data" must deserialize as a Key/Value object; only its Key is returned, and
                    // its Value is dropped.
                    valReturn = jsonObj["data"].ToObject<KeyValuePair<string, string>>().Key.ToString();
                }
                return new KeyValuePair<string, string>(status, valReturn);

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - GetVoucherByPromotionCode - Err:" + ex.ToString());
            }
            return new KeyValuePair<string, string>(null, null);
        }

        /// <summary>
        /// Plain holder for a code and its value. Nothing in the methods shown reads or creates it.
        /// </summary>
        public class test
        {
            public string Code { get; set; }
            public string Value { get; set; }

        }

        /// <summary>
        /// Asks the server what it would cost the worker to cancel an order. The result is 0 or
        /// more for a server answer (negative fees are clamped to 0), 0 when there is no response,
        /// and -1 only when an exception occurs.
        /// </summary>
        public long WokerCheckCancelJob(string iD)
        {
            // Starting at -1 lets callers tell an exception apart from a zero fee, because the
            // catch leaves this value untouched.
            long feeCancel = (long)-1;

            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "workerCheckFeeCancel"));
                pList.Add(new KeyValuePair<string, string>("oid", CmmFunction.getTextFromStr(iD).Trim()));

                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }

                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanOrderClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return 0;
                }

                // The fee below is read from "data" regardless of the status, so an error reply
                // whose data parses as a number still yields a fee.
                string status = jsonObj.Value<string>("status");

                // Parsed as int and widened to long. For example, data -3 becomes 0 and data 20000
                // stays 20000.
                feeCancel = jsonObj["data"].ToObject<int>();
                if (feeCancel < 0)
                {
                    feeCancel = 0;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - UpdateOrderStatusCancel - Err:" + ex.ToString());
            }

            return feeCancel;
        }

        /// <summary>
        /// Sends the worker's cancellation of an order with a numeric cancel type. The server's
        /// status and data are passed back unchanged as a pair, with (null, null) on no response or
        /// an exception; no local row is touched.
        /// </summary>
        public KeyValuePair<string, string> WokerCancelJob(string iD, int cancelType)
        {
            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "workerCancel"));
                pList.Add(new KeyValuePair<string, string>("oid", CmmFunction.getTextFromStr(iD).Trim()));
                pList.Add(new KeyValuePair<string, string>("canceltype", cancelType.ToString()));

                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }

                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanOrderClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return new KeyValuePair<string, string>(null, null);
                }

                string status = jsonObj.Value<string>("status");

                string message = jsonObj["data"].ToObject<string>();
                return new KeyValuePair<string, string>(status, message);

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - UpdateOrderStatusCancel - Err:" + ex.ToString());
            }

            return new KeyValuePair<string, string>(null, null);
        }

        //Customer Reject Order
        public bool CustomerRejectOrder(string orderID, string str_reason)
        {
            // Initialized but never used; the result comes from the return statements below.
            KeyValuePair<string, string> retVal = new KeyValuePair<string, string>(null, null);
            // Sends the customer's rejection with a reason, then on SUCCESS writes the order
            // status returned in "data" into the local BeanOrder row. Returns true only after that
            // local write.
            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "customerRejectJob"));
                pList.Add(new KeyValuePair<string, string>("oid", CmmFunction.getTextFromStr(orderID).Trim()));
                // The reason goes through the same getTextFromStr and trim normalization as the
                // order ID.
                pList.Add(new KeyValuePair<string, string>("data", CmmFunction.getTextFromStr(str_reason).Trim()));

                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }

                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanOrderClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");

                if (status == null || !status.Equals("SUCCESS"))
                {
                    return false;
                }
                SQLiteConnection objDB = new SQLiteConnection(CmmVariable.M_DataPath, true);
                int statusorder = jsonObj["data"].ToObject<int>();
                string sqlCommand = "UPDATE BeanOrder Set Status = ? WHERE ID = ?";
                // The local update matches the orderID as passed in, while the request above sent
                // the normalized and trimmed form, so both forms must agree for the row to be
                // found.
                objDB.Execute(sqlCommand, new object[] { statusorder, orderID });
                objDB.Close();
                return true;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - CustomerDenialOrder - Err:" + ex.ToString());
            }

            return false;
        }

        //Save Material
        public bool SaveMaterial(List<BeanOrderMaterialDetail> lstMaterial, BeanOrder order)
        {

            // Opened before the request so that the catch can roll back and the finally block can
            // close it on every path, including the early returns.
            SQLiteConnection objDB = new SQLiteConnection(CmmVariable.M_DataPath, true);

            try
            {
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "saveMaterialDetail"));
                // The full material list is serialized with default settings and sent as one JSON
                // string under "data", next to the order ID.
                string data = JsonConvert.SerializeObject(lstMaterial);
                pList.Add(new KeyValuePair<string, string>("oid", order.ID));
                pList.Add(new KeyValuePair<string, string>("data", data));

                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }

                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanOrderClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");

                if (status == null || !status.Equals("SUCCESS"))
                {
                    return false;
                }

                List<BeanOrderMaterialDetail> lstMaterialResult = jsonObj["data"].ToObject<List<BeanOrderMaterialDetail>>();
                // With a null data token the method still returns true but changes nothing
                // locally. A non-null list, even an empty one, replaces the local rows.
                if (lstMaterialResult != null)
                {
                    string sqlCommandDelMaterial = "DELETE FROM BeanOrderMaterialDetail WHERE OrderId = ?";
                    objDB.BeginTransaction();
                    // Deletes every local material row of the order first, so the server's list
                    // fully replaces it. An empty server list leaves the order with no material
                    // rows.
                    objDB.Execute(sqlCommandDelMaterial, new object[] { order.ID });

                    if (lstMaterialResult.Count > 0)
                    {
                        objDB.InsertAll(lstMaterialResult);
                    }

                    // The order passed in is written back in the same transaction, so material
                    // rows and order changes are committed or lost together.
                    objDB.Update(order);
                    objDB.Commit();
                    objDB.Close();
                }

                return true;


            }
            catch (Exception ex)
            {
                objDB.Rollback();
                Console.WriteLine("Error - ProviderOrder - SaveMaterial - Err:" + ex.ToString());
            }
            finally
            {
                objDB.Close();
            }

            return false;
        }

        /// <summary>
        /// Sends an order ID and price to "getMoneyForOrder" and returns (status, data read as a
        /// long). On no response or an exception it returns (null, 0), so a 0 amount alone does not
        /// mean success.
        /// </summary>
        public KeyValuePair<string, long> getAccountBalance(string orderId, long orderprice)
        {
            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "getMoneyForOrder"));
                pList.Add(new KeyValuePair<string, string>("oid", orderId));
                pList.Add(new KeyValuePair<string, string>("data", orderprice.ToString()));

                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanOrderClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return new KeyValuePair<string, long>(null, 0);
                }

                string status = jsonObj.Value<string>("status");
                // The amount is parsed whatever the status says, and a non-numeric data value
                // throws into the catch below.
                long result = jsonObj["data"].ToObject<long>();

                KeyValuePair<string, long> retBankBalance = new KeyValuePair<string, long>(status, result);


                return retBankBalance;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - bidJobNotify - Err:" + ex.ToString());
                return new KeyValuePair<string, long>(null, 0);
            }
        }

        //complete order
        public KeyValuePair<string, string> CompleteOrder(BeanOrder order, List<BeanOrderMaterialDetail> lstMaterial, string pinCode, long pricePaymentOnline)
        {
            // Stays (null, null) when an exception occurs, since the catch only logs.
            KeyValuePair<string, string> retBank = new KeyValuePair<string, string>(null, null);
            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();

                // Microsoft date format writes DateTime values as "\/Date(ticks)\/" strings. Only
                // the order uses these settings, while the material list below is serialized with
                // defaults.
                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                string orderVal = JsonConvert.SerializeObject(order, setting);
                string lstMaterialVal = JsonConvert.SerializeObject(lstMaterial);

                gList.Add(new KeyValuePair<string, string>("func", "orderComplete"));
                pList.Add(new KeyValuePair<string, string>("data", orderVal));
                pList.Add(new KeyValuePair<string, string>("lstMaterial", lstMaterialVal));
                pList.Add(new KeyValuePair<string, string>("PinCode", CmmFunction.getTextFromStr(pinCode).Trim()));
                pList.Add(new KeyValuePair<string, string>("PricePaymentOnline", pricePaymentOnline.ToString()));

                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                // This endpoint is addressed without a trailing "?", unlike the
                // parameterless-function URLs elsewhere in this class.
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx", ref CmmVariable.M_AuthenticatedHttpClient, para,true);
                if (jsonObj == null)
                {
                    return new KeyValuePair<string, string>(null, null);
                }

                string status = jsonObj.Value<string>("status");
                string message = jsonObj["data"].ToObject<string>();
                // A reply with no status makes Equals throw, leaving the initial (null, null)
                // result.
                if (status.Equals("SUCCESS"))
                {
                    SQLiteConnection objDB = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    string sqlCommand = "UPDATE BeanOrder Set Status = ?, OnlineAmount = ? WHERE ID = ?";
                    // On SUCCESS the data text must be an integer, the order's new status. For
                    // example, data "4" sets Status 4 and stores pricePaymentOnline as
                    // OnlineAmount. Non-numeric data throws, so the pair below is not built and
                    // (null, null) is returned.
                    objDB.Execute(sqlCommand, new object[] { int.Parse(message), pricePaymentOnline, order.ID});
                    objDB.Close();

                }
                // Any status other than SUCCESS, such as ERR, is still returned with its data so
                // callers can show the server's message.
                retBank = new KeyValuePair<string, string>(status, message);
            }
            catch (Exception exerr)
            {
                Console.WriteLine("Error - ProviderOrder - CompleteOrder - Err:" + exerr.ToString());
            }

            return retBank;
        }

        /// <summary>
        /// Marks a job as completed. It mirrors WorkerArrived: null on no response or an exception,
        /// "ERR" on a non-SUCCESS status, and "SUCCESS|" plus data on success.
        /// </summary>
        public string CompletedJob(string iD)
        {
            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "completedJob"));
                pList.Add(new KeyValuePair<string, string>("oid", CmmFunction.getTextFromStr(iD).Trim()));


                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + BeanOrderClone.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return null;
                }

                string status = jsonObj.Value<string>("status");
                if (status == null || !status.Equals("SUCCESS"))
                {
                    return "ERR";
                }
                string id = "SUCCESS|" + jsonObj["data"].ToObject<string>();
                return id;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - completedJob - Err:" + ex.ToString());
            }


            return null;
        }


        //GetDetailOrder
        public bool GetOrderDelail(BeanOrder order, ref BeanOrder sub)
        {
            try
            {
                // The ref result is replaced with a blank order before anything can fail, so the
                // caller never keeps a stale value, even on a false return after this point.
                sub = new BeanOrder();

                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();


                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                string orderVal = JsonConvert.SerializeObject(order, setting);

                pList.Add(new KeyValuePair<string, string>("data", orderVal));

                // No first list is passed because the function name is already part of the URL
                // below, and the last argument to GetJsonDataFromAPI is false here.
                PAR para = new PAR(null, pList);
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                HttpClient httpClient = CmmVariable.M_AuthenticatedHttpClient;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=CheckOrderInfo", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");
                // Only ERR returns false. Any other unrecognized status falls through and returns
                // true with the blank order from above.
                if (status.Equals("ERR"))
                {
                    return false;
                }

                // The order is replaced only when data is present; SUCCESS with no data still
                // returns true with the blank order.
                if (status.Equals("SUCCESS") && jsonObj["data"] != null)
                {
                    sub = jsonObj["data"].ToObject<BeanOrder>();
                }



            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GeiDetailOrder  - Err:" + ex.ToString());
                return false;
            }
            return true;
        }

        //GetDetailOrder
        public bool GetDetailOrder(BeanOrder order, ref BeanSubOrder sub)
        {
            try
            {
                // Reset to a blank sub-order so that discount fields missing from the reply stay
                // at their defaults.
                sub = new BeanSubOrder();

                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();


                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                string orderVal = JsonConvert.SerializeObject(order, setting);

                pList.Add(new KeyValuePair<string, string>("data", orderVal));

                PAR para = new PAR(null, pList);
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                HttpClient httpClient = CmmVariable.M_AuthenticatedHttpClient;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=getdisc", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return false;
                }

                // Each discount field is copied only when present in the reply, so a partial reply
                // fills some fields and leaves the rest at their defaults.
                if (status.Equals("SUCCESS") && jsonObj["data"] != null)
                {
                    if (jsonObj["data"]["PercentDiscount"] != null)
                    {
                        // long.Parse on the token text accepts whole numbers only. A value such as
                        // 10.5 throws and makes the method return false.
                        sub.PercentDiscount = long.Parse(jsonObj["data"]["PercentDiscount"].ToString());
                    }
                    if (jsonObj["data"]["PriceDiscount"] != null)
                    {
                        sub.PriceDiscount = long.Parse(jsonObj["data"]["PriceDiscount"].ToString());
                    }
                    if (jsonObj["data"]["TotalPercentDiscount"] != null)
                    {
                        sub.TotalPercentDiscount = long.Parse(jsonObj["data"]["TotalPercentDiscount"].ToString());
                    }
                    if (jsonObj["data"]["TotalPriceAfterDiscount"] != null)
                    {
                        sub.TotalPriceAfterDiscount = long.Parse(jsonObj["data"]["TotalPriceAfterDiscount"].ToString());
                    }
                    if (jsonObj["data"]["TotalPriceDiscount"] != null)
                    {
                        sub.TotalPriceDiscount = long.Parse(jsonObj["data"]["TotalPriceDiscount"].ToString());
                    }
                }



            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GeiDetailOrder  - Err:" + ex.ToString());
                return false;
            }
            return true;
        }

        //OfferOrder
        public bool OfferOrder(BeanOrder order, ref BeanSubOrder sub, List<KeyValuePair<string, string>> lstFile = null, List<BeanUser> lstPer = null)
        {
            try
            {
                // Submits an order through "callser" together with optional users and files, and
                // returns true only when the status is SUCCESS. An unknown status, ERR, no
                // response or an exception all return false.
                sub = new BeanSubOrder();

                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                string orderVal = JsonConvert.SerializeObject(order, setting);

                pList.Add(new KeyValuePair<string, string>("data", orderVal));

                // "datauser" is sent only when a user list is given, with the same date format as
                // the order.
                if (lstPer != null)
                {
                    string userVal = JsonConvert.SerializeObject(lstPer, setting);
                    pList.Add(new KeyValuePair<string, string>("datauser", userVal));
                }


                // The optional file list is handed to PAR as its third argument; null means the
                // request carries no files.
                PAR para = new PAR(null, pList, lstFile);
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=callser" , ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return false;
                }

                if (status.Equals("SUCCESS"))
                {
                    // Both "Order" and "WorkerCount" must be present on SUCCESS. A missing one
                    // throws and turns the result into false.
                    sub.OrderObject = jsonObj["data"]["Order"].ToObject<BeanOrder>();
                    sub.WorkerCount = int.Parse(jsonObj["data"]["WorkerCount"].ToString());
                    return true;
                }



            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - OfferOrder  - Err:" + ex.ToString());
            }
            return false;
        }


        //GetListWorker
        public bool GetListWorker(BeanOrder order, ref BeanSubOrder sub)
        {
            try
            {
                // Fetches the bidding workers for an order. Like GetOrderDelail, only ERR, no
                // response or an exception give false; an unknown status returns true with a blank
                // sub-order.
                sub = new BeanSubOrder();

                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                string orderVal = JsonConvert.SerializeObject(order, setting);

                pList.Add(new KeyValuePair<string, string>("data", orderVal));

                PAR para = new PAR(null, pList);
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=selWorkerBid", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return false;
                }

                if (status.Equals("SUCCESS"))
                {
                    sub.OrderObject = jsonObj["data"]["Order"].ToObject<BeanOrder>();
                    // The bidders list is kept as raw JSON text through ToString, not deserialized
                    // into objects, so the caller decides how to parse it.
                    sub.ListWorkersBid = jsonObj["data"]["ListWorkersBid"].ToString();
                    // The needed worker count is read from the reply's "OrderCount" field.
                    sub.WorkerNeedNum = int.Parse(jsonObj["data"]["OrderCount"].ToString());

                }



            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GetListWorker  - Err:" + ex.ToString());
                return false;
            }
            return true;
        }

        public bool CancelOrder(BeanOrder order)
        {
            // Cancels an order via the "cancelorder" function. Returns true only on SUCCESS; ERR,
            // any other status, a reply without status, no response and an exception all return
            // false. No local row is removed here.
            try
            {



                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                string orderVal = JsonConvert.SerializeObject(order, setting);

                pList.Add(new KeyValuePair<string, string>("data", orderVal));

                PAR para = new PAR(null, pList);
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=cancelorder", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return false;
                }

                if (status.Equals("SUCCESS"))
                {
                    return true;
                }



            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GetListWorker  - Err:" + ex.ToString());
            }
            return false;
        }

        public List<BeanOrder> GetListChildOrder(string orderId)
        {
            // Preset to an empty list, which is what the caller receives for a status that is
            // neither SUCCESS nor ERR. ERR, no response and an exception return null instead.
            List<BeanOrder> lstOrder = new List<BeanOrder>();
            try
            {
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                pList.Add(new KeyValuePair<string, string>("oid", orderId));

                PAR para = new PAR(null, pList);
                // Created but never read; the URL below does not use it.
                BeanUser getBeanUserClone = new BeanUser();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=GetChildOrders", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return null;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("SUCCESS"))
                {
                    lstOrder = jsonObj["data"].ToObject<List<BeanOrder>>();
                }
                else if (status.Equals("ERR"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GetListChildOrder  - Err:" + ex.ToString());
                return null;
            }

            return lstOrder;
        }

        public bool CusCancelOrder(string cancelReason, BeanOrder Order)
        {
            // Customer-side cancellation with a reason. Success requires both a SUCCESS status and
            // a data value of exactly -1, so a SUCCESS reply with data "2" returns false.
            try
            {
                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };


                string orderVal = JsonConvert.SerializeObject(Order, setting);
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                // The function name is sent both in the first list and in the URL itself, with the
                // cancel reason alongside it in the first list.
                gList.Add(new KeyValuePair<string, string>("func", "cancelOrder"));
                gList.Add(new KeyValuePair<string, string>("cancelReason", cancelReason));

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                pList.Add(new KeyValuePair<string, string>("data", orderVal));

                PAR para = new PAR(gList, pList);

                BeanOrder getBeanUserClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=cancelOrder", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return false;
                }

                // data must parse as an integer. Non-numeric data on a SUCCESS reply throws into
                // the catch and gives false.
                if (status.Equals("SUCCESS") && int.Parse(jsonObj["data"].ToString()) == (int)-1)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GetListWorker  - Err:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Same contract as WokerCheckCancelJob but for the customer: a clamped fee of 0 or more
        /// from the server, 0 without a response, and -1 only after an exception.
        /// </summary>
        public long CheckFeeCusCancelOrder(string orderiD)
        {
            long feeCancel = (long)-1;

            try
            {
                //send request
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                gList.Add(new KeyValuePair<string, string>("func", "getCustomerCancelCost"));
                pList.Add(new KeyValuePair<string, string>("oid", CmmFunction.getTextFromStr(orderiD).Trim()));

                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                // Here the endpoint is appended in the same statement as M_ApiPath, and the
                // function name travels in the first list rather than the URL.
                postUrl = postUrl + CmmVariable.M_ApiPath + "/ApiOrder.ashx" ;

                JObject jsonObj = base.GetJsonDataFromAPI(postUrl, ref CmmVariable.M_AuthenticatedHttpClient, para, true);
                if (jsonObj == null)
                {
                    return 0;
                }

                string status = jsonObj.Value<string>("status");

                feeCancel = jsonObj["data"].ToObject<int>();
                if (feeCancel < 0)
                {
                    feeCancel = 0;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - UpdateOrderStatusCancel - Err:" + ex.ToString());
            }

            return feeCancel;
        }

        //set working
        public bool OrderWaiting(string orderid)
        {
            // Puts an order into the waiting state via "orderWaiting". Returns true only on
            // SUCCESS, and no local data changes.
            try
            {
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                // These serializer settings are never applied, since only the order ID string is
                // sent.
                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();

                pList.Add(new KeyValuePair<string, string>("oid", orderid));

                PAR para = new PAR(null, pList);
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=orderWaiting", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return false;
                }

                if (status.Equals("SUCCESS"))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - OrderWaiting  - Err:" + ex.ToString());
            }
            return false;
        }

        //set Cancel Order Waiting
        public bool CancelOrderWaiting(string orderid)
        {
            // Takes an order out of the waiting state. On SUCCESS the local BeanOrder row with
            // that ID is deleted, and only then does the method return true.
            try
            {
                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();
                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();

                pList.Add(new KeyValuePair<string, string>("oid", orderid));

                PAR para = new PAR(null, pList);
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=cancelOrderWaiting", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return false;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return false;
                }

                if (status.Equals("SUCCESS"))
                {
                    SQLiteConnection objDB = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    string sqlCommand = "DELETE FROM BeanOrder WHERE ID = ? ";
                    // The delete matches the ID exactly as passed in, with no trimming, and
                    // removing a row that does not exist is not an error.
                    objDB.Execute(sqlCommand, new object[] { orderid });
                    objDB.Close();

                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - CancelOrderWaiting  - Err:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Returns the workers the server lists as approved for the order. SUCCESS yields the
        /// deserialized list; ERR, any other status, no response or an exception yield null.
        /// </summary>
        public List<BeanUser> GetWorkerApprovedJob(BeanOrder order)
        {
            try
            {
                // Reassigned on SUCCESS, so its initial empty value is never what the caller
                // receives.
                List<BeanUser> lstBeanUser = new List<BeanUser>();

                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();


                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();
                string orderVal = JsonConvert.SerializeObject(order, setting);

                pList.Add(new KeyValuePair<string, string>("data", orderVal));

                PAR para = new PAR(null, pList);
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                // This call goes to the user endpoint rather than the order endpoint, with the
                // whole order serialized as "data".
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiUser.ashx?func=GetWorkerApprovedJob", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return null;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return null;
                }

                if (status.Equals("SUCCESS"))
                {
                    lstBeanUser = jsonObj["data"].ToObject<List<BeanUser>>();
                    return lstBeanUser;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GetListWorker  - Err:" + ex.ToString());

            }
            return null;
        }



        /// <summary>
        /// Fetches a worker's schedule from a start day onward. Returns the deserialized list on
        /// SUCCESS, and null on ERR, any other status, no response or an exception.
        /// </summary>
        public List<WorkerSchedule> GetWorkerSchedule(string workerID, DateTime startdate)
        {
            try
            {
                // Never filled; the schedule comes straight from the server reply.
                List<DateTime> lstDatetime = new List<DateTime>();

                List<KeyValuePair<string, string>> gList = new List<KeyValuePair<string, string>>();


                JsonSerializerSettings setting = new JsonSerializerSettings
                {
                    DateFormatHandling = Newtonsoft.Json.DateFormatHandling.MicrosoftDateFormat
                };

                List<KeyValuePair<string, string>> pList = new List<KeyValuePair<string, string>>();

                // Only the calendar day is sent, in year-month-day form, so any time of day in
                // startdate is dropped.
                gList.Add(new KeyValuePair<string, string>("StartDate", startdate.ToString("yyyy-MM-dd")));

                pList.Add(new KeyValuePair<string, string>("wid", workerID));

                PAR para = new PAR(gList, pList);
                BeanOrder BeanOrderClone = new BeanOrder();
                string postUrl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    postUrl = postUrl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                postUrl += CmmVariable.M_ApiPath;
                JObject jsonObj = base.GetJsonDataFromAPI(postUrl + "/ApiOrder.ashx?func=getWorkerSchedule", ref CmmVariable.M_AuthenticatedHttpClient, para, false);
                if (jsonObj == null)
                {
                    return null;
                }

                string status = jsonObj.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return null;
                }

                if (status.Equals("SUCCESS"))
                {
                    // Each element of "data" is mapped onto WorkerSchedule; a null data token
                    // would lead into the catch and a null return.
                    List<WorkerSchedule> lstResult = jsonObj["data"].ToObject<List<WorkerSchedule>>();
                    return lstResult;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GetListWorker  - Err:" + ex.ToString());

            }
            return null;
        }
    }
}
