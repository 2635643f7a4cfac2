/*
 * Shows a list of film events for a controller handed over by the screen that opened it, and opens
 * a movie detail screen when an item in that list is chosen. The controller arrives through
 * NavigationBridge.FinishedNavigating, which OnCreate invokes and clears before building the card
 * fragment, and it is kept across recreation through the bundle. While the activity is in the
 * foreground, GoToDetailEvent from that controller starts Activity_Movie_Detail and passes on the
 * chosen detail controller the same way.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.FilmEvent;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Utils;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.Fragments.MovieDetail;
using Pelmeto.Mitemex.Fragments.TheaterDetail;
using Mitemex.Droid.Pelmeto;
using Mitemex.Droid.Pelmeto.Mitemex.Activities;
using Fragment_Card_Movie = Pelmeto.Mitemex.Fragments.Fragment_Card_Movie;

namespace Pelmeto.Mitemex.Activities.Activities.Detail
{
    [Activity(Label = "Activity_Genre_Detail", Theme = "@style/Theme.AppCompat.Dark.NoActionBar")]
    public class Activity_Genre_Detail : Activity_Overlay_Base
    {
        public SubFilterBaseController SubFilterBaseController { get; set; }
        public TextView TitleBar { get; set; }

		public override string ScreenName
		{
			get
			{
				return "/app/TAG_SCREEN_GENRE_DETAIL";
			}
		}

        public Activity_Genre_Detail(SubFilterBaseController subFilterBaseController) : base()
        {
            SubFilterBaseController = subFilterBaseController;
        }
        
		/// <summary>
		/// Android creates activities through this parameterless constructor, so an Intent launch
		/// leaves SubFilterBaseController unset until the navigation callback runs.
		/// </summary>
		public Activity_Genre_Detail() : base()
        {
        }

		protected override void OnSaveInstanceState(Bundle outState)
		{
			// Only the string returned by StoreInstanceState is saved; OnCreate hands it back to
			// GetInstanceState under the same key.
			outState.PutString("SubFilterBaseController", MainApplication.StoreInstanceState(SubFilterBaseController));
			base.OnSaveInstanceState(outState);
		}

		protected override void OnCreate(Bundle bundle)
        {
            RequestedOrientation = Constants_Android.MY_ORIENTATION;

            base.OnCreate(bundle);

			SetContentView(Resource.Layout.Layout_Genre_Detail);

            if (bundle != null)
            {
                SubFilterBaseController = MainApplication.GetInstanceState(bundle.GetString("SubFilterBaseController")) as SubFilterBaseController;				
            }
            else
            {
                TitleBar = FindViewById<TextView>(Resource.Id.TopTitle);

                // This must run before the fragment is built, because the callback is what assigns
                // SubFilterBaseController; clearing it afterwards keeps a later activity from
                // receiving the same controller.
                if (NavigationBridge.FinishedNavigating != null)
                {
                    NavigationBridge.FinishedNavigating(this);
                    NavigationBridge.FinishedNavigating = null;
                }

                var frag = Fragment_Card_Movie.NewInstance(0, new FilmEventSubFilterVO(FilmEventFilterTypeEnum.LINK_THROUGH, "LinkThrough"), SubFilterBaseController);
				ShowFragment(Resource.Id.fragment_container, frag, "/app/TAG_SUBSCREEN_MOVIE_DETAIL", false, false, false);

                TitleBar.Text = (SubFilterBaseController as FilmEventOverviewController).TopTitle.ToUpper();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (SubFilterBaseController != null)
            {
                // The handler is added here and removed in OnPause, so each resume adds exactly
                // one handler; without the removal, one event would start several detail screens.
                SubFilterBaseController.GoToDetailEvent += GoToDetailHandler;
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            if (SubFilterBaseController != null)
            {
                SubFilterBaseController.GoToDetailEvent -= GoToDetailHandler;
            }
        }

        private void GoToDetailHandler(BaseDetailController controller)
        {
            // This is set before StartActivity so the new detail activity can pick up the chosen
            // controller when it is created.
            NavigationBridge.FinishedNavigating = (activity) =>
            {
                var act_mov = (Activity_Movie_Detail)activity;
                act_mov.MovieDetailController = controller;
            };

            Intent i = new Intent(this, typeof(Activity_Movie_Detail));
            this.StartActivity(i);
        }
    }
}
