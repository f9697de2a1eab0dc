// Stand-in of Android.Widget.Toast (Mono.Android): a short message shown on the phone host's screen.
namespace Android.Widget
{
}
