// Stand-in for the Android support library's android.support.multidex (Xamarin.Android.Support.Multidex): only the members the app calls.
using System;

namespace Android.Support.MultiDex
{
    using Android.Runtime;

    /// <summary>An Application that loads its secondary dex files first; here there is one assembly, so it is a plain Application.</summary>
    public class MultiDexApplication : Android.App.Application
    {
        public MultiDexApplication() { }
        protected MultiDexApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
