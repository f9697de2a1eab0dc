using System;
using Android.Graphics;

namespace JalvoNo.Droid.Code.Class
{
    public static class BitmapHelpers
    {
        /// <summary>
        /// Decodes the file and scales it down, keeping its aspect, to fit width x height; null when the file is no image.
        /// </summary>
        public static Bitmap LoadAndResizeBitmap(string fileName, int width, int height)
        {
            Bitmap bitmap = BitmapFactory.DecodeFile(fileName);
            if (bitmap == null || width <= 0 || height <= 0 || (bitmap.Width <= width && bitmap.Height <= height))
            {
                return bitmap;
            }
            float ratio = Math.Min((float)width / bitmap.Width, (float)height / bitmap.Height);
            Bitmap scaled = Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * ratio)), Math.Max(1, (int)(bitmap.Height * ratio)), true);
            if (scaled != bitmap)
            {
                bitmap.Recycle();
            }
            return scaled;
        }

        /// <summary>
        /// Draws the bitmap into a width x height bitmap clipped to the inscribed circle.
        /// </summary>
        public static Bitmap getRoundedShape(Bitmap source, int width, int height)
        {
            if (source == null)
            {
                return null;
            }
            Bitmap target = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(target);
            Path path = new Path();
            path.AddCircle(((float)width - 1) / 2, ((float)height - 1) / 2, Math.Min((float)width, height) / 2, Path.Direction.Ccw);
            canvas.ClipPath(path);
            canvas.DrawBitmap(source, new Rect(0, 0, source.Width, source.Height), new Rect(0, 0, width, height), null);
            return target;
        }
    }
}
