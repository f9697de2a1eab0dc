/*
 * Keeps local SQLite tables in step with a remote API, one table per bean type. GetService runs
 * UpdateService for BeanService and then BeanServiceCategory, and stops at the first failure.
 * UpdateService reads the last sync stamp stored in DBVariable under the type name and asks the
 * server for rows modified since then. It html-decodes marked properties, splits rows into inserts
 * and updates, writes them in one transaction, and then stores the server's dateNow as the next
 * stamp. SaveFile starts image downloads for the two service types, and nothing waits for them to
 * finish.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alnefen.Bean;
using Alnefen.Class;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace Alnefen.DataProvider
{
    /// <summary>
    /// Plain data holder; DueDate is nullable, so a schedule may have no due date.
    /// </summary>
    public class WorkerSchedule
    {
        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>The start date.</value>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Gets or sets the due date.
        /// </summary>
        /// <value>The due date.</value>
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Gets or sets the type of the job.
        /// </summary>
        /// <value>The type of the job.</value>
        public int JobType { get; set; }
    }
    public class ProviderService : ProviderBase
    {
        /// <summary>
        /// Returns true only when both types sync; any exception becomes false. Both parameters are
        /// passed straight through to UpdateService.
        /// </summary>
        public bool GetService(bool flgChkUpdate = true, int dataLimitDay = 1000)
        {
            bool code = true;
            try
            {
                if (code)
                {
                    // Services go first, and a failure returns at once, so categories are not
                    // touched.
                    code = UpdateService<BeanService>(flgChkUpdate, dataLimitDay);
                    if (!code)
                    {
                        return code;
                    }
                }
                if (code)
                {
                    code = UpdateService<BeanServiceCategory>(flgChkUpdate, dataLimitDay);
                    return code;
                }
            }
            catch (Exception)
            {
                code = false;
            }
            return code;
        }


        /// <summary>
        /// With flgChkUpdate true, each row is looked up locally and becomes an update or an
        /// insert; with false, every row is inserted, after wiping the table if flgDeleteOldData is
        /// set. flgResetData skips the stored stamp, so Modified goes out empty and the server is
        /// asked from scratch.
        /// </summary>
        public bool UpdateService<T>(bool flgChkUpdate = true, int dataLimitDay = 1000, bool flgResetData = false, bool flgDeleteOldData = false)
        {
            var updateIDStr = "";
            var errMessage = "";
            // The type name is both the DBVariable key for the sync stamp and the SQL table name
            // used below.
            var updateID = typeof(T).Name;

            // OPEN DB CONNECTION
            var database = new SQLiteConnection(CmmVariable.M_DataPath, true);
            try
            {
                // Get Last updated data of the table
                if (!flgResetData)
                {
                    // With no stored row the stamp is the empty string, as on a first run.
                    updateIDStr = (from i in database.Table<DBVariable>() where i.Id == updateID select i).Count() == 0 ? "" : ((from i in database.Table<DBVariable>() where i.Id == updateID select i).First()).Value;
                }

                ////////////////////////////////////////
                // GET DATA FROM API
                BeanBase beginType = (BeanBase)Activator.CreateInstance(typeof(T));
                // The base URL is the domain, then the optional subsite joined by exactly one
                // slash, then the API path; a domain "a/" and subsite "b" give "a/b".
                string baseurl = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    baseurl = baseurl.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                baseurl += CmmVariable.M_ApiPath;
                var _params = new List<KeyValuePair<string, string>>();
                _params.Add(new KeyValuePair<string, string>("func", "get"));
                _params.Add(new KeyValuePair<string, string>("Modified", updateIDStr));


                // The endpoint suffix comes from the new T instance, so T must derive from
                // BeanBase; otherwise the cast above throws and the catch returns false.
                var jobj = GetJsonDataFromAPI(baseurl + beginType.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, new PAR(_params, null, null), true);

                if (jobj == null)
                {
                    return false;
                }

                // Update DataStatus
                var status = jobj.Value<string>("status");
                // Any status other than exactly "SUCCESS", including a missing one, fails before
                // the database is touched.
                if (!(status != null && status.Equals("SUCCESS")))
                {
                    return false;
                }

                // CHECK DATA FROM PROPERITY
                var lstMstData = jobj["data"].ToObject<List<T>>();
                // prikeyS is matched against the server's value, while prikey is the local key
                // copied from an existing row. Only the first key of each list is used.
                string prikey = typeof(T).getPriKey()[0];
                string prikeyS = BeanBase.getPriKeyS(typeof(T))[0];

                List<T> lstInsert = new List<T>();
                List<T> lstUpdate = new List<T>();

                // Properties marked MobileKeyDiff serve as a fallback match key and are blanked
                // before saving.
                var lstAutoItemKeyName = typeof(T).getLstProName(typeof(MobileKeyDiffAttribute));

                var whereKey = "";

                // An empty result counts as success but leaves the stored stamp as it is, so the
                // next call sends the same Modified value.
                if (lstMstData == null || lstMstData.Count == 0)
                {
                    return true;
                }
                var lstHtmlencode = typeof(T).getLstProName(typeof(HtmlEncodeAttribute));

                if (flgChkUpdate)
                {
                    foreach (var item in lstMstData)
                    {
                        var priValue = item.getPropertyValueByName(prikeyS);
                        // For BeanItemDeleted, each row deletes the row with that key from the
                        // table named after T. It is then skipped, so it is never inserted or
                        // updated.
                        if (typeof(T).Name == "BeanItemDeleted")
                        {
                            // DELETE METHOD
                            var sqldelete = String.Format("DELETE FROM {0} WHERE {1} = ?", typeof(T).Name, prikeyS);
                            database.Execute(sqldelete, priValue);
                            continue;
                        }
                        foreach (var proName in lstHtmlencode)
                        {
                            var pro = item.GetProperty(proName);
                            var val = item.getPropertyValue(pro);
                            if (val != null)
                            {
                                // Values are decoded through their string form, so "&amp;" becomes
                                // "&".
                                val = WebUtility.HtmlDecode(val + string.Empty);
                                item.SetPropertyValue(pro, val);
                            }
                        }

                        var sql = String.Format("SELECT * FROM {0} WHERE {1} = ?", typeof(T).Name, prikeyS);
                        // When a local row matches, its local key is copied onto the incoming
                        // item, so UpdateAll overwrites that row rather than adding one.
                        var rs = database.Query(new TableMapping(typeof(T)), sql, priValue);
                        if (rs.Count > 0)
                        {
                            item.SetPropertyValueByName(prikey, rs[0].getPropertyValueByName(prikey));
                            lstUpdate.Add(item);
                        }
                        else
                        {
                            // The fallback lookup runs only if every MobileKeyDiff property is
                            // non-null. A null breaks the loop, the counts differ, and rs keeps
                            // the empty result of the first query. For keys A and B the clause is
                            // "WHERE A = ? AND B = ?".
                            if (lstAutoItemKeyName.Count > 0)
                            {
                                List<object> lstGetWhereKey = new List<object>();
                                foreach (var itemKey in lstAutoItemKeyName)
                                {
                                    var valueKey = item.getPropertyValueByName(itemKey);
                                    if (valueKey == null) break;
                                    lstGetWhereKey.Add(valueKey);
                                }
                                if (lstGetWhereKey.Count == lstAutoItemKeyName.Count)
                                {
                                    whereKey = "WHERE " + string.Join(" AND ", lstAutoItemKeyName.Select(k => k + " = ?"));
                                    sql = "SELECT * FROM " + typeof(T).Name + " " + whereKey;
                                    rs = database.Query(new TableMapping(typeof(T)), sql, lstGetWhereKey.ToArray());
                                }
                            }
                            // Blanking happens only after the fallback query, because that query
                            // needs the real values.
                            foreach (var pro in lstAutoItemKeyName)
                            //It will save null for datetime so have to remove here
                            {
                                item.SetPropertyValueByName(pro, "");
                            }

                            if (rs.Count > 0)
                            {
                                item.SetPropertyValueByName(prikey, rs[0].getPropertyValueByName(prikey));
                                lstUpdate.Add(item);
                            }
                            else
                            {
                                // With no match by either key, the row is new.
                                lstInsert.Add(item);
                            }
                        }
                    }
                }
                else
                {
                 
                    // In this branch, BeanItemDeleted rows are ignored entirely, but SaveFile
                    // still runs and the stamp is still advanced.
                    if (typeof(T).Name != "BeanItemDeleted")
                    {
                        // FLG DELETE OLD DATA
                        if (flgDeleteOldData)
                        {
                            // The wipe runs outside the later transaction and stays applied even
                            // if a later step fails.
                            database.Execute("DELETE FROM " + typeof(T).Name);
                        }

                        foreach (var item in lstMstData)
                        {
                            foreach (var proName in lstHtmlencode)
                            {
                                var val = item.getPropertyValueByName(proName);
                                if (val != null)
                                {
                                    val = WebUtility.HtmlDecode(val + string.Empty);
                                    item.SetPropertyValueByName(proName, val);
                                }
                            }
                            //It will save null for datetime so have to remove here
                            foreach (var proName in lstAutoItemKeyName)
                            {
                                item.SetPropertyValueByName(proName, "");
                            }
                        }
                        lstInsert.AddRange(lstMstData);
                    }
                }
                // SaveFile is async void, so this call returns at its first await and the
                // downloads carry on after the database work below.
                SaveFile(typeof(T).Name, lstMstData);

                var dateNow = jobj.Value<string>("dateNow");
                // Without dateNow nothing is inserted or updated. Deletes already executed above
                // stay applied.
                if (string.IsNullOrEmpty(dateNow))
                {
                    return false;
                }
                // Inserts and updates commit together, or the catch rolls them back.
                database.BeginTransaction();

                if (lstInsert.Count > 0)
                { database.InsertAll(lstInsert, true); }
                if (lstUpdate.Count > 0)
                {
                    database.UpdateAll(lstUpdate, true);
                }

                database.Commit();

                // The stamp is saved after the commit. If saving it fails, the method returns
                // false with the data already written, and the next call asks for the same range
                // again.
                if (!updateDBVariable(new DBVariable(updateID, dateNow), database))
                {
                    return false;
                }
                database.Close();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception rolls back and returns false. The finally block also closes the
                // connection on every early return.
                database.Rollback();
                errMessage = ex.Message;

            }
            finally
            {
                database.Close();
            }
            return false;
        }


        /// <summary>
        /// Downloads one image per item to "&lt;folder&gt;/&lt;ID&gt;.jpg", using the domain
        /// without the subsite. Only BeanService and BeanServiceCategory are handled, and every
        /// exception is swallowed.
        /// </summary>
        private async void SaveFile<T>(string typeName, List<T> lstMstData)
        {
            try
            {
                var pro = new ProviderBase();
                switch (typeName)
                {
                    case "BeanService":
                        foreach (var item in lstMstData as List<BeanService>)
                        {
                            var url = CmmVariable.sysConfig.Domain + item.ImagePath;
                            var localstring = CmmVariable.M_Folder_imgService + "/" + item.ID + ".jpg";
                            // Each download is awaited before the next one starts, so the files
                            // are fetched one after another on the thread pool.
                            await System.Threading.Tasks.Task.Run(() => pro.DownloadFile(url, localstring, CmmVariable.M_AuthenticatedHttpClient));
                        }
                        break;
                    case "BeanServiceCategory":
                        foreach (var item in lstMstData as List<BeanServiceCategory>)
                        {
                            var url = CmmVariable.sysConfig.Domain + item.ImageMobilePath;
                            var localstring = CmmVariable.M_Folder_imgServiceCategory + "/" + item.ID + ".jpg";
                            await System.Threading.Tasks.Task.Run(() => pro.DownloadFile(url, localstring, CmmVariable.M_AuthenticatedHttpClient));
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception) { }


        }
    }
}
