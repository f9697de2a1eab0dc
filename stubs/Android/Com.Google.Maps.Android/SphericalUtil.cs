// Stand-in of Com.Google.Maps.Android.SphericalUtil (Google Maps Android utility library): path lengths on the earth.
using System;
using System.Collections.Generic;
using Android.Gms.Maps.Model;

namespace Com.Google.Maps.Android
{
    public class SphericalUtil
    {
        // Metres along the great circles between consecutive points.
        public static double ComputeLength(IList<LatLng> path)
        {
            double total = 0, r = Math.PI / 180;
            for (int i = 1; i < path.Count; i++)
            {
                LatLng a = path[i - 1], b = path[i];
                double dLat = (b.Latitude - a.Latitude) * r, dLng = (b.Longitude - a.Longitude) * r;
                double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(a.Latitude * r) * Math.Cos(b.Latitude * r) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
                total += 2 * 6371009 * Math.Asin(Math.Min(1, Math.Sqrt(h)));
            }
            return total;
        }
    }
}
