// Stand-in of the namespace Android.Support.V7.Widget.Helper (Mono.Android / Support libraries): the app only imports it.
namespace Android.Support.V7.Widget.Helper
{
	internal static class Placeholder
	{
	}
}
