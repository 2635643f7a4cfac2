/*
 * Android screen for the tickets tab. OnCreate builds a new TicketsController and list fragment
 * and sets the title bar, showing the loader until the controller reports its tickets as loaded.
 * OnResume attaches handlers for loading events, navigation to a ticket web page or movie detail,
 * and the app-wide theater ticket popup, and OnPause removes them. The activity also acts as an
 * ICloseListener, so fragments it shows can be removed by tag.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.Activities.Activities_Tickets;
using Pelmeto.Mitemex.BL;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.PopupContent;

using Pelmeto.Mitemex.Views.TitleBars;

using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Fragments.Tickets;
using Pelmeto.Mitemex.Views.NoInternetBar;
using Pelmeto.Mitemex.Interfaces;

namespace Pelmeto.Mitemex.Activities.TabbarActivities
{
	[Activity (Label = "Activity_TicketsList", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent", ScreenOrientation = ScreenOrientation.Portrait)]            
    public class Activity_TicketsList : Activity_Base_ActionBar, ICloseListener
    {
        #region implemented abstract members of Activity_Base_ActionBar

        public override bool IsClosingAppOnBackPressed
        {
            // Back always closes the app from this tab.
            get { return true; }
        }

		public View_Bar_NoInternetBar NoInternetBar {get;set;}
		public View_TitleBar_Loader TitleBar {get;set;}

        public override string ScreenName
        {
            get { return "/app/TAG_SCREEN_TICKETS"; }
        }
        #endregion

        #region implemented abstract members of Activity_Base_ActionBar

        protected override int LayoutResource
        {
            get { return Resource.Layout.Tickets_Activity_Main; }
        }
        #endregion

        #region Properties

        public TicketsController MyTicketsController {get;set;}

		#endregion

		/// <summary>
		/// ICloseListener entry point, which removes the fragment shown under the given tag.
		/// </summary>
		public void CloseFragmentWithTag (string tag)
		{
			this.RemoveFragment (tag);
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			outState.PutString ("MyTicketsController", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState (this.MyTicketsController));

			base.OnSaveInstanceState (outState);
		}

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			// A new controller and fragment are built on every create, whatever savedInstanceState
			// holds.
			this.MyTicketsController = new TicketsController();
			Fragment_Tickets_List fragment = new Fragment_Tickets_List (this.MyTicketsController);
			this.ShowFragment (Resource.Id.Tickets_Content_Layout, fragment, "/app/TAG_SUBSCREEN_TICKETS", false, false, false);

			this.TitleBar = FindViewById<View_TitleBar_Loader>(Resource.Id.Tickets_TitleBar);
			this.TitleBar.Title.Text = this.MyTicketsController.TopTitle;
			// The loader stays visible until the controller reports TicketsLoaded.
			this.TitleBar.Loader.Visibility = this.MyTicketsController.TicketsLoaded ? ViewStates.Invisible : ViewStates.Visible;
		}

        protected override void OnResume()
        {
            base.OnResume();
            // AppController.Instance is null-checked before use in OnResume.
            if (AppController.Instance != null)
            {
                AppController.Instance.ShowTheaterTicketPopupEvent += showTheaterTicketOverlayHandler;
            }
						this.MyTicketsController.GoToWebPageForTicketEvent += goToWebPageForTicketHandler;
						this.MyTicketsController.StartedLoadingTickets += startedLoadingTicketsHandler;
						this.MyTicketsController.TicketsLoadedEvent += ticketsLoadedHandler;
			this.MyTicketsController.GoToDetailEvent += goToDetailEventHandler;

			if (AppController.Instance != null)
			{
				// The tab's internet check is turned on here and off again in OnPause.
				AppController.Instance.OnInternetCheckTab (true);
			}
        }

		protected override void OnPause ()
		{
			base.OnPause ();

			AppController.Instance.ShowTheaterTicketPopupEvent -= showTheaterTicketOverlayHandler;
			this.MyTicketsController.GoToWebPageForTicketEvent -= goToWebPageForTicketHandler;
			this.MyTicketsController.TicketsLoadedEvent -= ticketsLoadedHandler;
			this.MyTicketsController.StartedLoadingTickets -= startedLoadingTicketsHandler;
			this.MyTicketsController.GoToDetailEvent -= goToDetailEventHandler;

			AppController.Instance.OnInternetCheckTab (false);
		}

        #region Event handlers

        /// <summary>
        /// The popup is shown as a fragment in its own layout and gets the change and continue
        /// actions. This activity is passed in as its close listener, which CloseFragmentWithTag
        /// serves.
        /// </summary>
        private void showTheaterTicketOverlayHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action changeAction, Action continueAction)
        {
            Android.Support.V4.App.Fragment fragNotMyFavorite = new Fragment_NotMyFavoriteTheater(popupContent, changeAction, continueAction, this);
            this.ShowFragment(Resource.Id.Layout_NotMyFavoriteTheater, fragNotMyFavorite, "/app/TAG_SUBSCREEN_NOTMYFAVORITE_THEATER", true, false, false);
        }
			
			/// <summary>
			/// The web view receives the URL and the tickets controller twice, once as its URL
			/// processor and once as its controller.
			/// </summary>
			private void goToWebPageForTicketHandler (string url)
			{
				NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Activity_Tickets_WebView;
					a.URL = url;
					a.UrlProcesser = this.MyTicketsController;
					a.Controller = this.MyTicketsController;
				};
				Intent intent = new Intent (this, typeof(Pelmeto.Mitemex.Activities.Activities_Tickets.Activity_Tickets_WebView));
				StartActivity (intent);
			}

			private void goToDetailEventHandler (BaseDetailController controller)
			{
				NavigationBridge.FinishedNavigating = (activity) =>
				{
					var a = activity as Pelmeto.Mitemex.Activities.Activities.Detail.Activity_Movie_Detail;
					a.MovieDetailController = controller;
				};
				Intent intent = new Intent (this, typeof(Pelmeto.Mitemex.Activities.Activities.Detail.Activity_Movie_Detail));
				StartActivity (intent);
			}

			/// <summary>
			/// The loader is hidden only when at least one ticket arrives. A null list or zero
			/// tickets leaves it visible, for example an empty list sets it to Visible.
			/// </summary>
			private void ticketsLoadedHandler(System.Collections.Generic.IEnumerable<ITicketScreenType> tickets)
			{
				if (tickets != null && tickets.Any()) 
				{
					this.TitleBar.Loader.Visibility = ViewStates.Invisible;
				}
				else
				{
					this.TitleBar.Loader.Visibility = ViewStates.Visible;
				}
			}

			/// <summary>
			/// Shows the loader when loading starts, guarded in case the title bar or its loader is
			/// missing.
			/// </summary>
			private void startedLoadingTicketsHandler(object sender, EventArgs e)
			{
				if (this.TitleBar != null && this.TitleBar.Loader != null) 
				{
					this.TitleBar.Loader.Visibility = ViewStates.Visible;
				}
			}

        #endregion
    }
}
