// Stand-in of Android.Gms.Location.Places.UI.PlaceAutocomplete (Google Play Services Places): the pick-a-place request is answered by the host as "address|lat|lng".
using System.Globalization;
using global::Android.App;
using global::Android.Content;
using global::Android.Gms.Common.Apis;
using global::Android.Gms.Maps.Model;

namespace Android.Gms.Location.Places.UI
{
    public class PlaceAutocomplete : Java.Lang.Object
    {
        public const int ModeFullscreen = 1;
        public const int ModeOverlay = 2;
        public const int ResultError = 2;
        // The request intent's action, and the result intent's string extra holding "address|lat|lng".
        public const string ActionPickPlace = "com.google.android.gms.location.places.ui.PICK_PLACE";
        public const string ExtraPlace = "place";

        public static IPlace GetPlace(Context context, Intent intent)
        {
            var p = intent?.GetStringExtra(ExtraPlace)?.Split('|');
            if (p == null || p.Length < 3) return null;
            var ll = double.TryParse(p[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                && double.TryParse(p[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng) ? new LatLng(lat, lng) : null;
            return new Place(string.Join("|", p[..^2]), ll);
        }

        public static Statuses GetStatus(Context context, Intent intent)
            => new Statuses(intent?.GetStringExtra(ExtraPlace) == null ? "No place was picked" : "OK");

        public class IntentBuilder : Java.Lang.Object
        {
            /// <summary>
            /// The mode is ignored here, while Play Services uses it to choose a fullscreen or
            /// overlay picker.
            /// </summary>
            public IntentBuilder(int mode) { }
            /// <summary>
            /// The filter is ignored here, unlike Play Services, which limits the suggestions to
            /// it.
            /// </summary>
            public IntentBuilder SetFilter(AutocompleteFilter filter) => this;
            public Intent Build(Activity activity) => new Intent(ActionPickPlace);
        }

        sealed class Place : Java.Lang.Object, IPlace
        {
            public Place(string address, LatLng latLng)
            {
                AddressFormatted = new Java.Lang.String(address);
                LatLng = latLng;
            }
            public Java.Lang.ICharSequence AddressFormatted { get; }
            public LatLng LatLng { get; }
        }
    }
}
