// Stand-in of Android.Graphics.Canvas (Mono.Android): draws bitmaps into a bitmap, honouring a circular clip path.
using System;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
        readonly Bitmap target;
        Path clip;

        public Canvas(Bitmap bitmap) { target = bitmap; }

        public bool ClipPath(Path path) { clip = path; return true; }

        /// <summary>
        /// The paint is ignored here, so its alpha and filtering do not apply as they would on
        /// Android.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
            var s = src == null ? new Rectangle(0, 0, bitmap.Width, bitmap.Height)
                : Rectangle.Intersect(new Rectangle(src.Left, src.Top, src.Width(), src.Height()), new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            if (s.Width <= 0 || s.Height <= 0 || dst.Width() <= 0 || dst.Height() <= 0) return;
            using (var piece = bitmap.Pixels.Clone(c => c.Crop(s).Resize(dst.Width(), dst.Height())))
            {
                if (clip == null) { target.Pixels.Mutate(c => c.DrawImage(piece, new Point(dst.Left, dst.Top), 1f)); return; }
                var img = target.Pixels;
                for (int y = Math.Max(0, dst.Top); y < Math.Min(img.Height, dst.Bottom); y++)
                    for (int x = Math.Max(0, dst.Left); x < Math.Min(img.Width, dst.Right); x++)
                        if (clip.Contains(x + 0.5f, y + 0.5f)) img[x, y] = Over(piece[x - dst.Left, y - dst.Top], img[x, y]);
            }
        }

        static Rgba32 Over(Rgba32 s, Rgba32 d)
        {
            var a = s.A / 255f;
            var v = s.ToVector4() * a + d.ToVector4() * (1 - a);
            v.W = a + d.A / 255f * (1 - a);
            return new Rgba32(v);
        }
    }
}
