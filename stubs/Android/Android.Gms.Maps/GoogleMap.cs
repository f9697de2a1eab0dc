// Stand-in of Android.Gms.Maps.GoogleMap and camera updates (Google Play Services Maps): keeps markers, polylines and the camera; calls the click and camera-change callbacks. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback : global::Android.Runtime.IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal readonly Func<CameraPosition, CameraPosition> Apply;
        internal CameraUpdate(Func<CameraPosition, CameraPosition> apply) { Apply = apply; }
    }

    public sealed class CameraUpdateFactory : Java.Lang.Object
    {
        public static CameraUpdate ZoomTo(float zoom) => new CameraUpdate(c => new CameraPosition(c.Target, zoom));
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(c => new CameraPosition(latLng, zoom));

        // Centres the bounds; the zoom is the largest at which the span fits a phone-sized view.
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding)
        {
            double lat = bounds.Northeast.Latitude - bounds.Southwest.Latitude, lng = bounds.Northeast.Longitude - bounds.Southwest.Longitude;
            // The padding is ignored here, while Play Services keeps that many pixels clear at
            // each edge.
            double zoom = lat <= 0 && lng <= 0 ? 15 : Math.Min(Math.Log2(360 / Math.Max(lng, 1e-6)), Math.Log2(180 / Math.Max(lat, 1e-6)));
            return new CameraUpdate(c => new CameraPosition(bounds.Center, (float)Math.Floor(Math.Clamp(zoom, 2, 21))));
        }
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        public bool MyLocationButtonEnabled { get; set; } = true;
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        readonly List<Marker> markers = new List<Marker>();
        readonly List<Polyline> polylines = new List<Polyline>();
        IOnCameraChangeListener cameraListener;

        public GoogleMap() { CameraPosition = new CameraPosition(new LatLng(0, 0), 2); }

        public CameraPosition CameraPosition { get; private set; }
        public UiSettings UiSettings { get; } = new UiSettings();
        public bool MyLocationEnabled { get; set; }
        public IList<Marker> Markers => markers.AsReadOnly();
        public IList<Polyline> Polylines => polylines.AsReadOnly();

        public event EventHandler<MapClickEventArgs> MapClick;

        public Marker AddMarker(MarkerOptions options) { var m = new Marker(options, markers); markers.Add(m); return m; }
        public Polyline AddPolyline(PolylineOptions options) { var p = new Polyline(options, polylines); polylines.Add(p); return p; }
        public void Clear() { markers.Clear(); polylines.Clear(); }
        /// <summary>
        /// Always true here, while Play Services returns false when the style cannot be parsed.
        /// </summary>
        public bool SetMapStyle(MapStyleOptions style) => true;
        /// <summary>
        /// Ignored here; in Play Services the padding shifts the camera centre and the map
        /// controls.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { }
        public void SetOnCameraChangeListener(IOnCameraChangeListener listener) => cameraListener = listener;
        public void MoveCamera(CameraUpdate update) => SetCamera(update.Apply(CameraPosition));
        /// <summary>
        /// The camera moves at once here, with no animation, just as MoveCamera does.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => SetCamera(update.Apply(CameraPosition));

        // Host side: a person taps the map at a point, or drags it so that the centre lands on a point.
        public void Click(LatLng point) => MapClick?.Invoke(this, new MapClickEventArgs(point));
        public void Drag(LatLng target) => SetCamera(new CameraPosition(target, CameraPosition.Zoom));

        void SetCamera(CameraPosition position)
        {
            CameraPosition = position;
            var l = cameraListener;
            if (l != null) global::Android.Host.Loop.Post(() => l.OnCameraChange(position));
        }

        public override string ToString()
            => $"map at {CameraPosition.Target} zoom {CameraPosition.Zoom}" + string.Concat(markers.Select(m => "; " + m)) + string.Concat(polylines.Select(p => "; " + p));

        public interface IOnCameraChangeListener : global::Android.Runtime.IJavaObject
        {
            void OnCameraChange(CameraPosition position);
        }

        public class MapClickEventArgs : EventArgs
        {
            public MapClickEventArgs(LatLng point) { Point = point; }
            public LatLng Point { get; }
        }
    }
}
