/*
 * Shows a web page in Fragment_WebView inside the popup layout, loading Url and passing Listener
 * to the fragment. Both are expected to be set by the launching screen's navigation callback
 * before the fragment is built, and the fragment is created only on first creation.
 */
using Android.App;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Utils;
using Android.OS;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.Controllers;
using Cheeseknife = Com.Lilarcor.Cheeseknife;
using Pelmeto.Mitemex.Fragments;


namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    
    [Activity(Label = "Activity_MyProfile", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_MyMitemex_WebView : Activity_Base
    {
        #region implemented abstract members of Activity_Base

        public override string ScreenName
        {
            get
            {
                return "MyProfile_WebView";
            }
        }

        #endregion

        /// <summary>
        /// Must be set before OnCreate reaches the fragment creation, normally by the navigation
        /// callback.
        /// </summary>
        public string Url{ get; set;}

        public IProcessIDServerLogin Listener { get; set; } 

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_popup_content);

            if (NavigationBridge.FinishedNavigating != null)
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }

            // After recreation the restored fragment keeps its own address.
            if (bundle == null)
            {
                var MYPROFILE_MYPAYMENT_FRAGMENT = new Fragment_WebView(null, this, Listener);

                ShowFragment(Resource.Id.activity_popup_fragment_id, MYPROFILE_MYPAYMENT_FRAGMENT, "/app/TAG_SUBSCREEN_WEBVIEW");
                // Called after ShowFragment has already executed the transaction, so the fragment
                // is attached when it receives the address.
                MYPROFILE_MYPAYMENT_FRAGMENT.SetData(Url);
            }
        }
    }
}
