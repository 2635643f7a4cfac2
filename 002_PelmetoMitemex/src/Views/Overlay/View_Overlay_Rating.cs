/*
 * Rating overlay with two modes chosen from the popup content. It rates the app itself when the
 * content is exactly a MessagePopupContentVO, or rates an item with a RatingPopupContentVO that
 * can carry an image and a detail title. Construction inflates the layout, binds the buttons and
 * builds a five-star row; SetData stores the content through the base class, and updateView then
 * sets fonts, texts and top margins for the mode. OK either records the chosen stars and answers,
 * or marks the app as rated. Cancel closes the popup, finishes the activity if one was given and
 * logs the click.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.Overlay
{
	public class View_Overlay_Rating : View_BaseOverlay_Dataholder
	{
		public const float POSTER_HEIGHTWIDTHRATIO = 0.66f;

		/// <summary>
		/// Compares the exact runtime type, so a subclass of MessagePopupContentVO counts as item
		/// rating; it throws NullReferenceException while PopupObject is null.
		/// </summary>
		public bool IsAppRating { get { return PopupObject.GetType () == typeof(MessagePopupContentVO); } } 

		private BasePopupContentVO popupVO;

		public override BasePopupContentVO PopupObject 
		{
			get { return popupVO; }
			// The setter uses the child views, so it must run after initialize has looked them up;
			// assigning null throws on the title line.
			set
			{
				popupVO = value;
				OverlayTitle.Text = popupVO.Title;
				if( IsAppRating == false )
				{
					// The item image prefers ImageUrl and falls back to Icon; when both are empty,
					// the image view is still shown with whatever it last held.
					if( !string.IsNullOrEmpty(((RatingPopupContentVO)popupVO).ImageUrl) )
					{
						Overlay_Image.LoadImage( ((RatingPopupContentVO)popupVO).ImageUrl, null, true, 0, 0 );
					}
					else if( !string.IsNullOrEmpty(popupVO.Icon) )
					{
						Overlay_Image.LoadImage( popupVO.Icon, null, true, 0, 0 );
					}
					Overlay_Image.Visibility = Android.Views.ViewStates.Visible;
				}
				else
				{
					OverlayMovieTitle.Text = "";
					Overlay_Image.Visibility = Android.Views.ViewStates.Gone;
				}
			}
		}

		public RelativeLayout StarContainer { get; set; }
		public TextView OverlayTitle { get; set; }
		public ImageView_Base Overlay_Image { get; set; }
		public TextView OverlayMovieTitle { get; set; }
		public TextView Overlay_Content { get; set; }
		public TextView Overlay_Button_OK { get; set; }
		public TextView Overlay_Button_Cancel { get; set; }

		public View_RatingContainer RatingStarsView { get; set; }
		Android.App.Activity myActivity;

		public View_Overlay_Rating(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer){}

		public View_Overlay_Rating (Context context) : base (context)
		{ 
			initialize ();
		}

		/// <summary>
		/// Only this constructor stores the activity; views built with the others leave it null,
		/// and the handlers then skip finishing an activity.
		/// </summary>
		public View_Overlay_Rating (Context context, Action<BasePopupContentVO> responseAction, Android.App.Activity MyActivity) 
			: base (context)
		{
			ResponseAction = responseAction;
			myActivity = MyActivity;
			initialize ();
		}

		public View_Overlay_Rating (Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize ();
		}

		public View_Overlay_Rating (Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize ();
		}

		public View_Overlay_Rating (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize ();
		}

		public override void SetData (BasePopupContentVO contentVO)
		{
			base.SetData (contentVO);
			updateView ();
		}

		protected override void OnFinishInflate ()
		{
			OverlayTitle = FindViewById<TextView>(Resource.Id.Overlay_Title);
			Overlay_Image = FindViewById<ImageView_Base>(Resource.Id.OverlayRating_top_image);
			OverlayMovieTitle = FindViewById<TextView>(Resource.Id.OverlayRating_Title);
			Overlay_Content = FindViewById<TextView>(Resource.Id.Overlay_Content);
			Overlay_Button_OK = FindViewById<TextView>(Resource.Id.Overlay_Button_OK);
			Overlay_Button_Cancel = FindViewById<TextView>(Resource.Id.Overlay_Button_CANCEL);
			StarContainer = FindViewById<RelativeLayout> (Resource.Id.View_Overlay_Rating_starContainer);

			// Removing before adding keeps a single subscription if OnFinishInflate runs more than
			// once.
			Overlay_Button_OK.Click -= okClickedHandler;
			Overlay_Button_OK.Click += okClickedHandler;
			Overlay_Button_Cancel.Click -= cancelClickedHandler;
			Overlay_Button_Cancel.Click += cancelClickedHandler;

			// The stars are built here because updateView later changes the margins of
			// RatingStarsView and would fail on a null reference without it.
			fillStarContainer ();

			if (Constants_Android.IsTablet)
				Overlay_Button_OK.LayoutParameters.Width = (int)(0.3f * Constants_Android.SCREEN_WIDTH);

			base.OnFinishInflate ();
		}

		private void initialize ()
		{
			Inflate(Context, Resource.Layout.View_Overlay_Rating, this);
			OnFinishInflate();
		}

		private void updateView ()
		{
			OverlayMovieTitle.SetTypeface (Constants_Android.TYPEFACE_BOLD, TypefaceStyle.Normal);
			OverlayTitle.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, TypefaceStyle.Normal);
			Overlay_Content.SetTypeface(Constants_Android.TYPEFACE_LIGHT, TypefaceStyle.Normal);
			Overlay_Button_OK.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, TypefaceStyle.Normal);
			Overlay_Button_Cancel.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, TypefaceStyle.Normal);

			OverlayTitle.Text = PopupObject.Title;
			// App rating shows Description as the large title and SubDescription as the body; item
			// rating shows DetailTitle as the large title and Description as the body.
			if (IsAppRating) {
				Overlay_Content.Text =  ((MessagePopupContentVO)PopupObject).SubDescription;
				OverlayMovieTitle.Text = PopupObject.Description;
			}
			else {
				Overlay_Content.Text = PopupObject.Description;
				OverlayMovieTitle.Text = ((RatingPopupContentVO)popupVO).DetailTitle;
			}

			Overlay_Button_OK.Text = PopupObject.AgreeText;
			Overlay_Button_Cancel.Text = PopupObject.CancelText;

			// App rating pushes the large title and the star row down by 90 dp; item rating uses 0
			// dp and 20 dp. Each set of layout params is reassigned so that the new margin takes
			// effect.
			if (IsAppRating) {
				var myLayoutParams = ((LinearLayout.LayoutParams)OverlayMovieTitle.LayoutParameters);
				myLayoutParams.TopMargin = (int)this.convertDpToPixel (90);
				OverlayMovieTitle.LayoutParameters = myLayoutParams;

				RelativeLayout.LayoutParams panelLayoutParams = ((RelativeLayout.LayoutParams)RatingStarsView.LayoutParameters);
				panelLayoutParams.TopMargin = (int)this.convertDpToPixel (90);
				RatingStarsView.LayoutParameters = panelLayoutParams;

			} else {
				var myLayoutParams = ((LinearLayout.LayoutParams)OverlayMovieTitle.LayoutParameters);
				myLayoutParams.TopMargin = (int)this.convertDpToPixel (0);
				OverlayMovieTitle.LayoutParameters = myLayoutParams;

				RelativeLayout.LayoutParams panelLayoutParams = ((RelativeLayout.LayoutParams)RatingStarsView.LayoutParameters);
				panelLayoutParams.TopMargin = (int)this.convertDpToPixel (20);
				RatingStarsView.LayoutParameters = panelLayoutParams;
			}


		}

		void cancelClickedHandler (object sender, EventArgs e)
		{
			// The popup is closed before the activity is finished, and the analytics click is
			// recorded after both.
			AppController.Instance.ClosePopup();
			if (myActivity != null) {
				myActivity.Finish();
			}

			AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_OVERLAY_CLOSE");
		}

		void okClickedHandler (object sender, EventArgs e)
		{
			// Item rating copies the selected star count into the content before sending it back,
			// so the receiver reads the rating from RatedStars.
			if (IsAppRating == false) {
				((RatingPopupContentVO)PopupObject).RatedStars = RatingStarsView.SelectedStars;

				ResponseAction (PopupObject);
			}
			else {
				// OK means the app was rated: any state other than "0" stops the prompts, and the
				// popup closes. Only 4 or 5 stars send the response (the store); lower ratings just
				// finish the activity.
				AppController.Instance.SaveSystemValue ("RateThisAppState", "1");
				AppController.Instance.ClosePopup();
				if (RatingStarsView.SelectedStars > 3) {
					ResponseAction (PopupObject);
				}
				else {
					if (myActivity != null) {
						myActivity.Finish();
					}
				}
			}

		}

		private void fillStarContainer ()
		{
			// Clearing the container first means a second call replaces the star row rather than
			// duplicating it, and RatingStarsView always points at the current row.
			StarContainer.RemoveAllViews ();
			RatingStarsView = new View_RatingContainer (Context);
			RatingStarsView.MakeStars (5, "p");

			StarContainer.AddView (RatingStarsView);
		}

		private float convertDpToPixel (float dp)
		{
			Android.Content.Res.Resources resources = Context.Resources;
			Android.Util.DisplayMetrics metrics = resources.DisplayMetrics;
			// Converts using DensityDpi over the 160 dpi baseline; e.g. at 480 dpi, 90 dp becomes
			// 270 px.
			float px = dp * ((int)metrics.DensityDpi / 160f);
			return px;
		}

		private float convertPixelsToDp (float px)
		{
			Android.Content.Res.Resources resources = Context.Resources;
			Android.Util.DisplayMetrics metrics = resources.DisplayMetrics;
			float dp = px / ((int)metrics.DensityDpi / 160f);
			return dp;
		}
	}
}
