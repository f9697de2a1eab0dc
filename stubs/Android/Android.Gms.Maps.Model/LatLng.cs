// Stand-in of Android.Gms.Maps.Model.LatLng and LatLngBounds (Google Play Services Maps): plain coordinates.
using System;
using System.Globalization;

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object, global::Android.OS.IParcelable
    {
        /// <summary>
        /// Values are stored as given here, while Play Services clamps latitude to -90..90 and
        /// wraps longitude into -180..180.
        /// </summary>
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "lat/lng: ({0},{1})", Latitude, Longitude);
    }

    public class LatLngBounds : Java.Lang.Object, global::Android.OS.IParcelable
    {
        public LatLngBounds(LatLng southwest, LatLng northeast) { Southwest = southwest; Northeast = northeast; }
        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);

        public class Builder : Java.Lang.Object
        {
            double s = double.MaxValue, w = double.MaxValue, n = double.MinValue, e = double.MinValue;
            public Builder Include(LatLng point)
            {
                s = Math.Min(s, point.Latitude); n = Math.Max(n, point.Latitude);
                w = Math.Min(w, point.Longitude); e = Math.Max(e, point.Longitude);
                return this;
            }
            public LatLngBounds Build()
            {
                if (s > n) throw new InvalidOperationException("no included points");
                return new LatLngBounds(new LatLng(s, w), new LatLng(n, e));
            }
        }
    }
}
