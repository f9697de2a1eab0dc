// Stand-in of the namespace Android.Support.V4.Graphics.Drawable (Mono.Android / Support libraries): the app only imports it.
namespace Android.Support.V4.Graphics.Drawable
{
	internal static class Placeholder
	{
	}
}
