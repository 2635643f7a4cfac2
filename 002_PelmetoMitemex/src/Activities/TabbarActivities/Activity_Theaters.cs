/*
 * Runs the theaters tab. On a fresh start it creates a theater overview controller and shows the
 * theaters fragment built on it; after recreation it restores the controller from the bundle. In
 * both cases it sets the title bar from the controller. While resumed, it shows the tutorial page
 * and listens for the controller's detail event, which opens Activity_Movie_Detail with the chosen
 * detail controller handed over through NavigationBridge.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using Pelmeto.Mitemex.Activities.Activities.Detail;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.Fragments;
using Mitemex.Droid.Pelmeto;
using Mitemex.Droid.Pelmeto.Mitemex.Activities;
using System;

namespace Pelmeto.Mitemex.Activities.TabbarActivities
{
    [Activity(Label = "Activity_Theaters", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_Theaters : Activity_Base_ActionBar
    {
        public override bool IsClosingAppOnBackPressed
        {
            get
            {
                return true;
            }
        }

        public override string ScreenName
		{
			get
			{
				return "/app/TAG_SCREEN_THEATERS";
			}
		}

		public BaseOverviewController TheaterController { get; set; }
        public bool Fullscreen { get; set; }
        public TextView Titlebar { get; set; }

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.Layout_Theaters;
            }
        }

		protected override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutString("TheaterController", MainApplication.StoreInstanceState(TheaterController));
			base.OnSaveInstanceState(outState);
		}

		protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Titlebar = FindViewById<TextView>(Resource.Id.TopTitle);

            // The fragment is shown only on a fresh start; a recreated activity reuses the
            // restored controller without building a new fragment here.
            if (bundle != null)
            {
                TheaterController = MainApplication.GetInstanceState(bundle.GetString("TheaterController")) as BaseOverviewController;
            }
            else
            {
                TheaterController = new TheaterOverviewController();

                // Fullscreen is read at this point, so it only takes effect if set before
                // OnCreate.
                var frag = new Fragment_Theaters(TheaterController, Resource.Layout.RecyclerView_Theaters, Fullscreen);
                ShowFragment(Resource.Id.fragment_container, frag, "/app/TAG_SUBSCREEN_THEATERS", false, false, false);
            }                       

            // This runs on both paths, so the title is filled after a restore as well as on first
            // creation.
            if (TheaterController != null)
            {
                Titlebar.Text = (TheaterController as TheaterOverviewController).TopTitle;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The tutorial is requested on every resume, so the request repeats each time the tab
            // comes back to the foreground.
            AppController.Instance.ShowTutorial(Pelmeto.Mitemex.BL.Enum.TutorialPageEnum.MY_MITEMEX);

            if (TheaterController != null)
            {
                // This is paired with the removal in OnPause so only a resumed tab reacts, and
                // each resume adds one handler.
                TheaterController.GoToDetailEvent += GoToDetailHandler;
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            if (TheaterController != null)
            {
                TheaterController.GoToDetailEvent -= GoToDetailHandler;
            }
        }

        private void GoToDetailHandler(BaseDetailController controller)
        {
            if (controller != null && controller != null)
            {
                // The callback captures the chosen controller and must be in place before
                // StartActivity so the next activity to pick it up receives this controller.
                NavigationBridge.FinishedNavigating = (activity) =>
                {
                    var act_mov = (Activity_Movie_Detail)activity;
                    act_mov.MovieDetailController = controller;
                };

                Intent i = new Intent(this, typeof(Activity_Movie_Detail));
                StartActivity(i);
            }
        }
    }
}
