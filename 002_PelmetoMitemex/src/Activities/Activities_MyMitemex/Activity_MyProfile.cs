/*
 * Shows the user's profile in Fragment_MyProfile and turns the link controller's events into
 * navigation to the settings screen, the preferences screen or an in-app web view. Controller and
 * OverviewController are expected to be set by the NavigationBridge callback before a fresh start.
 * On re-creation only the controller is read back from MainApplication's instance-state store, and
 * the restored fragment is kept. The title and fragment setup therefore run only on a fresh start.
 * Event handlers are attached in OnResume, together with the tutorial request, and detached in
 * OnPause.
 */
using System.Text;
using Android.App;
using Android.OS;
using Android.Views.InputMethods;
using Android.Widget;
using Pelmeto.Mitemex.BL;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using Mitemex.Droid.Pelmeto;
using Android.Content;

namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    [Activity(Label = "Activity_MyProfile", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_MyProfile : Activity_Base_ActionBar
    {
        public override string ScreenName { get { return "/app/TAG_SCREEN_MYPROFILE"; } }
        public BaseDetailController Controller { get; set; }
        /// <summary>
        /// MyController is null when Controller is not a BaseMymitemexLinkController. OnResume and
        /// OnPause then fail when they attach handlers.
        /// </summary>
        public BaseMymitemexLinkController MyController { get { return Controller as BaseMymitemexLinkController; } }
        public MyMitemexOverviewController OverviewController { get; set; }
        public TextView_FontMedium TitleBarText { get; set; }
        protected override int LayoutResource { get { return Resource.Layout.Overview_Container; } }
        /// <summary>
        /// Bound through InjectView to the detail_content layout that hosts the profile fragment;
        /// its width is narrowed on tablets.
        /// </summary>
        [InjectView(Resource.Id.detail_content)] LinearLayout _container;

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Saves the downcast MyController. On restore it is read back into Controller, so
            // MyController again returns the same object.
            outState.PutString("MyController", MainApplication.StoreInstanceState(MyController));
            base.OnSaveInstanceState(outState);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (NavigationBridge.FinishedNavigating != null) // we moeten een callback doen om nadat de intent aangemaakt is de data door te geven. Dit is normaal geen probleem, maar op de Android SDK wel.
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }

            if (bundle != null)
            {
                // Only the controller comes back here; OverviewController and TitleBarText stay
                // unset after re-creation.
                Controller = MainApplication.GetInstanceState(bundle.GetString("MyController")) as BaseDetailController;
            }
            else
            {
                TitleBarText = FindViewById<TextView_FontMedium>(Resource.Id.titlebar_text);
                TitleBarText.Text = Controller.TopTitle;

                // Example: with SCREEN_WIDTH 1600 the container becomes (int)(1600 * 0.45f) = 720
                // wide, and on phones it keeps its layout width.
                if (Constants_Android.IsTablet) _container.LayoutParameters.Width = (int)(Constants_Android.SCREEN_WIDTH * 0.45f);

                var profileFragment = new Fragment_MyProfile(MyController, OverviewController, this);
                ShowFragment(Resource.Id.detail_content, profileFragment, "/app/TAG_SUBSCREEN_MYPROFILE", false, false, false);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            AppController.Instance.ShowTutorial(TutorialPageEnum.MY_MITEMEX);
            MyController.GoToUrlEvent += goToUrlHandler;
            MyController.GoToPreferencesEvent += goToPreferencesHandler;
            MyController.GoToSettingsEvent += goToSettingsHandler;
        }

        protected override void OnPause()
        {
            base.OnPause();
            MyController.GoToUrlEvent -= goToUrlHandler;
            MyController.GoToPreferencesEvent -= goToPreferencesHandler;
            MyController.GoToSettingsEvent -= goToSettingsHandler;
        }

        private void goToSettingsHandler(BaseDetailController controller)
        {
            NavigationBridge.FinishedNavigating = (activity2) => { ((Activity_Settings)activity2).Controller = controller; };

            var detailIntent = new Intent(this, typeof(Activity_Settings));
            StartActivity(detailIntent);
        }

        private void goToPreferencesHandler(BaseDetailController controller)
        {
            // The preferences screen reads this callback in its OnCreate and closes itself when
            // the controller is not a PreferencesDetailController.
            NavigationBridge.FinishedNavigating = (activity2) => { ((Activity_MyPreferences)activity2).Controller = controller; };

            var detailIntent = new Intent(this, typeof(Activity_MyPreferences));
            StartActivity(detailIntent);
        }

        private void showWebView(string url)
        {
            // The URL reaches Activity_MyMitemex_WebView through the bridge instead of an intent
            // extra.
            NavigationBridge.FinishedNavigating = (activity2) => { ((Activity_MyMitemex_WebView)activity2).Url = url; };

            var detailIntent = new Intent(this, typeof(Activity_MyMitemex_WebView));
            StartActivity(detailIntent);
        }

        #region eventhandlers

        /// <summary>
        /// Every URL raised by the controller opens in the in-app web view and not in an outside
        /// browser.
        /// </summary>
        private void goToUrlHandler(string url)
        {
            showWebView(url);
        }

#endregion
    }
}
