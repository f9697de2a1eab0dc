/*
 * Fetches the home-screen advertisement slides from the web service as a list of
 * BeanAdvertisement. getAdvertisement builds the endpoint from the shared configuration's domain,
 * optional subsite and API path. It then calls GetJsonDataFromAPI from ProviderBase, passing the
 * shared authenticated client by reference. A SUCCESS status returns the data array, while every
 * other outcome returns null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Alnefen.Bean;
using Alnefen.Class;
using System;
using System.Collections.Generic;

namespace Alnefen.DataProvider
{
    public class ProviderAdvertisement : ProviderBase
    {
        public List<BeanAdvertisement> getAdvertisement()
        {
            try
            {
                List<BeanAdvertisement> returndata = new List<BeanAdvertisement>();
                List<System.Collections.Generic.KeyValuePair<string, string>> getData = new List<System.Collections.Generic.KeyValuePair<string, string>>();
                var settings = new JsonSerializerSettings { DateFormatHandling = DateFormatHandling.MicrosoftDateFormat };
                List<System.Collections.Generic.KeyValuePair<string, string>> files = new List<System.Collections.Generic.KeyValuePair<string, string>>();

                PAR Api_Data = new PAR(null, null, null);
                string api_url = CmmVariable.sysConfig.Domain;
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                {
                    // Trailing slashes are trimmed so the join has exactly one slash, e.g. domain
                    // "host/" with subsite "site" gives "host/site".
                    api_url = api_url.TrimEnd(new char[] { '/' }) + "/" + CmmVariable.sysConfig.Subsite;//api下面會增加一層
                }
                // No separator is added here, so any slash comes from M_ApiPath itself.
                api_url = api_url + CmmVariable.M_ApiPath;
                JObject jsonResponse = GetJsonDataFromAPI(api_url + "/ApiPublic.ashx?func=getAdvertisment&amb=1&aname=MobileHomeSlides", ref CmmVariable.M_AuthenticatedHttpClient, Api_Data, false);
                if (jsonResponse == null)
                    return null;
                string status = jsonResponse.Value<string>("status");
                if (status.Equals("ERR"))
                {
                    return null;
                }
                if (status.Equals("SUCCESS"))
                {
                    returndata = jsonResponse["data"].ToObject<List<BeanAdvertisement>>();
                    return returndata;
                }
                // A status other than ERR or SUCCESS also returns null.
                return null;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and returned as null, so callers see them the same way as
                // an ERR status.
                Console.WriteLine("Error - GetListWorker - Err:" + ex.ToString());
                return null;
            }
        }
    }
}
