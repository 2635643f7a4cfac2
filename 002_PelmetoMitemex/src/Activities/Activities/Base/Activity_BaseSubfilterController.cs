/*
 * Base for screens driven by a SubFilterBaseController. While resumed it listens to the
 * controller's detail and matching-movies events and opens Activity_Movie_Detail or
 * Activity_Genre_Detail. Each launch stores a NavigationBridge callback that casts the new
 * activity and hands it the event's controller, because these objects are not put into the Intent.
 */
using Android.App;
using Android.OS;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.Views.NoInternetBar;
using Pelmeto.Utils;
using Cheeseknife = Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.Activities.Activities.Base
{
    [Activity(Label = "Activity_BaseSubfilterController")]
    public abstract class Activity_BaseSubfilterController : Activity_Base_ActionBar
    {
        protected abstract override int LayoutResource { get; }

        public View_Bar_NoInternetBar NoInternetBar { get; set; }

        public SubFilterBaseController Controller { get; set; }

        /// <summary>
        /// The callback's cast succeeds because the activity started right after is
        /// Activity_Movie_Detail, and its creation consumes the callback.
        /// </summary>
        public void ShowMovieDetail(BaseDetailController controller)
        {
            NavigationBridge.FinishedNavigating = (activity2) => {
                var activity = (Detail.Activity_Movie_Detail)activity2;
                activity.MovieDetailController = controller;
            };

            var intent = new Android.Content.Intent(this, typeof(Detail.Activity_Movie_Detail));
            StartActivity(intent);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // FindViewById returns null unless the content view has been set by this point.
            NoInternetBar = FindViewById<View_Bar_NoInternetBar>(Resource.Id.no_internet_bar);

        }

        protected override void OnResume()
        {
            base.OnResume();

            // Controller must be assigned before the first OnResume. Subscribing here and
            // unsubscribing in OnPause keeps a single subscription and stops a paused screen from
            // navigating.
            Controller.GoToDetailEvent += ShowMovieDetail;

            Controller.GoToMatchingMoviesEvent += GoToMatchingMoviesHandler;
        }

        protected override void OnPause()
        {
            base.OnPause();

            Controller.GoToDetailEvent -= ShowMovieDetail;

            Controller.GoToMatchingMoviesEvent -= GoToMatchingMoviesHandler;
        }

        /// <summary>
        /// Virtual so that subclasses can change where matching movies open.
        /// </summary>
        protected virtual void GoToMatchingMoviesHandler(FilmEventOverviewController controller)
        {
            NavigationBridge.FinishedNavigating = (activity2) => {
                var activity = (Detail.Activity_Genre_Detail)activity2;

                activity.SubFilterBaseController = controller;
            };

            var intent = new Android.Content.Intent(this, typeof(Detail.Activity_Genre_Detail));
            StartActivity(intent);
        }
    }
}
