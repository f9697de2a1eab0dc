// Stand-in of Android.Gms.Maps.MapFragment and MapView (Google Play Services Maps): the fragment holds one GoogleMap, its view shows the map's state, a tap clicks the map centre.
using global::Android.Content;
using global::Android.OS;
using global::Android.Views;

namespace Android.Gms.Maps
{
    public class MapFragment : global::Android.App.Fragment
    {
        public GoogleMap Map { get; } = new GoogleMap();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => new MapView(Activity, Map);

        public void GetMapAsync(IOnMapReadyCallback callback) => global::Android.Host.Loop.Post(() => callback.OnMapReady(Map));
    }

    public class MapView : View
    {
        public MapView(Context context, GoogleMap map) : base(context) { Map = map; }
        public GoogleMap Map { get; }

        public override bool PerformClick()
        {
            Map.Click(Map.CameraPosition.Target);
            return base.PerformClick();
        }

        internal override string ScreenState() => Map.ToString();
    }
}
