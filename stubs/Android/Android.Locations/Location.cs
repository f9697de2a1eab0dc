// Stand-in of Android.Locations.Location and LocationManager (Mono.Android): the device position is host-settable (default: Ho Chi Minh City centre).
using System;
using System.Collections.Generic;

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        // Metres along the great circle (mean earth radius).
        public float DistanceTo(Location dest)
        {
            double r = Math.PI / 180, dLat = (dest.Latitude - Latitude) * r, dLng = (dest.Longitude - Longitude) * r;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(Latitude * r) * Math.Cos(dest.Latitude * r) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return (float)(2 * 6371009 * Math.Asin(Math.Min(1, Math.Sqrt(a))));
        }
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        // Set by the host; null means the device has no fix.
        public static (double Latitude, double Longitude)? Position { get; set; } = (10.7769, 106.7009);

        public IList<string> GetProviders(bool enabledOnly) => new List<string> { NetworkProvider, GpsProvider };

        public Location GetLastKnownLocation(string provider)
        {
            if (Position == null) return null;
            return new Location(provider) { Latitude = Position.Value.Latitude, Longitude = Position.Value.Longitude };
        }
    }
}
