// Stand-in of the namespace Android.Text.Style (Mono.Android / Support libraries): the app only imports it.
namespace Android.Text.Style
{
	internal static class Placeholder
	{
	}
}
