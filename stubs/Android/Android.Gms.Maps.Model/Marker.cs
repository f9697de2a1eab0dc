// Stand-in of Android.Gms.Maps.Model markers, polylines, icons and styles (Google Play Services Maps): options and the objects a map keeps.
using System.Collections.Generic;
using System.Linq;

namespace Android.Gms.Maps.Model
{
    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor() { }
    }

    public sealed class BitmapDescriptorFactory : Java.Lang.Object
    {
        /// <summary>
        /// The resource id is ignored here, so every icon is the same empty descriptor.
        /// </summary>
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor();
    }

    public sealed class MapStyleOptions : Java.Lang.Object
    {
        MapStyleOptions() { }
        public static MapStyleOptions LoadRawResourceStyle(global::Android.Content.Context context, int resourceId) => new MapStyleOptions();
    }

    public sealed class CameraPosition : Java.Lang.Object
    {
        internal CameraPosition(LatLng target, float zoom) { Target = target; Zoom = zoom; }
        public LatLng Target { get; }
        public float Zoom { get; }
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        internal LatLng position;
        internal string title, snippet;
        public MarkerOptions SetPosition(LatLng latlng) { position = latlng; return this; }
        public MarkerOptions SetTitle(string title) { this.title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { this.snippet = snippet; return this; }
        /// <summary>
        /// Rotation and icon are dropped here, unlike Play Services, whose marker keeps and draws
        /// them.
        /// </summary>
        public MarkerOptions SetRotation(float rotation) => this;
        public MarkerOptions InvokeIcon(BitmapDescriptor iconDescriptor) => this;
    }

    public sealed class Marker : Java.Lang.Object
    {
        readonly ICollection<Marker> owner;
        internal Marker(MarkerOptions o, ICollection<Marker> owner)
        {
            Position = o.position; Title = o.title; Snippet = o.snippet; this.owner = owner;
        }
        public LatLng Position { get; }
        public string Title { get; }
        public string Snippet { get; }
        public bool Visible { get; set; } = true;
        public void Remove() => owner.Remove(this);
        public override string ToString() => $"marker {Title}{(string.IsNullOrEmpty(Snippet) ? "" : " (" + Snippet + ")")} {Position}{(Visible ? "" : " hidden")}";
    }

    public sealed class PolylineOptions : Java.Lang.Object
    {
        internal readonly List<LatLng> points = new List<LatLng>();
        public PolylineOptions Add(params LatLng[] points) { this.points.AddRange(points); return this; }
    }

    public sealed class Polyline : Java.Lang.Object
    {
        readonly ICollection<Polyline> owner;
        internal Polyline(PolylineOptions o, ICollection<Polyline> owner) { Points = o.points.ToList(); this.owner = owner; }
        public IList<LatLng> Points { get; }
        /// <summary>
        /// Starts at 0, which is transparent, while a Play Services polyline starts black.
        /// </summary>
        public int Color { get; set; }
        public float Width { get; set; } = 10;
        public bool Geodesic { get; set; }
        public void Remove() => owner.Remove(this);
        public override string ToString() => $"polyline {Points.Count} points";
    }
}
