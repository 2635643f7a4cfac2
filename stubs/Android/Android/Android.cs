// Stand-in for Mono.Android's top-level Android namespace (android.Manifest, android.R as Android.Resource): only the members the app calls.
namespace Android
{
    public sealed class Manifest : Java.Lang.Object
    {
        public sealed class Permission : Java.Lang.Object
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
        }
    }

    /// <summary>The platform's own resource ids (android.R).</summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Tabs = 16908307;
            public const int TabContent = 16908305;
            public const int TabHost = 16908306;
            public const int Title = 16908310;
            public const int Message = 16908299;
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
        }

        public sealed class Style
        {
            public const int ThemeMaterialLightDialogAlert = 16974394;
        }

        public sealed class Interpolator
        {
            public const int Linear = 17432587;
        }
    }
}
