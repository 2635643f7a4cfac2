using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Runtime;
using Android.Content.PM;
using Plugin.CurrentActivity;
using Pelmeto.Mitemex.CustomControls;
using Pelmeto.Utils;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Activities;
using Pelmeto.Mitemex.BL.Enum;
using Xamarin.Facebook.Login;
using Xamarin.Facebook;
using Xamarin.Facebook.AppEvents;

namespace Mitemex.Droid.Pelmeto
{
    [Application(Name = "com.valrora.mitemex.MainActivity")]
    public class MainApplication : Android.Support.MultiDex.MultiDexApplication, Application.IActivityLifecycleCallbacks
    {
        private const string PENDING_ACTION_BUNDLE_KEY = "com.facebook.samples.hellofacebook:PendingAction";

        public ICallbackManager Manager { get; set; }

        // Constructors
        public MainApplication(IntPtr handle, Android.Runtime.JniHandleOwnership transer) : base(handle, transer) { }
        public MainApplication() { }

        /// <summary>
        /// Callback for when the current activity is created
        /// </summary>
        /// <param name="savedInstanceState">Bundle of data</param>
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            // The current activity is recorded on create, start and resume, so it is set before
            // the activity becomes visible.
            CrossCurrentActivity.Current.Activity = activity;
        }

        /// <summary>
        /// Callback for when the current activity is destroyed
        /// </summary>
        public void OnActivityDestroyed(Activity activity) { }

        /// <summary>
        /// Callback for when the current activity is paused
        /// </summary>
        public void OnActivityPaused(Activity activity)
        {
            AppEventsLogger.DeactivateApp(this);
        }

        /// <summary>
        /// Callback for when the current activity is resumed
        /// </summary>
        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
            // This pairs with DeactivateApp on pause, so Facebook app events see foreground
            // periods. The current activity is updated first.
            AppEventsLogger.ActivateApp(this);
        }

        /// <summary>
        /// Callback for when the current activity saves its state
        /// </summary>
        /// <param name="outState">Bundle of data</param>
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }

        /// <summary>
        /// Callback for when the current activity is started
        /// </summary>
        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        /// <summary>
        /// Callback for when the current activity is stopped
        /// </summary>
        public void OnActivityStopped(Activity activity) { }

        /// <summary>
        /// Callback for when the application is creation phase
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            AppCenterController.Instance.Initialize(PlatformEnum.ANDROID);

            // Register for activity lifecycle events
            CrossCurrentActivity.Current.Init(this);
            // This runs after the CurrentActivity plugin is initialized, so the callbacks below
            // can write to it.
            this.RegisterActivityLifecycleCallbacks(this);

            Constants_Android.IsTablet = Resources.GetBoolean(Resource.Boolean.isTablet);
            // Parallax is enabled only on phones.
            Constants_Android.CAN_PARALLAX = !Constants_Android.IsTablet;
            Constants_Android.CAN_BLUR = true;    
            // Tablets follow the sensor between the two landscape directions, while phones stay in
            // portrait. Activities read this value from the shared constant.
            if (Constants_Android.IsTablet)
                Constants_Android.MY_ORIENTATION = ScreenOrientation.SensorLandscape;
            else
                Constants_Android.MY_ORIENTATION = ScreenOrientation.Portrait;

            // initialize Facebook
            Xamarin.Facebook.FacebookSdk.SdkInitialize(this.ApplicationContext);
            // The callback manager is created only after the Facebook SDK has been initialized.
            Manager = CallbackManagerFactory.Create();

            // Set font by replacing the typeface programatically
            TypeFaceLoader.OverrideFont(ApplicationContext, "SERIF", "fonts/SF-UI-Text-Regular.otf");

            // Load all typefaces
            Constants_Android.TYPEFACE_MITEMEX = TypeFaceLoader.Get(BaseContext, "fonts/mitemex.ttf");
            Constants_Android.TYPEFACE_MEDIUM = TypeFaceLoader.Get(BaseContext, "fonts/SF-UI-Text-Medium.otf");
            Constants_Android.TYPEFACE_BOLD = TypeFaceLoader.Get(BaseContext, "fonts/SF-UI-Text-Bold.otf");
            Constants_Android.TYPEFACE_LIGHT = TypeFaceLoader.Get(BaseContext, "fonts/SF-UI-Text-Light.otf");
            Constants_Android.TYPEFACE_HEAVY = TypeFaceLoader.Get(BaseContext, "fonts/SF-UI-Text-Heavy.otf");
            Constants_Android.TYPEFACE_MITEMEX_DEMI = TypeFaceLoader.Get(BaseContext, "fonts/MyriadPro-BoldCond.otf");
            Constants_Android.TYPEFACE_MITEMEX_THIN = TypeFaceLoader.Get(BaseContext, "fonts/SF-UI-Display-Thin.otf");

            // Register to the force show splash screen event
            AppController.Instance.ForceShowSplashScreen += forceShowSplashScreenHandler;

            // The configuration must be set before InitializeApp reads it.
            AppController.Instance.SetProjectConfiguration(ProjectConfigurationEnum.RELEASE);
            AppController.Instance.InitializeApp();

			// Logging out of the app also logs the user out of Facebook.
			UserController.Instance.UserLoggedOutEvent += UserController_UserLoggedOutEvent;
        }

        /// <summary>
        /// Callback when the application is destroyed
        /// </summary>
        public override void OnTerminate()
        {
            base.OnTerminate();

            // unregister (actually never called until now)
            this.UnregisterActivityLifecycleCallbacks(this);
        }

        /// <summary>
        /// OnLowMemory inherited from the base, called when the device is running super low on memory
        /// </summary>
        public override void OnLowMemory()
        {
            base.OnLowMemory();

            // last resort, crash the app
            System.Environment.Exit(0);
        }

        #region Force SplashScreen

        private void forceShowSplashScreenHandler(object sender, EventArgs e)
        {
            // This assumes the lifecycle callbacks have recorded an activity. If none has been
            // recorded, the calls below throw.
            Activity currentActivity = CrossCurrentActivity.Current.Activity;

            // show the splash screen
            Intent i = new Intent(Android.App.Application.Context, typeof(Activity_SplashScreen));
            // NewTask is needed because the intent is built on the application context. ClearTask
            // empties the task, so the splash screen becomes its only activity.
            i.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            currentActivity.StartActivity(i);

            // The current activity is finished after the splash screen has been started.
            currentActivity.Finish();
        }

		/// <summary>
		/// User logged out event handler
		/// </summary>
		private void UserController_UserLoggedOutEvent()
		{
			// facebook
			FacebookLogOut();
		}

		private void FacebookLogOut()
		{
			LoginManager.Instance.LogOut();
		}

        #endregion

        #region StoreInstanceState

        public static string StoreInstanceState(object obj)
        {
            // The static dictionary is shared by every caller, so both store and get lock on it.
            lock (MainApplication.instanceStates)
            {
                string guid = System.Guid.NewGuid().ToString();
                try
                {
                    // If Add fails, the error is logged and the key is still returned, but reading
                    // that key later gives null.
                    MainApplication.instanceStates.Add(guid, obj);
                }
                catch (Exception e)
                {
                    System.BzLogging.SendException(e, "");
                }
                return guid;
            }
        }

        public static object GetInstanceState(string guid)
        {
            lock (MainApplication.instanceStates)
            {
                object obj = null;
                try
                {
                    // Reading a state also removes it, so each stored object can be fetched only
                    // once; a second call with the same key returns null. A null or empty key
                    // returns null without a lookup.
                    if (!string.IsNullOrEmpty(guid) && MainApplication.instanceStates.TryGetValue(guid, out obj))
                    {
                        MainApplication.instanceStates.Remove(guid);
                    }
                }
                catch (Exception e)
                {
                    System.BzLogging.SendException(e, "");
                }
                return obj;
            }
        }

        private static IDictionary<string, object> instanceStates = new Dictionary<string, object>();

        #endregion
    }
}
