// Stand-in of Android.Provider.MediaStore, DocumentsContract and Settings (Mono.Android): image URIs resolved through the host's media table.
using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Host;

namespace Android.Provider
{
    public class DocumentsContract : Java.Lang.Object
    {
        public static bool IsDocumentUri(Context context, Net.Uri uri) => uri?.Path?.Contains("/document/") == true;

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
                public static class InterfaceConsts
                {
                    public const string Data = "_data";
                    public const string Id = "_id";
                }

                public static Net.Uri ExternalContentUri => Net.Uri.Parse("content://media/external/images/media");

                // file:// URIs and the host's media URIs (gallery answers, InsertImage) name a file.
                public static Bitmap GetBitmap(ContentResolver cr, Net.Uri url)
                    => BitmapFactory.DecodeFile(AppState.MediaPath(url.ToString())) ?? throw new Java.IO.IOException("Cannot decode " + url);

                // Saves the bitmap as a JPEG in the public pictures folder; answers its content URI string.
                public static string InsertImage(ContentResolver cr, Bitmap source, string title, string description)
                {
                    // A failure to create or write the file throws here; Android's insertImage
                    // returns null when the insert fails.
                    var dir = OS.Environment.GetExternalStoragePublicDirectory(OS.Environment.DirectoryPictures).AbsolutePath;
                    Directory.CreateDirectory(dir);
                    var path = System.IO.Path.Combine(dir, DateTime.Now.Ticks + ".jpg");
                    using (var s = File.Create(path)) source.Compress(Bitmap.CompressFormat.Jpeg, 90, s);
                    return ExternalContentUri + "/" + AppState.RegisterMedia(path);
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
                // Only android_id answers here, and every other setting name gives null; Android
                // returns the stored value of any secure setting that exists.
                if (name != AndroidId) return null;
                ulong h = 14695981039346656037;
                foreach (char c in System.Environment.MachineName + "/" + System.Environment.UserName) h = (h ^ c) * 1099511628211;
                return h.ToString("x16");
            }
        }
    }
}
