// Stand-in of Felipecsl.GifImageViewLibrary.GifImageView (GifImageView control): keeps the GIF it is given (frame count via ImageSharp) and whether it animates.
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Felipecsl.GifImageViewLibrary
{
    public class GifImageView : ImageView
    {
        int frames;
        bool animating;

        public GifImageView(Context context) : base(context) { }
        public GifImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int FramesDisplayDuration { get; set; } = -1;

        /// <summary>
        /// Only counts frames via ImageSharp, zero for unreadable data; the library decodes the
        /// frames for display.
        /// </summary>
        public void SetBytes(byte[] bytes)
        {
            try { using (var img = SixLabors.ImageSharp.Image.Load(bytes)) frames = img.Frames.Count; }
            catch (Exception e) when (e is SixLabors.ImageSharp.UnknownImageFormatException || e is SixLabors.ImageSharp.InvalidImageContentException) { frames = 0; }
        }

        public void StartAnimation() => animating = frames > 0;
        public void StopAnimation() => animating = false;
        public void Clear() { animating = false; frames = 0; }

        internal override string ScreenState() => frames == 0 ? "no gif" : $"gif {frames} frames" + (animating ? ", animating" : "");
    }
}
