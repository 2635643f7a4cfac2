// Stand-in for Mono.Android's android.hardware (Android.Hardware): only the members the app calls.
namespace Android.Hardware
{
    public class SensorManager : Java.Lang.Object
    {
        public const float GravityEarth = 9.80665f;
    }
}
