// Stand-in of Java.Util (Mono.Android): locale, currency, calendar and date over System.Globalization.
using System;
using System.Globalization;

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        internal readonly CultureInfo Culture;
        public Locale(string language)
        {
            try { Culture = CultureInfo.GetCultureInfo(language.Replace('_', '-')); }
            catch (CultureNotFoundException) { Culture = CultureInfo.InvariantCulture; }
        }
        public Locale(string language, string country) : this(language + "-" + country) { }
        /// <summary>
        /// Starts as vi-VN here, whereas on Android it follows the device's language setting.
        /// </summary>
        public static Locale Default { get; set; } = new Locale("vi-VN");
        public override string ToString() => Culture.Name.Replace('-', '_');
    }

    public class Currency : Java.Lang.Object
    {
        readonly string code;
        Currency(string code) { this.code = code; }
        public static Currency GetInstance(string currencyCode) => new Currency(currencyCode ?? throw new ArgumentNullException(nameof(currencyCode)));
        public string GetSymbol(Locale locale)
        {
            try
            {
                var region = new RegionInfo((locale ?? Locale.Default).Culture.Name);
                // A symbol comes only when the locale's region uses this currency, else the code
                // itself; Java can also give localized symbols of foreign currencies.
                if (region.ISOCurrencySymbol == code) return region.CurrencySymbol;
            }
            catch (ArgumentException) { }
            return code;
        }
    }

    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        DayOfMonth = 5,
        HourOfDay = 11,
        Minute = 12,
        Second = 13
    }

    public class Calendar : Java.Lang.Object
    {
        readonly DateTime time;
        Calendar(DateTime time) { this.time = time; }
        public static Calendar Instance => new Calendar(DateTime.Now);
        public int Get(CalendarField field)
        {
            switch (field)
            {
                case CalendarField.Year: return time.Year;
                case CalendarField.Month: return time.Month - 1;
                case CalendarField.DayOfMonth: return time.Day;
                case CalendarField.HourOfDay: return time.Hour;
                case CalendarField.Minute: return time.Minute;
                case CalendarField.Second: return time.Second;
            }
            throw new ArgumentException("field");
        }
    }

    public class Date : Java.Lang.Object
    {
        public Date() { Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        public long Time { get; set; }
    }
}
