/*
 * Shows the user's preferences in Fragment_MyPreferences inside an overlay activity. The
 * PreferencesDetailController has to come through the NavigationBridge callback during OnCreate;
 * without one the activity finishes. From OnCreate until OnDestroy it also listens to the app
 * controller's ClosePopupEvent and hides the overlay when that event fires.
 */
using System;
using Android.App;
using Android.OS;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Views.TextViews;
using Com.Lilarcor.Cheeseknife;
using Mitemex.Droid.Pelmeto;

namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    [Activity(Label = "Activity_MyPreferences", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_MyPreferences : Activity_Overlay_Base
    {
        public override string ScreenName { get { return "/app/TAG_SCREEN_PREFERENCES"; } }
        public BaseDetailController Controller { get; set; }
        public PreferencesDetailController MyController { get { return Controller as PreferencesDetailController; } }
        public TextView_FontMedium TitleBarText { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Activity_MyPreferences);
            // The base class listens to ClosePopupEvent only from OnResume to OnPause, but this
            // subscription lasts until OnDestroy, so the overlay is also hidden while the activity
            // is paused.
            _appController.ClosePopupEvent += closeOverlay;

            if (NavigationBridge.FinishedNavigating != null) // we moeten een callback doen om nadat de intent aangemaakt is de data door te geven. Dit is normaal geen probleem, maar op de Android SDK wel.
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }

            // Nothing is restored from the bundle, so after re-creation the bridge callback has
            // already been cleared, the controller is missing and the screen closes.
            if (MyController == null)
            {
                Finish();
                return;
            }

            TitleBarText = FindViewById<TextView_FontMedium>(Resource.Id.titlebar_text);
            TitleBarText.Text = MyController.TopTitle;

            var preferencesFragment = new Fragment_MyPreferences(MyController);
            ShowFragment(Resource.Id.detail_content, preferencesFragment, "/app/TAG_SUBSCREEN_MYPREFERENCES", false, false, false);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _appController.ClosePopupEvent -= closeOverlay;
        }

        /// <summary>
        /// Overlay stays null until InitializeOverlay has run, hence the check.
        /// </summary>
        private void closeOverlay(object sender, EventArgs e)
        {
            if (Overlay != null)
                Overlay.SetOverlayHidden(true);
        }
    }
}
