// Stand-in of the namespace Refractored.GifImageView (Refractored GifImageView): the app only imports it.
namespace Refractored.GifImageView
{
    internal static class Placeholder
    {
    }
}
