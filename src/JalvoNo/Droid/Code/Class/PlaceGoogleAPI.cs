/*
 * Fetches address suggestions for typed text from two Google web services. PlaceGoogleAPI queries
 * Places Autocomplete and returns plain description strings. PlaceGoogleAPI2 queries the Geocoding
 * endpoint limited to Vietnam and returns AddressInfo items with the formatted address,
 * coordinates and province short name. Both open a blocking HttpURLConnection, read the whole body
 * into a StringBuilder, always disconnect, and only then parse. On a network failure they return
 * null rather than an empty list, and as synchronous network calls they must run off the Android
 * main thread.
 */
using Java.Net;
using Java.IO;
using Org.Json;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using System.Collections.Generic;
using Java.Lang;
using Android.App;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace JalvoNo.Droid.Code.Class
{
    using System.Text;
    using JalvoNo.Droid.Code.Fragment;

    public class PlaceGoogleAPI
    {
        private static string PLACES_API_BASE = MainActivity.GoogleApi + "/maps/api/place";
        private static string TYPE_AUTOCOMPLETE = "/autocomplete";
        private static string OUT_JSON = "/json";
        private static string API_KEY = "YOUR_GOOGLE_API_KEY";

        /// <summary>
        /// Returns null when the request fails or when the body lacks a predictions array. If a
        /// later prediction has no description, the descriptions read before it are still returned.
        /// </summary>
        public List<string> autocomplete(string input)
        {
            List<string> resultList = null;
            HttpURLConnection conn = null;
            StringBuilder jsonResults = new StringBuilder();
            try
            {
                StringBuilder sb = new StringBuilder(PLACES_API_BASE + TYPE_AUTOCOMPLETE + OUT_JSON);
                sb.Append("?key=" + API_KEY);

                // types=geocode limits suggestions to geocoding results, and the input is
                // URL-encoded as UTF-8 before it is appended.
                sb.Append("&types=geocode");
                //Language Vietnam
                sb.Append("&language=vi_VN");
                sb.Append("&input=" + URLEncoder.Encode(input, "utf8"));

                URL url = new URL(sb.ToString());
                conn = (HttpURLConnection)url.OpenConnection();
                InputStreamReader reader = new InputStreamReader(conn.InputStream);
                char[] buffer = new char[1024];
                int read;
                // Reads 1024 characters at a time until Read returns -1 at the end of the stream.
                while ((read = reader.Read(buffer)) != -1)
                {
                    jsonResults.Append(buffer, 0, read);
                }
            }
            catch (MalformedURLException)
            {
                return resultList;
            }
            catch (IOException)
            {
                return resultList;
            }
            finally
            {
                if (conn != null)
                {

                    conn.Disconnect();
                }
            }

            // Create a JSON object hierarchy from the results
            try
            {

                JSONObject jsonObj = new JSONObject(jsonResults.ToString());
                JSONArray predsJsonArray = jsonObj.GetJSONArray("predictions");
                // Extract the Place descriptions from the results
                resultList = new List<string>(predsJsonArray.Length());
                for (int i = 0; i < predsJsonArray.Length(); i++)
                {
                    JSONObject result = predsJsonArray.GetJSONObject(i);
                    resultList.Add(result.GetString("description"));
                }
            }
            catch (JSONException)
            {
            }
            return resultList;
        }
    }
    /// <summary>
    /// Using geocode only
    /// https://maps.googleapis.com/maps/api/geocode/json?address=%27avnv%27&components=country:VN
    /// </summary>
    public class PlaceGoogleAPI2
    {
        private static string PLACES_API_BASE = MainActivity.GoogleApi + "/maps/api/geocode";
        private static string OUT_JSON = "/json";

        /// <summary>
        /// Uses the same fetch loop as PlaceGoogleAPI.autocomplete but adds no API key. It returns
        /// null on a network failure and also when the response has zero results.
        /// </summary>
        public List<AddressInfo> autocomplete(string input)
        {
            List<string> resultList = null;
            List<AddressInfo> resultAddressList = null;
            HttpURLConnection conn = null;
            StringBuilder jsonResults = new StringBuilder();
            try
            {
                StringBuilder sb = new StringBuilder(PLACES_API_BASE + OUT_JSON);

                // The encoded address is wrapped in literal single quotes, which become part of
                // the query value. components=country:VN restricts matches to Vietnam.
                sb.Append("?address='" + URLEncoder.Encode(input, "utf8") + "'");
                //Pick restric
                sb.Append("&components=country:VN");

                URL url = new URL(sb.ToString());
                conn = (HttpURLConnection)url.OpenConnection();
                InputStreamReader reader = new InputStreamReader(conn.InputStream);
                char[] buffer = new char[1024];
                int read;
                while ((read = reader.Read(buffer)) != -1)
                {
                    jsonResults.Append(buffer, 0, read);
                }
            }
            catch (MalformedURLException)
            {
                return resultAddressList;
            }
            catch (IOException)
            {
                return resultAddressList;
            }
            finally
            {
                if (conn != null)
                {

                    conn.Disconnect();
                }
            }

            // Create a JSON object hierarchy from the results
            try
            {
                var result = JObject.Parse(jsonResults.ToString());
                var geocodeResponse = result.ToObject<GoogleGeoCodeResponse>();
                if (geocodeResponse != null)
                {
                    if (geocodeResponse.results.Length > 0)
                    {
                        resultList = new List<string>(geocodeResponse.results.Length);
                        resultAddressList = new List<AddressInfo>(geocodeResponse.results.Length);
                        for (int i = 0; i < geocodeResponse.results.Length; i++)
                        {
                            // The province is the first address component whose first type is
                            // administrative_area_level_1, and only types[0] is checked. For
                            // example, components [route, administrative_area_level_1 with
                            // short_name X] give ProvineName X; a result with no such component
                            // gets null.
                            var provineName = geocodeResponse.results[i].address_components.FirstOrDefault(o => o.types[0] == "administrative_area_level_1");
                            resultAddressList.Add(new AddressInfo()
                            {
                                Address = geocodeResponse.results[i].formatted_address,
                                lat = geocodeResponse.results[i].geometry.location.lat,
                                lng = geocodeResponse.results[i].geometry.location.lng,
                                ProvineName = provineName != null ? provineName.short_name : null
                            });
                        }
                    }
                }
            }
            catch (JSONException)
            {
            }
            catch (Newtonsoft.Json.JsonException)
            {
            }
            return resultAddressList;
        }
    }
}
