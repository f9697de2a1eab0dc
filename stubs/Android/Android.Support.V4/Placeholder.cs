// Stand-in of the namespace Android.Support.V4 (Mono.Android / Support libraries): the app only imports it.
namespace Android.Support.V4
{
	internal static class Placeholder
	{
	}
}
