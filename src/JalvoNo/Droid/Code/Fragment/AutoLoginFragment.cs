/*
 * Shows a looping loading animation. It inflates the autologin layout, reads loading2.gif from the
 * app assets, converts the stream to bytes, gives them to the GifImageView and starts it.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Widget;
using Alnefen.Droid.Code.Class;
using Felipecsl.GifImageViewLibrary;

namespace JalvoNo.Droid.Code.Fragment
{
	public class AutoLoginFragment : Android.App.Fragment
	{
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}
		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{       
			var view = inflater.Inflate(Resource.Layout.autologin, null);         
			var imageStream = Resources.Assets.Open("loading2.gif");
			GifImageView gifImageView = (GifImageView)view.FindViewById(Resource.Id.gifView);
			// The GIF view takes raw bytes rather than a stream, so the asset is read fully into
			// memory first.
			gifImageView.SetBytes(CmmDroidFunction.streamToBytes(imageStream));
			gifImageView.StartAnimation();
			return view;
		}
	}
}
