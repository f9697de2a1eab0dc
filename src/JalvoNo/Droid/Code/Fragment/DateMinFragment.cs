/*
 * Date-picker dialog for choosing a booking date. Past days are blocked in the picker, and picking
 * a day beyond the limit set by the app setting BOT1 shows a toast instead of returning the date.
 * NewInstance stores the start date in a static field, and the callback and a parent view on the
 * new instance. The parent view only supplies the Context for the toast.
 */
using System;

using Android.App;
using Android.Util;
using Android.Widget;
using Android.OS;
using Alnefen.Class;
using Android.Views;
using Android.Runtime;
using JalvoNo.Droid.Code;

namespace JalvoNo.Droid.Code.Fragment
{
    public class DateMinFragment : DialogFragment,
        DatePickerDialog.IOnDateSetListener
    {
        public static readonly string TAG =
            "X:" + typeof(DateMinFragment).Name.ToUpper();
        private Action<DateTime> _dateSelectedHandler = delegate { };
        /// <summary>
        /// Static, so the latest NewInstance call sets the start date for every instance of this
        /// dialog.
        /// </summary>
        private static DateTime _dtChoosen;
        private View parent_view;

        public static DateMinFragment NewInstance(Action<DateTime> onDateSelected, DateTime dtChoosen, View _parentView)
        {
            DateMinFragment frag = new DateMinFragment();
            _dtChoosen = dtChoosen;
            frag._dateSelectedHandler = onDateSelected;
            frag.parent_view = _parentView;
            return frag;
        }


        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            DateTime currently = DateTime.ParseExact(_dtChoosen.Date.ToString(CmmVariable.M_WorkDateFormatDay), CmmVariable.M_WorkDateFormatDay,
                     new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None);
            DatePickerDialog dialog = new DatePickerDialog(Activity, Resource.Style.DatePickerTheme, this, currently.Year, currently.Month - 1, currently.Day);
            // The lower bound is the current time minus 20 seconds, in epoch milliseconds, so
            // today stays selectable.
            dialog.DatePicker.MinDate = (long)new Java.Util.Date().Time - 20000;
            dialog.DatePicker.SetMinimumWidth(Resources.DisplayMetrics.WidthPixels - 100);
            return dialog;
        }


        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            try
            {
                // monthOfYear is zero-based, so 1 is added; the resulting date has a midnight
                // time.
                DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
                Android.Util.Log.Debug(TAG, selectedDate.ToLongDateString());
                string bot1 = CmmFunction.getAppSetting("BOT1");
                // BOT1 is read as a number of days counted from the current time. With 7, a pick
                // made at noon on the 1st allows up to the 8th, because midnight of the 8th is
                // before noon, and refuses the 9th.
                if (selectedDate > DateTime.Now.AddDays(double.Parse(bot1)))
                {
                    Toast.MakeText(parent_view.Context, CmmFunction.getTitle("CMM_TEXT_39", "Dịch vụ không đặt được trước quá 7 ngày."), ToastLength.Short).Show();
                }
                else
                {
                    // The callback runs only for dates within the limit.
                    _dateSelectedHandler(selectedDate);
                }
            }
            catch (Exception ex)
            {
                // A BOT1 value that does not parse as a number throws above, so neither the toast
                // nor the callback happens.
                Log.WriteLine(LogPriority.Error, "", ex.ToString());
            }
        }

        public long SetMaxDate()
        {
            DateTime d11 = DateTime.Now;
            DateTime d12 = d11.AddMonths(2);
            TimeSpan t12 = d12 - d11;
            int d112 = t12.Days;
            long a = (long)TimeSpan.FromDays(d112).TotalMilliseconds;
            return a;
        }

        public long SetMinDate()
        {
            long a = (long)TimeSpan.FromDays(1).TotalMilliseconds;
            return a;
        }

    }

}
