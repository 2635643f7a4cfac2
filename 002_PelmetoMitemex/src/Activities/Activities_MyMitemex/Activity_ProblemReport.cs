/*
 * Problem report screen that shows Fragment_ProblemReport for a ProblemReportController, which is
 * saved to and restored from the instance state through MainApplication. On phones it handles the
 * app-wide popup events while resumed. Login popups open Activity_Overlay_Login with objects
 * passed through NavigationBridge, and other popups appear in an overlay that is created on first
 * use, in small or full form. Closing a popup hides the overlay and, in the background, asks for
 * location access if it has not been granted. On tablets these events are not subscribed, and the
 * fragment container is narrowed instead.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Views.TitleBars;
using Pelmeto.Utils;
using Cheeseknife = Com.Lilarcor.Cheeseknife;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Mitemex.Droid.Pelmeto;

namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    [Activity(Label = "Activity_ProblemReport", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_ProblemReport : Activity_Base_ActionBar
    {
        #region implemented abstract members of Activity_Base

        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SCREEN_PROBLEM_REPORT";
            }
        }

        #endregion

        [Cheeseknife.InjectView(Resource.Id.activity_popup_fragment_id)]
        LinearLayout _container;

        public ProblemReportController Controller { get; set; }

        public MyMitemexOverviewController OverviewController { get; set; }

        public View_TitleBar_Loader TitleBar { get; set; }

        public TextView TitleBarText { get; set; }

        protected override int LayoutResource => Resource.Layout.activity_problem_report;

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Uses the same key as the lookup in OnCreate; the two must match for restoration to
            // work.
            outState.PutString("ProblemReportController", MainApplication.StoreInstanceState(Controller));

            base.OnSaveInstanceState(outState);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (NavigationBridge.FinishedNavigating != null)
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }

            if (bundle != null)
            {
                Controller = MainApplication.GetInstanceState(bundle.GetString("ProblemReportController")) as ProblemReportController;
            }
            else
            {
                TitleBarText = FindViewById<TextView>(Resource.Id.titlebar_instance_title);
                // On first creation Controller must already be set, normally by the navigation
                // callback run just above, or this line throws.
                TitleBarText.Text = Controller.TopTitle;

                if (Constants_Android.IsTablet)
                {
                    // Narrows the container to 45% of the screen width, so 1600 px gives 720; this
                    // is done before the fragment is added.
                    _container.LayoutParameters.Width = (int)(Constants_Android.SCREEN_WIDTH * 0.45f);
                }

                var problemreport = new Fragment_ProblemReport(Controller, false);

                ShowFragment(Resource.Id.activity_popup_fragment_id, problemreport, "/app/TAG_SUBSCREEN_PROBLEM_REPORT");
            }

            // Looked up on both paths so that the loader is also hidden after recreation.
            TitleBar = FindViewById<View_TitleBar_Loader>(Resource.Id.titlebar_instance);
            TitleBar.Loader.Visibility = Android.Views.ViewStates.Gone;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Popup events are handled only on phones; the same condition in OnPause keeps
            // subscribe and unsubscribe paired.
            if (!Constants_Android.IsTablet)
            {
                _appController.ShowSmallPopupEvent += showSmallPopupHandler;
                _appController.ShowFullPopupEvent += showFullPopupHandler;
                _appController.ClosePopupEvent += closeOverlayHandler;
            }
        }
        protected override void OnPause()
        {
            base.OnPause();

            if (!Constants_Android.IsTablet)
            {
                _appController.ShowSmallPopupEvent -= showSmallPopupHandler;
                _appController.ShowFullPopupEvent -= showFullPopupHandler;
                _appController.ClosePopupEvent -= closeOverlayHandler;
            }
        }
        private void closeOverlayHandler(object sender, EventArgs e)
        {
            // Runs the permission check off the UI thread without waiting for it, so the overlay
            // is hidden at once.
            Task.Run(async () =>
            {
                if (!await HasLocationPermission())
                {
                    _appController.AskLocationPermissions();
                }
            });

            if (Overlay != null)
                Overlay.SetOverlayHidden(true);
        }
        private void showFullPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
        {
            // LOGIN never uses the overlay and opens as its own activity instead.
            if (popupType != PopupTypeEnum.LOGIN)
            {
                if (Overlay == null)
                    InitializeOverlay();

                Overlay?.SetFullVersion();
                Overlay?.ShowOverlay(popupType, popupContent, responseAction);
                // Only the full version is brought in front of the other views.
                Overlay.BringToFront();
            }
            else
            {
                showLoginPopup(popupContent);
            }
        }
        private void showSmallPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
        {
            if (popupType != PopupTypeEnum.LOGIN)
            {
                if (Overlay == null)
                    InitializeOverlay();

                Overlay?.SetSmallVersion();
                Overlay?.ShowOverlay(popupType, popupContent, responseAction);
            }
            else
            {
                showLoginPopup(popupContent);
            }
        }

        void showLoginPopup(BasePopupContentVO popupContent)
        {
            var intent = new Intent(this, typeof(Activity_Overlay_Login)); 

            // A LOGIN popup must carry a LoginPopupContentVO; any other type makes contentVo null,
            // and the callback then fails on contentVo.Controller.
            var contentVo = popupContent as LoginPopupContentVO;

            NavigationBridge.FinishedNavigating = (activity2) => {
                var activity = (Activity_Overlay_Login)activity2;
                activity.MyController = contentVo.Controller;
                activity.LoginContent = contentVo;
                // Passes this screen to the login activity as its finish listener.
                activity.FinishListener = this;
            };

            StartActivity(intent);
        }

        async Task<bool> HasLocationPermission()
        {
            var authorizeStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
            // Any status other than Granted, such as denied or unknown, counts as no permission.
            return authorizeStatus == PermissionStatus.Granted;
        }
    }
}
