/*
 * Shows the user's cards in Fragment_MyCards, driven by a MyCardsDetailController that is
 * serialized into saved state through MainApplication and read back on recreation, when the
 * fragment manager restores the fragment. The title bar's texts come from the controller, and a
 * tap on it asks the controller to add a card or ticket. While resumed, the controller's web-page
 * event opens Activity_Webview_TicketCards with the controller passed through NavigationBridge.
 * App-wide tutorial show and hide events drive a tutorial overlay that is looked up on first use.
 */
using System;
using Android.OS;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Utils;
using Android.App;
using Pelmeto.Mitemex.BL.Enum;
using System.Drawing;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Newtonsoft.Json;
using Cheeseknife = Com.Lilarcor.Cheeseknife;
using Pelmeto.Mitemex.Views.MyMitemex;
using Pelmeto.Mitemex.BL.VO.Tutorial;
using Pelmeto.Mitemex.Views.Tutorial;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Mitemex.Droid.Pelmeto;


namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    [Activity(Label ="Activity_MyCards", Theme ="@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_MyCards : Activity_Base_ActionBar
    {
        [Cheeseknife.InjectView(Resource.Id.activity_mymitemex_my_cards_top_bar)]
        public View_MyMitemex_CardTickets_TopBar TitleBar { get; set; }

        /// <summary>
        /// Null until it is set from outside, restored from the bundle or created in OnCreate.
        /// </summary>
        public MyCardsDetailController Controller { get; set; } = null;

        #region Implementation Activity_Page
        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SCREEN_MYMITEMEX_MYCARDS";
            }
        }
        #endregion

        #region Implementation Tutorial
        /// <summary>
        /// True as soon as a tutorial object is assigned.
        /// </summary>
        public bool MustShowTutorial { get { return TutorialObject != null; } }
        public TutorialVO TutorialObject { get; set; }
        public Action<TutorialVO> TutorialAction { get; set; }
        #endregion

        #region Implementation MvxActivity
        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.activity_mymitemex_mycardtickets;
            }
        }
        /// <summary>
        /// Guard so that addTutorialEvents subscribes only once: on first launch OnCreate and
        /// OnResume both call it, and only the first call subscribes. OnPause sets it back to true,
        /// so the next OnResume subscribes again.
        /// </summary>
        bool _eventesRemoved = true;
        #endregion

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Uses the same key as the lookup in OnCreate; renaming one of them breaks
            // restoration.
            outState.PutString("Controller", MainApplication.StoreInstanceState(Controller));

            base.OnSaveInstanceState(outState);
        }

        public override void InitializeTutorialOverlay()
        {
            TutorialOverlay = FindViewById<Tutorial_Overlay_Base>(Resource.Id.activity_mykinapolis_my_cards_tutorial_overlay);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Set before base.OnCreate and without the SDK check of Activity_Base, so it also
            // applies on BuildVersionCodes.O.
            RequestedOrientation = Constants_Android.MY_ORIENTATION;

            base.OnCreate(bundle);
            Cheeseknife.Cheeseknife.Inject(this);

            // On recreation only the controller is restored; no new fragment is added because the
            // fragment manager brings back the existing one.
            if (bundle != null)
            {
                Controller = MainApplication.GetInstanceState(bundle.GetString("Controller")) as MyCardsDetailController;
            }
            else
            {
                addTutorialEvents();
                // Keeps a controller that was handed in before creation and creates one only if
                // none was given.
                if (Controller == null)
                {
                    Controller = new MyCardsDetailController();
                }
                //Creating and showing First fragment
                Android.Support.V4.App.Fragment MYCARDS_FRAGMENT = new Fragment_MyCards(Controller, this.SupportFragmentManager);

                ShowFragment(Resource.Id.fragment_list_replaceable_id, MYCARDS_FRAGMENT, "/app/TAG_SUBSCREEN_MYCARDS");
            }
                

            // Covers a saved-state lookup that returned nothing or another type,
            // so OnResume can subscribe without a null check.
            if(Controller == null)
            {
                Controller = new MyCardsDetailController();
            }

            // Skips the title setup when the title bar view was not injected.
            if (TitleBar != null && Controller != null)
            {
                TitleBar.Title.Text = Controller.TopTitle;
                TitleBar.ActionText.Text = Controller.RightbarTitle;
                TitleBar.Icon.Text = Controller.RightbarIcon;

                this.TitleBar.ClickAction = topbarfunctionClicked;
            }
        }
        protected override void OnResume()
        {
            base.OnResume();

            // Subscribes only if OnPause or OnDestroy removed the handlers, as tracked by
            // _eventesRemoved.
            addTutorialEvents();
            Controller.GoToWebPageForTicketEvent += goToWebPageHandler;
        }
        protected override void OnPause()
        {
            base.OnPause();

            removeTutorialEvents();
            Controller.GoToWebPageForTicketEvent -= goToWebPageHandler;
        }
        protected override void OnDestroy()
        {
            // Removing handlers that OnPause already removed is a no-op for C# events.
            removeTutorialEvents();

            base.OnDestroy();
        }

        private void addTutorialEvents()
        {
            if (_eventesRemoved)
            {
                _eventesRemoved = false;
                AppController.Instance.ShowTutorialEvent += showTutorialHandler;
                AppController.Instance.HideTutorialEvent += hideTutorialHandler;
            }
        }
        private void removeTutorialEvents()
        {
            AppController.Instance.ShowTutorialEvent -= showTutorialHandler;
            AppController.Instance.HideTutorialEvent -= hideTutorialHandler;
            _eventesRemoved = true;
        }

        private void goToWebPageHandler(string url)
        {
            // Controller serves both as the URL processor and as the controller of the web page
            // activity. The cast holds because Activity_Webview_TicketCards is the next activity
            // created.
            NavigationBridge.FinishedNavigating = activity2 => {
                var activity = (Activity_Webview_TicketCards)activity2;
                activity.URL = url;
                activity.UrlProcesser = Controller;
                activity.Controller = Controller;
            };

            var intent = new Android.Content.Intent(this, typeof(Activity_Webview_TicketCards));
            StartActivity(intent);
        }

        private void topbarfunctionClicked()
        {
            //Add Card Or Ticket
            Controller.AddCardOrTicket();
        }

        /// <summary>
        /// The overlay is looked up on first use, so a tutorial can show even if
        /// InitializeTutorialOverlay has not yet been called.
        /// </summary>
        void showTutorialHandler(TutorialVO tutorial, Action<TutorialVO> action)
        {
            if (TutorialOverlay == null)
                InitializeTutorialOverlay();

            TutorialOverlay.ShowOverlay(tutorial, action);
        }

        void hideTutorialHandler(TutorialVO tutorial, Action<TutorialVO> action)
        {
            if (TutorialOverlay == null)
                InitializeTutorialOverlay();

            TutorialOverlay.HideOverlay(tutorial, action);
        }
    }
}
