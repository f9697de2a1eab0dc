/*
 * Pairs a bitmap with a rotation and reports the rotated size, plus a matrix that draws the
 * rotated bitmap with its top-left corner at the origin. Width and Height swap when the rotation
 * is an odd multiple of 90 degrees, and GetRotateMatrix relies on those swapped sizes.
 */
using Android.Graphics;

namespace JalvoNo.Droid.Code.Class
{
    public class RotateBitmap
    {
        public const string TAG = "RotateBitmap";

        public RotateBitmap(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public RotateBitmap(Bitmap bitmap, int rotation)
        {
            Bitmap = bitmap;
            // C# % keeps the sign, so -90 stays -90 and 450 becomes 90.
            Rotation = (rotation % 360);
        }

        public int Rotation { get; set; }

        public Bitmap Bitmap { get; set; }

        public Matrix GetRotateMatrix()
        {
            // By default this is an identity matrix.
            Matrix matrix = new Matrix();
            if (Rotation != 0)
            {
                // We want to do the rotation at origin, but since the bounding
                // rectangle will be changed after rotation, so the delta values
                // are based on old & new width/height respectively.
                int cx = Bitmap.Width / 2;
                int cy = Bitmap.Height / 2;
                // Example for a 400x300 bitmap at 90 degrees: shift by (-200, -150), rotate, then
                // shift by (150, 200).
                matrix.PreTranslate(-cx, -cy);
                matrix.PostRotate(Rotation);
                matrix.PostTranslate(Width / 2, Height / 2);
            }
            return matrix;
        }

        /// <summary>
        /// 90 and 270 give 1 and 3, so true; 180 gives 2 and 45 gives 0, so false.
        /// </summary>
        public bool IsOrientationChanged { get { return (Rotation / 90) % 2 != 0; } }

        public int Height
        {
            get
            {
                if (IsOrientationChanged)
                {
                    return Bitmap.Width;
                }
                return Bitmap.Height;
            }
        }
        public int Width
        {
            get
            {
                if (IsOrientationChanged)
                {
                    return Bitmap.Height;
                }
                return Bitmap.Width;
            }
        }
    }
}
