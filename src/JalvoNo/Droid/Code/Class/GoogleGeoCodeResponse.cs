/*
 * Google Geocoding API answer (JSON names as Google sends them), with only the fields the app reads.
 */
namespace JalvoNo.Droid.Code.Class
{
    public class GoogleGeoCodeResponse
    {
        public string status { get; set; }
        public results[] results { get; set; }
    }

    public class results
    {
        public string formatted_address { get; set; }
        public address_component[] address_components { get; set; }
        public geometry geometry { get; set; }
    }

    public class geometry
    {
        public geometry() { }

        public geometry(location location)
        {
            this.location = location;
        }

        public location location { get; set; }
    }

    public class location
    {
        public location() { }

        public location(float lat, float lng)
        {
            this.lat = lat;
            this.lng = lng;
        }

        public float lat { get; set; }
        public float lng { get; set; }
    }

    public class address_component
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public string[] types { get; set; }
    }
}
