/*
 * Toolbar base class that slides itself into view, or up out of view, with 100 ms translation
 * animations. ShowBar and HideBar share two busy flags. Each call clears the opposite flag and
 * starts its animation only if its own flag is not already set, so repeated calls in the same
 * direction are ignored until the other direction is requested. HideBar also hooks AnimationEnd so
 * that the bar becomes Gone after a hide.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Utils;

namespace Pelmeto.Mitemex.Views.CustomToolbar
{
	public class View_Toolbar_Base : Android.Support.V7.Widget.Toolbar
	{
		private bool animationShowBusy = false;
		private bool animationHideBusy = false;
		private const int ANIMATION_DURATION = 100;

		public View_Toolbar_Base(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public View_Toolbar_Base (Context context) : base (context)
		{ 
			initialize ();
		}

		public View_Toolbar_Base (Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize ();
		}

		public View_Toolbar_Base (Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize ();
		}

		protected float ConvertDpToPix(float dp)
		{
			// Scales density-independent pixels by the display density; at density 2.0, 50 dp
			// gives 100 px.
			return dp * Resources.DisplayMetrics.Density;
		}

		protected void ShowBar()
		{
			animationHideBusy = false;

			if (animationShowBusy == false) {
				animationShowBusy = true;
				Visibility = Android.Views.ViewStates.Visible;
				Animate()
				.TranslationY((int)ConvertDpToPix (0))
				.SetDuration(ANIMATION_DURATION);
			}
		}

		protected void HideBar()
		{
			animationShowBusy = false;

			if ( animationHideBusy == false) {
				animationHideBusy = true;
				Animate()
					.TranslationY( - (int)ConvertDpToPix (50))
					.SetDuration(ANIMATION_DURATION);
				// The AnimationEnd handler is attached only once, and it hides the bar
				// only while a hide is still in progress.
				AnimationEnd -= onHideAnimationEnd;
				AnimationEnd += onHideAnimationEnd;
			}
		}

		private void onHideAnimationEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
		{
			// Checking the flag stops a hide-end callback from removing a bar that ShowBar has
			// since asked to show.
			if (animationHideBusy)
				Visibility = Android.Views.ViewStates.Gone;
		}

		private void initialize ()
		{
		}

	}
}
