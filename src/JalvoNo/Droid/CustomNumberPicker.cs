/*
 * Restyles a number picker's text: each AddView overload shown forwards to the base and then
 * passes the new child to updateView. updateView gives TextView children, EditText included, a
 * text size of 17 sp and the colour #5e5e5e, and leaves other children alone.
 */
namespace JalvoNo.Droid
{
	using Android.Content;
	using Android.Util;
	using Android.Views;
	using Android.Widget;
    using Android.Graphics;

    public class CustomNumberPicker : NumberPicker
    {
        public CustomNumberPicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            
        }

        public override void AddView(View child)
        {
            base.AddView(child);
            updateView(child);
        }

        public override void AddView(View child, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, @params);
            updateView(child);
        }

        public override void AddView(View child, int index)
        {
            base.AddView(child, index);
            updateView(child);
        }

        private void updateView(View view)
        {
            // The is test also matches subclasses such as EditText, so input fields are restyled
            // too.
            if (view is TextView)
            {
                ((TextView)view).TextSize = 17;
                ((TextView)view).SetTextColor(Color.ParseColor("#5e5e5e"));
            }
        }
    }
}
