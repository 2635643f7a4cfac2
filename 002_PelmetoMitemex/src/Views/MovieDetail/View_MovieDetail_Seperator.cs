/*
 * Image view whose context-based constructors each inflate the View_Movie_Detail_Seperator layout
 * with no parent and then call OnFinishInflate; the handle constructor does neither.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    /// <summary>
    /// This is a View_MovieDetail_Seperator.
    /// </summary>
    public class View_MovieDetail_Seperator : ImageView
    {
        public View_MovieDetail_Seperator(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View_MovieDetail_Seperator(Context context) : base(context) { initialize(); }

        public View_MovieDetail_Seperator(Context context, IAttributeSet attrs) : base(context, attrs) { initialize(); }

        public View_MovieDetail_Seperator(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { initialize(); }

        public View_MovieDetail_Seperator(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { initialize(); }

        /// <summary>
        /// With a null root the inflated layout is not attached to this image view, and
        /// OnFinishInflate is called directly by this method.
        /// </summary>
        private void initialize()
        {
            Inflate(Context, Resource.Layout.View_Movie_Detail_Seperator, null);
            OnFinishInflate();
        }
    }
}
