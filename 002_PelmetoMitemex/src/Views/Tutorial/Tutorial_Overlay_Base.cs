/*
 * Shows a dimmed tutorial overlay that lists tutorial steps, with a direction hint arrow and a
 * Done button. ShowOverlay builds the step views, wires the scroll and click listeners and fades
 * the background in, and a Done click hands the tutorial to the caller's action. HideOverlay and
 * SetOverlayHidden fade the background out, and when the animation ends the whole overlay is set
 * Gone if it is still meant to be hidden. The hidden flag is shared between animateView and
 * OnAnimationEnded. The tutorial field lets HideOverlay ignore requests for a different tutorial.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Pelmeto.Mitemex.BL;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.Tutorial;
using Pelmeto.Mitemex.Views.CustomButton;
using Pelmeto.Mitemex.Views.ScrollViews_Custom;

using Java.Lang;

using Xamarin.Facebook;
using Java.Net;
using Pelmeto.Mitemex.BL.Controllers;

using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.Tutorial
{
	public class Tutorial_Overlay_Base : RelativeLayout, IAnimationListener, IMyClickListener, IScrollViewScrollListener
	{
		#region Fields

		/// <summary>
		/// The last requested state, read when the fade ends.
		/// </summary>
		private bool hidden;

		private TutorialVO tutorial;
		private Action<TutorialVO> responseAction;

		/// <summary>
		/// In milliseconds, as passed to the view animator.
		/// </summary>
		private const int OVERLAY_FADE_DURATION = 200;

		#endregion

		#region Actions

		public LinearLayout TutorialItems_list_view { get; set; }
		public ImageView Left_image_view { get; set; }
		public ImageView Right_image_view { get; set; }
		public ImageView Overlay_Background { get; set; }

		public ScrollView_Base Tutorial_Items_Scrollview { get; set; }

		public View_Button_Overlay_Oval Done_Button { get; set; }

		#endregion

		#region Callbackmanagers

		public ICallbackManager FacebookCallBackManager
		{
			get; set;
		}

		#endregion

		#region Constructors

		public Tutorial_Overlay_Base(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		public Tutorial_Overlay_Base(Context context) : base(context)
		{
			initialize();
		}
		public Tutorial_Overlay_Base(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}
		public Tutorial_Overlay_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}
		public Tutorial_Overlay_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		#endregion

		#region Public methodes

		public void OnScrolled(EScrolled scrolled, int contentOffsetY, int distance)
		{
			BzLogging.Log(contentOffsetY);
			// Scrolling fades both arrows linearly over 150 units of offset: an offset of 75 gives
			// alpha 0.5, and 150 gives 0.
			var factor = (float)(contentOffsetY / 150f);
			Left_image_view.Alpha = 1 - factor;
			Right_image_view.Alpha = 1 - factor;

		}

		public void OnClick()
		{
			// Clearing the listener first stops further taps from calling the action again until
			// ShowOverlay wires it back up.
			Done_Button.MyClickListener = null;
			responseAction(tutorial);
			AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_TUTORIAL_DONE");
		}

		public void ShowOverlay(TutorialVO tutorial, Action<TutorialVO> responseAction)
		{
			this.tutorial = tutorial;
			this.responseAction = responseAction;
			// Clearing first keeps repeated calls from stacking item views; each view is added
			// before SetData fills it.
			TutorialItems_list_view.RemoveAllViews();
			foreach (var item in tutorial.Items)
			{
				var itemView = new Tutorial_Item_View(Context);
				TutorialItems_list_view.AddView(itemView);
				itemView.SetData(item);
			}
			// Only the hint arrow for the given direction is shown; any other direction value
			// hides both arrows.
			switch (tutorial.IndiciationDirection)
			{
				case EDirection.Left:
					Right_image_view.Visibility = ViewStates.Invisible;
					Left_image_view.Visibility = ViewStates.Visible;
					break;
				case EDirection.Right:
					Right_image_view.Visibility = ViewStates.Visible;
					Left_image_view.Visibility = ViewStates.Invisible;
					break;
				default:
					Right_image_view.Visibility = ViewStates.Invisible;
					Left_image_view.Visibility = ViewStates.Invisible;
					break;
			}
			addListeners();
			SetOverlayHidden(false);
		}

		public void HideOverlay(TutorialVO tutorial, Action<TutorialVO> responseAction)
		{
			// Compares with == against the stored tutorial, so a hide request for another tutorial
			// leaves the overlay as it is.
			if (this.tutorial == tutorial)
			{
				SetOverlayHidden(true);
			}
		}

		public void SetOverlayHidden(bool hidden)
		{
			if (hidden)
			{
				// Hiding fades the background to alpha 0, and showing fades it to 0.7.
				animateView(hidden, 0, OVERLAY_FADE_DURATION);
				return;
			}

			animateView(hidden, 0.7f, OVERLAY_FADE_DURATION);
		}

		public void SetBaseViewsHidden(bool hidden)
		{
			var vis = hidden ? ViewStates.Gone : ViewStates.Visible;
			// Only the item list is affected; the arrows and the button keep their visibility.
			TutorialItems_list_view.Visibility = vis;
		}

		#endregion

		#region Protected methodes

		protected override void OnFinishInflate()
		{
			Overlay_Background = FindViewById<ImageView>(Resource.Id.tutorialOverlayContainer);
			TutorialItems_list_view = FindViewById<LinearLayout>(Resource.Id.tutorialLayout);
			Tutorial_Items_Scrollview = FindViewById<ScrollView_Base>(Resource.Id.tutorialScrollView);
			Left_image_view = FindViewById<ImageView>(Resource.Id.left_button_imageview);
			Right_image_view = FindViewById<ImageView>(Resource.Id.right_button_imageview);
			Done_Button = FindViewById<View_Button_Overlay_Oval>(Resource.Id.readyButton);
			// The children are bound before base is called.
			base.OnFinishInflate();
		}

		public void OnAnimationEnded()
		{
			// If ShowOverlay ran during a fade-out, hidden is already false here and the overlay
			// stays visible.
			if (hidden)
			{
				this.Visibility = ViewStates.Gone;
			}
		}

		#endregion

		#region Private methodes

		private void addListeners()
		{
			Tutorial_Items_Scrollview.ScrollListener = this;
			Done_Button.MyClickListener = this;
		}

		void animateView(bool h, float toAlpha, int duration)
		{
			// Set before the animation starts so that the end callback reads the latest request.
			hidden = h;

			if (!h)
			{
				// The overlay is made visible before a fade-in so the animation can be seen;
				// during a fade-out it stays visible until the end callback.
				this.Visibility = ViewStates.Visible;
			}

			// Only the background's alpha is animated; the items, arrows and button are not faded.
			Overlay_Background.Animate()
				.SetDuration(duration)
				.Alpha(toAlpha)
				.SetListener(new Animation_Listener(this));
		}

		private void initialize()
		{
		}


		#endregion
	}
}
