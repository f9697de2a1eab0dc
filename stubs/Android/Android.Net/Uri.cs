// Stand-in of Android.Net.Uri (Mono.Android): a parsed URI string.
using System;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString ?? throw new ArgumentNullException(nameof(uriString)));
        /// <summary>
        /// The file path is not percent-encoded here, unlike Android's fromFile, so ToString keeps
        /// a space as it is and Path decodes any '%' in the file name.
        /// </summary>
        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);

        // Decoded path of a hierarchical URI ("scheme://authority/path"); null for opaque ones such as "tel:123".
        public abstract string Path { get; }

        sealed class StringUri : Uri
        {
            readonly string text;
            public StringUri(string text) { this.text = text; }

            public override string Path
            {
                get
                {
                    int i = text.IndexOf("://", StringComparison.Ordinal);
                    if (i < 0) return text.Contains(':') ? null : Decode(text);
                    int start = text.IndexOf('/', i + 3);
                    if (start < 0) return "";
                    int end = text.IndexOfAny(new[] { '?', '#' }, start);
                    return Decode(end < 0 ? text.Substring(start) : text.Substring(start, end - start));
                }
            }

            static string Decode(string s) => System.Uri.UnescapeDataString(s);
            public override string ToString() => text;
            public override bool Equals(object obj) => obj is StringUri u && u.text == text;
            public override int GetHashCode() => text.GetHashCode();
        }
    }
}
