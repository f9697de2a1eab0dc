/*
 * Date-picker dialog with no date bounds. NewInstance records the start date in a static field and
 * the callback on the instance. OnCreateDialog opens the picker on that date, and OnDateSet passes
 * the chosen day to the callback.
 */
using System;
using System.Globalization;
using Android.Util;
using Android.App;
using Android.Widget;
using Android.OS;

using Alnefen.Class;

namespace JalvoNo.Droid.Code.Fragment 
{
    public class DatePickerFragment : DialogFragment,
        DatePickerDialog.IOnDateSetListener
    {
        public static readonly string TAG =
            "X:" + typeof(DatePickerFragment).Name.ToUpper();
        private Action<DateTime> _dateSelectedHandler = delegate { };
        /// <summary>
        /// Static, so the latest NewInstance call sets the start date for every instance of this
        /// dialog.
        /// </summary>
        private static DateTime _dtChoosen;

        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected, DateTime dtChoosen)
        {
            DatePickerFragment frag = new DatePickerFragment();
            _dtChoosen = dtChoosen;
            frag._dateSelectedHandler = onDateSelected;
            return frag;
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Round-trips the start date through the app's day format, so only the date parts that
            // format keeps are used.
            DateTime currently = DateTime.ParseExact(_dtChoosen.Date.ToString(CmmVariable.M_WorkDateFormatDay), CmmVariable.M_WorkDateFormatDay,
                      new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None);
            DatePickerDialog dialog = new DatePickerDialog(Activity, Resource.Style.DatePickerTheme, 
                this, currently.Year, currently.Month-1, currently.Day);

            dialog.DatePicker.SetMinimumHeight(Resources.DisplayMetrics.HeightPixels - 200);
            dialog.DatePicker.SetMinimumWidth(Resources.DisplayMetrics.WidthPixels - 100);
            return dialog;
        }


        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Adds 1 to the picker's zero-based month; the resulting date has a midnight time.
            DateTime selectedDate = new DateTime(year, monthOfYear+1, dayOfMonth); ;
            Android.Util.Log.Debug(TAG, selectedDate.ToLongDateString());
            _dateSelectedHandler(selectedDate);
        }


     
    }

}
