// Stand-in of the namespace Com.Refractored.Controls (Refractored CircleImageView): the app only imports it.
namespace Com.Refractored.Controls
{
    internal static class Placeholder
    {
    }
}
