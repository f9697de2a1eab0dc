// Stand-in of Android.Preferences.PreferenceManager (Mono.Android): the app's default preferences file.
using Android.Content;

namespace Android.Preferences
{
	public class PreferenceManager : Java.Lang.Object
	{
		public static ISharedPreferences GetDefaultSharedPreferences(Context context) => SharedPreferences.Get(context.PackageName + "_preferences");
	}
}
