// Stand-in for Google Play services base (Xamarin.GooglePlayServices.Basement: Android.Gms.Common): only the members the app calls.
namespace Android.Gms.Common
{
    using Android.Content;

    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    /// <summary>Google Play services are installed and up to date on the stand-in phone.</summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        static readonly GoogleApiAvailability instance = new GoogleApiAvailability();

        protected GoogleApiAvailability() { }

        public static GoogleApiAvailability Instance => instance;

        public virtual int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
    }
}
