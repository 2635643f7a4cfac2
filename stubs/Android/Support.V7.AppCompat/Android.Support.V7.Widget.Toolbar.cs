// Stand-in for the Android support library's android.support.v7.widget.Toolbar (Xamarin.Android.Support.v7.AppCompat): only the members the app calls.
using System;

namespace Android.Support.V7.Widget
{
    using Android.Content;
    using Android.Graphics.Drawables;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;

    /// <summary>The AppCompat toolbar: a view group with a navigation icon.</summary>
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Drawable NavigationIcon { get; set; }

        public virtual void SetNavigationIcon(int resId)
        {
            NavigationIcon = resId == 0 ? null : Context.GetDrawable(resId);
        }
    }
}
