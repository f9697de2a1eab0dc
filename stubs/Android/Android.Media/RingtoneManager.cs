// Stand-in of Android.Media.RingtoneManager (Mono.Android): the default sound URIs.
namespace Android.Media
{
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4
    }

    public class RingtoneManager : Java.Lang.Object
    {
        /// <summary>
        /// Any type other than Notification or Alarm, including combinations such as 6 and unknown
        /// values, gives the ringtone URI here, while Android gives null for a type with no known
        /// bit.
        /// </summary>
        public static Net.Uri GetDefaultUri(RingtoneType type)
            => Net.Uri.Parse("content://settings/system/" + (type == RingtoneType.Notification ? "notification_sound" : type == RingtoneType.Alarm ? "alarm_alert" : "ringtone"));
    }
}
