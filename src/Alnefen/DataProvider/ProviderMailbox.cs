/*
 * Manages mailbox items on the client side. Each method reaches the server's ApiMailbox.ashx
 * handler through GetJsonDataFromAPI from ProviderBase, using the shared authenticated HttpClient.
 * Successful results are copied into the local SQLite database at CmmVariable.M_DataPath only
 * after the server accepts the request. Every method reports failure as false and logs exceptions
 * to the console instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alnefen.Class;
using SQLite;
using Alnefen.Bean;

namespace Alnefen.DataProvider
{
    public class ProviderMailbox : ProviderBase
    {




        public bool SendMail(BeanMailbox email)
        {
            try
            {
                List<KeyValuePair<String, String>> content = new List<KeyValuePair<string, string>>();
                // The whole mail object is serialized to JSON and posted as the single form field
                // data, while func=send travels as a URL parameter.
                string data = JsonConvert.SerializeObject(email);




                List<KeyValuePair<String, String>> urlpara = new List<KeyValuePair<string, string>>();
                urlpara.Add(new KeyValuePair<String, String>("func", "send"));
                

                content.Add(new KeyValuePair<String, String>("data", data));
                PAR par = new PAR(urlpara, content, null);


                JObject json = new JObject();

                Type objType = typeof(BeanMailbox);
                BeanBase obj = (BeanBase)Activator.CreateInstance(objType);

                var domain = CmmVariable.sysConfig.Domain;
                // Subsite is appended after trimming trailing slashes from Domain, so Domain d/
                // with Subsite s gives d/s. Without a Subsite, Domain is used unchanged before
                // M_ApiPath is added.
                if (!String.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    domain = domain.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                domain = domain + CmmVariable.M_ApiPath;

                // The client is passed by ref, so this call may replace
                // CmmVariable.M_AuthenticatedHttpClient itself.
                json = this.GetJsonDataFromAPI(domain + "/ApiMailbox.ashx", ref CmmVariable.M_AuthenticatedHttpClient, par, true);


                if (json == null)
                {
                    return false;
                }

                //ステータス確認
                var status = json.Value<String>("status");

                // Equals is case-sensitive here, so any status other than exactly SUCCESS counts
                // as failure.
                if (status == null || !status.Equals("SUCCESS"))
                {
                    return false;
                }

                // 本体部分取得
                BeanMailbox mailResult = json["data"].ToObject<BeanMailbox>();
                // The row stored locally is the server's returned copy, not the argument. If the
                // response has no data property, ToObject is called on null, and the catch below
                // turns the exception into false.
                if (mailResult == null)
                {
                    return false;
                }

                using (var cmd = new SQLiteConnection(CmmVariable.M_DataPath, true))
                {
                    cmd.Insert(mailResult);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - PrividerMailbox - SendMail -Err:" + ex.ToString());
            }

            return false;

        }




        public bool SetMailIsReaded(BeanMailbox email)
        {
            try
            {
                List<KeyValuePair<String, String>> content = new List<KeyValuePair<string, string>>();
                string data = JsonConvert.SerializeObject(email);




                List<KeyValuePair<String, String>> urlpara = new List<KeyValuePair<string, string>>();
                urlpara.Add(new KeyValuePair<String, String>("func", "readed"));
                // Only the mail ID identifies the item on the server; no form content is sent with
                // this request.
                urlpara.Add(new KeyValuePair<String, String>("rid", email.ID.ToString()));
                PAR par = new PAR(urlpara, null, null);


                JObject json = new JObject();

                Type objType = typeof(BeanMailbox);
                BeanBase obj = (BeanBase)Activator.CreateInstance(objType);

                var domain = CmmVariable.sysConfig.Domain;
                if (!String.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    domain = domain.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                }
                domain = domain + CmmVariable.M_ApiPath;
                json = this.GetJsonDataFromAPI(domain + "/ApiMailbox.ashx", ref CmmVariable.M_AuthenticatedHttpClient, par, true);


                if (json == null)
                {
                    return false;
                }

                //ステータス確認
                var status = json.Value<String>("status");

                if (status == null || !status.Equals("SUCCESS"))
                {
                    return false;
                }



                using (var cmd = new SQLiteConnection(CmmVariable.M_DataPath, true))
                {
                    // Update matches the row by primary key and writes the caller's object as it
                    // stands, so the local row gets whatever values email holds at the time of the
                    // call; the response body is not read.
                    cmd.Update(email);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - PrividerMailbox - SendMail -Err:" + ex.ToString());
            }

            return false;

        }





        public bool getNewMail()
        {
            bool ret = true;

            try
            {
                TableQuery<BeanMailbox> listCount = null;
                if (ret)
                {
                    // The result is whatever UpdateMasterData in ProviderBase reports for
                    // BeanMailbox, and an exception from it becomes false.
                    ret = this.UpdateMasterData<BeanMailbox>(null, true, 1000, false, false);
                    if (!ret)
                    {
                        return ret;
                    }
                }
               


            }
            catch (Exception ex)
            {
                Console.WriteLine("Error - GetListWorker  - Err:" + ex.ToString());
                ret = false;
            }

            return ret;
        }







    }

}
