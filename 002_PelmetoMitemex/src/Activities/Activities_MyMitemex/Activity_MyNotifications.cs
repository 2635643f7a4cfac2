/*
 * Shows the notification settings in Fragment_MyNotifications and routes the controller's three
 * navigation events to the settings, movie detail and genre detail screens. The controller arrives
 * only through the NavigationBridge callback set by the previous screen; nothing is saved to or
 * read from the instance-state bundle. When no NotificationsDetailController is supplied, the
 * activity finishes at once. Handlers are attached in OnResume and removed in OnPause. Each
 * navigation first stores a callback that hands its controller to the next activity, and then
 * starts that activity.
 */
using Android.App;
using Android.OS;
using Pelmeto.Mitemex.Activities.Activities.Detail;
using Pelmeto.Mitemex.BL;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Views.TitleBars;
using Com.Lilarcor.Cheeseknife;
using Mitemex.Droid.Pelmeto;
using Android.Views;
using Android.Content;
using Android.Content.PM;
using Pelmeto.Utils;


namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    [Activity(Label = "Activity_MyNotifications", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_MyNotifications : Activity_Base_ActionBar
    {
        public override string ScreenName { get { return "/app/TAG_SCREEN_MYNOTIFICATIONS"; } }
        public BaseDetailController Controller { get; set; }
        /// <summary>
        /// SettingsController is null when Controller is another type, and the screen then closes.
        /// </summary>
        public NotificationsDetailController SettingsController { get { return Controller as NotificationsDetailController; } }
        [InjectView(Resource.Id.titlebar)] public View_TitleBar_Loader TitleBar { get; set; }


        protected override int LayoutResource { get { return Resource.Layout.Activity_Notifications; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // This must run before the SettingsController check, because this callback is what
            // assigns Controller.
            if (NavigationBridge.FinishedNavigating != null) // we moeten een callback doen om nadat de intent aangemaakt is de data door te geven. Dit is normaal geen probleem, maar op de Android SDK wel.
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }

            // Return right after Finish: Finish does not stop OnCreate by itself, and the code
            // below reads SettingsController.
            if (SettingsController == null)
            {
                Finish();
                return;
            }

            TitleBar.Title.Text = SettingsController.TopTitle;
            // The title bar's loader has nothing to load on this screen, so it is hidden from the
            // start.
            TitleBar.Loader.Visibility = ViewStates.Gone;
            var fragment = new Fragment_MyNotifications(SettingsController);
            ShowFragment(Resource.Id.detail_content, fragment, "/app/TAG_SUBSCREEN_MYNOTIFICATIONS", false, false, false);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SettingsController.GoToSettingsEvent += goToSettings;
            SettingsController.GoToDetailEvent += goToDetailHandler;
            SettingsController.GoToMatchingMoviesEvent += goToMatchingMoviesHandler;
        }

        protected override void OnPause()
        {
            base.OnPause();
            SettingsController.GoToSettingsEvent -= goToSettings;
            SettingsController.GoToDetailEvent -= goToDetailHandler;
            SettingsController.GoToMatchingMoviesEvent -= goToMatchingMoviesHandler;
        }

        private void goToSettings(BaseDetailController controller)
        {
            // The lambda captures controller so the next activity can receive it once it exists;
            // the intent carries no data.
            NavigationBridge.FinishedNavigating = (activity2) => { ((Activity_Settings)activity2).Controller = controller; };

            var detailIntent = new Intent(this, typeof(Activity_Settings));
            StartActivity(detailIntent);
        }

        private void goToDetailHandler(BaseDetailController controller)
        {
            // This uses the same hand-off as for settings, with the movie detail controller chosen
            // in the notifications list.
            NavigationBridge.FinishedNavigating = (activity2) => { ((Activity_Movie_Detail)activity2).MovieDetailController = controller; };

            var detailIntent = new Intent(this, typeof(Activity_Movie_Detail));
            StartActivity(detailIntent);
        }

        private void goToMatchingMoviesHandler(SubFilterBaseController controller)
        {
            // This uses the same hand-off, but passes a SubFilterBaseController to the genre
            // detail screen that lists the matching movies.
            NavigationBridge.FinishedNavigating = (activity2) => { ((Activity_Genre_Detail)activity2).SubFilterBaseController = controller; };

            var detailIntent = new Intent(this, typeof(Activity_Genre_Detail));
            StartActivity(detailIntent);
        }
	}
}
