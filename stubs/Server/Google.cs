// Stand-in for the Google Maps web services the app calls (geocode, reverse geocode, directions,
// place autocomplete), answered under /google/maps/api/... from the seed's "Places" table;
// routes are straight lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class Google
    {
        public static void Map(WebApplication app, Store s)
        {
            IResult Json(JObject o) => Results.Text(o.ToString(), "application/json; charset=utf-8");
            List<JObject> Places() { lock (s.Lock) return s.Tab("Places"); }

            // No key parameter is read, so requests work without one, whereas Google answers a
            // missing or bad key with REQUEST_DENIED.
            app.MapGet("/google/maps/api/geocode/json", (HttpContext c) =>
            {
                var q = c.Request.Query;
                IEnumerable<JObject> found;
                if (q.ContainsKey("latlng"))
                {
                    var p = Point(q["latlng"]);
                    // Reverse geocoding gives one result, the nearest stored place however far
                    // away, whereas Google returns several results at different address levels.
                    found = Places().OrderBy(x => Km(p, At(x))).Take(1);
                }
                else
                {
                    var words = Plain(q["address"].ToString().Trim('\'', '"')).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    found = Places().Where(x => words.All(Plain(x["Name"] + " " + x["Address"] + " " + x["Province"] + " viet nam vietnam").Contains));
                }
                var res = new JArray(found.Select(Result));
                return Json(new JObject { ["status"] = res.Count > 0 ? "OK" : "ZERO_RESULTS", ["results"] = res });
            });

            app.MapGet("/google/maps/api/place/autocomplete/json", (HttpContext c) =>
            {
                var words = Plain(c.Request.Query["input"]).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Each prediction holds only description and place_id, without the
                // structured_formatting, terms and matched_substrings that Google adds.
                var res = new JArray(Places().Where(x => words.All(w => Plain(x["Name"] + " " + x["Address"]).Contains(w))).Select(x => new JObject { ["description"] = x["Address"], ["place_id"] = "p" + x["ID"] }));
                return Json(new JObject { ["status"] = res.Count > 0 ? "OK" : "ZERO_RESULTS", ["predictions"] = res });
            });

            app.MapGet("/google/maps/api/directions/json", (HttpContext c) =>
            {
                var a = Point(c.Request.Query["origin"]);
                var b = Point(c.Request.Query["destination"]);
                var pts = Enumerable.Range(0, 11).Select(i => (a.Item1 + (b.Item1 - a.Item1) * i / 10, a.Item2 + (b.Item2 - a.Item2) * i / 10));
                double km = Km(a, b);
                var leg = new JObject
                {
                    ["distance"] = new JObject { ["text"] = km.ToString("0.0", CultureInfo.InvariantCulture) + " km", ["value"] = (int)(km * 1000) },
                    ["duration"] = new JObject { ["text"] = (int)(km * 2 + 1) + " phút", ["value"] = (int)(km * 120 + 60) },
                    ["start_location"] = Loc(a), ["end_location"] = Loc(b)
                };
                var route = new JObject { ["summary"] = "Đường thẳng", ["legs"] = new JArray(leg), ["overview_polyline"] = new JObject { ["points"] = Encode(pts) } };
                return Json(new JObject { ["status"] = "OK", ["routes"] = new JArray(route) });
            });
        }

        static JObject Result(JObject p) => new JObject
        {
            ["formatted_address"] = p["Address"],
            ["geometry"] = new JObject { ["location"] = Loc(At(p)) },
            ["place_id"] = "p" + p["ID"],
            ["types"] = new JArray("point_of_interest"),
            ["address_components"] = new JArray(
                new JObject { ["long_name"] = p["Name"], ["short_name"] = p["Name"], ["types"] = new JArray("point_of_interest", "establishment") },
                new JObject { ["long_name"] = p["Province"], ["short_name"] = p["Province"], ["types"] = new JArray("administrative_area_level_1", "political") },
                new JObject { ["long_name"] = "Việt Nam", ["short_name"] = "VN", ["types"] = new JArray("country", "political") })
        };

        static (double, double) At(JObject p) => ((double)p["Lat"], (double)p["Lng"]);
        static JObject Loc((double, double) p) => new JObject { ["lat"] = p.Item1, ["lng"] = p.Item2 };

        static (double, double) Point(string s)
        {
            // A missing point is read as 0,0 and a malformed one throws, whereas Google replies
            // with status INVALID_REQUEST.
            var a = (s ?? "0,0").Split(',');
            return (double.Parse(a[0], CultureInfo.InvariantCulture), double.Parse(a[1], CultureInfo.InvariantCulture));
        }

        static double Km((double, double) a, (double, double) b)
        {
            double R(double d) => d * Math.PI / 180;
            double h = Math.Pow(Math.Sin(R(b.Item1 - a.Item1) / 2), 2) + Math.Cos(R(a.Item1)) * Math.Cos(R(b.Item1)) * Math.Pow(Math.Sin(R(b.Item2 - a.Item2) / 2), 2);
            return 12742 * Math.Asin(Math.Sqrt(h));
        }

        // Lower case, no Vietnamese accents, letters and digits only.
        public static string Plain(string s)
        {
            var sb = new StringBuilder();
            foreach (var ch in (s ?? "").Replace('đ', 'd').Replace('Đ', 'D').Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark) sb.Append(char.IsLetterOrDigit(ch) ? char.ToLowerInvariant(ch) : ' ');
            return sb.ToString();
        }

        // Google's encoded polyline format.
        static string Encode(IEnumerable<(double, double)> pts)
        {
            var sb = new StringBuilder();
            long pLat = 0, pLng = 0;
            void Enc(long v) { v = v < 0 ? ~(v << 1) : v << 1; while (v >= 0x20) { sb.Append((char)((0x20 | (v & 0x1f)) + 63)); v >>= 5; } sb.Append((char)(v + 63)); }
            foreach (var (la, lo) in pts)
            {
                long a = (long)Math.Round(la * 1e5), b = (long)Math.Round(lo * 1e5);
                Enc(a - pLat); Enc(b - pLng);
                pLat = a; pLng = b;
            }
            return sb.ToString();
        }
    }
}
