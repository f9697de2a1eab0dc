/*
 * The crop rectangle laid over a CropImageView, in the coordinates of the shown bitmap.
 */
using Android.Graphics;

namespace JalvoNo.Droid.Code.Class
{
    public class HighlightView
    {
        private readonly CropImageView context;
        private Rect imageRect;
        private RectF cropRect;

        public HighlightView(CropImageView ctx)
        {
            context = ctx;
        }

        public bool Focused { get; set; }

        // The matrix and the aspect flag matter only for dragging the rectangle, which this screen does not offer.
        public void Setup(Matrix m, Rect imageRect, RectF cropRect, bool maintainAspectRatio)
        {
            this.imageRect = imageRect;
            this.cropRect = cropRect;
            context.Invalidate();
        }

        /// <summary>
        /// The crop rectangle rounded to whole pixels and kept inside the bitmap.
        /// </summary>
        public Rect CropRect
        {
            get
            {
                int left = System.Math.Max(imageRect.Left, (int)cropRect.Left);
                int top = System.Math.Max(imageRect.Top, (int)cropRect.Top);
                int right = System.Math.Min(imageRect.Right, (int)cropRect.Right);
                int bottom = System.Math.Min(imageRect.Bottom, (int)cropRect.Bottom);
                return new Rect(left, top, System.Math.Max(left + 1, right), System.Math.Max(top + 1, bottom));
            }
        }
    }
}
