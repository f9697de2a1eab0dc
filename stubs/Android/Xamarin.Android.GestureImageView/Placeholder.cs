// Stand-in of the namespace Xamarin.Android.GestureImageView (GestureImageView control): the app only imports it.
namespace Xamarin.Android.GestureImageView
{
    internal static class Placeholder
    {
    }
}
