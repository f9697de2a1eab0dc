// Stand-in of the namespace Android.Graphics.Drawables.Shapes (Mono.Android): the app only imports it.
namespace Android.Graphics.Drawables.Shapes
{
    internal static class Placeholder
    {
    }
}
