// Stand-in of DK.Ostebaronen.Droid.ViewPagerIndicator.CirclePageIndicator (ViewPagerIndicator library): the dots of a ViewPager, shown as "page i/n".
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace DK.Ostebaronen.Droid.ViewPagerIndicator
{
    public class CirclePageIndicator : View
    {
        ViewPager pager;

        public CirclePageIndicator(Context context) : base(context) { }
        public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int StrokeColor { get; set; }
        public float StrokeWidth { get; set; }

        /// <summary>
        /// Only stores the pager; the library also listens for its page changes.
        /// </summary>
        public void SetViewPager(ViewPager view) => pager = view;
        public void OnPageScrollStateChanged(int state) { }

        internal override string ScreenState() => pager?.Adapter == null ? null : $"page {pager.CurrentItem + 1}/{pager.Adapter.Count}";
    }
}
