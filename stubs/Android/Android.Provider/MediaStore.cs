// Stand-in of Android.Provider.MediaStore and DocumentsContract (Mono.Android): a small image store mapping content ids to files.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Graphics;

namespace Android.Provider
{
    public class DocumentsContract : Java.Lang.Object
    {
        // "content://.../document/image%3A12" -> "image:12".
        public static string GetDocumentId(Net.Uri documentUri)
        {
            var path = documentUri.Path;
            int i = path?.IndexOf("/document/", StringComparison.Ordinal) ?? -1;
            if (i < 0) throw new ArgumentException("Invalid URI: " + documentUri);
            return path.Substring(i + "/document/".Length).Split('/')[0];
        }
    }

    public class MediaStore : Java.Lang.Object
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";

        public class Images : Java.Lang.Object
        {
            public static class ImageColumns
            {
                public const string Data = "_data";
            }

            public class Media : Java.Lang.Object
            {
                static readonly List<string> files = new List<string>();

                public static class InterfaceConsts
                {
                    public const string Data = "_data";
                    public const string Id = "_id";
                }

                public static Net.Uri ExternalContentUri => Net.Uri.Parse("content://media/external/images/media");

                // Host side: a picked gallery file as the document URI a picker answers with ("content://com.android.providers.media.documents/document/image%3A<id>").
                public static Net.Uri DocumentUriFor(string path)
                    => Net.Uri.Parse("content://com.android.providers.media.documents/document/image%3A" + IdOf(path));

                // For ContentResolver.Query: the rows (values in projection order) of the images a URI names; columns "_data" (file path) and "_id".
                public static IList<string[]> Query(Net.Uri uri, string[] projection, string selection, string[] selectionArgs)
                {
                    var rows = new List<string[]>();
                    var path = FileOf(uri);
                    if (path == null && uri.ToString() == ExternalContentUri.ToString())
                        path = selection != null && selection.Replace(" ", "") == InterfaceConsts.Id + "=?" && int.TryParse(selectionArgs?[0], out int id) ? PathOf(id) : null;
                    if (path != null)
                        rows.Add(Array.ConvertAll(projection ?? new[] { InterfaceConsts.Data }, c => c == InterfaceConsts.Data ? path : c == InterfaceConsts.Id ? IdOf(path).ToString() : null));
                    return rows;
                }

                public static Bitmap GetBitmap(ContentResolver cr, Net.Uri url)
                {
                    var path = FileOf(url) ?? throw new Java.IO.FileNotFoundException("No content provider: " + url);
                    return BitmapFactory.DecodeFile(path) ?? throw new Java.IO.IOException("Cannot decode " + url);
                }

                // Saves the bitmap as a JPEG in the public pictures folder; answers its content URI string.
                public static string InsertImage(ContentResolver cr, Bitmap source, string title, string description)
                {
                    var dir = OS.Environment.GetExternalStoragePublicDirectory(OS.Environment.DirectoryPictures).AbsolutePath;
                    Directory.CreateDirectory(dir);
                    var path = System.IO.Path.Combine(dir, DateTime.Now.Ticks + ".jpg");
                    using (var s = File.Create(path)) source.Compress(Bitmap.CompressFormat.Jpeg, 90, s);
                    return ExternalContentUri + "/" + IdOf(path);
                }

                static int IdOf(string path)
                {
                    lock (files)
                    {
                        int i = files.IndexOf(path);
                        if (i < 0) { files.Add(path); i = files.Count - 1; }
                        return i + 1;
                    }
                }

                static string PathOf(int id) { lock (files) return id > 0 && id <= files.Count ? files[id - 1] : null; }

                // file:// URIs name their path; media and document URIs end in the image id.
                static string FileOf(Net.Uri uri)
                {
                    var s = uri.ToString();
                    if (s.StartsWith("file://", StringComparison.Ordinal)) return uri.Path;
                    var last = uri.Path?.Split('/')[^1] ?? "";
                    var idText = last.StartsWith("image:", StringComparison.Ordinal) ? last.Substring(6) : s.StartsWith(ExternalContentUri + "/", StringComparison.Ordinal) ? last : null;
                    return int.TryParse(idText, out int id) ? PathOf(id) : null;
                }
            }
        }
    }

    public class Settings : Java.Lang.Object
    {
        public class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";

            // A stable id of this machine and user, as the device's ANDROID_ID.
            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId) return null;
                ulong h = 14695981039346656037;
                foreach (char c in System.Environment.MachineName + "/" + System.Environment.UserName) h = (h ^ c) * 1099511628211;
                return h.ToString("x16");
            }
        }
    }
}
