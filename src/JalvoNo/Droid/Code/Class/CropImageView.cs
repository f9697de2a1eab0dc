/*
 * ImageView of the crop screen: shows the (rotated) photo and keeps the crop rectangles laid over it.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace JalvoNo.Droid.Code.Class
{
    public class CropImageView : ImageView
    {
        private readonly List<HighlightView> highlightViews = new List<HighlightView>();

        public CropImageView(Context context) : base(context)
        {
        }

        public CropImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Shows the bitmap drawn through its rotation matrix; resetSupp also drops the crop rectangles.
        /// </summary>
        public void SetImageRotateBitmapResetBase(RotateBitmap bitmap, bool resetSupp)
        {
            if (resetSupp)
            {
                ClearHighlightViews();
            }
            SetImageBitmap(bitmap.Bitmap);
            ImageMatrix = bitmap.GetRotateMatrix();
        }

        public void ClearHighlightViews()
        {
            highlightViews.Clear();
            Invalidate();
        }

        public void AddHighlightView(HighlightView hv)
        {
            highlightViews.Add(hv);
            Invalidate();
        }
    }
}
