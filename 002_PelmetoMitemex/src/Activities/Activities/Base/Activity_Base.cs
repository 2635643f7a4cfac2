/*
 * Base activity that applies orientation and fullscreen settings at creation and hands itself to
 * any pending NavigationBridge.FinishedNavigating callback, so the launching screen can inject
 * objects into it. It also implements a double-press-to-exit back button. The fragment helpers
 * commit through SupportFragmentManager and run pending transactions at once, so a fragment is
 * attached by the time ShowFragment returns. InstanceSaved turns true in OnSaveInstanceState and
 * goes back to false only in the next OnCreate.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Utils;
using Android.Runtime;
using Android;
using System.Collections.Generic;
using Android.Content.Res;
using Android.Views;
using Android.Graphics;
using Xamarin.Facebook;
using ZXing.Mobile;

namespace Pelmeto.Mitemex.Activities.Activities.Base
{
    public abstract class Activity_Base : AppCompatActivity, IActivityFinishListener, IFragmentChanger
    {
        /// <summary>
        /// Shared singleton that subclasses also use for copy texts and popup events.
        /// </summary>
        public readonly AppController _appController = AppController.Instance;

        public abstract string ScreenName { get; }

        public virtual bool IsFullscreen => false;

        /// <summary>
        /// Read only in OnCreate, so a subclass must change it before base.OnCreate runs for the
        /// change to take effect.
        /// </summary>
        public virtual bool UseDefaultOrientation {
            get { return _useDefaultOrientation; }
            set { _useDefaultOrientation = value; }
        }

        private bool _useDefaultOrientation = true;
        /// <summary>
        /// Set by the first back press of an app-closing activity and cleared 2000 ms later by
        /// closeApp; while it is set, the next back press finishes the activity.
        /// </summary>
        protected bool exitOnBackPressed;
        private bool storageDenied;
        private const int STORAGE_REQUEST_PERMISSION_CODE = 123;

        public virtual bool IsClosingAppOnBackPressed => false;

        public ICallbackManager CallbackManager { get; protected set; }

        public virtual bool InstanceSaved { get; protected set; }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            InstanceSaved = true;
            base.OnSaveInstanceState(outState);
        }

        public override void OnBackPressed()
        {
            // Finishes at once for activities that don't close the app, or on the second press
            // within the window; an open popup skips this so that it gets closed instead. Example:
            // on a container activity, press one shows the toast, press two within 2 s finishes,
            // and a press after 3 s shows the toast again.
            if (exitOnBackPressed || !IsClosingAppOnBackPressed)
            {
                if (!_appController.IsShowingPopup)
                {
                    Finish();
                    return;
                }
            }

            if (!_appController.IsShowingPopup)
            {
                if (this != null && !IsFinishing)
                {
                    Toast.MakeText(this, _appController.GetCopy("COPY_CLOSEAPP_CONFIRMATION"), ToastLength.Short).Show();
                }

                // The Handler is created here, so closeApp runs on this thread's looper after 2000
                // ms.
                new Handler().PostDelayed(closeApp, 2000);

                exitOnBackPressed = true;

                return;
            }

            // Reached whenever a popup is showing, whatever the flags are.
            _appController.ClosePopup();
        }

        void closeApp()
        {
            exitOnBackPressed = false;
        }

        public void FinishActivity()
        {
            Finish();
        }

        /// <summary>
        /// Adds or replaces into the container id and can push the transaction onto the back stack
        /// under the same tag. Any exception is sent to BzLogging and swallowed, so callers get no
        /// failure signal.
        /// </summary>
        public void ShowFragment(int id_WhereToAdd, Android.Support.V4.App.Fragment fragment, string tag, bool replace = false, bool addToBackStack = false, bool overideSameFragmentCheck = false)
        {
            try
            {
                Android.Support.V4.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();


                if (replace)
                {
                    transaction.Replace(id_WhereToAdd, fragment, tag);
                }
                else
                {
                    transaction.Add(id_WhereToAdd, fragment, tag);
                }

                if (addToBackStack)
                {
                    transaction.AddToBackStack(tag);
                }

                transaction.Commit();

                // Runs the commit synchronously, so the fragment is attached before this returns
                // and callers can use it right away.
                SupportFragmentManager.ExecutePendingTransactions();

            }
            catch (Exception Ex)
            {
                BzLogging.SendException(Ex);
            }
        }

        /// <summary>
        /// Removes the fragment found by tag and applies the removal immediately; errors are
        /// logged, not thrown.
        /// </summary>
        public void RemoveFragment(string tag)
        {
            try
            {
                Android.Support.V4.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();

                transaction.Remove(SupportFragmentManager.FindFragmentByTag(tag));                

                transaction.Commit();

                SupportFragmentManager.ExecutePendingTransactions();

            } catch (Exception Ex)
            {
                BzLogging.SendException(Ex);
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            InstanceSaved = false;
            if (UseDefaultOrientation)
            {
                // Orientation is forced on every SDK level except BuildVersionCodes.O.
                if(Build.VERSION.SdkInt != BuildVersionCodes.O)
                    RequestedOrientation = Constants_Android.MY_ORIENTATION;
            }
            
			// Window flags are set before base.OnCreate and before any subclass inflates its
			// layout.
			if (!IsFullscreen)
            {
                Window.ClearFlags(WindowManagerFlags.Fullscreen);
            } else
            {
                Window.AddFlags(WindowManagerFlags.Fullscreen);
            }

            base.OnCreate(savedInstanceState);

            // The launching activity stores a callback here before StartActivity. It receives this
            // instance once and is then cleared so no later activity runs it. Because it runs
            // after base.OnCreate, subclasses that call base.OnCreate first see the injected
            // properties in their own OnCreate.
            if(NavigationBridge.FinishedNavigating != null)
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }
    }
}
