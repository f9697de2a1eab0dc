// Stand-in of Android.Graphics.BitmapFactory (Mono.Android): decodes image files, streams, bytes and the app's drawables with ImageSharp.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Android.Graphics
{
    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public int InSampleSize { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            try { using (var s = File.OpenRead(pathName)) return DecodeStream(s, null, opts); }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        public static Bitmap DecodeStream(Stream stream) => DecodeStream(stream, null, null);

        public static Bitmap DecodeStream(Stream stream, Rect outPadding, Options opts)
        {
            Image<Rgba32> img;
            try { img = Image.Load<Rgba32>(stream); }
            catch (Exception e) when (e is UnknownImageFormatException || e is InvalidImageContentException) { return null; }
            int n = opts?.InSampleSize ?? 1;
            // Any sample size above 1 divides the size exactly here, while Android first rounds it
            // down to a power of 2; for example, 3 on a 300x300 image gives 100x100 here but
            // 150x150 on Android.
            if (n > 1) img.Mutate(c => c.Resize(Math.Max(1, img.Width / n), Math.Max(1, img.Height / n)));
            return new Bitmap(img);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            using (var s = new MemoryStream(data, offset, length)) return DecodeStream(s);
        }

        // The drawable is found by its field name in the app's Resource.Drawable; a drawable that has no file gives a grey 48x48 picture.
        public static Bitmap DecodeResource(Content.Res.Resources res, int id)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || asm == typeof(BitmapFactory).Assembly) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types.Where(t => t.Name == "Drawable" && t.DeclaringType?.Name == "Resource"))
                {
                    var f = t.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.FieldType == typeof(int) && (int)x.GetValue(null) == id);
                    if (f == null) continue;
                    var name = asm.GetManifestResourceNames().FirstOrDefault(r => r.StartsWith("Resources/drawable") && System.IO.Path.GetFileNameWithoutExtension(r) == f.Name && !r.EndsWith(".xml"));
                    if (name != null)
                        using (var s = asm.GetManifestResourceStream(name)) { var b = DecodeStream(s); if (b != null) return b; }
                    var img = new Image<Rgba32>(48, 48);
                    img.Mutate(c => c.BackgroundColor(SixLabors.ImageSharp.Color.LightGray));
                    return new Bitmap(img);
                }
            }
            return null;
        }
    }
}
