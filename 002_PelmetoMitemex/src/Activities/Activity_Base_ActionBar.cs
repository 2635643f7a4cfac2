/*
 * Two abstract activity bases share one way of showing in-app popups and tutorials: a ViewStub in
 * the layout is inflated on demand into an overlay view, and that overlay gets the activity's
 * Facebook callback manager. Activity_Base_ActionBar loads the layout its subclass names, injects
 * views and sets up an optional toolbar. Activity_Base_Tab hosts child activities as tabs and
 * listens to AppController events only while it is resumed. Small and full popups go to the
 * overlay, login popups open Activity_Overlay_Login with their content handed over through
 * NavigationBridge, and tutorial events drive the tutorial overlay.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Views.CustomToolbar;
using Pelmeto.Mitemex.Views.Overlay;
using Pelmeto.Mitemex.Views.Tutorial;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using Xamarin.Facebook;
using System;
using Android.Support.V7.Widget;
using Android.Graphics.Drawables;
using Android.Views;
using Pelmeto.Mitemex.BL.VO.Tutorial;
using Android.Util;
using Pelmeto.Mitemex.Fragments.SplashScreen;

namespace Pelmeto.Mitemex.Activities
{
    public abstract class Activity_Base_ActionBar : global::Pelmeto.Mitemex.Activities.Activities.Base.Activity_Base, IActivity_Base_ActionBar
    {

        public Toolbar Toolbar { get; set; }

        /// <summary>
        /// Write-only property: assigning a drawable resource id sets the toolbar's navigation
        /// icon. It needs Toolbar to be non-null, which holds only after OnCreate has found the
        /// toolbar view.
        /// </summary>
        protected int ActionBarIcon
        {
            set { Toolbar.SetNavigationIcon(value); }
        }

        /// <summary>
        /// Each subclass supplies this layout id. OnCreate passes it to SetContentView, so every
        /// view lookup in this class depends on it.
        /// </summary>
        protected abstract int LayoutResource { get; }

        public View_Overlay_Base Overlay { get; set; }
        public Tutorial_Overlay_Base TutorialOverlay { get; set; }

        public void InitializeOverlay()
        {
            // Making a ViewStub visible inflates its layout in place of the stub. After the first
            // call the stub is gone and FindViewById returns null, which the check covers, so a
            // repeat call still reaches the overlay lookup below.
            View overlayStub = FindViewById<ViewStub>(Resource.Id.Overlay_Stub);
            if (overlayStub != null)
            {
                overlayStub.Visibility = ViewStates.Visible;
            }

            // The overlay gets the same CallbackManager the activity created in OnCreate, so both
            // work with one Facebook callback manager.
            Overlay = FindViewById<View_Overlay_Base>(Resource.Id.View_Overlay_InApp);
            if (Overlay != null)
            {
                Overlay.CallbackManager = CallbackManager;
            }
        }

        /// <summary>
        /// Does nothing until InitializeOverlay has found the overlay view. The popup type, content
        /// and response callback are passed on unchanged.
        /// </summary>
        public void ShowOverlay(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
        {
            if (Overlay != null)
            {
                Overlay.ShowOverlay(popupType, popupContent, responseAction);
            }
        }

        /// <summary>
        /// Virtual so a subclass can replace how the tutorial overlay is set up. This version
        /// inflates the stub and then looks up the overlay view inside it.
        /// </summary>
        public virtual void InitializeTutorialOverlay()
        {
            View tutorialStub = FindViewById(Resource.Id.Tutorial_Overlay_Stub);
            tutorialStub.Visibility = ViewStates.Visible;
            TutorialOverlay = FindViewById<Tutorial_Overlay_Base>(Resource.Id.view_tutorial_overlay);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Window features must be requested before any content is set, so this comes ahead of
            // SetContentView.
            RequestWindowFeature(WindowFeatures.NoTitle);
            CallbackManager = CallbackManagerFactory.Create();
            base.OnCreate(bundle);
            SetContentView(LayoutResource);            
            // Binds annotated view fields from the layout that was just set. OnDestroy undoes the
            // binding with Cheeseknife.Reset.
            Cheeseknife.Inject(this);

            // A layout without the toolbar_no_back view gets no support action bar. When the view
            // is there, the toolbar shows no up arrow and no title, and the home button stays
            // enabled.
            Toolbar = FindViewById<View_Toolbar_Base>(Resource.Id.toolbar_no_back);
            if (Toolbar != null)
            {
                SetSupportActionBar(Toolbar);
                SupportActionBar.SetDisplayHomeAsUpEnabled(false);
                SupportActionBar.SetHomeButtonEnabled(true);
                SupportActionBar.SetDisplayShowTitleEnabled(false);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Cheeseknife.Reset(this);
        }
    }


    [global::Android.App.ActivityAttribute(Label = "Activity_Base_Tab", Theme = "@style/Theme.AppCompat.Dark.NoActionBar")]
    public abstract class Activity_Base_Tab : TabActivity, IActivityFinishListener
    {
        /// <summary>
        /// Singleton whose events feed the popup and tutorial handlers below.
        /// </summary>
        readonly AppController _appController = AppController.Instance;
        /// <summary>
        /// True while no handlers are attached to AppController. It starts true so that the first
        /// addTutorialEvents call subscribes.
        /// </summary>
        private bool _eventesRemoved = true;
        /// <summary>
        /// Facebook callback manager created in OnCreate. OnActivityResult forwards results to it,
        /// and InitializeOverlay hands it to the overlay.
        /// </summary>
        public ICallbackManager CallbackManager { get; private set; }

        public abstract string ScreenName { get; }
        public View_Overlay_Base Overlay { get; set; }
        public Tutorial_Overlay_Base TutorialOverlay { get; set; }

        public void FinishActivity()
        {
            Finish();
        }

        /// <summary>
        /// Each tab runs its own activity of the given type, launched with NewTask. The indicator
        /// is an empty View, so the tab header shows nothing of its own.
        /// </summary>
        public void CreateTab(Type activityType, string tag, string label)
        {
            Intent intent = new Intent(this, activityType);
            intent.AddFlags(ActivityFlags.NewTask);
            global::Android.Widget.TabHost.TabSpec spec = TabHost.NewTabSpec(tag);
            spec.SetIndicator(new View(this));
            spec.SetContent(intent);
            TabHost.AddTab(spec);
        }

        /// <summary>
        /// Replace swaps out the fragments already in the container, while Add places the new one
        /// on top. With addToBackStack the transaction is recorded under the same tag, so Back
        /// undoes it. ExecutePendingTransactions runs the commit at once, so the fragment is
        /// attached when this returns. Any exception is sent to BzLogging and not rethrown.
        /// </summary>
        public void ShowFragment(int id_WhereToAdd, Android.App.Fragment fragment, string tag, bool replace = false, bool addToBackStack = false, bool overideSameFragmentCheck = false)
        {
            try
            {
                FragmentTransaction ft = FragmentManager.BeginTransaction();
                if (replace)
                {
                    ft.Replace(id_WhereToAdd, fragment, tag);
                }
                else
                {
                    ft.Add(id_WhereToAdd, fragment, tag);
                }

                if (addToBackStack)
                {
                    ft.AddToBackStack(tag);
                }

                ft.Commit();
                FragmentManager.ExecutePendingTransactions();
            }
            catch (Exception ex)
            {
                BzLogging.SendException(ex,"");
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Forwarding the result lets the Facebook SDK finish a flow that was started for an
            // activity result.
            CallbackManager.OnActivityResult(requestCode, (int)resultCode, data);
        }

        public void InitializeOverlay()
        {
            View overlayStub = FindViewById<ViewStub>(Resource.Id.Overlay_Stub);
            overlayStub.Visibility = ViewStates.Visible;

            Overlay = FindViewById<View_Overlay_Base>(Resource.Id.View_Overlay_InApp);
            if (Overlay != null)
            {
                Overlay.CallbackManager = CallbackManager;
            }
        }

        public void InitializeTutorialOverlay()
        {
            View tutorialStub = FindViewById<ViewStub>(Resource.Id.Tutorial_Overlay_Stub);
            tutorialStub.Visibility = ViewStates.Visible;
            TutorialOverlay = FindViewById<Tutorial_Overlay_Base>(Resource.Id.view_tutorial_overlay);
        }

        /// <summary>
        /// Every popup type except LOGIN goes to the in-activity overlay, which is created on first
        /// use and switched to its full-size variant before it shows. LOGIN popups open a separate
        /// activity instead, and responseAction is not used for them.
        /// </summary>
        private void showFullPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
        {
            if (popupType != PopupTypeEnum.LOGIN)
            {
                if (Overlay == null)
                {
                    InitializeOverlay();
                }
                Overlay.SetFullVersion();
                Overlay.ShowOverlay(popupType, popupContent, responseAction);
            }
            else
            {
                LoginPopupContentVO contentVO = popupContent as LoginPopupContentVO;
                // A missing login controller is only logged, and the login popup still opens.
                if (contentVO.Controller == null)
                {
                    BzLogging.Log($"LOG: {"CONTROLLER IS NULL"}", "DEBUG");
                }
                showLoginPopup(popupContent);
            }
        }

        /// <summary>
        /// Routes popups the same way as showFullPopupHandler, except that the overlay is switched
        /// to its small variant.
        /// </summary>
        private void showSmallPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
        {
            if (popupType != PopupTypeEnum.LOGIN)
            {
                if (Overlay == null)
                {
                    InitializeOverlay();
                }
                Overlay.SetSmallVersion();
                Overlay.ShowOverlay(popupType, popupContent, responseAction);
            }
            else
            {
                LoginPopupContentVO contentVO = popupContent as LoginPopupContentVO;
                if (contentVO.Controller == null)
                {
                    BzLogging.Log($"LOG: {"CONTROLLER IS NULL"}", "DEBUG");
                }
                showLoginPopup(popupContent);
            }
        }

        /// <summary>
        /// The controller and content are passed as live objects through NavigationBridge rather
        /// than as Intent extras. Activity_Overlay_Login runs this action in its OnCreate and then
        /// clears it. Passing this as FinishListener gives the login screen a reference back to
        /// this tab activity.
        /// </summary>
        private void showLoginPopup(BasePopupContentVO popupContent)
        {
            Intent intent = new Intent(this, typeof(Activity_Overlay_Login));
            LoginPopupContentVO contentVO = popupContent as LoginPopupContentVO;
            NavigationBridge.FinishedNavigating = activity2 =>
            {
                var activity = (Activity_Overlay_Login)activity2;
                activity.MyController = contentVO.Controller;
                activity.LoginContent = contentVO;
                activity.FinishListener = this;
            };
            this.StartActivity(intent);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            RequestedOrientation = Constants_Android.MY_ORIENTATION;
            base.OnCreate(savedInstanceState);
            // OnResume also calls this. The _eventesRemoved guard makes the first OnResume after
            // OnCreate add nothing a second time.
            addTutorialEvents();
            RequestWindowFeature(WindowFeatures.NoTitle);
            CallbackManager = CallbackManagerFactory.Create();
        }

        protected override void OnResume()
        {
            base.OnResume();
            addTutorialEvents();
        }

        protected override void OnPause()
        {
            // An exception from base.OnPause is logged and swallowed so that the handlers below
            // are still detached.
            try
            {
                base.OnPause();
            }
            catch
            {
                BzLogging.Log("Failed to pause Base_Tab Activity", "DEBUG");
            }
            // Detaching on pause means only a resumed tab activity reacts to AppController popup
            // and tutorial events. OnResume attaches them again.
            removeTutorialEvents();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            removeTutorialEvents();
        }

        private void addTutorialEvents()
        {
            // Without this flag, each OnCreate and OnResume pair would attach every handler twice,
            // and each event would call its handler twice.
            if (_eventesRemoved)
            {
                _eventesRemoved = false;
                _appController.ShowTutorialEvent += ShowTutorialHandler;
                _appController.HideTutorialEvent += HideTutorialHandler;
                _appController.ShowSmallPopupEvent += showSmallPopupHandler;
                _appController.ShowFullPopupEvent += showFullPopupHandler;
            }
        }

        /// <summary>
        /// Runs in both OnPause and OnDestroy. It resets the flag so that the next
        /// addTutorialEvents call subscribes again.
        /// </summary>
        private void removeTutorialEvents()
        {
            _appController.ShowTutorialEvent -= ShowTutorialHandler;
            _appController.HideTutorialEvent -= HideTutorialHandler;
            _appController.ShowSmallPopupEvent -= showSmallPopupHandler;
            _appController.ShowFullPopupEvent -= showFullPopupHandler;
            _eventesRemoved = true;
        }

        /// <summary>
        /// Creates the tutorial overlay on the first tutorial event, then shows the given tutorial
        /// with its callback.
        /// </summary>
        private void ShowTutorialHandler(TutorialVO tutorial, Action<TutorialVO> action)
        {
            if (TutorialOverlay == null)
            {
                InitializeTutorialOverlay();
            }
            TutorialOverlay.ShowOverlay(tutorial, action);
        }

        /// <summary>
        /// A hide that arrives before any show finds no overlay and does nothing.
        /// </summary>
        private void HideTutorialHandler(TutorialVO tutorial, Action<TutorialVO> action)
        {
            if (TutorialOverlay != null)
            {
                TutorialOverlay.HideOverlay(tutorial, action);
            }
        }
    }
}
