/*
 * Shows the FAQ page in a web view fragment inside a generic container layout. The detail
 * controller is written to the saved-state bundle through MainApplication and read back on
 * re-creation; when nothing comes back a new FaqDetailController is made. The fragment is added
 * only on a fresh start, because on re-creation Android restores the fragment that was already
 * shown.
 */
using System.Text;
using Android.App;
using Android.OS;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Fragments;
using Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    [Activity(Label = "Activity_FAQ", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_FAQ : Activity_Overlay_Base
    {
        public override string ScreenName { get { return "/app/TAG_SCREEN_FAQ"; } }

        public BaseDetailController MyController { get; set; }
        /// <summary>
        /// Null when MyController holds any other controller type, and in that case the web view
        /// gets a null URL.
        /// </summary>
        public FaqDetailController MyFAQController { get { return MyController as FaqDetailController; } }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString("MyController", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(MyController));
            base.OnSaveInstanceState(outState);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (bundle != null)
            {
                MyController = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(bundle.GetString("MyController")) as BaseDetailController;
            }

            SetContentView(Resource.Layout.Activity_Generic_Container);
			Cheeseknife.Inject(this);

            if (MyController == null)
            {
                MyController = new FaqDetailController();
            }

            // Skipped on re-creation so that a second web view fragment is not stacked on top of
            // the restored one.
            if (bundle == null)
            {
                var fragment = new Fragment_WebView(null, this);
                (fragment as Fragment_WebView)?.SetData(MyFAQController?.FaqUrl);
                ShowFragment(Resource.Id.detail_content, fragment, "/app/TAG_SUBSCREEN_FAQ", false, false, false);
            }
        }
    }
}
