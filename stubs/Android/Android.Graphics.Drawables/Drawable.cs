// Stand-in of Android.Graphics.Drawables (Mono.Android): drawables that keep their colour, bitmap and alpha.
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public virtual int Alpha { get; set; } = 255;
    }

    public class ColorDrawable : Drawable
    {
        public Color Color { get; set; }
        public ColorDrawable(Color color) { Color = color; }
        public override string ToString() => Color.ToString();
    }

    public class BitmapDrawable : Drawable
    {
        public Bitmap Bitmap { get; }
        /// <summary>
        /// The resources are ignored here, so no target density is set as on Android.
        /// </summary>
        public BitmapDrawable(Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
    }

    public class GradientDrawable : Drawable
    {
        internal int color;
        internal float cornerRadius;
        public void SetColor(int argb) => color = argb;
        public void SetCornerRadius(float radius) => cornerRadius = radius;
        public override string ToString() => new Color(color).ToString();
    }
}
