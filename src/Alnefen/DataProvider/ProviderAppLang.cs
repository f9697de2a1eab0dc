/*
 * Fetches the UI strings of one language from the server and stores them where
 * CmmFunction.getTitle reads them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Alnefen.Class;

namespace Alnefen.DataProvider
{
    public class ProviderAppLang : ProviderBase
    {
        /// <summary>flgChkUpdate: merge into the stored strings instead of replacing them; flgSendEvent: raise CmmEvent.UpdateLangComplete.</summary>
        public bool updateLangData(string langCode, bool flgChkUpdate, bool flgSendEvent)
        {
            // Stays false unless the server answers "SUCCESS" and the strings are stored.
            bool result = false;
            try
            {
                string url = CmmVariable.sysConfig.Domain;
                // The subsite is joined with exactly one slash: a domain ending in "/" loses it
                // before "/" + Subsite is added. With no subsite, the domain is used unchanged.
                if (!string.IsNullOrEmpty(CmmVariable.sysConfig.Subsite))
                    url = url.TrimEnd('/') + "/" + CmmVariable.sysConfig.Subsite;
                List<KeyValuePair<string, string>> lstGet = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("func", "getLangData"),
                    new KeyValuePair<string, string>("lang", langCode)
                };
                // The session client is passed by ref, so this call can assign a different client
                // to M_AuthenticatedHttpClient.
                JObject json = GetJsonDataFromAPI(url + CmmVariable.M_ApiPath + "/ApiPublic.ashx", ref CmmVariable.M_AuthenticatedHttpClient, new PAR(lstGet), false);
                if (json != null && json.Value<string>("status") == "SUCCESS")
                {
                    // flgChkUpdate merges the new strings into the stored ones; without it, the
                    // language's stored strings are replaced.
                    CmmFunction.saveLangData(langCode, json["data"].ToObject<Dictionary<string, string>>(), flgChkUpdate);
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and result stays false.
                ex.logErr("ProviderAppLang - updateLangData", langCode);
            }
            // The event fires on failure too, carrying the result and the language code.
            if (flgSendEvent)
                CmmEvent.UpdateLangComplete_Performence(null, new CmmEvent.UpdateEventArgs(result, langCode));
            return result;
        }
    }
}
