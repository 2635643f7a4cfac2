using Android.App;
using Android.OS;
using Pelmeto.Mitemex.Activities;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Com.Lilarcor.Cheeseknife;
using Mitemex.Droid.Pelmeto;

namespace Mitemex.Droid.Pelmeto.Mitemex.Activities
{
    /// <summary>
    /// Activity webView used for a web view in the app that is being called by a key on the navigation bar
    /// </summary>
    [Activity(Label = "/app/TAG_SUBSCREEN_WEBVIEW", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_WebView : Activity_Overlay_Base
    {
        public string URL { get; set; }

        #region Properties

        /// <summary>
        /// Url processer to process the url in the webview
        /// </summary>
        public global::Pelmeto.Mitemex.BL.Interfaces.IProcessUrl UrlProcesser { get; set; }

        /// <summary>
        /// Name of the screen 
        /// </summary>
        public override string ScreenName
        {
            // This matches the activity label and the fragment tag.
            get { return "/app/TAG_SUBSCREEN_WEBVIEW"; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// OnCreate called when Android OS is creating the activity
        /// </summary>
        /// <param name="bundle">Save state bundle</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Show the view
            SetContentView(Resource.Layout.Activity_WebView);

			// Views are injected after SetContentView, so the layout's views exist to bind.
			Cheeseknife.Inject(this);

            // remove any pending navigation bridge that was set for login
            if (global::Pelmeto.Mitemex.Activities.NavigationBridge.FinishedNavigating != null)
            {
                // The pending callback is invoked once and then cleared, so a later web view does
                // not run it again.
                global::Pelmeto.Mitemex.Activities.NavigationBridge.FinishedNavigating(this);
                global::Pelmeto.Mitemex.Activities.NavigationBridge.FinishedNavigating = null;
            }

            // there was no state saved
            if (bundle == null)
            {
                // A fresh fragment is built only on first creation; after a restore, the fragment
                // manager keeps the existing one. URL and UrlProcesser are read here, so they must
                // be assigned before OnCreate.
                Android.Support.V4.App.Fragment fragment = new Fragment_WebView(UrlProcesser, this, this);
                ((Fragment_WebView)fragment).SetData(URL);
                ShowFragment(Resource.Id.layout_webview_fragment, fragment, "/app/TAG_SUBSCREEN_WEBVIEW", false, false, false);
            }
        }
        #endregion
    }
}
