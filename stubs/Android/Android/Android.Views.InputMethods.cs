// Stand-in for Mono.Android's android.view.inputmethod (Android.Views.InputMethods): only the members the app calls.
using System;
using Android.Runtime;
using Android.Views;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ImeAction { Search = 3, Done = 6 }

    [Flags]
    public enum HideSoftInputFlags { None = 0, NotAlways = 2 }

    [Flags]
    public enum ShowFlags { Implicit = 1 }

    /// <summary>The soft keyboard: it keeps whether it is shown and for which view.</summary>
    public sealed class InputMethodManager : Java.Lang.Object
    {
        public bool IsSoftInputShown { get; private set; }
        public View ServedView { get; private set; }
        public bool ShowSoftInput(View view, [GeneratedEnum] ShowFlags flags) { ServedView = view; IsSoftInputShown = true; return true; }
        public bool HideSoftInputFromWindow(IBinder windowToken, [GeneratedEnum] HideSoftInputFlags flags)
        {
            bool wasShown = IsSoftInputShown;
            IsSoftInputShown = false; ServedView = null;
            return wasShown;
        }
    }
}
