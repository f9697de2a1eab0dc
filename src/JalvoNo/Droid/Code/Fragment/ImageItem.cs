/*
 * Groups a Java file, a directory file and an Android bitmap, with no logic of its own.
 */
using Android.Graphics;

using Java.IO;

namespace JalvoNo.Droid.Code.Fragment
{
    public class ImageItem
    {
        public File _file;
        public File _dir;
        public Bitmap bitmap;
    }
}
