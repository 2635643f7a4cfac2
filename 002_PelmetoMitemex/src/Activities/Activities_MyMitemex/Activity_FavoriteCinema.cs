/*
 * Lists theaters in a Fragment_Theaters hosted by an overlay activity, and opens a movie detail
 * screen when a theater is chosen. The screen that opens it can hand over data through
 * NavigationBridge.FinishedNavigating, which runs once here and is then cleared. The overview
 * controller survives re-creation through MainApplication's instance-state store, and is a new
 * TheaterOverviewController when none is set. Its GoToDetailEvent is subscribed only between
 * OnResume and OnPause, so a paused screen does not start navigation.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.Activities.Activities.Detail;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;
using Mitemex.Droid.Pelmeto;

namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    [Activity(Label = "Activity_FavoriteCinema", Theme = "@style/Theme.AppCompat.Dark.NoActionBar")]
    public class Activity_FavoriteCinema : Activity_Overlay_Base
    {
        public override string ScreenName { get { return "/app/TAG_SCREEN_FAVORITECINEMA"; } }
        public TextView_FontMedium TitleBarText { get; set; }
        public BaseOverviewController Controller { get; set; }
        /// <summary>
        /// Passed to the fragment as it is; nothing in this class sets it, so it stays false unless
        /// it is assigned before OnCreate.
        /// </summary>
        public bool Fullscreen { get; set; }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString("Controller", MainApplication.StoreInstanceState(Controller));
            base.OnSaveInstanceState(outState);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Overview_Container_Transparent);

            // This runs before the saved-state restore below, so after re-creation the restored
            // controller replaces whatever the callback assigned.
            if (NavigationBridge.FinishedNavigating != null) // we moeten een callback doen om nadat de intent aangemaakt is de data door te geven. Dit is normaal geen probleem, maar op de Android SDK wel.
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }

            if (bundle != null)
            {
                Controller = MainApplication.GetInstanceState(bundle.GetString("Controller")) as BaseOverviewController;
            }

            if (Controller == null)
            {
                Controller = new TheaterOverviewController();
            }

            TitleBarText = FindViewById<TextView_FontMedium>(Resource.Id.titlebar_text);
            if (TitleBarText != null && Controller != null)
            {
                TitleBarText.Text = (Controller as TheaterOverviewController).TopTitle;
            }

            // On re-creation the fragment manager restores the earlier Fragment_Theaters, so
            // adding it again would stack a second list.
            if (bundle == null)
            {
                var fragment = new Fragment_Theaters(Controller, Resource.Layout.Activity_Theater_Overview, Fullscreen);
                ShowFragment(Resource.Id.detail_content, fragment, "/app/TAG_SUBSCREEN_THEATERS", false, false, false);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (Controller != null)
            {
                Controller.GoToDetailEvent += goToDetailHandler;
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            if (Controller != null)
            {
                Controller.GoToDetailEvent -= goToDetailHandler;
            }
        }

        private void goToDetailHandler(BaseDetailController controller)
        {
            // The as-cast expects the detail controller to be a TheaterDetailController; its title
            // is logged under the label "Theater Detail".
            System.BzLogging.Log((controller as TheaterDetailController).Theater.Title, "Theater Detail");
            // Stored before StartActivity so the new activity can take the controller from the
            // shared callback rather than from Intent extras; the receivers shown here run the
            // callback once in OnCreate and clear it.
            NavigationBridge.FinishedNavigating = (activity2) => { ((Activity_Movie_Detail)activity2).MovieDetailController = controller; };

            var detailIntent = new Intent(this, typeof(Activity_Movie_Detail));
            StartActivity(detailIntent);
        }
    }
}
