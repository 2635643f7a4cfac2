/*
 * Transparent activity that shows the login flow as an overlay. OnCreate first runs the
 * NavigationBridge action left by the launching activity, which fills MyController, LoginContent
 * and FinishListener. It then places a Fragment_Init_NoCards built with that controller into
 * content_frame. The activity finishes when its close button is tapped or when AppController
 * raises ClosePopupEvent.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Views.Overlay;
using Pelmeto.Utils;
using Xamarin.Facebook;
using Xamarin.Facebook.Login.Widget;
using static Android.App.ActionBar;

namespace Pelmeto.Mitemex.Activities
{
    [Activity(Label = "Activity_BuyTickets", Theme = "@style/Theme.Transparent", WindowSoftInputMode = SoftInput.StateHidden)]
    public class Activity_Overlay_Login : Activity_Overlay_Base, IOverlayClickListener
    {
        public override string ScreenName => "/app/TAG_SCREEN_OVERLAY_BASE";
        public TextView_CustomFont Overlay_Close { get; set; }
        public LoginPopupContentVO LoginContent { get; set; }
        public LoginController MyController { get; set; }
        public IActivityFinishListener FinishListener { get; set; }

        /// <summary>
        /// Public entry point that overlay listeners can call; it closes the overlay the same way
        /// the close button does.
        /// </summary>
        public void CloseOverlay()
        {
            closeOverlay();
        }

        public void OkClicked()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_overlay_login);
            Overlay_Close = FindViewById<TextView_CustomFont>(Resource.Id.overlay_close);
            // This activity gets its own Facebook callback manager, and OnActivityResult forwards
            // results to it.
            CallbackManager = CallbackManagerFactory.Create();
            // The handler is added to a singleton, so OnDestroy must remove it; otherwise the
            // singleton keeps a reference to this finished activity.
            _appController.ClosePopupEvent += closeOverlayHandler;
            // This must run before the fragment is built below, because the action is what sets
            // MyController. Clearing it afterwards keeps a later launch from reusing the same
            // values.
            if (NavigationBridge.FinishedNavigating != null)
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }
                
            Overlay_Close.Visibility = ViewStates.Visible;
            Overlay_Close.SetTextColor(Android.Graphics.Color.White);
            Overlay_Close.Text = "q";
            Overlay_Close.ShowTouch = true;
            Overlay_Close.ActionUpColor = global::Android.Graphics.Color.White;
            Overlay_Close.Click += closeOverlayHandler;
            
            // Replace clears whatever is already in content_frame. Bringing the close button to
            // the front afterwards keeps it above the newly added fragment.
            Android.Support.V4.App.Fragment newFragment = new Fragment_Init_NoCards(this, MyController);
            ShowFragment(Resource.Id.content_frame, newFragment, "/app/TAG_SUBSCREEN_LOGINCARD", true);
            Overlay_Close.BringToFront();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _appController.ClosePopupEvent -= closeOverlayHandler;
        }
            
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            CallbackManager.OnActivityResult(requestCode, (int)resultCode, data);
        }

        private void myAction(BasePopupContentVO popup)
        {
            Finish();
        }

        private void closeOverlayHandler(object sender, EventArgs e)
        {
            closeOverlay();
        }

        private void closeOverlay()
        {
            Finish();
        }
    }
}
