/*
 * App-wide paths, formats and session state. The paths are relative names that MainActivity
 * prefixes with the app's files folder; M_Domain is set by the app from its settings file.
 */
using System.Net.Http;

namespace Alnefen.Class
{
    public static class CmmVariable
    {
        /// <summary>
        /// Shared session client used for the language download and avatar downloads.
        /// </summary>
        public static HttpClient M_AuthenticatedHttpClient;
        /// <summary>
        /// Fallback used by ConfigVariable.Domain whenever the config has no domain of its own.
        /// </summary>
        public static string M_Domain = "";
        public static ConfigVariable sysConfig = new ConfigVariable();

        /// <summary>
        /// Inserted between the domain (and subsite) and the handler name when ProviderAppLang
        /// builds its URL.
        /// </summary>
        public static string M_ApiPath = "";
        public static string M_ApiLogin = "/ApiLogin.ashx";
        /// <summary>
        /// Raised by each Login with loginType 2 and reset to 0 by any other successful login.
        /// </summary>
        public static int M_AutoReLoginNum = 0;
        public static int M_AutoReLoginNumMax = 3;
        public static int M_DelayGetDataTime = 5;

        /// <summary>
        /// Relative names for the database, settings, language and log files.
        /// </summary>
        public static string M_DataPath = "Alnefen.db3";
        public static string M_settingFileName = "config.json";
        public static string M_DataLangPath = "lang.json";
        public static string M_LogPath = "Alnefen.log";
        public static string M_Avatar = "avatar.jpg";
        public static string M_AvatarCus = "avatarCus.jpg";
        public static string M_Folder_Avatar = "Avatar";
        public static string M_Folder_Advertise = "Advertise";
        public static string M_Folder_imgService = "imgService";
        public static string M_Folder_imgServiceCategory = "imgServiceCategory";

        /// <summary>
        /// Month-first and day-first date patterns. The time patterns are the same 24-hour format
        /// in both.
        /// </summary>
        public static string M_WorkDateFormatDay = "MM/dd/yyyy";
        public static string M_WorkDateFormatDayVN = "dd/MM/yyyy";
        public static string M_WorkDateFormatTime = "HH:mm";
        public static string M_WorkDateFormatTimeVN = "HH:mm";
        public static string M_WorkDateFormatVN = "dd/MM/yyyy HH:mm";
    }
}
