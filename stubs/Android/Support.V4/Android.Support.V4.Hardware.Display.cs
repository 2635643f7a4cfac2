// Stand-in for the Android support library's android.support.v4.hardware.display (Xamarin.Android.Support.Compat): the app names the namespace and calls nothing in it.
namespace Android.Support.V4.Hardware.Display
{
    /// <summary>Display manager of the support library; the app calls none of its members.</summary>
    public sealed class DisplayManagerCompat : Java.Lang.Object
    {
        DisplayManagerCompat() { }
    }
}
