/*
 * Bitmap helpers for rotating an image and for fitting an image to a target size by scaling and
 * centre-cropping. Both may create new bitmaps and recycle intermediate ones, so callers must
 * follow the ownership rules noted on each method.
 */
using Android.Graphics;

namespace JalvoNo.Droid.Code.Class
{
    using System;
    using JalvoNo.Droid.Code.Fragment;

    public class Util
    {

        /// <summary>
        /// Returns the input unchanged when degrees is 0 or the bitmap is null. When a new bitmap
        /// is produced, the input is recycled and must not be used again. If memory runs out, the
        /// original unrotated bitmap is returned.
        /// </summary>
        public static Bitmap rotateImage(Bitmap b, int degrees)
        {
            if (degrees != 0 && b != null)
            {
                Matrix m = new Matrix();
                // Rotates about the bitmap centre; CreateBitmap then sizes the result to the
                // rotated bounds, with filtering on.
                m.SetRotate(degrees, (float)b.Width / 2, (float)b.Height / 2);
                try
                {
                    Bitmap b2 = Bitmap.CreateBitmap(b, 0, 0, b.Width, b.Height, m, true);
                    if (b != b2)
                    {
                        b.Recycle();
                        b = b2;
                    }
                }
                catch (Java.Lang.OutOfMemoryError)
                {
                }
            }
            return b;
        }

        /// <summary>
        /// Never recycles source. When scaling is needed, SetScale changes the scaler matrix that
        /// the caller passed in.
        /// </summary>
        public static Bitmap transform(Matrix scaler, Bitmap source, int targetWidth, int targetHeight, bool scaleUp)
        {
            int deltaX = source.Width - targetWidth;
            int deltaY = source.Height - targetHeight;
            // Example: a 100x300 source into a 200x200 target with scaleUp false gives deltaX -100
            // and deltaY 100. Then src is (0,50,100,250) and dst is (50,0,150,200): the image is
            // cut vertically and centred horizontally without scaling.
            if (!scaleUp && (deltaX < 0 || deltaY < 0))
            {
                /*
                 * In this case the bitmap is smaller, at least in one dimension,
                 * than the target.  Transform it by placing as much of the image
                 * as possible into the target and leaving the top/bottom or
                 * left/right (or both) black.
                 */
                Bitmap b2 = Bitmap.CreateBitmap(targetWidth, targetHeight, Bitmap.Config.Argb8888);
                Canvas c = new Canvas(b2);

                int deltaXHalf = Math.Max(0, deltaX / 2);
                int deltaYHalf = Math.Max(0, deltaY / 2);
                var src = new Rect(
                        deltaXHalf,
                        deltaYHalf,
                        deltaXHalf + Math.Min(targetWidth, source.Width),
                        deltaYHalf + Math.Min(targetHeight, source.Height));
                int dstX = (targetWidth - src.Width()) / 2;
                int dstY = (targetHeight - src.Height()) / 2;
                var dst = new Rect(
                        dstX,
                        dstY,
                        targetWidth - dstX,
                        targetHeight - dstY);
                c.DrawBitmap(source, src, dst, null);
                return b2;
            }

            float bitmapWidthF = source.Width;
            float bitmapHeightF = source.Height;

            float bitmapAspect = bitmapWidthF / bitmapHeightF;
            float viewAspect = (float)targetWidth / targetHeight;

            // Scales so the image covers the target: a relatively wider image is matched on
            // height, a taller one on width. Example: 1000x500 into 200x200 gives scale 0.4, which
            // yields 400x200 and then a crop starting at x 100.
            if (bitmapAspect > viewAspect)
            {
                float scale = targetHeight / bitmapHeightF;
                // Scales from 0.9 to 1 inclusive are skipped, so the source is cropped at its own
                // size without resampling.
                if (scale < .9F || scale > 1F)
                {
                    scaler.SetScale(scale, scale);
                }
                else
                {
                    scaler = null;
                }
            }
            else
            {
                float scale = targetWidth / bitmapWidthF;
                if (scale < .9F || scale > 1F)
                {
                    scaler.SetScale(scale, scale);
                }
                else
                {
                    scaler = null;
                }
            }

            Bitmap b1;
            if (scaler != null)
            {
                // this is used for minithumb and crop, so we want to filter here.
                b1 = Bitmap.CreateBitmap(source, 0, 0, source.Width, source.Height, scaler, true);
            }
            else
            {
                b1 = source;
            }

            // Any excess beyond the target is split evenly, so the crop is centred; an odd excess
            // leaves the extra pixel on the right or bottom.
            int dx1 = Math.Max(0, b1.Width - targetWidth);
            int dy1 = Math.Max(0, b1.Height - targetHeight);

            Bitmap b3 = Bitmap.CreateBitmap(
                    b1,
                    dx1 / 2,
                    dy1 / 2,
                    targetWidth,
                    targetHeight);

            // The scaled intermediate is recycled once cropped. When no scaling happened, b1 is
            // the source, which is left alone.
            if (b1 != source)
            {
                b1.Recycle();
            }

            return b3;
        }
    }
}
