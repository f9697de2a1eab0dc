// Stand-in of the namespace Android.OS.Storage (Mono.Android / Support libraries): the app only imports it.
namespace Android.OS.Storage
{
	internal static class Placeholder
	{
	}
}
