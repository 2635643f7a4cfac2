/*
 * Web page screen for cards and tickets. The navigation callback run in OnCreate supplies URL, the
 * URL processor and the controller. On first creation a Fragment_Webview_CardTickets is built from
 * these, given the URL and added to the popup container. Activity_MyCards opens this screen with
 * its own controller filling both the processor and controller roles.
 */
using Android.App;
using Android.OS;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex;
using Cheeseknife = Com.Lilarcor.Cheeseknife;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Interfaces;

namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    [Activity(Label = "/app/TAG_SCREEN_TICKETCARDWEBPAGE", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_Webview_TicketCards : Activity_Overlay_Base
    {
        public string URL { get; set; }

        public IProcessUrl UrlProcesser { get; set; }

        public MyCardsDetailController Controller { get; set; }

        public override string ScreenName
        {
            get { return "/app/TAG_SCREEN_TICKETCARDWEBPAGE"; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_popup_content);

            Cheeseknife.Cheeseknife.Inject(this);

            // Runs the callback stored by the launching screen and clears it so it fires only
            // once; the properties must be set before the fragment below is built.
            if(NavigationBridge.FinishedNavigating != null)
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }

            if (bundle == null)
            {
                var fragment = new Fragment_Webview_CardTickets(UrlProcesser, this, Controller);

                // Unlike Activity_MyMitemex_WebView, this screen hands the URL over before the
                // fragment is added.
                fragment.SetData(URL);

                ShowFragment(Resource.Id.activity_popup_fragment_id, fragment, "/app/TAG_SUBSCREEN_FAQ");
            }
        }
        protected override void OnResume()
        {
            base.OnResume();
        }
        protected override void OnPause()
        {
            base.OnPause();
        }
    }
}
