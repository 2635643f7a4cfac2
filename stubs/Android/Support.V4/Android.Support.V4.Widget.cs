// Stand-in for the Android support library's android.support.v4.widget (Xamarin.Android.Support.Core.UI): only the members the app calls.
using System;

namespace Android.Support.V4.Widget
{
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;

    /// <summary>Pull-to-refresh container: keeps its refreshing state, listener and spinner offsets.</summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        IOnRefreshListener listener;
        bool progressViewScale;
        int progressViewStart, progressViewEnd;

        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SwipeRefreshLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public interface IOnRefreshListener : IJavaObject
        {
            void OnRefresh();
        }

        /// <summary>Whether the refresh spinner shows; setting it does not call the listener, as on Android.</summary>
        public virtual bool Refreshing { get; set; }

        public virtual void SetOnRefreshListener(IOnRefreshListener listener) { this.listener = listener; }

        /// <summary>Stand-in: the user pulls the content down; the spinner shows and the listener is told.</summary>
        public void Pull()
        {
            Refreshing = true;
            listener?.OnRefresh();
        }

        public virtual void SetProgressViewOffset(bool scale, int start, int end)
        {
            progressViewScale = scale;
            progressViewStart = start;
            progressViewEnd = end;
        }
    }
}
