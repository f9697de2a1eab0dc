/*
 * Shared helpers: login and the HTTP client, settings and language strings, the local database,
 * reflection over beans, and the text and number rules the screens use.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using Alnefen.Bean;
using Alnefen.DataProvider;

namespace Alnefen.Class
{
    public static class CmmFunction
    {
        /// <summary>
        /// One lock shared by the settings file, the language cache and its file, and the log file,
        /// so writes from different threads do not interleave.
        /// </summary>
        private static readonly object m_Lock = new object();
        /// <summary>
        /// Path that m_LangData was loaded from. A later change to M_DataLangPath makes getLangData
        /// reload.
        /// </summary>
        private static string m_LangPath;
        /// <summary>
        /// Cached language table: language code, then key, then text. It is filled on first use and
        /// updated in place by saveLangData.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> m_LangData;

        #region Http / login
        public static HttpClient InstanceHttpClient()
        {
            // Each client gets its own cookie container, so the session cookie from a login stays
            // with the client that made it.
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), UseCookies = true }) { Timeout = TimeSpan.FromSeconds(60) };
        }

        /// <summary>Signs in; returns the client holding the session cookie, or null. Raises CmmEvent.ReloginRequest when flgRaiseEvent.</summary>
        public static HttpClient Login(string url, string userName, string pass, bool flgRaiseEvent, int loginType)
        {
            // A fresh client for every attempt; only a successful one is handed back with its
            // cookie.
            HttpClient client = InstanceHttpClient();
            // The arguments start as a failure with ErrCode "-1". They stay that way when the call
            // throws, returns nothing, or answers without a "mess" object.
            CmmEvent.LoginEventArgs args = new CmmEvent.LoginEventArgs(false, userName, pass, null, "-1");
            try
            {
                // A loginType of 2 is counted before the request, so failed attempts add to
                // M_AutoReLoginNum too.
                if (loginType == 2) CmmVariable.M_AutoReLoginNum++;
                List<KeyValuePair<string, string>> lstPost = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("userName", userName ?? ""),
                    new KeyValuePair<string, string>("password", pass ?? ""),
                    new KeyValuePair<string, string>("loginType", loginType.ToString()),
                    new KeyValuePair<string, string>("deviceInfo", CmmVariable.sysConfig?.DeviceInfo ?? "")
                };
                string res = new ProviderBase().GetStrDataFromAPI(url, client, new ProviderBase.PAR(null, lstPost));
                // An empty response gives no JSON. A body that is not JSON makes JObject.Parse
                // throw, which is handled in the catch below.
                JObject json = string.IsNullOrEmpty(res) ? null : JObject.Parse(res);
                if (json != null && json.Value<string>("status") == "SUCCESS")
                {
                    args.UserInfo = json["data"].ToObject<BeanUser>();
                    // Success also needs a non-null "data" user; a "SUCCESS" status without one
                    // still returns null.
                    args.IsSuccess = args.UserInfo != null;
                    args.ErrCode = "";
                    // Any successful login whose loginType is not 2 clears the counter; a
                    // loginType 2 success leaves it as it is.
                    if (loginType != 2) CmmVariable.M_AutoReLoginNum = 0;
                }
                else if (json != null && json["mess"] is JObject mess)
                {
                    // The server's error key replaces "-1", so listeners can tell a rejected login
                    // from a failed request.
                    args.ErrCode = mess.Value<string>("Key");
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller sees only the null result and
                // the event.
                ex.logErr("CmmFunction - Login");
            }
            // The event fires on failure as well, carrying the outcome in args.
            if (flgRaiseEvent)
                CmmEvent.ReloginRequest_Performence(null, args);
            return args.IsSuccess ? client : null;
        }
        #endregion

        #region Settings / language / database
        public static void writeSetting()
        {
            lock (m_Lock)
            {
                // Overwrites the whole file with the current sysConfig; Domain is left out because
                // it is marked JsonIgnore.
                File.WriteAllText(CmmVariable.M_settingFileName, JsonConvert.SerializeObject(CmmVariable.sysConfig));
            }
        }

        public static void readSetting()
        {
            lock (m_Lock)
            {
                // With no file, the sysConfig already in memory is kept.
                if (File.Exists(CmmVariable.M_settingFileName))
                    CmmVariable.sysConfig = JsonConvert.DeserializeObject<ConfigVariable>(File.ReadAllText(CmmVariable.M_settingFileName));
                // A file whose JSON is null also ends here, replaced by a default config.
                if (CmmVariable.sysConfig == null)
                    CmmVariable.sysConfig = new ConfigVariable();
            }
        }

        /// <summary>The UI text stored for key in the chosen language (sysConfig.LangCode), else defaultText.</summary>
        public static string getTitle(string key, string defaultText = "")
        {
            try
            {
                lock (m_Lock)
                {
                    Dictionary<string, string> lang;
                    string value;
                    // A null key, an unknown language (a null LangCode is looked up as ""), a
                    // missing key or an empty stored text all give defaultText.
                    if (key != null && getLangData().TryGetValue(CmmVariable.sysConfig.LangCode ?? "", out lang)
                        && lang.TryGetValue(key, out value) && !string.IsNullOrEmpty(value))
                        return value;
                }
            }
            catch (Exception ex)
            {
                // For example, an unreadable language file or a null sysConfig is logged, and the
                // default is returned.
                ex.logErr("CmmFunction - getTitle", key);
            }
            return defaultText;
        }

        /// <summary>Stores the strings of one language in M_DataLangPath (merged into the stored ones, or replacing them).</summary>
        internal static void saveLangData(string langCode, Dictionary<string, string> data, bool flgMerge)
        {
            lock (m_Lock)
            {
                Dictionary<string, Dictionary<string, string>> all = getLangData();
                Dictionary<string, string> old;
                // Merging overwrites matching keys and keeps the rest: stored {a:1, b:2} merged
                // with {b:3, c:4} gives {a:1, b:3, c:4}, while replacing gives {b:3, c:4}.
                if (flgMerge && all.TryGetValue(langCode, out old))
                    foreach (KeyValuePair<string, string> item in data) old[item.Key] = item.Value;
                else
                    all[langCode] = data;
                // The file holds every language, so the whole table is rewritten even when only
                // one language changed.
                File.WriteAllText(CmmVariable.M_DataLangPath, JsonConvert.SerializeObject(all));
            }
        }

        /// <summary>
        /// Takes no lock itself; every caller shown already holds m_Lock.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> getLangData()
        {
            if (m_LangData == null || m_LangPath != CmmVariable.M_DataLangPath)
            {
                m_LangPath = CmmVariable.M_DataLangPath;
                m_LangData = File.Exists(m_LangPath) ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(m_LangPath)) : null;
                // A missing file or a null JSON body leaves an empty table, so lookups fall back
                // to defaults instead of failing.
                if (m_LangData == null) m_LangData = new Dictionary<string, Dictionary<string, string>>();
            }
            return m_LangData;
        }

        /// <summary>Creates the table of every stored bean (each class in Alnefen.Bean with a [PrimaryKey]).</summary>
        public static void instanceDB(string dbPath)
        {
            using (SQLiteConnection con = new SQLiteConnection(dbPath, true))
            {
                // Stored beans are the non-abstract classes in the bean namespace that have a
                // [PrimaryKey] property. BeanActionCategory qualifies; BeanFile (no key) and enums
                // do not.
                foreach (Type t in typeof(BeanBase).Assembly.GetTypes().Where(i => i.IsClass && !i.IsAbstract && i.Namespace == typeof(BeanBase).Namespace && BeanBase.getPriKey(i).Count > 0))
                    con.CreateTable(t);
            }
        }

        /// <summary>The VALUE of a BeanSettings row, or null.</summary>
        public static string getAppSetting(string key)
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(CmmVariable.M_DataPath, true))
                {
                    // The key is passed as a query parameter. When several rows match, the first
                    // VALUE is used, and no row gives null.
                    return con.Query<BeanSettings>("SELECT * FROM BeanSettings WHERE KEY = ?", key).Select(i => i.VALUE).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // A failure, such as the table not existing yet, is logged and reads as null.
                ex.logErr("CmmFunction - getAppSetting", key);
            }
            return null;
        }

        public static void logErr(this Exception ex, string where, string extra = "")
        {
            // Each entry has a local timestamp, the caller's label, the extra text and the full
            // exception text.
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + where + " " + extra + ": " + ex;
            Console.WriteLine(line);
            try
            {
                // A failure to append is swallowed, so logging from inside a catch cannot raise a
                // new exception.
                lock (m_Lock) { File.AppendAllText(CmmVariable.M_LogPath, line + Environment.NewLine); }
            }
            catch (Exception) { }
        }
        #endregion

        #region Reflection
        public static List<string> getPriKey(this Type t)
        {
            return BeanBase.getPriKey(t);
        }

        public static List<string> getLstProName(this Type t, Type attributeType)
        {
            return BeanBase.getLstProName(t, attributeType);
        }

        public static PropertyInfo GetProperty(this object obj, string propName)
        {
            // Exact, case-sensitive match over the public properties; the first match wins and
            // null means none.
            return obj.GetType().GetProperties().FirstOrDefault(p => p.Name == propName);
        }

        public static object getPropertyValue(this object obj, PropertyInfo p)
        {
            return p.GetValue(obj);
        }

        public static object getPropertyValueByName(this object obj, string propName)
        {
            PropertyInfo p = obj.GetProperty(propName);
            // An unknown name reads as null, the same as a property whose value is null.
            return p == null ? null : p.GetValue(obj);
        }

        /// <summary>Sets a property, converting the value to its type ("" or null gives the type's empty value).</summary>
        public static void SetPropertyValue(this object obj, PropertyInfo p, object value)
        {
            p.SetValue(obj, ChangeType(value, p.PropertyType));
        }

        public static void SetPropertyValueByName(this object obj, string propName, object value)
        {
            PropertyInfo p = obj.GetProperty(propName);
            // Unknown or read-only names are ignored, so callers can pass field names a bean may
            // not have.
            if (p != null && p.CanWrite) obj.SetPropertyValue(p, value);
        }

        public static T ChangeToRealType<T>(object obj)
        {
            // Anything else goes through JSON. For example, a JObject or another bean with
            // matching property names becomes a T.
            if (obj == null || obj is T) return (T)obj;
            return JToken.FromObject(obj).ToObject<T>();
        }

        /// <summary>Copies the readable properties of src onto the same-named writable ones of dst.</summary>
        public static void MapData(object src, object dst, List<string> lstIgnore = null, bool flgSkipNull = false)
        {
            // Indexers are skipped because GetValue would need index arguments.
            foreach (PropertyInfo p in src.GetType().GetProperties().Where(i => i.CanRead && i.GetIndexParameters().Length == 0))
            {
                if (lstIgnore != null && lstIgnore.Contains(p.Name)) continue;
                PropertyInfo pDst = dst.GetProperty(p.Name);
                object value = p.GetValue(src);
                // The property is skipped when the destination has no such name, is read-only, or
                // the value is null and flgSkipNull is set.
                if (pDst == null || !pDst.CanWrite || (flgSkipNull && value == null)) continue;
                dst.SetPropertyValue(pDst, value);
            }
        }

        private static object ChangeType(object value, Type t)
        {
            Type baseType = Nullable.GetUnderlyingType(t) ?? t;
            // Empty text counts as no value except for string targets: "" becomes 0 for int, null
            // for int?, and stays "" for string.
            if (value == null || (value is string && (string)value == "" && baseType != typeof(string)))
                return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
            // Values already of the target type are kept as they are, for example a Bitmap or
            // another bean.
            if (t.IsInstanceOfType(value)) return value;
            // The invariant culture makes "1.5" parse as 1.5 whatever the device's locale.
            // Nullable targets convert to their underlying type, so "12" goes into int? as 12.
            return Convert.ChangeType(value, baseType, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Text / numbers
        /// <summary>Lowercase hex MD5 of the UTF-8 bytes.</summary>
        public static string GetMd5Hash(this string input)
        {
            // A null input hashes the same as the empty string.
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input ?? ""))).ToLowerInvariant();
        }

        /// <summary>The text of a field, never null.</summary>
        public static string getTextFromStr(this string str)
        {
            return str ?? "";
        }

        public static string removeSignVietnamese(string str)
        {
            if (string.IsNullOrEmpty(str)) return str;
            StringBuilder sb = new StringBuilder();
            // FormD splits letters from their accents and the accent marks are dropped, so "Hà
            // Nội" becomes "Ha Noi". A null or empty input is returned unchanged.
            foreach (char c in str.Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark) sb.Append(c);
            // đ and Đ have no decomposed form, so they are replaced on their own after
            // recomposing.
            return sb.ToString().Normalize(NormalizationForm.FormC).Replace('đ', 'd').Replace('Đ', 'D');
        }

        /// <summary>1234567 -> "1.234.567" + suffix (grouped with '.', which OrderService2's tip watcher strips before parsing).</summary>
        public static string formatNumberInt(long value, string suffix = "")
        {
            // The pattern groups thousands and has no decimals: 0 gives "0" and -1500 gives
            // "-1.500".
            return value.ToString("#,##0", new NumberFormatInfo { NumberGroupSeparator = "." }) + suffix;
        }

        /// <summary>Rounds to the nearest thousand (half away from zero).</summary>
        public static long RoundThousand(long value)
        {
            // Dividing as decimal keeps the fraction, so 1500 becomes 2000, 1499 becomes 1000 and
            // -1500 becomes -2000.
            return (long)Math.Round(value / 1000m, MidpointRounding.AwayFromZero) * 1000;
        }

        /// <summary>The days of a periodic order, Monday first: WeekDays bit (1 &lt;&lt; DayOfWeek), Sunday = 1 ... Saturday = 64.</summary>
        public static string calculatorPeriodic(int weekDays)
        {
            // Only "EN" gives English names; any other LangCode gives the Vietnamese ones.
            string[] names = CmmVariable.sysConfig.LangCode == "EN"
                ? new[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" }
                : new[] { "Chủ nhật", "Thứ 2", "Thứ 3", "Thứ 4", "Thứ 5", "Thứ 6", "Thứ 7" };
            List<string> days = new List<string>();
            // i % 7 turns 7 into 0, so Monday (1) comes first and Sunday comes last. For example,
            // 65 (bits 64 and 1) gives "Sat, Sun", and 0 gives "".
            for (int i = 1; i <= 7; i++)
                if ((weekDays & (1 << (i % 7))) != 0) days.Add(names[i % 7]);
            return string.Join(", ", days);
        }

        /// <summary>True when version newVer is above oldVer (dot-separated numbers, missing parts = 0).</summary>
        public static bool CheckIsNewVer(string newVer, string oldVer)
        {
            // Parts that do not parse count as 0, so "1.x" compares like "1.0".
            string[] a = (newVer ?? "").Split('.'), b = (oldVer ?? "").Split('.');
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int x, y;
                int.TryParse(i < a.Length ? a[i] : "0", out x);
                int.TryParse(i < b.Length ? b[i] : "0", out y);
                // The first differing part decides: "1.10" is newer than "1.9" because 10 > 9,
                // while "1.0" and "1" are equal and give false.
                if (x != y) return x > y;
            }
            return false;
        }
        #endregion
    }
}
