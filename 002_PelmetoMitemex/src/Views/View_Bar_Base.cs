using System;

using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Views.Animations;

using Pelmeto.Mitemex.TextViews;

using Java.Net;
using Java.Lang.Annotation;

namespace Pelmeto.Mitemex.Views
{
    /// <summary>
    /// This is the base class to use for a bar at the top of your screen.
    /// Just use the ShowBar() and HideBar() methods to show or hide it.
    /// </summary>
    public class View_Bar_Base : LinearLayout
    {
        private const int ANIMATION_DURATION = 100;

        public View_Bar_Base(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Bar_Base(Context context) : base(context)
        {
        }

        public View_Bar_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public View_Bar_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public View_Bar_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

		/// <summary>
		/// Density is the pixel-per-dip ratio. For example, 10dp becomes 30px at density 3.
		/// </summary>
		protected float ConvertDpToPix(float dp)
		{
			return dp * Resources.DisplayMetrics.Density;
		}

        public void ShowBar()
        {
			Visibility = ViewStates.Visible;
        }

        public void HideBar()
        {
			// Gone also frees the bar's layout space, so the views below move up.
			Visibility = ViewStates.Gone;
        }
    }
}
