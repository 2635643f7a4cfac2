/*
 * Hosts the More tab: a single list fragment backed by a MoreOverviewController, with a title bar
 * loader that follows the controller's loading state. The controller and the fragment are saved as
 * string keys through MainApplication and looked up again when the activity is recreated; a new
 * one is made whenever a lookup fails. While resumed, the activity handles the controller's
 * navigation events, and each handler stores a one-shot NavigationBridge callback that hands a
 * controller to the next activity before starting it. Resuming also checks location permission and
 * asks for it until the app controller reports a denial.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Util;
using Android.Support.V4.Content;
using System.Threading.Tasks;

using Mitemex.Droid.Pelmeto;

using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Activities.Activities_MyMitemex;

using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;

using Pelmeto.Mitemex.Views.TitleBars;

using Pelmeto.Utils;
using Android.Content.PM;
using Java.Lang;
using Pelmeto.Mitemex.TextViews;
using Plugin.Permissions;

namespace Pelmeto.Mitemex.Activities.TabbarActivities
{
    [Activity(Label ="Activity_More", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_More : Activity_Base_ActionBar, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        #region Properties

        /// <summary>
        /// Shown and hidden together with the title bar loader in updateLoadingStatusHandler.
        /// </summary>
        View ViewClickInterceptor;

        /// <summary>
        /// Set once the app controller raises its location-denied event; while it is true, OnResume
        /// stops checking and asking for location permission. The flag lives only as long as this
        /// instance.
        /// </summary>
        bool locationDenied;

        public override bool IsClosingAppOnBackPressed
        {
            get
            {
                return true;
            }
        }

        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SCREEN_MORE";
            }
        }
        public BaseOverviewController MyController { get; set; }
        /// <summary>
        /// Null whenever MyController is not a MoreOverviewController; in that case OnResume and
        /// OnPause attach no handlers.
        /// </summary>
        public MoreOverviewController MoreController
        {
            get
            {
                return MyController as MoreOverviewController;
            }
        }
        public View_TitleBar_Loader TitleBar { get; set; }

        public Android.Support.V4.App.Fragment MoreFragment
        {
            get;
            private set;
        }

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.Activity_More;
            }
        }

        #endregion

        #region Overrides

        #region Lifecycle

        /// <summary>
        /// Only string keys go into the bundle; MainApplication keeps the objects themselves, and
        /// OnCreate fetches them with GetInstanceState.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString("MyController", MainApplication.StoreInstanceState(MyController));
            outState.PutString("MoreFragment", MainApplication.StoreInstanceState(MoreFragment));
            base.OnSaveInstanceState(outState);
        }
        #endregion

        protected override void OnCreate(Bundle bundle)
        {
            // Android accepts window feature requests only before content is set, so these calls
            // come ahead of base.OnCreate.
            RequestWindowFeature(WindowFeatures.ActionBar);
            RequestWindowFeature(WindowFeatures.ActionBarOverlay);
            base.OnCreate(bundle);

            // Unsubscribed in OnDestroy, so the singleton does not keep this instance alive.
            AppController.Instance.LocationPermissionDeniedEvent += Instance_LocationPermissionDeniedEvent;
            // On recreation the saved controller and fragment are looked up. A failed lookup, or a
            // stored object of another type that the as casts turn into null, gets a fresh object,
            // and only a newly made fragment is shown in the container.
            if (bundle != null)
            {
                MyController = MainApplication.GetInstanceState(bundle.GetString("MyController")) as BaseOverviewController;
                MoreFragment = MainApplication.GetInstanceState(bundle.GetString("MoreFragment")) as Fragment_More;
                if(MyController == null)
                {
                    MyController = new MoreOverviewController();
                }
                if (MoreFragment == null)
                {
                    // The fragment takes the controller and its BaseCollectionList, so it can only
                    // be built after MyController is set.
                    MoreFragment = new Fragment_More(MyController, Resource.Layout.Item_More_List, MyController.BaseCollectionList, false);
                    ShowFragment(Resource.Id.container, MoreFragment, "/app/TAG_SUBSCREEN_MORE", false, false, false);
                }
            }
            else
            {
                MyController = new MoreOverviewController();
            }
            // The loader starts hidden; updateLoadingStatusHandler toggles it later.
            TitleBar = FindViewById<View_TitleBar_Loader>(Resource.Id.view_TitleBar);
            if (TitleBar != null)
            {
                TitleBar.Loader.Visibility = ViewStates.Gone;
                if (MyController != null)
                {
                    TitleBar.Title.Text = MyController.TopTitle;
                }
            }

            ViewClickInterceptor = FindViewById<View>(Resource.Id.clickInterceptor);
            // On a first launch nothing was restored, so the fragment is always built and shown
            // here.
            if (bundle == null)
            {
                MoreFragment = new Fragment_More(MyController, Resource.Layout.Item_More_List, MyController.BaseCollectionList, false);
                ShowFragment(Resource.Id.container, MoreFragment, "/app/TAG_SUBSCREEN_MORE", false, false, false);
            }
        }

        /// <summary>
        /// This is async void so the permission check can be awaited; the lines after the await run
        /// once the status is known, after OnResume has already returned to its caller.
        /// </summary>
        protected async override void OnResume()
        {
            base.OnResume();
            _appController.ShowTutorial(Pelmeto.Mitemex.BL.Enum.TutorialPageEnum.MY_MITEMEX);
            if (MoreController != null)
            {
                MoreController.GoToMyMitemexEvent += goToMyMitemexEventHandler;
                MoreController.GoToProblemReportEvent += goToProblemReportEventHandler;
                MoreController.GoToSettingsEvent += goToSettingsHandler;
                MoreController.UpdateLoadingStatusEvent += updateLoadingStatusHandler;
                MoreController.GoToTermsEvent += GoToTermsHandler;
                MoreController.GoToFAQEvent += goToFAQEventHandler;
                // Syncs the loader with the current state at once, because changes made while
                // paused reached no handler.
                updateLoadingStatusHandler(MoreController.IsLoading);
            }
            if (!locationDenied)
            {
                
                // Any status other than Granted, including one not yet decided, leads to a
                // permission request.
                var permissionGranted = await HasLocationPermission();
                if (!permissionGranted)
                {
                    _appController.AskLocationPermissions();
                }
            }
        }

        /// <summary>
        /// Removes the same handlers OnResume added, so each resume attaches them only once.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            if (MoreController != null)
            {
                MoreController.GoToMyMitemexEvent -= goToMyMitemexEventHandler;
                MoreController.GoToProblemReportEvent -= goToProblemReportEventHandler;
                MoreController.GoToSettingsEvent -= goToSettingsHandler;
                MoreController.UpdateLoadingStatusEvent -= updateLoadingStatusHandler;
                MoreController.GoToTermsEvent -= GoToTermsHandler;
                MoreController.GoToFAQEvent -= goToFAQEventHandler;
            }
        }

        protected override void OnDestroy()
        {
            AppController.Instance.LocationPermissionDeniedEvent -= Instance_LocationPermissionDeniedEvent;
            base.OnDestroy();
        }

        private void Instance_LocationPermissionDeniedEvent(object sender, System.EventArgs e)
        {
            locationDenied = true;
        }

        private async Task<bool> HasLocationPermission()
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Location);
            return status == Plugin.Permissions.Abstractions.PermissionStatus.Granted;
        }
        #endregion

        #region Custom eventhandlers

        /// <summary>
        /// NavigationBridge holds one callback at a time, so a second navigation before the first
        /// callback is consumed overwrites it; Activity_FilmEvent shows the consuming side, which
        /// invokes and clears the callback in OnCreate.
        /// </summary>
        private void goToMyMitemexEventHandler()
        {

            // The cast throws if the callback is invoked with an activity of any other type.
            NavigationBridge.FinishedNavigating = activity =>
            {
                Activity_MyMitemex newactivity = (Activity_MyMitemex)activity;
                newactivity.MyController = MyController;
            };
            var intent = new Intent(this, typeof(Activity_MyMitemex));
            StartActivity(intent);
        }

        /// <summary>
        /// Same pattern as above: the ProblemReportController raised by the event goes to the new
        /// activity's Controller.
        /// </summary>
        private void goToProblemReportEventHandler(ProblemReportController controller)
        {
            NavigationBridge.FinishedNavigating = activity =>
            {
                var newactivity = (Activities_MyMitemex.Activity_ProblemReport)activity;
                newactivity.Controller = controller;
            };
            var intent = new Intent(this, typeof(Activities_MyMitemex.Activity_ProblemReport));
            StartActivity(intent);
        }

        private void goToSettingsHandler(BaseDetailController controller)
        {

            NavigationBridge.FinishedNavigating = activity =>
            {
                var newactivity = (Activities_MyMitemex.Activity_Settings)activity;
                newactivity.Controller = controller;
            };
            var intent = new Intent(this, typeof(Activities_MyMitemex.Activity_Settings));
            StartActivity(intent);
        }

        /// <summary>
        /// The FAQ activity receives the controller through its MyController property rather than
        /// Controller.
        /// </summary>
        private void goToFAQEventHandler(BaseDetailController controller)
        {

            NavigationBridge.FinishedNavigating = activity =>
            {
                var newactivity = (Activities_MyMitemex.Activity_FAQ)activity;
                newactivity.MyController = controller;
            };
            var intent = new Intent(this, typeof(Activities_MyMitemex.Activity_FAQ));
            StartActivity(intent);
        }


        /// <summary>
        /// The terms event opens Activity_MyProfile and hands over both the detail controller and
        /// the overview controller.
        /// </summary>
        private void GoToTermsHandler(BaseDetailController controller)
        {
            NavigationBridge.FinishedNavigating = activity =>
            {
                // The cast to MyMitemexOverviewController gives null when MyController is a
                // MoreOverviewController.
                var newactivity = (Activities_MyMitemex.Activity_MyProfile)activity;
                newactivity.Controller = controller;
                newactivity.OverviewController = MyController as MyMitemexOverviewController;
            };
            var intent = new Intent(this, typeof(Activities_MyMitemex.Activity_MyProfile));
            StartActivity(intent);
        }

        /// <summary>
        /// The loader and the interceptor share one state: both are visible while loading and both
        /// are Gone otherwise.
        /// </summary>
        void updateLoadingStatusHandler(bool isLoading)
        {

            TitleBar.Loader.Visibility = isLoading ? ViewStates.Visible : ViewStates.Gone;
            ViewClickInterceptor.Visibility = isLoading ? ViewStates.Visible : ViewStates.Gone;
        }
        #endregion
    }
}
