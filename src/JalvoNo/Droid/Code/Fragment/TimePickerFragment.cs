using Android.App;
using Android.OS;
using Java.Lang;
using Alnefen.Class;
using System;

namespace JalvoNo.Droid.Code.Fragment
{
    /// <summary>
    /// Fragment to select timer.
    /// </summary>
    public class TimePickerFragment : DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        public static readonly string TAG = $"X:{typeof(TimePickerFragment).Name.ToUpper()}";
        private static DateTime _timeChoosen;

        #region implement Xamarin context
        /// <summary>
        /// Capture the time selected from the user on TimePickerDialog.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="hourOfDay"></param>
        /// <param name="minute"></param>
        public void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute)
        {
            var ngayChon = _timeChoosen;
            var dateString = new DateTime(ngayChon.Year, ngayChon.Month, ngayChon.Day, hourOfDay, minute, 0);
            Android.Util.Log.Debug(TAG, dateString.ToString(CmmVariable.M_WorkDateFormatTime));

            //Notify the user the time selected.
            _timeSelectedHandler.Invoke(dateString);
        }

        public static TimePickerFragment NewInstance(Action<DateTime> onTimeSelected, DateTime timeChoosen)
        {
            var frag = new TimePickerFragment();
            _timeChoosen = timeChoosen;
            _timeSelectedHandler = onTimeSelected;
            return frag;
        }

        /// <summary>
        /// Override the default dialog when using TimePickerFragment
        /// </summary>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var ngay = _timeChoosen;
            TimePickerDialog dialog = new TimePickerDialog(
                Activity, Resource.Style.DatePickerTheme, this, ngay.Hour, ngay.Minute, true);
            return dialog;
        }
        #endregion

        #region privates properties
        private static Action<DateTime> _timeSelectedHandler = delegate { };
        #endregion
    }
}
