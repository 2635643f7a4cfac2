/*
 * Phone layout of the movie detail screen. It ties the collapsing bottom bar and the play-button
 * area to scroll movement. CalculateLayoutHeight builds the play-button configuration once, from
 * the measured heights; until then, scrolling only resizes the bottom bar.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Mitemex.Views.ScrollViews_Custom;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Fragments.MovieDetail {
	public class Fragment_MovieDetail_Phone : Fragment_MovieDetail_Base {

		#region Constructor

		public Fragment_MovieDetail_Phone() { }

		public Fragment_MovieDetail_Phone(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public Fragment_MovieDetail_Phone(BaseDetailController controller, IActivityFinishListener listener) : base(controller, listener) { }

		#endregion

		public override void OnScrolled (EScrolled scrolled, int contentOffsetY, int distance)
		{
			System.BzLogging.Log ("scrolled " + distance + " - " + contentOffsetY, "DEBUG", false, false);

			// Scrolling up shrinks the bottom bar only while the offset is within its initial
			// height; scrolling down always grows it.
			if (scrolled == EScrolled.UP) {
				if (contentOffsetY <= this.BottomBar.InitialHeight) {
					this.BottomBar.MakeSmaller (distance);
				}
			} else {
				this.BottomBar.MakeBigger (distance);
			}

			BottomBar.RequestLayout ();

			if (configuration != null) {
				var lp = (LinearLayout.LayoutParams)PlayButtonContainer.LayoutParameters;
				int topMarg = 0, height = 0;
				// Only scrolls within the first 600 of offset reshape the play area. Scrolling up
				// moves it upward and makes it taller, clamped at a zero margin and MaxHeight. For
				// example, a 100 margin and a 30 distance give a 70 margin and 30 more height.
				// Scrolling down reverses this, clamped at MaxTopmargin and
				// InitialPlayButtonHeight.
				if (contentOffsetY < 600 && scrolled == EScrolled.UP) {
					//UP
					topMarg = lp.TopMargin - distance;
					height = lp.Height + distance;

					lp.TopMargin = topMarg > 0 ? topMarg : 0 ;
					lp.Height = height < configuration.MaxHeight ? height : configuration.MaxHeight;
				} else if (contentOffsetY < 600 && scrolled == EScrolled.DOWN) {

					topMarg = lp.TopMargin + distance;
					height = lp.Height - distance;

					lp.TopMargin = topMarg < configuration.MaxTopmargin ? topMarg : configuration.MaxTopmargin;
					lp.Height = height > configuration.InitialPlayButtonHeight ? height : configuration.InitialPlayButtonHeight;
				}

				PlayButtonContainer.LayoutParameters = lp;
				PlayButtonContainer.RequestLayout ();

				// One-shot: the views are updated from the configuration at most once, then the
				// flag is cleared.
				if (updateHeader) {
					configuration.UpdateViews(PlayButtonContainer, Header_Container);
					updateHeader = false;
				}
			}

			base.OnScrolled (scrolled, contentOffsetY, distance);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View v = base.OnCreateView (inflater, container, savedInstanceState);
			// The bottom bar starts collapsed; scrolling down grows it through MakeBigger.
			BottomBar.LayoutParameters.Height = 0;
			return v;
		}

		protected override void CalculateLayoutHeight (object sender, EventArgs e)
		{
			// Runs its body at most once while updateHeader is set, because it needs the real
			// measured heights of the view, the play button and the header.
			if (updateHeader) {
				updateHeader = false;
				configuration = new PlayButtonConfigurationClass (this.View.Height, this.PlayButton.Height, this.Header_Container.Height);
				configuration.UpdateViews (PlayButtonContainer, this.Header_Container);
				SetPlayButtonAndHeaderVisible ();

				playButtonContainerHeight = Constants_Android.SCREEN_HEIGHT - this.Header_Container.Height;
				// The gradient height is the header height scaled by gradientHeight, for example
				// 0.5 × 400 px = 200 px.
				DarkGradient.LayoutParameters.Height = (int)(Header_Container.Height * gradientHeight);
			}
		}
	}
}
