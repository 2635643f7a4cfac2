/*
 * Shows a theater's location as a Google map with a marker and optional direction text. ShowMap
 * stores the fragment manager and theater, and hides the whole view when Google Play services are
 * unavailable. Otherwise it starts setUpGoogleMap, which uses a BackgroundWorker to add a
 * SupportMapFragment to the map container with scroll and zoom gestures off, then requests the map
 * with this view as callback. OnMapReady keeps the map, centres the camera on the theater's
 * coordinates at zoom 14 and drops a marker there. TheaterDetail must be set before OnMapReady
 * runs, since OnMapReady reads the coordinates from it.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Gms.Common;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.TheaterDetail
{
    public class View_TheaterDetail_Location : LinearLayout, IOnMapReadyCallback
    {
        /// <summary>
        /// Set only in OnMapReady; while it is non-null, setUpGoogleMap adds no further fragment.
        /// </summary>
        GoogleMap map;
        SupportMapFragment mapFragment;
        /// <summary>
        /// Used here only for the section title copy.
        /// </summary>
        private readonly AppController _appController = AppController.Instance;

        /// <summary>
        /// Stores the manager and theater, but ShowMap also sets both, and only ShowMap starts the
        /// map.
        /// </summary>
        public View_TheaterDetail_Location(Context context, FragmentManager manager, TheaterVO theater) : base(context)
        {
            ChildFragmentManager = manager;
            TheaterDetail = theater;

            initialize();
        }

        public View_TheaterDetail_Location(Context context) : base(context)
        {
            initialize();
        }

        public View_TheaterDetail_Location(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_TheaterDetail_Location(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_TheaterDetail_Location(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }


        public LinearLayout TheaterDetailLocationContainer { get; set; }
        public TextView TheaterDetailLocationTitle { get; set; }
        public LinearLayout TheaterDetailLocationMapContainer { get; set; }
        public TextView TheaterDetailLocationDirectionDescription { get; set; }
        public FragmentManager ChildFragmentManager { get; private set; }
        public TheaterVO TheaterDetail { get; private set; }

        public Android.App.Activity MyActivity { get; set; }

        public void ShowMap(FragmentManager manager, TheaterVO theater)
        {
            ChildFragmentManager = manager;
            TheaterDetail = theater;

            // Without Play services, the whole section is collapsed and neither the map nor the
            // directions are set up.
            if (!isGooglePlayServicesAvaiable())
            {
                Visibility = ViewStates.Gone;

                return;
            }

            setUpGoogleMap();

            // Null or empty directions collapse the label so it takes no space.
            if (string.IsNullOrEmpty(TheaterDetail.Directions))
            {
                TheaterDetailLocationDirectionDescription.Visibility = ViewStates.Gone;
            }
            else
            {
                TheaterDetailLocationDirectionDescription.Visibility = ViewStates.Visible;
                TheaterDetailLocationDirectionDescription.Text = TheaterDetail.Directions;
            }
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;

            if (map != null)
            {
                map.MapType = GoogleMap.MapTypeNormal;
                map.UiSettings.MyLocationButtonEnabled = false;
            }

            // Both calls use the TheaterDetail stored by ShowMap before the map was requested.
            setMapCamera(TheaterDetail.Latitude, TheaterDetail.Longitude);
            addAnnotation(TheaterDetail.Latitude, TheaterDetail.Longitude);

            // Redraws the container so the map shows with the new camera and marker.
            TheaterDetailLocationMapContainer.Invalidate();
        }


        #region overrides
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            TheaterDetailLocationContainer = FindViewById<LinearLayout>(Resource.Id.view_theater_detail_location_container);
            TheaterDetailLocationTitle = FindViewById<TextView>(Resource.Id.view_theater_detail_location_title);
            TheaterDetailLocationMapContainer = FindViewById<LinearLayout>(Resource.Id.view_theater_detail_location_map_container);
            TheaterDetailLocationDirectionDescription = FindViewById<TextView>(Resource.Id.view_theater_detail_location_directions);

            TheaterDetailLocationTitle.Text = _appController.GetCopy("COPY_THEATERDETAIL_REACHABILITY");
        }
        #endregion overrides

        private void initialize()
        {

        }

        private bool isGooglePlayServicesAvaiable()
        {
            GoogleApiAvailability gApi = GoogleApiAvailability.Instance;
            var resultCode = gApi.IsGooglePlayServicesAvailable(Context);
            // Any result other than Success, including a service that needs an update, counts as
            // unavailable.
            return (resultCode == ConnectionResult.Success);
        }

        private bool setUpGoogleMap()
        {
            // Returns false when a map is already attached, so calling ShowMap again after
            // OnMapReady does not add a second fragment.
            if (map != null)
            {
                return false;
            }

            TheaterDetailLocationMapContainer.Visibility = ViewStates.Visible;
            // Makes the container visible and fully opaque before the fragment is added.
            TheaterDetailLocationMapContainer.Alpha = (float)1.0;

            BackgroundWorker worker = new BackgroundWorker();

            GoogleMapOptions mapOptions = new GoogleMapOptions();
            // With scroll and zoom gestures switched off, the user cannot pan or zoom the map.
            mapOptions.InvokeScrollGesturesEnabled(false);
            mapOptions.InvokeZoomGesturesEnabled(false);

            // Creates the fragment and commits a transaction that adds it to the map container. If
            // there is no manager or BeginTransaction throws, the exception is logged and no
            // fragment is added.
            worker.DoWork += delegate (object sender, DoWorkEventArgs args)
            {
                FragmentTransaction fragmentTx = null;
                mapFragment = SupportMapFragment.NewInstance(mapOptions);

                try
                {
                    if (ChildFragmentManager != null)
                        fragmentTx = ChildFragmentManager.BeginTransaction();
                }
                catch (Exception ex)
                {
                    System.BzLogging.SendException(ex);
                }

                if (fragmentTx != null)
                {
                    fragmentTx.Add(Resource.Id.view_theater_detail_location_map_container, mapFragment);
                    fragmentTx.Commit();
                }
            };

            // Runs after DoWork. BackgroundWorker raises this event on the synchronization context
            // captured at RunWorkerAsync, which is the UI thread when ShowMap is called from it.
            // GetMapAsync then calls OnMapReady with the map.
            worker.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs args)
            {
                mapFragment.GetMapAsync(this);
            };

            worker.RunWorkerAsync();

            return true;
        }

        private void setMapCamera(double latitude, double longitude)
        {
            // Zoom level 14 centred on the given point; AnimateCamera moves there with an
            // animation rather than a jump.
            CameraUpdate center = CameraUpdateFactory.NewLatLngZoom(new LatLng(latitude, longitude), 14f);

            map.AnimateCamera(center);
        }

        private void addAnnotation(double latitude, double longitude)
        {
            MarkerOptions markerOpt = new MarkerOptions();
            markerOpt.SetPosition(new LatLng(latitude, longitude));
            // The marker carries only a position, with no title or snippet.
            map.AddMarker(markerOpt);
        }
    }
}
