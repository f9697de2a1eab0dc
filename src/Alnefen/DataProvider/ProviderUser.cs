/*
 * Sends the app user's account, favourite, income and settings requests to the server and turns
 * each reply into a simple result. Every public method builds the base URL the same way:
 * sysConfig.Domain, then Subsite if one is set, then M_ApiPath. It then posts a PAR built from
 * key/value lists through the inherited GetJsonDataFromAPI, passing the shared
 * CmmVariable.M_AuthenticatedHttpClient by ref. Each method reads the reply's "status" field,
 * where "SUCCESS" and "ERR" are the two values it tests for. Failures and caught exceptions are
 * logged to the console and come back as false, null, "Err", 0 or an empty list, depending on the
 * method. Some methods also change local state after the server confirms: RegistUser saves ids
 * into the settings, and the favourite and evaluation methods update SQLite rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Alnefen.Bean;
using Alnefen.Class;
using Newtonsoft.Json.Linq;
using SQLite;

namespace Alnefen.DataProvider
{
    /// <summary>
    /// class ProviderUser nhiệm vụ xử lý các hàm liên quan đến nhân viên
    /// </summary>
    public class ProviderUser : ProviderBase
    {

        /// <summary>
        /// Check users exists
        /// </summary>
        public bool CheckUserExists(BeanUser user)
        {
            // Sends the whole user as ISO-dated JSON under "data" and returns true only when the
            // server answers "SUCCESS". An "ERR" reply, any other status and any exception all
            // give false, so a caller cannot tell "does not exist" from a failed call.
            try
            {
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                // IsoDateFormat makes DateTime fields travel as ISO 8601 text, so the server reads
                // one fixed date form; the same setting is used by every method here that
                // serializes a bean.
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                // The variable holds the JSON of the whole user object, not a date.
                string dateString = JsonConvert.SerializeObject(user, jsonSetting);
                lstData.Add(new KeyValuePair<string, string>("data", dateString));
                // parameters request
                PAR intiData = new PAR(null, lstData, null);

                // create acction link
                string _url = CmmVariable.sysConfig.Domain;
                // The trailing '/' is trimmed from Domain only when a Subsite is appended, so
                // Domain "D/" with Subsite "S" gives "D/S", and without a Subsite Domain is used
                // exactly as stored before M_ApiPath is added.
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;

                // get json data from api
                JObject resData = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=checkUserExists", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                // If the reply has no "status", _prs is null and Equals throws; the catch then
                // logs it and the method returns false.
                string _prs = resData.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return false;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderUser - RegistUser - Err: " + ex.ToString());
            }
            // Reached for a status other than "ERR" or "SUCCESS" and after a caught exception.
            return false;
        }

        /// <summary>
        /// register an user
        /// </summary>
        public string RegistUser(BeanUser regUser, ref BeanUser beanUserReturn)
        {
            // Returns "998" or "996" for those two server error codes, a pipe-joined string on
            // success and "Err" in every other case, including an "ERR" reply with any other code.
            // On success it also hands back the server's user through beanUserReturn and stores
            // its ids in the settings.
            try
            {
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> lstCol = new List<KeyValuePair<string, string>>();
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                string dateString = JsonConvert.SerializeObject(regUser, jsonSetting);
                lstData.Add(new KeyValuePair<string, string>("data", dateString));
                // Unlike most calls here, this request fills the first PAR list as well: it
                // carries the flag IsCus = "1" next to the serialized user in the second list.
                lstCol.Add(new KeyValuePair<string, string>("IsCus", "1"));
                PAR intiData = new PAR(lstCol, lstData, null);
                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                JObject resData = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=GetLoginOtp", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                string status = resData.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    // Newtonsoft maps a JSON object with "Key" and "Value" properties onto the
                    // KeyValuePair, so the error code is read from Key.
                    KeyValuePair<string, string> _mess = resData["mess"].ToObject<KeyValuePair<string, string>>();
                    // "998" is returned only while M_AutoReLoginNum is below M_AutoReLoginNumMax;
                    // this method does not change the counter, so the caller must advance it, or
                    // "998" keeps being returned. Once the limit is reached, a "998" error falls
                    // through to "Err".
                    if(_mess.Key.Equals("998")
                        && CmmVariable.M_AutoReLoginNum < CmmVariable.M_AutoReLoginNumMax)
                    {
                        return "998"; // vì thời gian của server client ko đồng nhất nên cho phép login lại mà ko thông báo lỗi
                    }
                    // Any "ERR" code other than 998 and 996 skips both branches and ends at the
                    // final "Err".
                    if (_mess.Key.Equals("996"))
                    {
                        return "996"; // sâi mật khẩu
                    }
                }
                else if (status.Equals("SUCCESS"))
                {
                    // value data
                    var _datad = resData["data"];
                    // get otp against
                    string FlgResult = _datad.Value<string>("FlgResult");

                    // get otp
                    string opt = _datad.Value<string>("Opt");

                    // get user id
                    string _userId = _datad.Value<string>("UserId");

                    // regUser is a plain parameter, so rebinding it here does not change the
                    // caller's object; the server's user reaches the caller only through
                    // beanUserReturn.
                    regUser = resData["data"].ToObject<BeanUser>();
                    if (regUser != null)
                    {
                        beanUserReturn = regUser;
                        // The new user's ID and MyRefernceCode are copied into sysConfig, and
                        // writeSetting is called to store the settings; this happens only when
                        // "data" maps to a non-null BeanUser.
                        CmmVariable.sysConfig.UserId = regUser.ID;
                        CmmVariable.sysConfig.MyRefernceCode = regUser.MyRefernceCode;
                        CmmFunction.writeSetting();
                    }

                    // split result
                    string _res = status + "|" + FlgResult + "|" + opt + "|" + _userId;
                    // For FlgResult "1", Opt "1234" and UserId "7" the result is
                    // "SUCCESS|1|1234|7", so callers split on '|' and read the parts by position 0
                    // to 3.
                    return _res;

                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderUser - RegistUser - Err: " + ex.ToString());
            }
            // Reached after an unhandled "ERR" code, an unknown status or a caught exception.
            return "Err";
        }

        /// <summary>
        /// register provider's services 
        /// </summary>
        /// <param name="lstServices"> service list </param>
        public bool RegisterServices(List<int> lstServices)
        {
            // Posts the chosen service category ids as a JSON array under "cates", so [3, 5] is
            // sent as the text "[3,5]", and returns true only for a "SUCCESS" status.
            try
            {
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                // ser
                string lstDateString = JsonConvert.SerializeObject(lstServices);
                lstData.Add(new KeyValuePair<string, string>("cates", lstDateString));
                PAR intiData = new PAR(null, lstData, null);
                // dummy data
                BeanUser user1 = new BeanUser();

                // link
                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;

                // get user
                JObject val = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=workerRegistedCates", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);

                // validate client
                if (val == null)
                {
                    return false;
                }

                // get status
                string status = val.Value<string>("status");
                // Checking status for null before Equals keeps a reply without "status" on the
                // false path instead of throwing into the catch.
                if (status == null || !status.Equals("SUCCESS"))
                {
                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderUser - RegisterServices - Err:" + ex.ToString());
            }
            return false;
        }

        public string getMoneyOfUser()
        {
            // Returns the user's two balances as one "Money,MoneyPromotion" string, or null on any
            // failure. The function name is sent both as a PAR column and in the query string.
            try
            {
                List<KeyValuePair<string, string>> lstCols = new List<KeyValuePair<string, string>>();
                string lstString = "getMoneyOfUser";
                lstCols.Add(new KeyValuePair<string, string>("func", lstString));
                PAR intiData = new PAR(lstCols, null, null);

                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;

                // get user
                JObject resData = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=getMoneyOfUser", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                // A null reply is treated like "ERR".
                if (resData == null)
                {
                    return null;
                }
                string _prs = resData.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return null;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    // With data {"Money":150000,"MoneyPromotion":20000}, the two ToString results
                    // joined with ',' give "150000,20000"; callers split on the comma, so the
                    // first part is Money.
                    string _Money = resData["data"]["Money"].ToString();
                    string _MoneyPromotion = resData["data"]["MoneyPromotion"].ToString();
                    return _Money + "," + _MoneyPromotion;
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - bidJobNotify - Err:" + ex.ToString());
            }
            return null;
        }

        public List<BeanSettings> getCustomerAppVersion()
        {
            // Fetches the BeanSettings rows from the public API endpoint with an empty PAR; it
            // returns null on failure, not an empty list.
            try
            {
                List<KeyValuePair<string, string>> lstCols = new List<KeyValuePair<string, string>>();

                PAR intiData = new PAR();

                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;

                JObject res = GetJsonDataFromAPI(_url + "/ApiPublic.ashx?func=get&bname=BeanSettings", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    return null;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return null;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    // "data" must be a JSON array for ToObject to build the list; any other shape
                    // throws into the catch, which returns null.
                    List<BeanSettings> res2 = res["data"].ToObject<List<BeanSettings>>();
                    return res2;
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - providerUser - getCustomerAppVersion - Err:" + ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// change user info
        /// </summary>
        public bool ChangeUserInfo(String _beanuser, List<string> lstCols)
        {
            // Takes the user already serialized as a JSON string and sends it unchanged, so the
            // caller decides its date format. lstCols names the fields to update and is sent as a
            // JSON array under "cols". Returns true only on "SUCCESS".
            try
            {
                List<KeyValuePair<string, string>> _lstCols = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();

                // request
                lstData.Add(new KeyValuePair<string, string>("data", _beanuser));


                // A column list ["A","B"] is posted as the text ["A","B"] under "cols".
                lstData.Add(new KeyValuePair<string, string>("cols", JsonConvert.SerializeObject(lstCols)));
                PAR intiData = new PAR(null, lstData, null);

                // url
                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;

                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=updateInfo", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    return false;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return false;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - changePassword - Err:" + ex.ToString());
            }
            return false;

        }

        /// <summary>
        /// confirm otp
        /// </summary>
        public BeanUser CustomerConfirmOTP(BeanUser user, string IsLogin)
        {
            // Posts the user with the OTP details, together with the IsLogin flag as a PAR column
            // and three login fields, and returns the BeanUser the server sends back on "SUCCESS",
            // or null otherwise.
            try
            {

                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                List<KeyValuePair<string, string>> _lstCols = new List<KeyValuePair<string, string>>();
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                BeanUser _user = new BeanUser();
                _lstCols.Add(new KeyValuePair<string, string>("IsLogin", IsLogin));
                // request
                string dateString = JsonConvert.SerializeObject(user, jsonSetting);
                lstData.Add(new KeyValuePair<string, string>("data", dateString));
                // deviceInfo comes from the stored settings, while loginType and userTypeLogin are
                // always sent as "1".
                lstData.Add(new KeyValuePair<string, string>("deviceInfo", CmmVariable.sysConfig.DeviceInfo));
                lstData.Add(new KeyValuePair<string, string>("loginType", "1"));
                lstData.Add(new KeyValuePair<string, string>("userTypeLogin", "1"));
                PAR intiData = new PAR(_lstCols, lstData, null);

                // url
                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=CusConfirmOTP", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    return null;
                }
                string _prs = res.Value<string>("status");
                // "data" is mapped before the status is checked, so the user is built even for an
                // "ERR" reply. The method still returns null there, and a "data" that cannot be
                // mapped throws into the catch, which also returns null.
                _user = res["data"].ToObject<BeanUser>();
                if (_prs.Equals("ERR"))
                {
                    return null;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    return _user;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - changePassword - Err:" + ex.ToString());
            }
            return null;
        }

        public string GetMyCateServices()
        {
            // Returns the reply's "data" as raw JSON text for the caller to parse, or null when
            // the reply is missing, is "ERR", has another status or a call throws.
            try
            {
                PAR intiData = new PAR();

                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=GetMyCateServices", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    return null;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return null;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    string data = res["data"].ToString();
                    return data;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - changePassword - Err:" + ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Returns the income items for one day and adds their totals onto the caller's income and
        /// chager values. The ref values are added to, not reset, so callers must pass zeros to get
        /// the totals for that day alone.
        /// </summary>
        public List<BeanIncomeItem> GetIncome(DateTime dt, ref long income, ref long chager)
        {
            // Created up front so that a null reply, "ERR" or an exception before the list is
            // replaced gives back an empty list rather than null.
            List<BeanIncomeItem> lstitem = new List<BeanIncomeItem>();
            try
            {
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                lstData.Add(new KeyValuePair<string, string>("func", "income"));
                // The '/' in a .NET custom format stands for the current culture's date separator,
                // so the text sent follows that culture; in a culture that uses '/', 5 March 2024
                // becomes "2024/03/05".
                lstData.Add(new KeyValuePair<string, string>("getDate", dt.ToString("yyyy/MM/dd")));
                // Here the function name and date pairs go into PAR's first argument, and the
                // request path comes from BeanIncomeItem.GetServerUrl rather than a fixed
                // ApiUser.ashx path.
                PAR intiData = new PAR(lstData, null);
                BeanIncomeItem item = new BeanIncomeItem();


                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                JObject res = GetJsonDataFromAPI(_url + item.GetServerUrl(), ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    return lstitem;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return lstitem;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    // The items are read from "data.ListData", not from "data" itself.
                    lstitem = res["data"]["ListData"].ToObject<List<BeanIncomeItem>>();
                    if (lstitem.Count > 0)
                    {
                        foreach (var dataElement in lstitem)
                        {
                            // Each item adds PriceMaterial + PriceService + WorkerPriceBonus to
                            // income; for two items of 100 + 200 + 50 and 0 + 300 + 0, income
                            // starting at 0 ends at 650.
                            income = income + (dataElement.PriceMaterial + dataElement.PriceService + dataElement.WorkerPriceBonus);
                            // FeeCharge is nullable, and GetValueOrDefault makes a null fee count
                            // as 0 in chager.
                            chager = chager + dataElement.FeeCharge.GetValueOrDefault();
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderUser - GetImcome - Err:" + ex.ToString());
            }
            return lstitem;
        }

        public bool SignOut()
        {
            // Posts an empty PAR to the sign-out endpoint and returns true only when the server
            // answers "SUCCESS". This method changes no local settings.
            try
            {

                PAR intiData = new PAR();

                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=signout", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    return false;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return false;
                }

                if (_prs.Equals("SUCCESS"))
                {
                    return true;
                }
                return false;

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - changePassword - Err:" + ex.ToString());
            }
            return false;
        }

        public List<BeanUser> GetWorkersRoundLocation(BeanOrder order)
        {

            // Returned as is for an unknown status or after a caught exception, so callers can get
            // an empty list as well as null.
            List<BeanUser> lstuser = new List<BeanUser>();
            try
            {
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                List<KeyValuePair<string, string>> lstCols = new List<KeyValuePair<string, string>>();
                string lstDateString = JsonConvert.SerializeObject(order, jsonSetting);
                // The order is serialized with ISO dates under "data", which the server uses to
                // find workers around its location.
                lstCols.Add(new KeyValuePair<string, string>("data", lstDateString));
                PAR intiData = new PAR(null, lstCols, null);
                BeanIncomeItem item = new BeanIncomeItem();

                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                // busyType=-1 is always sent in the query string; callers cannot set it.
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=GetWorkersRoundLocation&busyType=-1", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    // A null reply or "ERR" gives null, unlike the empty list returned after an
                    // exception.
                    return null;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return null;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    lstuser = res["data"].ToObject<List<BeanUser>>();

                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GetWorkersRoundLocation  - Err:" + ex.ToString());
            }
            return lstuser;
        }

        public List<BeanUser> GetUsersInfo(List<string> lstUser)
        {

            // Returns the users for the given id list, or null on a missing reply, "ERR" or an
            // exception. An unknown status returns the empty list created here.
            List<BeanUser> lstuser = new List<BeanUser>();
            try
            {
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                // The ids are sent as a JSON string array under "luser", so ["1","2"] is posted as
                // that text.
                string dateString = JsonConvert.SerializeObject(lstUser);
                lstData.Add(new KeyValuePair<string, string>("luser", dateString));
                PAR intiData = new PAR(null, lstData, null);
                BeanUser user1 = new BeanUser();

                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;

                // This call passes true as the last argument to GetJsonDataFromAPI, where every
                // other method in the class passes false.
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=getUsersInfo", ref CmmVariable.M_AuthenticatedHttpClient, intiData, true);
                if (res == null)
                {
                    return null;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("SUCCESS"))
                {
                    lstuser = res["data"].ToObject<List<BeanUser>>();

                }
                else if (_prs.Equals("ERR"))
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderUser - GetUsersInfo - Err:" + ex.ToString());
                // Unlike GetWorkersRoundLocation, an exception here returns null rather than the
                // list built so far.
                return null;
            }
            return lstuser;
        }

        /// <summary>
        /// Get worker cate services by user
        /// </summary>
        public List<BeanServiceCategory> GetWorkerCateServicesbyUser(BeanUser _user)
        {
            // Sends the user as ISO-dated JSON and returns the service categories from "data". It
            // returns null on a null reply, "ERR" or an exception, and an empty list for any other
            // status.
            try
            {
                List<BeanServiceCategory> lstData = new List<BeanServiceCategory>();

                string _url = CmmVariable.sysConfig.Domain;
                // init parsm server

                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                List<KeyValuePair<string, string>> lstData1 = new List<KeyValuePair<string, string>>();

                string dateString = JsonConvert.SerializeObject(_user, jsonSetting);
                lstData1.Add(new KeyValuePair<string, string>("data", dateString));
                PAR intiData = new PAR(null, lstData1, null);
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                // get post server
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=GetWorkerCateServices", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                // validate client
                if (res == null)
                {
                    return null;
                }

                // get status
                string status = res.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return null;
                }
                if (status.Equals("SUCCESS"))
                {
                    // activity funcs
                    lstData = res["data"].ToObject<List<BeanServiceCategory>>();
                }
                // Reached for "SUCCESS" and for any unknown status; in the second case the list is
                // still empty.
                return lstData;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - GetCateServicesbyUser - Err:" + ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// add worker favourite.
        /// </summary>
        public bool AddWorkerFavourite(BeanFavorite favorite)
        {
            // Registers the favourite on the server and, only after "SUCCESS", marks the same
            // object as not deleted in the local database and refreshes local data. Returns false
            // for every other outcome.
            try
            {
                string _url = CmmVariable.sysConfig.Domain;
                // init parsm server

                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();

                string dateString = JsonConvert.SerializeObject(favorite, jsonSetting);
                lstData.Add(new KeyValuePair<string, string>("data", dateString));
                PAR intiData = new PAR(null, lstData, null);
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                // get post server
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=AddWorkerFavourite", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                // validate client
                if (res == null)
                {
                    return false;
                }

                // get status
                string status = res.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return false;
                }
                if (status.Equals("SUCCESS"))
                {
                    // The local write is made only after the server accepts the change, so a
                    // failed call leaves the local row as it was; the second argument true tells
                    // sqlite-net to store DateTime values as ticks.
                    SQLiteConnection conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    try
                    {
                        // This sets FlgDel on the caller's own object before it is written, so the
                        // caller sees the change too.
                        favorite.FlgDel = false;
                        // sqlite-net's Update matches the row by primary key and does not insert
                        // one, so a favourite without a local row is left unsaved here.
                        conn.Update(favorite);
                    }
                    finally
                    {
                        // Closing in finally releases the connection even if Update throws; that
                        // exception then goes to the outer catch and the method returns false.
                        conn.Close();
                    }
                    // Runs after the connection is closed; any exception it throws is caught and
                    // turns the result into false, even though the server and local writes already
                    // happened.
                    UpdateMasterData<BeanFavorite>(null, true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - GetCateServicesbyUser - Err:" + ex.ToString());
            }
            return false;
        }

        public bool RemoveWokerFavourite(BeanFavorite favorite)
        {
            // Removes the favourite on the server and, on "SUCCESS", sets FlgDel to true on the
            // object and updates the local row. Unlike AddWorkerFavourite, it does not call
            // UpdateMasterData afterwards.
            try
            {
                string _url = CmmVariable.sysConfig.Domain;
                // init parsm server

                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();

                string dateString = JsonConvert.SerializeObject(favorite, jsonSetting);
                lstData.Add(new KeyValuePair<string, string>("data", dateString));
                PAR intiData = new PAR(null, lstData, null);
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                // get post server
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=RemoveWokerFavourite", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                // validate client
                if (res == null)
                {
                    return false;
                }

                // get status
                string status = res.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return false;
                }
                if (status.Equals("SUCCESS"))
                {
                    SQLiteConnection conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    try
                    {
                        // The local row is kept and only flagged as deleted, so local reads must
                        // filter on FlgDel.
                        favorite.FlgDel = true;
                        conn.Update(favorite);
                    }
                    finally
                    {
                        conn.Close();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - GetCateServicesbyUser - Err:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Get list of worker's favorites
        /// </summary>
        public bool GetWorkerFavourites()
        {
            // Calls the favourites endpoint and reports only whether it returned "SUCCESS"; the
            // favourites in the reply are not read or stored by this method.
            try
            {
                List<BeanFavorite> lstFavorites = new List<BeanFavorite>();
                PAR intiData = new PAR();

                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=GetWorkerFavourites", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    return false;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return false;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderUser - GetWorkerFavourites - Err:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// evaluate worker
        /// </summary>
        public float EvaluateWorker(BeanOrder _order)
        {
            // Returns the point score the server sends back for the evaluation, or 0 on any
            // failure, including a caught exception.
            float point = 0f;
            try
            {
                BeanOrder order = new BeanOrder();
                // The order is copied into a new BeanOrder by CmmFunction.MapData, and that copy
                // is both what is sent and what is written to SQLite afterwards.
                CmmFunction.MapData(_order, order, null, true);

                string _url = CmmVariable.sysConfig.Domain;
                // init parsm server
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                string dateString = JsonConvert.SerializeObject(order, jsonSetting);
                lstData.Add(new KeyValuePair<string, string>("data", dateString));
                PAR intiData = new PAR(null, lstData, null);
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                // get post server
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=evaluateworker", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                // validate client
                if (res == null)
                {
                    return point;
                }

                // get status
                string status = res.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return point;
                }
                if (status.Equals("SUCCESS"))
                {
                    // float.Parse uses the current culture, so the "data" text must use that
                    // culture's decimal separator; a parse failure goes to the catch, skips the
                    // local update and returns 0.
                    point = float.Parse(res["data"].ToString());
                    // update to local
                    SQLiteConnection conn = new SQLiteConnection(CmmVariable.M_DataPath, true);
                    try
                    {
                        // Updates the local row of the copied order, matched by its primary key,
                        // only after the server returned a parsable score.
                        conn.Update(order);
                    }
                    finally
                    {
                        conn.Close();
                    }
                    return point;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - changePassword - Err:" + ex.ToString());
            }
            return point;
        }

        /// <summary>
        /// request otp
        /// </summary>
        public bool RequestOTP(BeanUser user)
        {
            // Asks the server to send an OTP for the user serialized under "data"; true means only
            // that the server answered "SUCCESS".
            try
            {

                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                string dateString = JsonConvert.SerializeObject(user, jsonSetting);
                lstData.Add(new KeyValuePair<string, string>("data", dateString));
                PAR intiData = new PAR(null, lstData, null);
                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=RequestOTP", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    return false;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return false;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - changePassword - Err:" + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// change password
        /// </summary>
        public bool ChangePassOTP(BeanUser user)
        {
            // Posts the user under "data" to the ChangePassword endpoint and returns true only on
            // "SUCCESS"; this method changes no local state.
            try
            {
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };
                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                string dateString = JsonConvert.SerializeObject(user, jsonSetting);
                lstData.Add(new KeyValuePair<string, string>("data", dateString));
                PAR intiData = new PAR(null, lstData, null);
                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;
                JObject res = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=ChangePassword", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (res == null)
                {
                    return false;
                }
                string _prs = res.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return false;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    return true;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderOrder - changePassword - Err:" + ex.ToString());
            }
            return false;

        }

        public string MobileAutoLoginWeb(BeanOrder order = null)
        {
            // Returns the "data" text of the reply, which holds the web URL for this user, or null
            // on any failure. The order is optional.
            try
            {
                // request
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings
                {
                    DateFormatHandling = DateFormatHandling.IsoDateFormat
                };

                List<KeyValuePair<string, string>> lstData = new List<KeyValuePair<string, string>>();
                // The order is sent under "odv" only when one is given; without one, the request
                // carries an empty data list.
                if (order != null)
                {
                    string dateString = JsonConvert.SerializeObject(order, jsonSetting);
                    lstData.Add(new KeyValuePair<string, string>("odv", dateString));
                }

                PAR intiData = new PAR(null, lstData, null);

                // create acction link
                string _url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    _url = _url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;
                }
                _url += CmmVariable.M_ApiPath;

                // get json data from api
                JObject resData = GetJsonDataFromAPI(_url + "/ApiUser.ashx?func=mobileAutoLoginWeb", ref CmmVariable.M_AuthenticatedHttpClient, intiData, false);
                if (resData == null)
                {
                    return null;
                }
                string _prs = resData.Value<string>("status");
                if (_prs.Equals("ERR"))
                {
                    return null;
                }
                if (_prs.Equals("SUCCESS"))
                {
                    // ToString on a JSON string token gives its raw value without quotes, which
                    // the caller uses as the URL.
                    string url = resData["data"].ToString();
                    return url;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - ProviderUser - MobileAutoLoginWeb - Err:" + ex.ToString());
            }
            return null;
        }
    }
}
