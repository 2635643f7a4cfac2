using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Activities
{
    /// <summary>
    /// Entry point for both the launcher and links with the mitemex scheme. NoHistory keeps it out
    /// of the back stack.
    /// </summary>
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "mitemex")]
    [Activity(Label = "Mitemex", MainLauncher = true, NoHistory = true, Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent.NoAnimation")]
    public class Activity_Splash : Activity
    {
        // Null or empty when the app is opened from the launcher, which has no data URI.
        private string opensSplashFromWebsite;

        public Activity_Splash()
        {
        }

        // Xamarin.Android needs this constructor to wrap an existing Java instance.
        public Activity_Splash(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (Intent != null)
            {
                var action = Intent.Action;
                var uri = Intent.Data;

                if (uri != null)
                {
                    this.opensSplashFromWebsite = uri.Path;
                }
            }
		}

		// Android calls this persistable overload only for activities declared with a persistable
		// mode; a normal launch goes through the one-argument OnCreate above.
		public override void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState)
		{
			RequestedOrientation = Constants_Android.MY_ORIENTATION;
			base.OnCreate(savedInstanceState, persistentState);
		}

		protected override void OnResume()
        {
            base.OnResume();

            if (string.IsNullOrEmpty(this.opensSplashFromWebsite))
            {
                // Turned on before the splash screen starts so that AppCompat can load vector
                // drawables from resources.
                AppCompatDelegate.CompatVectorFromResourcesEnabled = true;
                StartActivity(new Intent(Application.Context, typeof(Activity_SplashScreen)));
            }
            else
            {
                var detailIntent = new Intent(Application.Context, typeof(global::Mitemex.Droid.Pelmeto.Mitemex.Activities.Activity_Main));
                detailIntent.PutExtra("opensSplashFromWebsite", this.opensSplashFromWebsite);
                StartActivity(detailIntent);
            }

            // Finish follows StartActivity in both branches, so this activity never stays behind
            // the screen it opened.
            Finish();
        }
    }
}
