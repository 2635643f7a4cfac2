/*
 * Hosts the main tab screen. On create it prunes three image folders, builds four fixed tabs plus
 * either a MyMitemex or a More tab, and wires the tab bar and an alert list to AppController
 * events. Tab switches arrive from the tab bar's click callback and from controller navigation
 * requests through navigateToTabHandler. Subscriptions made in OnCreate are removed in OnDestroy,
 * while popup, settings and badge events are held only between OnResume and OnPause. OnPause
 * stamps shutdownTime so that OnResume can restart data collection after more than an hour away,
 * and camera and location permission requests are raised for the controller, with lasting denials
 * reported back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Pelmeto.Mitemex.Activities;
using Pelmeto.Mitemex.Adapters.RecyclerViews;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Tabbar;
using Pelmeto.Mitemex.Views.Overlay;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using Android.Provider;
using static Android.Graphics.Bitmap;

using Pelmeto.Mitemex.BL.VO.Alert;

using Pelmeto.Mitemex.CustomRecyclerViews;
using Android;
using Android.Content.PM;
using Pelmeto.Mitemex.Activities.Activities.Interfaces;

namespace Mitemex.Droid.Pelmeto.Mitemex.Activities
{
    [Activity(
        Label = "Mitemex",
        Icon = "@drawable/icon",
        WindowSoftInputMode = SoftInput.AdjustNothing)]
    public class Activity_Main : Activity_Base_Tab, IForcedUpdateListener, ITabbarListener
    {
        private int previousHeight;
        /// <summary>
        /// AppController.Instance, used directly below, is this same singleton. Its events hold
        /// handler references, so each subscription made here is removed in OnDestroy or OnPause.
        /// </summary>
        private readonly AppController _appController = AppController.Instance;
        /// <summary>
        /// These request codes let OnRequestPermissionsResult tell the camera request from the
        /// location request, so the two must stay distinct.
        /// </summary>
        private const int CAMERA_REQUEST_PERMISSION_CODE = 12345;
        private const int LOCATION_REQUEST_PERMISSION_CODE = 1234;

        /// <summary>
        /// Page name sent to the analytics manager on every resume.
        /// </summary>
        public override string ScreenName
        {
            get { return "/app/TAG_SCREEN_MAIN"; }
        }

        /// <summary>
        /// Found in OnCreate after SetContentView; the handlers below that touch it assume OnCreate
        /// has run.
        /// </summary>
        public global::Pelmeto.Mitemex.Tabbar.TabbarV2.TabbarV2_Base Tabbar { get; set; }

        public bool ShowMegatix { get; set; }

        public bool ShowNotMyMitemex { get; set; }

        /// <summary>
        /// Built in OnCreate and refilled by AlertsReceivedEvent; its list view stays hidden until
        /// alerts arrive.
        /// </summary>
        public Adapter_RecyclerView_Alerts AlertRecyclerViewAdapter
        {
            get;
            set;
        }
        public RecyclerView AlertRecyclerView
        {
            get;
            set;
        }

        public LinearLayoutManager LayoutManager
        {
            get;
            set;
        }
        /// <summary>
        /// Time of the last pause; MinValue means no pause has happened yet, which makes OnResume
        /// skip its staleness check.
        /// </summary>
        private DateTime shutdownTime = DateTime.MinValue;

        public void ForcedUpdate()
        {
            Finish();
        }

        /// <summary>
        /// Tab indexes follow the CreateTab order in OnCreate, so 1 is the scan tab, and entering
        /// it resets the camera permission check. The keyboard is closed on every tab switch, using
        /// the tab bar's window token.
        /// </summary>
        public void TabbarItemClicked(int sequenceNumber)
        {
            TabHost.CurrentTab = sequenceNumber;

            if (sequenceNumber == 1)
            {
                _appController.CameraPermissionsCheckReset();
            }
            InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(Tabbar.WindowToken, 0);
        }


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.Main);

            // Prunes the three image cache folders with an age limit of 7 before any images load.
            Picasso_MemoryManager.DeleteFilesOlderThan(7, "Mitemex/Images/");
            Picasso_MemoryManager.DeleteFilesOlderThan(7, "Mitemex/Images/blur/");
            Picasso_MemoryManager.DeleteFilesOlderThan(7, "Mitemex/Images/general/");

            // Injection runs after SetContentView so the views it binds already exist.
            Cheeseknife.Inject(this);


            // Subscribed before the tabs are built; later requests go through
            // navigateToTabHandler, which copes with a tab bar that has no items yet.
            _appController.NavigateToTabEvent += navigateToTabHandler;

            // Tabs are created in TabBarIndexEnum order: films and events 0, scan 1, tickets 2,
            // theaters 3.
            CreateTab(typeof(global::Pelmeto.Mitemex.Activities.TabbarActivities.Activity_FilmEvent), "/app/TAG_ACTIVITY_FILMS_EVENTS", string.Empty);
            CreateTab(typeof(global::Pelmeto.Mitemex.Activities.TabbarActivities.Activity_ScanPoster), "/app/TAG_SCREEN_SCAN", string.Empty);
            CreateTab(typeof(global::Pelmeto.Mitemex.Activities.TabbarActivities.Activity_TicketsList), "/app/TAG_SCREEN_TICKETS", string.Empty);
            CreateTab(typeof(global::Pelmeto.Mitemex.Activities.TabbarActivities.Activity_Theaters), "/app/TAG_SCREEN_THEATER", string.Empty);

            // The fifth tab is MyMitemex on tablets or when the country is Switzerland, and More
            // otherwise; both use index 4.
            if (Constants_Android.IsTablet || _appController.Country == CountryEnum.SWITZERLAND)
            {
                CreateTab(typeof(global::Pelmeto.Mitemex.Activities.TabbarActivities.Activity_MyMitemex), "/app/TAG_SCREEN_MYTICKETS", string.Empty);
            }
            else
            {
                CreateTab(typeof(global::Pelmeto.Mitemex.Activities.TabbarActivities.Activity_More), "/app/TAG_SCREEN_MORE", string.Empty);
            }

            Tabbar = FindViewById<global::Pelmeto.Mitemex.Tabbar.TabbarV2.TabbarV2_Base>(Resource.Id.tabbarv2);
            Tabbar.TabbarClickedListener = this;
            // Selects the first tab at start.
            Tabbar.TabbarItemClicked(0);
            // Each layout change records the tab bar height for other screens; see tabbarChanged.
            Tabbar.LayoutChange += tabbarChanged;

            AlertRecyclerViewAdapter = new Adapter_RecyclerView_Alerts();
            AlertRecyclerView = FindViewById<RecyclerView>(Resource.Id.ViewMessageRecruitmentListView);
            // Stays hidden until AlertsReceivedEvent reports at least one alert.
            AlertRecyclerView.Visibility = ViewStates.Gone;
            AlertRecyclerView.SetAdapter(AlertRecyclerViewAdapter);
            AlertRecyclerView.SetLayoutManager(new LinearLayoutManager(this, LinearLayoutManager.Vertical, false));

            _appController.AlertsReceivedEvent += AlertsReceivedEvent;
            _appController.CameraPermissionEvent += _appController_CameraPermissionEvent;
            _appController.LocationPermissionEvent += _appController_LocationPermissionEvent;
            // Alerts are requested only after AlertsReceivedEvent is attached, so the reply is not
            // missed.
            _appController.GetAlertsAfterAppStart();

            // A URL passed in the opensSplashFromWebsite extra is handed to the controller for
            // processing; an empty or missing extra is ignored.
            if(Intent != null)
            {
                var processUrl = Intent.GetStringExtra("opensSplashFromWebsite");
                if(!string.IsNullOrEmpty(processUrl))
                {
                    AppController.Instance.ProcessOpenAppFromOtherApp(processUrl, true);
                }
            }
        }


        /// <summary>
        /// Removes the four subscriptions made in OnCreate so the singleton controller no longer
        /// calls into a destroyed activity.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _appController.NavigateToTabEvent -= navigateToTabHandler;
            _appController.CameraPermissionEvent -= _appController_CameraPermissionEvent;
            _appController.LocationPermissionEvent -= _appController_LocationPermissionEvent;
            _appController.AlertsReceivedEvent -= AlertsReceivedEvent;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Collection restarts only after the app was away longer than one hour. Paused at
            // 10:00 and resumed at 11:30 gives 1.5 hours, so collection stops and starts again if
            // internet is available. A resume at exactly 11:00 leaves it running.
            if (shutdownTime != DateTime.MinValue)
            {
                if ((DateTime.Now - shutdownTime).TotalHours > 1)
                {
                    _appController.StopContinuousDataCollection();
                    if (_appController.InternetStatus)
                    {
                        _appController.StartContinuousDataCollection();
                    }
                }
            }
            // These three events are heard only while the screen is in front; OnPause removes
            // them.
            _appController.ClosePopupEvent += closeOverlayHandler;
            _appController.SettingPopupEvent += goToDeviceAppSettingsHandler;
            _appController.TabBarBadgeUpdatedEvent += tabBarBadgeUpdatedHandler;
            AppController.Instance.AnalyticsManager.RegisterPageView(this, ScreenName);

            // A prefilled ticket sends the user to the tickets tab on every resume while the
            // controller reports one.
            checkNavigation();

            // A pending login request is shown once and then cleared, so later resumes do not show
            // it again.
            if (AppController.Instance.ShowLogin)
            {
                AppController.Instance.ShowLoginPopup(null);
                AppController.Instance.ShowLogin = false;
            }

        }

        protected override void OnPause()
        {
            base.OnPause();

            // Stamped on every pause for the staleness check in OnResume.
            shutdownTime = DateTime.Now;
            _appController.ClosePopupEvent -= closeOverlayHandler;
            _appController.SettingPopupEvent -= goToDeviceAppSettingsHandler;
            _appController.TabBarBadgeUpdatedEvent -= tabBarBadgeUpdatedHandler;
        }

        private void tabbarChanged(object sender, View.LayoutChangeEventArgs e)
        {
            // previousHeight takes the last stored height before the new one is written. The
            // listener stays while the height is unchanged, shrinks or starts from 0, and it is
            // removed the first time the height grows from a nonzero value. For example, 0 to 120
            // keeps it, then 120 to 150 removes it.
            previousHeight = Constants_Android.TABBAR_HEIGHT;
            Constants_Android.TABBAR_HEIGHT = Tabbar.Height;
            if (previousHeight != 0 && previousHeight < Tabbar.Height)
            {
                Tabbar.LayoutChange -= tabbarChanged;
            }
        }

        private void AlertsReceivedEvent(IEnumerable<BaseAlertVO> alerts)
        {
            // The adapter is updated before any check, so even a null list is passed to it.
            AlertRecyclerViewAdapter.UpdateList(alerts);

            if(alerts == null)
            {
                AlertRecyclerView.Visibility = ViewStates.Gone;
                return;
            }

            // Shown only when the list holds at least one alert; an empty list hides it.
            if(((ICollection<BaseAlertVO>)alerts)?.Count > 0)
            {
                AlertRecyclerView.Visibility = ViewStates.Visible;
            }
            else
            {
                AlertRecyclerView.Visibility = ViewStates.Gone;
            }
            
        }

        private void checkNavigation()
        {
            if (_appController.HasPrefilledTicketObject)
            {
                // Index 2 is the tickets tab.
                navigateToTabHandler((int)TabBarIndexEnum.TICKETS);
            }
        }

        private void navigateToTabHandler(int tabNr)
        {
            // The tab bar builds its items in the background; a request that comes before they
            // exist (a main screen just recreated) switches the tab here.
            if (tabNr < Tabbar.TabbarList.Count)
                Tabbar.TabbarItemClicked(tabNr);
            else
                TabbarItemClicked(tabNr);
        }

        private void closeOverlayHandler(object sender, EventArgs e)
        {
            if (Overlay != null)
            {
                Overlay.SetOverlayHidden(true);
            }
        }

        private void goToDeviceAppSettingsHandler(object sender, EventArgs e)
        {
            // Acts only when an overlay exists: it opens the system details screen for this app's
            // package, then hides the overlay.
            if (Overlay != null)
            {
                Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
                        Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName));
                StartActivity(intent);
                Overlay.SetOverlayHidden(true);
            }
        }

        private void tabBarBadgeUpdatedHandler(TabBarButtonVO tabBarButtonVo)
        {
            // Badge changes from the controller are applied straight to the tab bar.
            Tabbar.SetTabBadge(tabBarButtonVo);
        }

        private void setScreenSizeInfo()
        {
            IWindowManager windowManager = GetSystemService(WindowService).JavaCast<IWindowManager>();
            Display display = windowManager.DefaultDisplay;
            DisplayMetrics displayMetrics = new DisplayMetrics();
            Android.Graphics.Point size = new Android.Graphics.Point();
            display.GetSize(size);
            display.GetMetrics(displayMetrics);

            Constants_Android.SCREEN_HEIGHT = size.Y;
            Constants_Android.SCREEN_WIDTH = size.X;

            float density = Resources.DisplayMetrics.Density;
            float dpHeight = displayMetrics.HeightPixels / density;

            Constants_Android.ScreenSize = dpHeight < (int)ScreenSize.SMALL ? ScreenSize.SMALL : ScreenSize.NORMAL;
        }

        private void _appController_CameraPermissionEvent(object sender, EventArgs e)
        {
            // Runtime permission requests exist only from API level 23 onward, so older versions
            // do nothing here.
            if((int)Build.VERSION.SdkInt > 22)
            {
                RequestPermissions(new string[] { Manifest.Permission.Camera }, CAMERA_REQUEST_PERMISSION_CODE);
            }
        }

        private void _appController_LocationPermissionEvent(object sender, EventArgs e)
        {
            // Uses the same API level guard as the camera request.
            if ((int)Build.VERSION.SdkInt > 22)
            {
                RequestPermissions(new string[] { Manifest.Permission.AccessFineLocation }, LOCATION_REQUEST_PERMISSION_CODE);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Request codes other than the two above are ignored.
            switch(requestCode)
            {
                case LOCATION_REQUEST_PERMISSION_CODE:
                    {
                        // For each denied entry, a false rationale answer is taken as a lasting
                        // denial and reported to the controller; a denial that still allows a
                        // rationale is not reported.
                        for (int i = 0, len = permissions.Length; i < len; i++)
                        {
                            if (grantResults[i] == Permission.Denied)
                            {
                                var showRationale = ShouldShowRequestPermissionRationale
                                    (Manifest.Permission.AccessFineLocation);
                                if(!showRationale)
                                {
                                    _appController.LocationPermissionsDenied();
                                }
                            }
                        }
                        break;
                    }
                case CAMERA_REQUEST_PERMISSION_CODE:
                    {
                        // Camera results get the same handling, reported through
                        // CameraPermissionsDenied.
                        for (int i = 0, len = permissions.Length; i < len; i++)
                        {
                            if (grantResults[i] == Permission.Denied)
                            {
                                var showRationale = ShouldShowRequestPermissionRationale
                                    (Manifest.Permission.Camera);
                                if (!showRationale)
                                {
                                    _appController.CameraPermissionsDenied();
                                }
                            }
                        }
                        break;
                    }

            }
        }
    }
}
