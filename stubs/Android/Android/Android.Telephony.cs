// Stand-in for Mono.Android's android.telephony (Android.Telephony): only the members the app calls.
namespace Android.Telephony
{
    public class PhoneNumberUtils : Java.Lang.Object
    {
        public static string StripSeparators(string phoneNumber) => phoneNumber == null ? null : System.Text.RegularExpressions.Regex.Replace(phoneNumber, "[^0-9+*#,;]", "");
    }
}
