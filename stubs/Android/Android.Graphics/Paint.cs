// Stand-in of Android.Graphics.Paint (Mono.Android): keeps the colour, style and stroke width it is given.
namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        internal Color color = Color.Black;
        internal Style style = Style.Fill;
        public float StrokeWidth { get; set; }

        public void SetARGB(int a, int r, int g, int b) => color = new Color(r, g, b, a);
        public void SetStyle(Style style) => this.style = style;

        public sealed class Style : Java.Lang.Object
        {
            Style() { }
            public static Style Fill { get; } = new Style();
            public static Style FillAndStroke { get; } = new Style();
            public static Style Stroke { get; } = new Style();
        }
    }

    [System.Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        UnderlineText = 8,
        StrikeThruText = 16
    }
}
