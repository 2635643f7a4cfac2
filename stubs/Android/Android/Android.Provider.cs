// Stand-in for Mono.Android's android.provider (Android.Provider): only the members the app calls.
using Android.Content;

namespace Android.Provider
{
    public sealed class Settings : Java.Lang.Object
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";

        public class NameValueTable : Java.Lang.Object { }

        public sealed class Secure : NameValueTable
        {
            public const string AndroidId = "android_id";
            /// <summary>The device's Android id (fixed for the stand-in phone; the host may set it).</summary>
            public static string DeviceAndroidId { get; set; } = "5ta4d1n0000000a1";
            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? DeviceAndroidId : null;
        }
    }
}
