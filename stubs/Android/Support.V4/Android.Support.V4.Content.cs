// Stand-in for the Android support library's android.support.v4.content (Xamarin.Android.Support.Compat): only the members the app calls.
namespace Android.Support.V4.Content
{
    /// <summary>Context helpers of the support library (base of ActivityCompat); the app calls none of them directly.</summary>
    public class ContextCompat : Java.Lang.Object
    {
        protected ContextCompat() { }
    }
}
