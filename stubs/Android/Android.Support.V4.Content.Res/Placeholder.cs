// Stand-in of the namespace Android.Support.V4.Content.Res (Mono.Android / Support libraries): the app only imports it.
namespace Android.Support.V4.Content.Res
{
	internal static class Placeholder
	{
	}
}
