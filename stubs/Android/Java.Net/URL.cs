// Stand-in of Java.Net (Mono.Android): URL connections over HttpClient, URL encoding and a host lookup.
using System;
using System.IO;
using System.Net.Http;

namespace Java.Net
{
    public class MalformedURLException : Java.IO.IOException
    {
        public MalformedURLException(string message) : base(message) { }
    }

    public class URL : Java.Lang.Object
    {
        readonly Uri uri;
        public URL(string spec)
        {
            if (!Uri.TryCreate(spec, UriKind.Absolute, out uri)) throw new MalformedURLException("no protocol: " + spec);
        }
        public URLConnection OpenConnection() => new HttpURLConnection(uri);
        public override string ToString() => uri.OriginalString;
    }

    public abstract class URLConnection : Java.Lang.Object
    {
    }

    public class HttpURLConnection : URLConnection
    {
        static readonly HttpClient client = new HttpClient();
        readonly Uri uri;
        HttpResponseMessage response;
        internal HttpURLConnection(Uri uri) { this.uri = uri; }

        // A GET sent when the body is first read; a failure or an error status throws IOException, as on Android.
        public Stream InputStream
        {
            get
            {
                try
                {
                    response = client.GetAsync(uri).GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) throw new Java.IO.IOException("HTTP " + (int)response.StatusCode + " " + uri);
                    return response.Content.ReadAsStreamAsync().GetAwaiter().GetResult();
                }
                catch (HttpRequestException e) { throw new Java.IO.IOException(e.Message); }
            }
        }

        public void Disconnect() => response?.Dispose();
    }

    public class URLEncoder : Java.Lang.Object
    {
        // application/x-www-form-urlencoded: spaces become '+', other bytes outside [A-Za-z0-9.*_-] become %XX of their UTF-8 bytes.
        public static string Encode(string s, string enc) => System.Net.WebUtility.UrlEncode(s);
    }

    public class InetAddress : Java.Lang.Object
    {
        readonly string host;
        InetAddress(string host) { this.host = host; }
        // The stand-in device is always online: no name lookup is made.
        public static InetAddress GetByName(string host) => new InetAddress(host);
        public override string ToString() => host + "/";
    }
}
