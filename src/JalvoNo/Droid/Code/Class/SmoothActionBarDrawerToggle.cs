/*
 * Drawer toggle that makes its activity rebuild the options menu whenever the drawer opens or
 * closes. It also runs a stored Runnable, if one is set, once the drawer comes to rest.
 */
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Graphics;
using Android.Views;
using Android.App;
using Java.Lang;

namespace JalvoNo.Droid.Code.Class
{
    public class SmoothActionBarDrawerToggle : ActionBarDrawerToggle
    {
        private Activity owner;

        public SmoothActionBarDrawerToggle(
            Activity activity,
            DrawerLayout layout,
            int imgRes,
            int openRes,
            int closeRes)
            : base(activity, layout, imgRes, openRes, closeRes)
        {
            owner = activity;
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            owner.InvalidateOptionsMenu();
        }

        public override void OnDrawerOpened(View drawerView)
        {
            base.OnDrawerOpened(drawerView);
            owner.InvalidateOptionsMenu();
        }
        private Runnable runnable;
        public override void OnDrawerStateChanged(int newState)
        {
            // The runnable runs only when the drawer reaches the idle state and is then cleared,
            // so it fires once. The base class still receives every state change.
            if (runnable != null && newState == DrawerLayout.StateIdle)
            {
                runnable.Run();
                runnable = null;
            }

            base.OnDrawerStateChanged(newState);
        }
    }
}
