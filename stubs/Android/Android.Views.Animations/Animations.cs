// Stand-in of Android.Views.Animations (Mono.Android): animations are not played; they only exist for the calls.
using System;
using Android.Content;

namespace Android.Views.Animations
{
	public class Animation : Java.Lang.Object
	{
		public long Duration { get; set; }
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;
		public class AnimationEndEventArgs : EventArgs { }
	}
	public static class AnimationUtils
	{
		public static Animation LoadAnimation(Context context, int id) => new Animation();
	}
}
