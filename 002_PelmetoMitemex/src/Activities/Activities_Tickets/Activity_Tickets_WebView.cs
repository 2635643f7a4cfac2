/*
 * Opens the ticket purchase page in Fragment_Webview_Tickets inside an overlay activity. URL,
 * UrlProcesser and Controller have to be assigned on the instance before OnCreate: they are read
 * only when the fragment is created on a fresh start, and they are not saved in the bundle.
 */
using Android.App;
using Android.OS;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Fragments.Tickets;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.Activities.Activities_Tickets
{
    [Activity(Label = "/app/TAG_SUBSCREEN_WEBVIEW_BUYTICKETS", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_Tickets_WebView : Activity_Overlay_Base
    {
        public override string ScreenName { get { return "/app/TAG_SUBSCREEN_WEBVIEW_BUYTICKETS"; } }
        public string URL { get; set; }
        public IProcessUrl UrlProcesser { get; set; }
        public TicketsController Controller { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Activity_Generic_Container);
			Cheeseknife.Inject(this);

            if (bundle == null)
            {
                // The activity itself fills two separate constructor parameters of the fragment.
                var fragment = new Fragment_Webview_Tickets(UrlProcesser, this, this, Controller);
                fragment.SetData(URL);
                ShowFragment(Resource.Id.detail_content, fragment, "/app/TAG_SUBSCREEN_FAQ", false, false, false);
            }
        }
    }
}
