// Stand-in of Plugin.Share.CrossShare (Share plugin): sharing starts the system share chooser, which the host records on the screen.
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Plugin.Share.Abstractions;

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static IShare Current { get; } = new ShareImplementation();

        sealed class ShareImplementation : IShare
        {
            public Task<bool> ShareLink(string url, string message, string title)
            {
                var send = new Intent(Intent.ActionSend).SetType("text/plain").PutExtra(Intent.ExtraText, string.IsNullOrEmpty(message) ? url : message + " " + url);
                if (!string.IsNullOrEmpty(title)) send.PutExtra(Intent.ExtraTitle, title);
                Application.Context.StartActivity(Intent.CreateChooser(send, title).AddFlags(ActivityFlags.NewTask));
                return Task.FromResult(true);
            }
        }
    }
}
