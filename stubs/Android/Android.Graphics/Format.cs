// Stand-in of Android.Graphics.Format and ImageFormatType (Mono.Android): pixel and picture format constants.
namespace Android.Graphics
{
    public enum Format
    {
        Unknown = 0,
        Translucent = -3,
        Transparent = -2,
        Opaque = -1,
        Rgba8888 = 1,
        Rgb565 = 4
    }

    public enum ImageFormatType
    {
        Unknown = 0,
        Nv21 = 17,
        Jpeg = 256
    }
}
