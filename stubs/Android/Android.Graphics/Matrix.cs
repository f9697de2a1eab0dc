// Stand-in of Android.Graphics.Matrix (Mono.Android): a 2D affine transform (points are mapped as column vectors, as on Android).
using System;
using System.Numerics;

namespace Android.Graphics
{
    public class Matrix : Java.Lang.Object
    {
        // Row-vector form: p' = p * Value, so Android's post-concat is Value * X and pre-concat is X * Value.
        internal Matrix3x2 Value = Matrix3x2.Identity;

        public bool IsIdentity => Value.IsIdentity;
        static float Rad(float degrees) => degrees * MathF.PI / 180f;

        public void SetRotate(float degrees, float px, float py) => Value = Matrix3x2.CreateRotation(Rad(degrees), new Vector2(px, py));
        public void SetScale(float sx, float sy) => Value = Matrix3x2.CreateScale(sx, sy);
        public bool PostRotate(float degrees) { Value *= Matrix3x2.CreateRotation(Rad(degrees)); return true; }
        public bool PostTranslate(float dx, float dy) { Value *= Matrix3x2.CreateTranslation(dx, dy); return true; }
        public bool PreTranslate(float dx, float dy) { Value = Matrix3x2.CreateTranslation(dx, dy) * Value; return true; }

        /// <summary>
        /// Private in this stub, unlike Android's Matrix, whose MapPoints is public, so the app
        /// cannot map its own points through it.
        /// </summary>
        void MapPoints(float[] pts)
        {
            for (int i = 0; i + 1 < pts.Length; i += 2)
            {
                var p = Vector2.Transform(new Vector2(pts[i], pts[i + 1]), Value);
                pts[i] = p.X; pts[i + 1] = p.Y;
            }
        }

        internal SixLabors.ImageSharp.RectangleF MapBounds(float w, float h)
        {
            var pts = new[] { 0, 0, w, 0, 0, h, w, h };
            MapPoints(pts);
            float minX = MathF.Min(MathF.Min(pts[0], pts[2]), MathF.Min(pts[4], pts[6]));
            float maxX = MathF.Max(MathF.Max(pts[0], pts[2]), MathF.Max(pts[4], pts[6]));
            float minY = MathF.Min(MathF.Min(pts[1], pts[3]), MathF.Min(pts[5], pts[7]));
            float maxY = MathF.Max(MathF.Max(pts[1], pts[3]), MathF.Max(pts[5], pts[7]));
            return new SixLabors.ImageSharp.RectangleF(minX, minY, maxX - minX, maxY - minY);
        }
    }
}
