// Stand-in of Android.Locations.Geocoder and Address (Mono.Android): asks the geocoding service of the server replacement (Google's JSON format).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace Android.Locations
{
    public class Address : Java.Lang.Object
    {
        internal readonly List<string> lines = new List<string>();
        public string AdminArea { get; internal set; }
        public string SubAdminArea { get; internal set; }
        public string Locality { get; internal set; }
        public string CountryName { get; internal set; }
        public string FeatureName { get; internal set; }
        public string PostalCode { get; internal set; }
        public double Latitude { get; internal set; }
        public double Longitude { get; internal set; }
        /// <summary>
        /// An index below zero gives null here, where Android's getAddressLine throws
        /// IllegalArgumentException; an index past the last line gives null in both.
        /// </summary>
        public string GetAddressLine(int index) => index >= 0 && index < lines.Count ? lines[index] : null;
    }

    public class Geocoder : Java.Lang.Object
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        // Base address of the geocoding service; when unset, the "GoogleApi" value of the app's Assets/settings.json.
        public static string ServiceUrl { get; set; }

        /// <summary>
        /// The context is ignored, so the device locale plays no part in the query.
        /// </summary>
        public Geocoder(Content.Context context) { }

        /// <summary>
        /// Latitude and longitude are not range-checked here, whereas Android throws
        /// IllegalArgumentException for a latitude outside -90..90 or a longitude outside
        /// -180..180.
        /// </summary>
        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults)
            => Query("latlng=" + latitude.ToString(CultureInfo.InvariantCulture) + "," + longitude.ToString(CultureInfo.InvariantCulture), maxResults);

        /// <summary>
        /// A null name is sent as an empty query here, where Android throws
        /// IllegalArgumentException.
        /// </summary>
        public IList<Address> GetFromLocationName(string locationName, int maxResults)
            => Query("address=" + Uri.EscapeDataString(locationName ?? ""), maxResults);

        static IList<Address> Query(string query, int max)
        {
            var baseUrl = ServiceUrl ?? FromSettings() ?? throw new Java.IO.IOException("Service not Available");
            string json;
            try { json = client.GetStringAsync(baseUrl.TrimEnd('/') + "/maps/api/geocode/json?" + query).GetAwaiter().GetResult(); }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException) { throw new Java.IO.IOException("Service not Available"); }
            var list = new List<Address>();
            using (var doc = JsonDocument.Parse(json))
            {
                if (!doc.RootElement.TryGetProperty("results", out var results)) return list;
                foreach (var r in results.EnumerateArray().Take(max))
                {
                    var a = new Address();
                    if (r.TryGetProperty("formatted_address", out var fa)) a.lines.Add(fa.GetString());
                    if (r.TryGetProperty("geometry", out var g) && g.TryGetProperty("location", out var loc))
                    {
                        a.Latitude = loc.GetProperty("lat").GetDouble();
                        a.Longitude = loc.GetProperty("lng").GetDouble();
                    }
                    if (r.TryGetProperty("address_components", out var comps))
                        foreach (var c in comps.EnumerateArray())
                        {
                            var name = c.TryGetProperty("long_name", out var ln) ? ln.GetString() : null;
                            var types = c.TryGetProperty("types", out var t) ? t.EnumerateArray().Select(x => x.GetString()).ToList() : new List<string>();
                            if (types.Contains("administrative_area_level_1")) a.AdminArea = name;
                            else if (types.Contains("administrative_area_level_2")) a.SubAdminArea = name;
                            else if (types.Contains("locality")) a.Locality = name;
                            else if (types.Contains("country")) a.CountryName = name;
                            else if (types.Contains("postal_code")) a.PostalCode = name;
                            a.FeatureName = a.FeatureName ?? name;
                        }
                    list.Add(a);
                }
            }
            return list;
        }

        static string FromSettings()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                using (var s = asm.GetManifestResourceStream("Assets/settings.json"))
                {
                    if (s == null) continue;
                    using (var doc = JsonDocument.Parse(s))
                        if (doc.RootElement.TryGetProperty("GoogleApi", out var v)) return v.GetString();
                }
            }
            return null;
        }
    }
}
