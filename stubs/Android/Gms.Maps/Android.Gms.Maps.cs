// Stand-in for Google Play services maps (Xamarin.GooglePlayServices.Maps: Android.Gms.Maps, Android.Gms.Maps.Model): a map that keeps its camera and markers and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Gms.Maps.Model
{
    /// <summary>
    /// Map objects here keep what the app sets on them (camera, markers, map type, UI settings,
    /// gesture options) and draw nothing; GetMapAsync posts one GoogleMap per fragment to the main
    /// looper.
    /// </summary>
    public sealed class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = Math.Max(-90.0, Math.Min(90.0, latitude));
            Longitude = -180.0 <= longitude && longitude < 180.0 ? longitude : ((longitude - 180.0) % 360.0 + 360.0) % 360.0 - 180.0;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public override bool Equals(object obj) => obj is LatLng other && other.Latitude == Latitude && other.Longitude == Longitude;
        public override int GetHashCode() => Latitude.GetHashCode() * 31 + Longitude.GetHashCode();
        public override string ToString() => "lat/lng: (" + Latitude + "," + Longitude + ")";
    }

    public sealed class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }

        public MarkerOptions SetPosition(LatLng latlng)
        {
            Position = latlng ?? throw new ArgumentException("latlng cannot be null - a position is required.");
            return this;
        }
    }

    public sealed class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions options) { Position = options.Position; }

        public LatLng Position { get; set; }
    }

    /// <summary>Where the map camera looks.</summary>
    public sealed class CameraPosition : Java.Lang.Object
    {
        internal CameraPosition(LatLng target, float zoom) { Target = target; Zoom = zoom; }

        public LatLng Target { get; }
        public float Zoom { get; }
    }
}

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;
    using Android.OS;

    public interface IOnMapReadyCallback : Android.Runtime.IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    /// <summary>A camera move: to a target and zoom level.</summary>
    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom) { Target = target; Zoom = zoom; }

        internal LatLng Target { get; }
        internal float Zoom { get; }
    }

    public sealed class CameraUpdateFactory : Java.Lang.Object
    {
        CameraUpdateFactory() { }

        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);
    }

    public sealed class UiSettings : Java.Lang.Object
    {
        internal UiSettings() { }

        public bool MyLocationButtonEnabled { get; set; } = true;
    }

    /// <summary>The map of a map fragment: its type, camera, markers and UI settings (nothing is drawn).</summary>
    public sealed class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;

        readonly List<Marker> markers = new List<Marker>();

        internal GoogleMap() { }

        public int MapType { get; set; } = MapTypeNormal;

        public UiSettings UiSettings { get; } = new UiSettings();

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2f);

        public IList<Marker> Markers => markers.ToList();

        /// <summary>The camera animation ends at once.</summary>
        public void AnimateCamera(CameraUpdate update)
        {
            if (update == null) throw new ArgumentNullException(nameof(update));
            CameraPosition = new CameraPosition(update.Target, update.Zoom);
        }

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options);
            markers.Add(marker);
            return marker;
        }
    }

    /// <summary>Options of a map fragment (gestures).</summary>
    public sealed class GoogleMapOptions : Java.Lang.Object
    {
        internal bool? ScrollGesturesEnabled { get; private set; }
        internal bool? ZoomGesturesEnabled { get; private set; }

        public GoogleMapOptions InvokeScrollGesturesEnabled(bool enabled) { ScrollGesturesEnabled = enabled; return this; }
        public GoogleMapOptions InvokeZoomGesturesEnabled(bool enabled) { ZoomGesturesEnabled = enabled; return this; }
    }

    /// <summary>A support fragment that shows a map (an empty frame); GetMapAsync hands the map over on the main queue.</summary>
    public class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        GoogleMap map;

        public SupportMapFragment() { }

        public GoogleMapOptions Options { get; private set; }

        public static SupportMapFragment NewInstance(GoogleMapOptions options) => new SupportMapFragment { Options = options };

        /// <summary>The map's view: an empty frame (nothing is drawn).</summary>
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState) =>
            new Android.Widget.FrameLayout(inflater?.Context ?? Context);

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            // This stub accepts a call from any thread, where the library throws unless
            // GetMapAsync is called on the main thread; it also hands over the map whether or not
            // the fragment's view exists.
            if (callback == null) throw new ArgumentNullException(nameof(callback));
            if (map == null) map = new GoogleMap();
            var ready = map;
            new Handler(Looper.MainLooper).Post(() => callback.OnMapReady(ready));
        }
    }
}
