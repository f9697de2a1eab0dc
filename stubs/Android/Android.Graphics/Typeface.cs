// Stand-in of Android.Graphics.Typeface (Mono.Android): a font family name and style.
namespace Android.Graphics
{
    public class Typeface : Java.Lang.Object
    {
        internal string familyName;
        internal TypefaceStyle style;

        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface { familyName = familyName, style = style };
        /// <summary>
        /// Gives the family name, where Android's Typeface keeps Java's default object text.
        /// </summary>
        public override string ToString() => familyName;
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }
}
