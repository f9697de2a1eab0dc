// Stand-in of Android.Gms.Location.Places (Google Play Services Places): the autocomplete filter and the picked place.
using global::Android.Gms.Maps.Model;

namespace Android.Gms.Location.Places
{
    public interface IPlace : global::Android.Runtime.IJavaObject
    {
        Java.Lang.ICharSequence AddressFormatted { get; }
        LatLng LatLng { get; }
    }

    public class AutocompleteFilter : Java.Lang.Object
    {
        public const int TypeFilterAddress = 2;

        public class Builder : Java.Lang.Object
        {
            public Builder SetTypeFilter(int typeFilter) => this;
            public AutocompleteFilter Build() => new AutocompleteFilter();
        }
    }
}
