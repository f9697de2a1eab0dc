/*
 * A placeholder support fragment that only stores the int given to its constructor or to
 * NewInstance, whose string argument is dropped. OnCreateView defers to the base Fragment, which
 * returns null, so it shows no view.
 */
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Java.Lang;

namespace JalvoNo.Droid.Code.Fragment
{
    public class TempFragment : Android.Support.V4.App.Fragment
    {
        private int v1;

        public TempFragment()
        {
        }

        public TempFragment(int v1)
        {
            this.v1 = v1;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        internal static Android.Support.V4.App.Fragment NewInstance(int v1, string v2)
        {
            TempFragment t = new TempFragment(v1);
            return t;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
