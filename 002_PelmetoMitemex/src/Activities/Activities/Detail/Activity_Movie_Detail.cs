/*
 * Hosts the detail fragment for either a movie or a theater, choosing the phone or tablet fragment
 * from the controller's type and the device class. The controller is assigned from outside before
 * a fresh OnCreate and is restored from the bundle after recreation, along with the permission
 * listener, which receives each permission result. For a theater, its matching-movies event opens
 * Activity_Genre_Detail while the activity is resumed. A tab navigation request from the app
 * controller returns to Activity_Main at any time between OnCreate and OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.FilmEvent;
using Pelmeto.Mitemex.Fragments.MovieDetail;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Mitemex.Fragments.TheaterDetail;
using Pelmeto.Mitemex.Views.TheaterDetail;
using Pelmeto.Utils;
using Mitemex.Droid.Pelmeto;
using Mitemex.Droid.Pelmeto.Mitemex.Activities;

namespace Pelmeto.Mitemex.Activities.Activities.Detail
{
    [Activity(Label = "Activity_Movie_Detail", Theme = "@style/Theme.AppCompat.Dark.NoActionBar")]
    public class Activity_Movie_Detail : Activity_Overlay_Base
    {
        /// <summary>
        /// The fragment is built only on a fresh start; after recreation it is not created again
        /// here.
        /// </summary>
        private Android.Support.V4.App.Fragment fragment_detail;

        public IPermissionChangeListener PermissionChangeListener { get; set; }

        public BaseDetailController MovieDetailController { get; set; }

		public override string ScreenName
		{
			get
			{
				return "/app/TAG_SCREEN_MOVIE_DETAIL";
			}
		}

		/// <summary>
		/// Results are forwarded after the base handling; with no listener set, only the base class
		/// handles them.
		/// </summary>
		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
		{
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

			if (PermissionChangeListener != null)
				PermissionChangeListener.PermissionChanged(requestCode, permissions, grantResults);
		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutString("PermissionChangeListener", MainApplication.StoreInstanceState(PermissionChangeListener));
			// Both values are saved through the same string round trip, which OnCreate reverses
			// under the same keys.
			outState.PutString("MovieDetailController", MainApplication.StoreInstanceState(MovieDetailController));
			base.OnSaveInstanceState(outState);
		}

		protected override void OnCreate(Bundle bundle)
        {
            RequestedOrientation = Constants_Android.MY_ORIENTATION;

            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Layout_Activity_Overlay);

            // The handler is added in OnCreate and removed in OnDestroy, so even a paused or
            // stopped detail screen answers tab requests.
            _appController.NavigateToTabEvent += navigateToTabHandler;

            if (bundle != null)
            {
				PermissionChangeListener = MainApplication.GetInstanceState(bundle.GetString("PermissionChangeListener")) as IPermissionChangeListener;
				MovieDetailController = MainApplication.GetInstanceState(bundle.GetString("MovieDetailController")) as BaseDetailController;				
			}
            else
            {
                // MovieDetailController must already be set here, because this type test picks
                // both the fragment class and the cast; a movie controller gets a fragment that
                // also receives this activity.
                if (MovieDetailController is MovieDetailController)
                {
                    if (Constants_Android.IsTablet)
                        fragment_detail = new Fragment_MovieDetail_Tablet((MovieDetailController)this.MovieDetailController, this);
                    else
                        fragment_detail = new Fragment_MovieDetail_Phone((MovieDetailController)this.MovieDetailController, this);
                }
                else if (MovieDetailController is TheaterDetailController)
                {
                    if (Constants_Android.IsTablet)
                        fragment_detail = new Fragment_Theater_Detail_Tablet((TheaterDetailController)this.MovieDetailController);
                    else
                        fragment_detail = new Fragment_TheaterDetail_Phone((TheaterDetailController)this.MovieDetailController);
                }

                ShowFragment(Resource.Id.overlay_container, fragment_detail, "/app/TAG_SUBSCREEN_MOVIE_DETAIL", false, false, false);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The event exists only on theater controllers, so a movie controller adds no handler;
            // the removal in OnPause repeats this test to keep subscriptions balanced.
            if (this.MovieDetailController is TheaterDetailController)
                (this.MovieDetailController as TheaterDetailController).GoToMatchingMoviesEvent += GoToMatchingMoviesHandler;
        }

        protected override void OnPause()
        {
            base.OnPause();

            if (this.MovieDetailController is TheaterDetailController)
                (this.MovieDetailController as TheaterDetailController).GoToMatchingMoviesEvent -= GoToMatchingMoviesHandler;
        }

		protected override void OnDestroy()
		{
			base.OnDestroy();

			_appController.NavigateToTabEvent -= navigateToTabHandler;
		}

		private void GoToMatchingMoviesHandler(FilmEventOverviewController controller)
        {
            // This is assigned before StartActivity; Activity_Genre_Detail invokes it in its
            // OnCreate and then clears it.
            NavigationBridge.FinishedNavigating = (activity) =>
            {
                var act_gen = (Activity_Genre_Detail)activity;
                act_gen.SubFilterBaseController = controller;
            };

            Intent i = new Intent(this, typeof(Activity_Genre_Detail));
            this.StartActivity(i);
        }

        private void navigateToTabHandler(int tabNr)
        {
            Intent i = new Intent(this, typeof(Activity_Main));
			// ClearTop closes the activities above an existing Activity_Main in the task, so the
			// detail screens are removed rather than stacked; tabNr is not used.
			i.SetFlags(ActivityFlags.ClearTop);
			this.StartActivity(i);
        }
	}
}
