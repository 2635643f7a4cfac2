/*
 * Android screen for the member area. OnCreate restores or creates a controller and a content
 * fragment (a tablet or phone variant), shows the fragment and fills the title bar from the
 * controller. OnResume attaches the app-wide popup handlers on phones and the member controller's
 * navigation handlers, and OnPause detaches them. Every navigation handler stores a callback in
 * NavigationBridge.FinishedNavigating before StartActivity, and that callback hands the controller
 * to the new activity. Login popups open a separate overlay activity, while other popups go
 * through the shared Overlay.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Text.Method;
using Android.Views;
using Android.Util;
using Android.Widget;

using Pelmeto.Mitemex.Activities.Activities_MyMitemex;
using Pelmeto.Mitemex.BL;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.PopupContent;

using Pelmeto.Mitemex.Views.TitleBars;

using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Fragments.Tickets;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex.MyKinepoilisOverview;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Activities.TabbarActivities
{
	[Activity (Label = "Activity_MyTickets", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]			
	public class Activity_MyMitemex: Activity_Base_ActionBar
	{
		#region implemented abstract members of Activity_Base_ActionBar

		public override bool IsClosingAppOnBackPressed 
		{
			// Back closes the app only on tablets.
			get { return Constants_Android.IsTablet; }
		}

		public override string ScreenName 
		{
			get{ return "/app/TAG_SCREEN_MYMITEMEX"; }
		}

		#endregion

		#region Properties

		/// <summary>
		/// Kept as the base type because a restored controller may be any BaseOverviewController.
		/// MyMitemexController is null whenever it is not a MyMitemexOverviewController, and that
		/// turns off the navigation wiring in OnResume and OnPause.
		/// </summary>
		public BaseOverviewController MyController {get; set;}
		public MyMitemexOverviewController MyMitemexController {
			get{ return this.MyController as MyMitemexOverviewController; }
		}

		public View_TitleBar_Loader TitleBar {get;set;}
		public Android.Support.V4.App.Fragment MyMitemexFragment {get; private set;}

		#endregion

		#region implemented abstract members of Activity_Base_ActionBar

		protected override int LayoutResource {
			get { return Resource.Layout.MyMitemex_Activity_Main; }
		}

		/// <summary>
		/// The controller and fragment are stored through MainApplication under string keys.
		/// OnCreate reads them back with the same keys, "MyController" and "MyMitemexFragment", so
		/// the keys must match in both places.
		/// </summary>
		protected override void OnSaveInstanceState (Bundle outState)
		{
			// These keys are saved before base.OnSaveInstanceState, in the same bundle the
			// framework passes back to OnCreate.
			outState.PutString ("MyController", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState (this.MyController));
			outState.PutString ("MyMitemexFragment", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState (this.MyMitemexFragment));

			base.OnSaveInstanceState (outState);
		}

		#endregion

		#region Framework methods

		protected override void OnCreate(Bundle bundle)
		{
			// Window features must be requested before any content is set, so both calls come
			// before base.OnCreate.
			this.RequestWindowFeature (WindowFeatures.ActionBar);
			this.RequestWindowFeature (WindowFeatures.ActionBarOverlay);
			base.OnCreate (bundle);

			// Restore path. Either saved object may come back missing, and each one is rebuilt on
			// its own. The fragment is only passed to ShowFragment here when it had to be rebuilt.
			if (bundle != null) 
			{
				this.MyController = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState (bundle.GetString ("MyController")) as BaseOverviewController;
				// The restored fragment must be a Fragment_MyMitemex; anything else comes back as
				// null here and is rebuilt.
				this.MyMitemexFragment = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState (bundle.GetString ("MyMitemexFragment")) as Fragment_MyMitemex;

				if (this.MyController == null) 
				{
					// Fallback when no controller is stored under the saved key or it is not an
					// overview controller.
					this.MyController = new MyMitemexOverviewController ();
				}

				if (this.MyMitemexFragment == null) 
				{
					// Tablets get a fragment built from the controller alone. Phones get the
					// collection layout and the controller's BaseCollectionList.
					if (Constants_Android.IsTablet) 
					{
						this.MyMitemexFragment = new Fragment_MyMitemex_Tablet (this.MyController);
					} 
					else 
					{
						this.MyMitemexFragment = new Fragment_MyMitemex (this.MyController, Resource.Layout.Fragment_MyKinepoilisOverview_CollectionLayout, this.MyController.BaseCollectionList, false);
					}

					this.ShowFragment (Resource.Id.MyKinepoilis_Content_Layout, this.MyMitemexFragment, "/app/TAG_SUBSCREEN_MYMITEMEX", false, false, false);
				}
			}
			else
			{
				// On a fresh start the controller is always the member-area type, so
				// MyMitemexController is never null on this path.
				MyController = new MyMitemexOverviewController ();
			}

			// The title bar is optional in the layout. When it exists, its loader starts hidden
			// and its title comes from the controller's TopTitle.
			TitleBar = FindViewById<View_TitleBar_Loader>(Resource.Id.MyMitemex_TitleBar);
			if (TitleBar != null) 
			{
				TitleBar.Loader.Visibility = ViewStates.Gone;

				if (this.MyController != null) 
				{
					TitleBar.Title.Text = this.MyController.TopTitle;
				}
			}

			// Fresh start. The fragment is built the same way as on the restore path, but only
			// after the title bar is set up.
			if (bundle == null) 
			{
				if (Constants_Android.IsTablet) 
				{
					MyMitemexFragment = new Fragment_MyMitemex_Tablet (this.MyController);
				} 
				else 
				{
					this.MyMitemexFragment = new Fragment_MyMitemex (this.MyController, Resource.Layout.Fragment_MyKinepoilisOverview_CollectionLayout, this.MyController.BaseCollectionList, false);
				}

				this.ShowFragment (Resource.Id.MyKinepoilis_Content_Layout, this.MyMitemexFragment, "/app/TAG_SUBSCREEN_MYMITEMEX", false, false, false);

			}
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			// Runs on every resume, so the controller decides whether the tutorial actually
			// appears.
			this._appController.ShowTutorial (TutorialPageEnum.MY_MITEMEX);
			if (!Constants_Android.IsTablet)
			{
				// Only phones attach the popup handlers here.
				this._appController.ShowSmallPopupEvent += showSmallPopupHandler;
				this._appController.ShowFullPopupEvent += showFullPopupHandler;
			}

			// Attached only when the controller is the member-area type. OnPause removes exactly
			// this set, so any handler added here needs a matching removal there, or handlers pile
			// up across resumes.
			if (this.MyMitemexController != null) 
			{
				this.MyMitemexController.GoToFAQEvent += goToFAQEventHandler;
				this.MyMitemexController.GoToMyProfileEvent += GoToMyProfileEventHandler;				
				this.MyMitemexController.GoToNotificationsEvent += GoToNotificationsEventHandler;
				this.MyMitemexController.GoToPreferencesEvent += GoToPreferencesEventHandler;
				this.MyMitemexController.GoToMatchingMoviesEvent += GoToMatchingMoviesEventHandler;
				this.MyMitemexController.GoToMyCardsEvent += GoToMyCardsEventHandler;
				this.MyMitemexController.GoToTheatersEvent += GoToTheatersEventHandler;
				this.MyMitemexController.GoToSettingsEvent += GoToSettingsHandler;
			}

			if (!Constants_Android.IsTablet)
			{
				(this.MyMitemexFragment as Fragment_MyMitemex).LoginLogoutBar.LoginClickedEventHandler += loginClickedHandler;
			}
			// Runs on each resume, after all handlers are attached.
			checkSpecialNavigations ();
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			// Mirrors the popup and navigation subscriptions made in OnResume.
			if (!Constants_Android.IsTablet) 
			{
				this._appController.ShowSmallPopupEvent -= showSmallPopupHandler;
				this._appController.ShowFullPopupEvent -= showFullPopupHandler;
			}

			if (this.MyMitemexController != null) 
			{
				this.MyMitemexController.GoToFAQEvent -= goToFAQEventHandler;
				this.MyMitemexController.GoToMyProfileEvent -= GoToMyProfileEventHandler;				
				this.MyMitemexController.GoToNotificationsEvent -= GoToNotificationsEventHandler;
				this.MyMitemexController.GoToPreferencesEvent -= GoToPreferencesEventHandler;
				this.MyMitemexController.GoToMatchingMoviesEvent -= GoToMatchingMoviesEventHandler;
				this.MyMitemexController.GoToMyCardsEvent -= GoToMyCardsEventHandler;
				this.MyMitemexController.GoToTheatersEvent -= GoToTheatersEventHandler;
				this.MyMitemexController.GoToSettingsEvent -= GoToSettingsHandler;
			}
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Refreshes the login button in the phone fragment's login/logout bar after a login click.
		/// </summary>
		private void loginClickedHandler(object sender, EventArgs e)
		{
			this.updateTopbarLoader ();
		}

		/// <summary>
		/// Phone only: the cast to Fragment_MyMitemex gives null on tablets.
		/// </summary>
		private void updateTopbarLoader()
		{
			(this.MyMitemexFragment as Fragment_MyMitemex).LoginLogoutBar.UpdateLoginButton ();
		}
			
		/// <summary>
		/// Calls the controller's CanGoToTicket through MyMitemexController, which is the
		/// member-area cast of MyController.
		/// </summary>
		private void checkSpecialNavigations()
		{
			MyMitemexController.CanGoToTicket ();
		}

		/// <summary>
		/// The callback is stored before StartActivity so the new My Cards activity can pick up the
		/// controller. The cast yields null for any other controller type. ClearTop reuses an
		/// existing instance and finishes the activities above it.
		/// </summary>
		private void goToMyCards(BaseDetailController controller)
		{
			NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_MyCards;
                    a.Controller = controller as MyCardsDetailController;
				};
			var intent = new Intent (this, typeof(Activities_MyMitemex.Activity_MyCards));
			intent.AddFlags (ActivityFlags.ClearTop | ActivityFlags.NewTask);
			StartActivity(intent);
		}

		/// <summary>
		/// Non-login popups use the shared Overlay, created on first use; the null-conditional
		/// calls cover an Overlay that is still null after InitializeOverlay. LOGIN popups open
		/// their own activity instead.
		/// </summary>
		private void showFullPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			if (popupType != PopupTypeEnum.LOGIN) 
			{
				if (this.Overlay == null) 
				{
					this.InitializeOverlay ();
				}

				this.Overlay?.SetFullVersion ();
				this.Overlay?.ShowOverlay (popupType, popupContent, responseAction);
			} 
			else 
			{
				this.showLoginPopup (popupContent);
			}
		}

        /// <summary>
        /// Same routing as the full popup handler, but the overlay is switched to its small
        /// version.
        /// </summary>
        private void showSmallPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			if (popupType != PopupTypeEnum.LOGIN) 
			{
				if (this.Overlay == null) 
				{
					this.InitializeOverlay ();
				}

				this.Overlay?.SetSmallVersion ();
				this.Overlay?.ShowOverlay (popupType, popupContent, responseAction);
			}
			else
			{
				this.showLoginPopup (popupContent);
			}
		}

		/// <summary>
		/// The content is cast to LoginPopupContentVO. The callback passes that content's
		/// controller and the content itself, and registers this activity as the login activity's
		/// FinishListener.
		/// </summary>
		private void showLoginPopup(BasePopupContentVO popupContent)
		{
			Intent intent = new Intent(this, typeof(Activity_Overlay_Login));

            var contentVo = popupContent as LoginPopupContentVO;

			NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Activity_Overlay_Login;
					a.MyController = contentVo.Controller;
					a.LoginContent = contentVo;
					a.FinishListener = this;
				};

			StartActivity (intent);
		}

		/// <summary>
		/// The favourite-cinema screen is opened in fullscreen mode with the theater controller.
		/// </summary>
		private void GoToTheatersEventHandler (TheaterOverviewController controller)
		{
			NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_FavoriteCinema;
					a.Fullscreen = true;
					a.Controller = controller as TheaterOverviewController;
				};
			Intent intent1 = new Intent (this, typeof(Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_FavoriteCinema));
			StartActivity (intent1);
		}
		private void GoToMyCardsEventHandler (BaseDetailController controller)
		{
			this.goToMyCards (controller);
		}
		/// <summary>
		/// Matching movies open the genre detail screen, with the controller set as its sub-filter
		/// controller.
		/// </summary>
		private void GoToMatchingMoviesEventHandler (FilmEventOverviewController controller)
		{
			NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Pelmeto.Mitemex.Activities.Activities.Detail.Activity_Genre_Detail;
					a.SubFilterBaseController = controller as FilmEventOverviewController;
				};
			Intent intent = new Intent (this, typeof(Pelmeto.Mitemex.Activities.Activities.Detail.Activity_Genre_Detail));
			StartActivity (intent);
		}

		/// <summary>
		/// Preferences, notifications, FAQ and settings follow the same pattern and pass the detail
		/// controller through unchanged.
		/// </summary>
		private void GoToPreferencesEventHandler (BaseDetailController controller)
		{
			NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_MyPreferences;
					a.Controller = controller;
				};
			Intent intent = new Intent (this, typeof(Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_MyPreferences));
			StartActivity (intent);
		}

		private void GoToNotificationsEventHandler (BaseDetailController controller)
		{
			NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_MyNotifications;
					a.Controller = controller;
				};
			Intent intent = new Intent (this, typeof(Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_MyNotifications));
			StartActivity (intent);
		}

		/// <summary>
		/// The profile screen also receives the overview controller, which is null when
		/// MyController is not the member-area type.
		/// </summary>
		private void GoToMyProfileEventHandler (BaseDetailController controller)
		{
			NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_MyProfile;
					a.Controller = controller;
					a.OverviewController = this.MyController as MyMitemexOverviewController;
				};
			Intent intent = new Intent (this, typeof(Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_MyProfile));
			StartActivity (intent);
		}

		private void goToFAQEventHandler (BaseDetailController controller)
		{
			NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_FAQ;
					a.MyController = controller;
				};
			Intent intent = new Intent (this, typeof(Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_FAQ));
			StartActivity (intent);
		}

		private void GoToSettingsHandler (BaseDetailController controller)
		{
			NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_Settings;
					a.Controller = controller;
				};
			Intent intent = new Intent (this, typeof(Pelmeto.Mitemex.Activities.Activities_MyMitemex.Activity_Settings));
			StartActivity (intent);
		}

		#endregion
	}
}
