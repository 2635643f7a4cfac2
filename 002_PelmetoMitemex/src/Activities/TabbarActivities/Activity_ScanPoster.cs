/*
 * Runs a portrait scan screen that reads codes from a camera scanner view and reacts to a poster
 * controller's events. A scanned link goes to a web view only when its host matches a fixed label.
 * Poster results either slide up a tickets overlay or open the movie detail screen. OnCreate
 * restores or builds the controller, subscribes to shared permission events and swaps in an
 * overlay through ReadyForUi. OnResume subscribes to the controller's events, then checks camera
 * and location permissions before scanning starts, and OnPause undoes those subscriptions.
 * UpdateScanUI and the scanUIVisible flag cross-fade between the progress loader and the scanning
 * icon, and navigation hands data to the next activity through NavigationBridge.FinishedNavigating
 * before StartActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Animation;
using Android.Support.V4.App;
using Pelmeto;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.MovieDetail;
using Pelmeto.Mitemex.Views.ScannerView;
using Pelmeto.Mitemex.Activities.Activities.Detail;
using Pelmeto.Utils;
using Mitemex.Droid;
using Mitemex.Droid.Pelmeto;
using Mitemex.Droid.Pelmeto.Mitemex;
using Mitemex.Droid.Pelmeto.Mitemex.Activities;
using Plugin.Permissions;

namespace Pelmeto.Mitemex.Activities.TabbarActivities 
{
    [Activity(Label = "Activity_ScanPoster", ScreenOrientation = ScreenOrientation.Portrait, 
        Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_ScanPoster : Activity_Base_ActionBar, ActivityCompat.IOnRequestPermissionsResultCallback, IScannerListener
    {
        private const string URL_MATCHER = "mitemex";
        /// <summary>
        /// True while the scanning icon is shown and the loader hidden; UpdateScanUI animates only
        /// when the requested state differs from this flag.
        /// </summary>
        bool scanUIVisible = false;
        private bool firstInstall = false;
        /// <summary>
        /// Set by ScanPosterController_ShowTicketsEvent; movieDatesUpdated reads its images, so it
        /// must be assigned before that method runs.
        /// </summary>
        MovieDetailVO movie;
        /// <summary>
        /// Blur strength passed to LoadBlurredImage for the tickets overlay background.
        /// </summary>
        public const int BLUR_FACTOR = 20;
        
        #region Properties

        /// <summary>
        /// Either restored from saved state or created fresh in OnCreate; its events are attached
        /// in OnResume and detached in OnPause.
        /// </summary>
        public ScanPosterController MyScanPosterController { get; set; }

        #endregion Properties

        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SCREEN_SCAN";
            }
        }

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.Activity_Tabbar_Scan;
            }
        }

        public string DataSetName => dataSet;

        private bool _showingTickets = false;

        /// <summary>
        /// The setter copies the flag into the controller, so this property must not be set before
        /// OnCreate has assigned MyScanPosterController.
        /// </summary>
        public bool ShowingTickets {
            get
            {
                return _showingTickets;
            }
            set
            {
                _showingTickets = value;
                MyScanPosterController.IsShowingTickets = _showingTickets;
            }
        }

        /// <summary>
        /// The key written here must match the one read in OnCreate, or the controller is rebuilt
        /// instead of restored.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString("MyScanPosterController", MainApplication.StoreInstanceState(MyScanPosterController));
            base.OnSaveInstanceState(outState);
        }

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            
            base.OnCreate(savedInstanceState);

            // A non-null bundle means recreation, so the existing controller is reused and the
            // first-install check is skipped.
            if (savedInstanceState != null)
            {
                MyScanPosterController = MainApplication.GetInstanceState(savedInstanceState.GetString("MyScanPosterController")) as ScanPosterController;
        
            }
            else
            {
                //Instance one time popup
                firstInstall |= string.IsNullOrEmpty(AppController.Instance.GetSystemValue("ShownScanPosterInfo"));
                MyScanPosterController = new ScanPosterController();
            }

            // The layout has to be set before the FindViewById calls below, which otherwise find
            // nothing.
            SetContentView(Resource.Layout.Activity_Tabbar_Scan);

            loadingContent = FindViewById<LinearLayout>(Resource.Id.content_container);
            mainContent = FindViewById<LinearLayout>(Resource.Id.main_content);
            Titlebar = FindViewById<TextView>(Resource.Id.Topbar_Title);

            loadingText = FindViewById<TextView>(Resource.Id.loading_text);

            var displayMetrics = Resources.DisplayMetrics;
            // Used as a TranslationY offset that parks the tickets view just below the visible
            // screen.
            screenHeight = displayMetrics.HeightPixels;

            loadingText.Text = AppController.Instance.GetCopy("VUFORIA_STARTING_CAMERA");
            Titlebar.Text = MyScanPosterController.TopTitle;

            codeScannerView = FindViewById<CodeScannerView>(Resource.Id.code_scanner);
            // Registers this activity so decoded scanner text arrives in OnScanned.
            codeScannerView.CodeScannerListener = this;

            // These are added on every create and removed in OnDestroy, so each instance holds
            // only its own subscription to the shared AppController.
            AppController.Instance.CameraPermissionDeniedEvent += Instance_CameraPermissionDeniedEvent;
            AppController.Instance.LocationPermissionDeniedEvent += Instance_LocationPermissionDeniedEvent;
            AppController.Instance.CameraPermissionsCheckResetEvent += Instance_CameraPermissionCheckResetEvent;

            // Must come after the lookups above, because ReadyForUi removes loadingContent and
            // Titlebar from mainContent before adding the overlay.
            ReadyForUi();
            _appController.SimpleClosePopupEvent += _appController_SimpleClosePopupEvent;
        }

        /// <summary>
        /// Setting cameraDenied makes the next OnResume stop before asking for the camera again.
        /// </summary>
        void Instance_CameraPermissionDeniedEvent(object sender, EventArgs e)
        {
            cameraDenied = true;
            firstInstall = false;
            AppController.Instance.DisplayErrorPopup("VUFORIA_CAMERA_PERMISSION_REQUIRED_TITLE", "VUFORIA_CAMERA_PERMISSION_REQUIRED_CONTENT", true, false, false);
        }
        /// <summary>
        /// Clearing the flag lets the next OnResume check and request camera permission again.
        /// </summary>
        void Instance_CameraPermissionCheckResetEvent(object sender, EventArgs e)
        {
            cameraDenied = false;
        }

        void Instance_LocationPermissionDeniedEvent(object sender, EventArgs e)
        {
            locationDenied = true;
        }

        /// <summary>
        /// Runs on a background task after a popup closes; if the camera is still not granted, the
        /// permission popup is shown again with different flags.
        /// </summary>
        void _appController_SimpleClosePopupEvent(object sender, EventArgs e)
        {
            Task.Run(async () =>
             {
                 firstInstall = false;

                 if (!await HasCameraPermission())
                 {
                     AppController.Instance.DisplayErrorPopup("VUFORIA_CAMERA_PERMISSION_REQUIRED_TITLE", "VUFORIA_CAMERA_PERMISSION_REQUIRED_CONTENT", false, false, false);
                 }
             });
        }

        /// <summary>
        /// While loading, the loader is shown. When loading ends, the scanning icon returns only if
        /// the camera permission is granted. Calling UpdateScanUI from Task.Run works because it
        /// posts to the UI thread.
        /// </summary>
        void AppController_IsLoading(bool isLoading)
        {
            if (isLoading)
            {
                UpdateScanUI(false);
            }
            else
            {
                Task.Run(async () =>
                 {

                     if (!await HasCameraPermission())
                     {
                         UpdateScanUI(false);
                         return;
                     }
                     UpdateScanUI(true);
                 });
            }
        }

        private void _scanPosterController_UpdatedDataSetEvent(bool succes, string javascript)
        {
            // The loading view is faded out over 250 ms on the UI thread whenever the controller
            // reports a data set update.
            RunOnUiThread(
               () =>
               {
                   this.loadingView.Animate().Alpha(0.0f).SetDuration(250).Start();
               });

        }

        /// <summary>
        /// Mirrors the OnResume subscriptions so a paused activity gets no controller events.
        /// Resetting both denied flags makes the next resume check permissions afresh. Any
        /// exception is logged instead of thrown.
        /// </summary>
        protected override void OnPause()
        {

            try
            {
                base.OnPause();
                MyScanPosterController.UpdatedDataSetEvent -= _scanPosterController_UpdatedDataSetEvent;
                AppController.IsLoading -= AppController_IsLoading;

                MyScanPosterController.ScannedPosterEvent -= ScanPosterController_ScannedPosterEvent;
                MyScanPosterController.ShowMovieEvent -= ScanPosterController_ShowMovieEvent;
                MyScanPosterController.ShowTicketsEvent -= ScanPosterController_ShowTicketsEvent;
                locationDenied = false;
                cameraDenied = false;

                codeScannerView?.StopScanning();
            }
            catch
            {
                BzLogging.Log("Couldn't pause ScanPoster Activty", "DEBUG", false, false);
            }
        }

        /// <summary>
        /// Removes the subscriptions added in OnCreate, so the shared AppController keeps no
        /// handlers on a destroyed activity.
        /// </summary>
        protected override void OnDestroy()
        {
            AppController.Instance.CameraPermissionDeniedEvent -= Instance_CameraPermissionDeniedEvent;
            AppController.Instance.LocationPermissionDeniedEvent -= Instance_LocationPermissionDeniedEvent;
            AppController.Instance.CameraPermissionsCheckResetEvent -= Instance_CameraPermissionCheckResetEvent;
            _appController.SimpleClosePopupEvent -= _appController_SimpleClosePopupEvent;
            // A saved controller is handed on to the recreated activity.
            if (!InstanceSaved)
                MyScanPosterController?.Detach();
            base.OnDestroy();
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            // start scanning after post create so UI will be correct
            codeScannerView?.StartScanning();
            base.OnPostCreate(savedInstanceState);
        }

        /// <summary>
        /// The order matters. Controller events are attached first. Then the camera is checked,
        /// then location. A recorded denial returns silently, and a missing permission is requested
        /// before returning. Scanning starts and the scan UI appears only on a resume that finds
        /// both permissions granted.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            MyScanPosterController.UpdatedDataSetEvent += _scanPosterController_UpdatedDataSetEvent;
            AppController.IsLoading += AppController_IsLoading;

            MyScanPosterController.ScannedPosterEvent += ScanPosterController_ScannedPosterEvent;
            MyScanPosterController.ShowMovieEvent += ScanPosterController_ShowMovieEvent;
            MyScanPosterController.ShowTicketsEvent += ScanPosterController_ShowTicketsEvent;
            if (cameraDenied)
                return;

            if (!await HasCameraPermission())
            {
                _appController.AskCameraPermissions();
                return;
            }

            if (locationDenied)
                return;

            if (!await HasLocationPermission())
            {
                _appController.AskLocationPermissions();
                return;
            }

            this.codeScannerView?.StartScanning();
            UpdateScanUI(true);

            // Clears the flag set by ShowMovieDetail once this screen is back in front.
            if (ShowingMovie)
            {
                ShowingMovie = false;
            }
        }

        /// <summary>
        /// Back is handled only while the tickets overlay is open; otherwise base.OnBackPressed is
        /// not called and nothing happens.
        /// </summary>
        public override void OnBackPressed()
        {
            if (ShowingTickets)
            {
                ShowingTickets = false;
                RunOnUiThread(
                () =>
                {
                    this.UpdateScanUI(true);
                    // Sliding by screenHeight returns the tickets view to its parked position
                    // below the screen.
                    ticketsView.Animate().SetDuration(250)
                        .TranslationY(screenHeight);                   
                });
                // Restores the scan title that ScanPosterController_ShowTicketsEvent replaced with
                // the movie's title.
                Titlebar.Text = MyScanPosterController.TopTitle;
            }
        }

        /// <summary>
        /// Removes the placeholder views and adds the overlay layout on top at full size (-1 is
        /// MATCH_PARENT for both sizes). It then looks its views up again, so later updates,
        /// including Titlebar text, reach the overlay's copies.
        /// </summary>
        public async void ReadyForUi()
        {
            BzLogging.Log("ReadyForUi Start", "DEBUG", false, false);

            mainContent.RemoveView(loadingContent);
            mainContent.RemoveView(Titlebar);
            if (loadingView != null)
                mainContent.RemoveView(loadingView);

            var inflater = Android.App.Application.Context.GetSystemService ("layout_inflater") as LayoutInflater;  //this will get you the inflator
            this.AddContentView(inflater.Inflate(Resource.Layout.Layout_Tabbar_Scan_Overlay, null), new ViewGroup.LayoutParams(-1, -1));

            Titlebar = FindViewById<TextView>(Resource.Id.Topbar_Title);

            TicketsComponent = new View_MovieDetail_TicketComponent(this);
            loadingText = FindViewById<TextView>(Resource.Id.loading_text);
            loadingView = FindViewById<RelativeLayout>(Resource.Id.loading_view);
            progressLoader = FindViewById<ProgressBar>(Resource.Id.progress_loader);
            scanningIcon = FindViewById<ImageView>(Resource.Id.scanning_icon);
            ticketsView = FindViewById<RelativeLayout>(Resource.Id.tickets_view);
            headerImage = FindViewById<ImageView_Base>(Resource.Id.header_image);
            movieTitle = FindViewById<TextView>(Resource.Id.movie_title);
            backgroundImageBlur = FindViewById<ImageView_Blurred>(Resource.Id.MovieDetail_Header_BackgroundBlur);
            TicketsComponent.TicketContainer = FindViewById<LinearLayout>(Resource.Id.ticket_container);
            TicketsComponent.Dropdown_Container1 = FindViewById<LinearLayout>(Resource.Id.dropdown_container_1);
            TicketsComponent.Dropdown_Container2 = FindViewById<LinearLayout>(Resource.Id.dropdown_container_2);
            // The ticket component's container and both dropdown containers are assigned first,
            // because this inflation step comes after them.
            TicketsComponent.DelayedInflateMovieDetail();
            headerImage.Click += HeaderImage_Click;

            loadingText.Text = AppController.Instance.GetCopy("VUFORIA_LOADING_POSTERS");
            // Loader, icon and loading view all start invisible, which matches scanUIVisible being
            // false, so the first UpdateScanUI(true) fades the icon in.
            progressLoader.Alpha = 0;
            scanningIcon.Alpha = 0;
            loadingView.Alpha = 0;
            Titlebar.Text = MyScanPosterController.TopTitle;

            // The tickets view starts off-screen and is brought in by movieDatesUpdated.
            ticketsView.TranslationY = screenHeight;
            scaleView(scanningIcon, 1.5f, 1.5f);
            BzLogging.Log("ReadyForUi End", "DEBUG", false, false);
        }
        /// <summary>
        /// Pulses the view toward scale 1.25 over one second and back again, repeating forever
        /// (RepeatCount -1 means infinite).
        /// </summary>
        public void scaleView(View v, float startScale, float endScale)
        {
            ObjectAnimator scaleDown = ObjectAnimator.OfPropertyValuesHolder(v,
                PropertyValuesHolder.OfFloat("scaleX", 1.25f),
                PropertyValuesHolder.OfFloat("scaleY", 1.25f));
            scaleDown.SetDuration(1000);

            scaleDown.RepeatMode = ValueAnimatorRepeatMode.Reverse;
            scaleDown.RepeatCount = -1;
            scaleDown.Start();
        }

        // scan overlay related methods
        private bool lastScanSuccess = true;
        /// <summary>
        /// Posts to the UI thread, so background tasks may call it. Repeated requests for the same
        /// state are no-ops: two calls with true fade the icon in once over 250 ms, and the second
        /// returns at once.
        /// </summary>
        private void UpdateScanUI(bool isScanning)
        {
            RunOnUiThread(
                () =>
                {
                    if (isScanning)
                    {
                        if (scanUIVisible)
                            return;

                        scanUIVisible = true;
                        this.progressLoader.Animate().Alpha(0.0f).SetDuration(250).Start();
                        this.scanningIcon.Animate().Alpha(1.0f).SetDuration(250).Start();
                    }
                    else
                    {
                        if (!scanUIVisible)
                            return;
                        scanUIVisible = false;
                        this.progressLoader.Animate().Alpha(1.0f).SetDuration(250).Start();
                        this.scanningIcon.Animate().Alpha(0.0f).SetDuration(250).Start();
                    }
                });
        }

        private void MyScanPosterController_ResumeScanningEvent()
        {
            MyScanPosterController.ResumeScanningEvent -= MyScanPosterController_ResumeScanningEvent;
        }

        /// <summary>
        /// A failed scan keeps the scanning UI up and listens for the controller's resume event. A
        /// success switches to the loader while the controller works. The result is recorded in
        /// lastScanSuccess.
        /// </summary>
        private void ScanPosterController_ScannedPosterEvent(string name, bool succes)
        {
            if (!succes)
            {
                BzLogging.Log($"Failed scanned Poster:{name}", "DEBUG", false, false);
                MyScanPosterController.ResumeScanningEvent += MyScanPosterController_ResumeScanningEvent;
                UpdateScanUI(true);
            }
            else
            {
                BzLogging.Log($"Scanned Poster:{name}", "DEBUG", false, false);
                UpdateScanUI(false);
            }

            lastScanSuccess = succes;
        }
        #region tickets scanned

        /// <summary>
        /// Ignored while tickets are already shown, so a second scan cannot replace an open
        /// overlay. The controller, status and groups are stored for movieDatesUpdated. Removing
        /// the handler before adding it keeps a single subscription when the same controller
        /// arrives again. The direct call at the end renders the current status at once.
        /// </summary>
        private void ScanPosterController_ShowTicketsEvent(MovieDetailController controller, MovieDetailController.TicketStatus status, IList<TicketGroupVO> ticketGroup)
        {
            if (this.ShowingTickets)
                return;

            ShowingTickets = true;
            movie = controller.Movie;
            ticketsMovieDetailController = controller;
            statusTickets = status;
            this.ticketGroup = ticketGroup;
            ticketsMovieDetailController.MovieDatesUpdatedEvent -= movieDatesUpdated;
            ticketsMovieDetailController.MovieDatesUpdatedEvent += movieDatesUpdated;

            Titlebar.Text = ticketsMovieDetailController.TopTitle;
            RunOnUiThread( () =>
            {
                progressLoader.Animate().Alpha(0.0f).SetDuration(250).Start();
            });
            movieDatesUpdated(statusTickets, this.ticketGroup);
        }

        /// <summary>
        /// Hides the loader over 300 ms and opens the full movie detail screen for the scanned
        /// poster.
        /// </summary>
        private void ScanPosterController_ShowMovieEvent(MovieDetailController controller)
        {
            RunOnUiThread(
                () =>
                {
                    this.progressLoader.Animate().Alpha(0.0f).SetDuration(300).Start();
                });
            ShowMovieDetail(controller);
        }

        /// <summary>
        /// ShowingMovie stays true until the next OnResume. The FinishedNavigating callback casts
        /// the new activity and hands it this controller.
        /// </summary>
        public void ShowMovieDetail(BaseDetailController controller)
        {
            ShowingMovie = true;
            NavigationBridge.FinishedNavigating = (object activity2) =>
            {
                var view = (Activity_Movie_Detail)activity2;
                view.MovieDetailController = controller;
            };
            var intent = new Intent(this, typeof(Activity_Movie_Detail));
            StartActivity(intent);
        }

        private MovieDetailController ticketsMovieDetailController;
        private MovieDetailController.TicketStatus statusTickets;
        private IList<TicketGroupVO> ticketGroup;
        TextView loadingText;
        RelativeLayout loadingView;
        ProgressBar progressLoader;
        ImageView scanningIcon = null;
        TextView Titlebar;
        LinearLayout loadingContent;
        LinearLayout mainContent;
        RelativeLayout ticketsView = null;

        View_MovieDetail_TicketComponent TicketsComponent;
        ImageView_Base headerImage;
        TextView movieTitle;
        ImageView_Blurred backgroundImageBlur;
        protected CodeScannerView codeScannerView;

        bool wikitukeOnResumeCalled = false;

        int screenHeight;

        public bool ShowingMovie = false;

        bool cameraDenied = false;

        bool locationDenied = false;

        /// <summary>
        /// COLLECTED fills the date and theater dropdowns and the ticket list; COLLECTING shows the
        /// component; NOT_AVAILABLE and NOT_COLLECTED hide it. In every listed case the header
        /// images and title are refreshed and the tickets view slides up.
        /// </summary>
        private void movieDatesUpdated(MovieDetailController.TicketStatus status, IList<TicketGroupVO> ticketGroup)
        {
            switch (status)
            {

                case MovieDetailController.TicketStatus.COLLECTED:
                    TicketsComponent.SetDetailController(ticketsMovieDetailController);
                    setDatesDropdown();
                    setTheatherDropdown();
                    setTickets(ticketGroup);
                    break;
                case MovieDetailController.TicketStatus.COLLECTING:
                    TicketsComponent.Visibility = ViewStates.Visible;
                    break;
                case MovieDetailController.TicketStatus.NOT_AVAILABLE:
                    TicketsComponent.Visibility = ViewStates.Gone;
                    break;
                case MovieDetailController.TicketStatus.NOT_COLLECTED:
                    TicketsComponent.Visibility = ViewStates.Gone;
                    break;
            }
            // Relies on movie having been set in ScanPosterController_ShowTicketsEvent before this
            // handler runs.
            headerImage.LoadImage(movie.ThumbImage, null, true, 0, 0);
            backgroundImageBlur.LoadBlurredImage(movie.BackgroundImage, BLUR_FACTOR, null, Constants_Android.SCREEN_WIDTH, Constants_Android.SCREEN_HEIGHT, false);
            movieTitle.Text = ticketsMovieDetailController.TopTitle;

            this.RunOnUiThread(
                () =>
                {
                    // Animating TranslationY from screenHeight to 0 brings the tickets view up
                    // into view.
                    ticketsView.Animate().SetDuration(300).TranslationY(0);
                });
        }

        /// <summary>
        /// Selects the scan-specific ticket layout and marks tickets as not linked before binding
        /// the groups to the detail controller.
        /// </summary>
        private void setTickets(IList<TicketGroupVO> ticketGroup)
        {
            TicketsComponent.Layout_Ticket = Resource.Layout.View_MovieDetail_Ticket_FindPosterTicket;
            TicketsComponent.IsLinked = false;
            TicketsComponent.SetData(ticketGroup, ticketsMovieDetailController, false);
        }

        /// <summary>
        /// Feeds the detail controller's theaters for this movie into the ticket component's
        /// theater dropdown.
        /// </summary>
        private void setTheatherDropdown()
        {
            IList<TheaterCollectionVO> theater = ticketsMovieDetailController.TheatersForMovie;
            TicketsComponent.SetTheaterDropDown(theater);
        }

        /// <summary>
        /// Feeds the detail controller's dates for this movie into the ticket component's date
        /// dropdown.
        /// </summary>
        private void setDatesDropdown()
        {
            IList<Pelmeto.Mitemex.BL.VO.Tickets.TicketDateVO> dates = ticketsMovieDetailController.DatesForMovie;
            TicketsComponent.SetDatesDropDown(dates);
        }

        /// <summary>
        /// Tapping the overlay header opens the full detail screen for the movie whose tickets are
        /// shown.
        /// </summary>
        private void HeaderImage_Click(object sender, EventArgs e)
        {
            ShowMovieDetail(ticketsMovieDetailController);
        }

        int ConvertPixelsToDp(float pixelValue)
        {
            var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
            return dp;
        }

        /// <summary>
        /// Only reads the current status and never prompts; prompting is done through
        /// _appController.AskCameraPermissions in OnResume.
        /// </summary>
        async Task<bool> HasCameraPermission()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Camera);
            return status == Plugin.Permissions.Abstractions.PermissionStatus.Granted;
        }

        /// <summary>
        /// Same check for location; OnResume asks through _appController.AskLocationPermissions
        /// when this returns false.
        /// </summary>
        async Task<bool> HasLocationPermission()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Location);
            return status == Plugin.Permissions.Abstractions.PermissionStatus.Granted;
        }

        #endregion tickets scanned
        #region IScannerListener

        /// <summary>
        /// Text that does not pass IsSiteUrl is ignored, and scanning is not stopped here.
        /// </summary>
        public void OnScanned(string result)
        {
            if (IsSiteUrl(result))
            {
                GoToWebPageHandler(result);
            }
        }

        private static bool IsSiteUrl(string text)
        {
            Uri uri;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
                return false;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return false;
            var labels = uri.Host.ToLowerInvariant().Split('.');
            return labels.Length >= 2 && labels[labels.Length - 2] == URL_MATCHER;
        }

        #endregion

        #region WikiTuke Handling

        /// <summary>
        /// Exposed read-only through DataSetName.
        /// </summary>
        private string dataSet = "dummy.xml";

        /// <summary>
        /// Like ShowMovieDetail, it hands the URL to the web view activity through the
        /// FinishedNavigating callback set just before StartActivity.
        /// </summary>
        void GoToWebPageHandler(string url)
        {
            NavigationBridge.FinishedNavigating = (object activity2) =>
            {
                var view = (Activity_WebView)activity2;
                view.URL = url;
            };
            var intent = new Intent(this, typeof(Activity_WebView));
            StartActivity(intent);
        }

        #endregion WikiTuke Handling
    }
}
