/*
 * Splash activity that runs the first login steps and, once promoted content arrives, hands over
 * to Activity_OpenX. OnCreate records the screen size in Constants_Android and subscribes to
 * AppController's user-created and OpenX events. It then either restores the LoginController,
 * callback manager and Fragment_SplashScreen from saved state, or creates them and shows the
 * fragment. The OpenX screen opens only after images are loaded, and the splash finishes once it
 * has started that screen. The three NavigationBridge classes are static one-slot handoffs: a
 * caller stores an action, and the started activity can call it with itself to receive objects.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Android.Content.Res;
using Pelmeto.Utils;
using Android.Support.V7.App;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Android.Support.V4.App;
using Xamarin.Facebook;

namespace Pelmeto.Mitemex.Activities
{
    /// <summary>
    /// The launcher sets FinishedNavigating before StartActivity, and Activity_Overlay_Login calls
    /// it with itself in OnCreate and then resets it to null. The slot holds one action at a time,
    /// so a second assignment before the target starts replaces the first.
    /// </summary>
    public static class NavigationBridge
    {
        public static Action<object> FinishedNavigating { get; set; }
    }

    public static class NavigationBridgeMyMitemex
    {
        public static Action<object> FinishedNavigating { get; set; }
    }

    public static class NavigationBridgeTheaters
    {
        public static Action<object> FinishedNavigating { get; set; }
    }

    [Activity(Label = "Mitemex", Icon = "@drawable/icon", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent.NoAnimation")]
    public class Activity_SplashScreen : Activity_Overlay_Base
    {
        private LoginController _loginController;
        private bool imagesLoaded;
        private OpenXPopupContentVO ContentObject { get; set; }
        public override bool IsFullscreen => true;
        /// <summary>
        /// True as soon as showOpenXHandler has stored content, even if the OpenX screen has not
        /// been opened yet.
        /// </summary>
        public bool ShouldShowOpenX => ContentObject != null;
        public bool OpenXIsShown { get; set; }
        public Fragment_SplashScreen Fragment { get; set; }

        public override string ScreenName => "/app/TAG_SCREEN_SPLASHSCREEN";

        /// <summary>
        /// Images can finish loading after the OpenX content has arrived. This reads the content
        /// again from AppController and launches the OpenX screen if there is any.
        /// </summary>
        public void NotifyImagesLoaded()
        {
            imagesLoaded = true;
            if (AppController.Instance.OpenXContentVO != null)
                showOpenXHandler(AppController.Instance.OpenXContentVO);
        }
        /// <summary>
        /// Hiding the overlay marks the splash fragment as free and restarts its heartbeat. Showing
        /// it only marks the fragment as occupied and leaves the overlay as it is.
        /// </summary>
        public override void SetOverlayHiddenHandler(bool hidden)
        {
            if (hidden && Overlay != null)
            {
                Overlay.SetOverlayHidden(hidden);
            }

            if (Fragment != null)
            {
                Fragment.occupied = !hidden;
                if (hidden)
                {
                    Fragment.RestartHeartBeat();
                }
            }
        }

		protected override void OnSaveInstanceState(Bundle outState)
		{
            // The bundle holds only the strings that MainApplication.StoreInstanceState returns.
            // OnCreate passes them to GetInstanceState to get the controller, callback manager and
            // fragment back.
            outState.PutString("_loginController", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(_loginController));
            outState.PutString("CallbackManager", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(CallbackManager));
            outState.PutString("Fragment", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(Fragment));
            base.OnSaveInstanceState(outState);
		}

		protected override void OnCreate(Bundle bundle)
        {
            RequestWindowFeature(WindowFeatures.NoTitle);
            AppCompatDelegate.CompatVectorFromResourcesEnabled = true;
            base.OnCreate(bundle);

            _appController.UserCreationCompleteEvent += userCreated;
            _appController.ShowOpenXPopupEvent += showOpenXHandler;
            SetContentView(Resource.Layout.activity_SplashScreen);
            setScreenSizes();

            // A restored activity reuses the stored objects and does not call ShowFragment again.
            if (bundle != null)
            {
                _loginController = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(bundle.GetString("_loginController")) as LoginController;
                CallbackManager = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(bundle.GetString("CallbackManager")) as ICallbackManager;
                Fragment = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(bundle.GetString("Fragment")) as Fragment_SplashScreen;
            }
            else
            {
                _loginController = new LoginController();
                CallbackManager = CallbackManagerFactory.Create();
                Fragment = new Fragment_SplashScreen(_loginController);
                ShowFragment(Resource.Id.contentSplashScreen, Fragment, "/app/TAG_SUBSCREEN_SPLASHSCREEN");
			}
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Null-conditional because the restored lookup in OnCreate can produce no callback
            // manager.
            CallbackManager?.OnActivityResult(requestCode, (int)resultCode, data);
        }

        protected override void OnDestroy()
        {
            if (_appController != null)
            {
                _appController.UserCreationCompleteEvent -= userCreated;
                _appController.ShowOpenXPopupEvent -= showOpenXHandler;
            }
            // A controller kept for saved instance state stays alive so the next OnCreate can pick
            // it up. Otherwise it is disposed along with the activity.
            if (!InstanceSaved && _loginController != null)
            {
                _loginController.Dispose();
                _loginController = null;
            }
            base.OnDestroy();
        }

        public override void OnBackPressed()
        {
            // Back moves through the login steps first and leaves the activity only when the
            // controller has no earlier step.
            if (_loginController != null && _loginController.CanGoBack)
            {
                _loginController.GoToPreviousStep();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        private void setScreenSizes()
        {
            // Stores the display size in pixels, then classifies the screen by its height in dp.
            // Example: 1920 px at density 3.0 gives 640 dp, which is compared with the numeric
            // value of ScreenSize.SMALL; GetHashCode on an enum returns that underlying value.
            IWindowManager windowManager = GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            global::Android.Views.Display display = windowManager.DefaultDisplay;

            DisplayMetrics metrics = new DisplayMetrics();
            global::Android.Graphics.Point size = new global::Android.Graphics.Point();
            display.GetSize(size);
            display.GetMetrics(metrics);
            Constants_Android.SCREEN_HEIGHT = size.Y;
            Constants_Android.SCREEN_WIDTH = size.X;

            float scale = Resources.DisplayMetrics.Density;
            float dpHeight = metrics.HeightPixels / scale; 

            Constants_Android.ScreenSize = dpHeight < ScreenSize.SMALL.GetHashCode() ? ScreenSize.SMALL : ScreenSize.NORMAL;
        }

        private void userCreated(object sender, EventArgs e)
        {
            // If no fragment exists yet, a user-created event builds and shows one. Otherwise, a
            // fragment that is already attached checks again whether the app can be shown.
            if (Fragment == null)
            {
                Fragment = new Fragment_SplashScreen(_loginController);
                try
                {
                    ShowFragment(Resource.Id.contentSplashScreen, Fragment, "/app/TAG_SUBSCREEN_SPLASHSCREEN");
                }
                catch
                {
                    BzLogging.Log("Couldn't show fragment in userCreated", "DEBUG");
                }
            }
            else
            {
				if (Fragment != null && Fragment.IsAdded)
				{
					Fragment.CheckShowApp();
				}
			}
        }

        private void showOpenXHandler(OpenXPopupContentVO content)
        {
            ContentObject = content;

            // Before images are loaded, the content is only stored and nothing opens here.
            if (imagesLoaded)
            {
                OpenXIsShown = true;
                // Activity_OpenX receives the content through NavigationBridge, and a failed cast
                // is logged rather than thrown. Finish removes the splash so that Back does not
                // return to it.
                NavigationBridge.FinishedNavigating = activity2 =>
                {
                    try
                    {
                        var activity = (Activity_OpenX)activity2;
                        activity.ContentObject = content;
                    }
                    catch (Exception e)
                    {
                        BzLogging.Log(e.Message, "DEBUG");
                        BzLogging.SendException(e,"");
                    }
                };
                Intent intent = new Intent(this, typeof(Activity_OpenX));
                intent.SetFlags(ActivityFlags.ClearTop);
                this.StartActivity(intent);
                Finish();
            }
        }
    }
}
