// Stand-in of Android.Graphics.Bitmap (Mono.Android): keeps its pixels in an ImageSharp image; crop, transform and Compress really work.
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Jpeg;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        internal readonly Image<Rgba32> Pixels;
        internal Bitmap(Image<Rgba32> pixels) { Pixels = pixels; }

        public int Width => Pixels.Width;
        public int Height => Pixels.Height;
        // The memory is left to the GC, so a bitmap used after Recycle still draws.
        public void Recycle() { IsRecycled = true; }
        public bool IsRecycled { get; private set; }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            if (format == CompressFormat.Png) Pixels.SaveAsPng(stream, new PngEncoder());
            else Pixels.SaveAsJpeg(stream, new JpegEncoder { Quality = Math.Clamp(quality, 1, 100) });
            stream.Flush();
            return true;
        }

        /// <summary>
        /// Every config is stored here as 8-bit RGBA, so Argb4444 and Rgb565 lose no precision as
        /// they would on Android.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            var img = new Image<Rgba32>(width, height);
            if (config == Config.Rgb565) img.Mutate(c => c.BackgroundColor(SixLabors.ImageSharp.Color.Black));
            return new Bitmap(img);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            if (x < 0 || y < 0 || width <= 0 || height <= 0 || x + width > source.Width || y + height > source.Height)
                throw new ArgumentException("x + width must be <= bitmap.width()");
            return new Bitmap(source.Pixels.Clone(c => c.Crop(new Rectangle(x, y, width, height))));
        }

        // The region is mapped through the matrix; the result is sized to the mapped bounds.
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var part = CreateBitmap(source, x, y, width, height);
            if (m == null || m.IsIdentity) return part;
            var t = m.Value;
            var b = m.MapBounds(width, height);
            t *= System.Numerics.Matrix3x2.CreateTranslation(-b.X, -b.Y);
            var size = new Size(Math.Max(1, (int)Math.Round(b.Width)), Math.Max(1, (int)Math.Round(b.Height)));
            part.Pixels.Mutate(c => c.Transform(new Rectangle(0, 0, width, height), t, size, filter ? KnownResamplers.Bicubic : KnownResamplers.NearestNeighbor));
            return part;
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            return new Bitmap(src.Pixels.Clone(c => c.Resize(dstWidth, dstHeight, filter ? KnownResamplers.Bicubic : KnownResamplers.NearestNeighbor)));
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            CompressFormat() { }
            public static CompressFormat Jpeg { get; } = new CompressFormat();
            public static CompressFormat Png { get; } = new CompressFormat();
        }

        public sealed class Config : Java.Lang.Object
        {
            Config() { }
            public static Config Argb4444 { get; } = new Config();
            public static Config Argb8888 { get; } = new Config();
            public static Config Rgb565 { get; } = new Config();
        }
    }
}
