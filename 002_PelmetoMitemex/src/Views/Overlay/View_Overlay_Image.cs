/*
 * Body view for a popup that shows an image, an icon, titles, a description and three buttons. The
 * constructors that take a context inflate the View_Overlay_Image layout into this view. They then
 * call OnFinishInflate directly to look up the children and attach click handlers. SetData stores
 * the content and copies its texts and image URL into those children. The buttons report back
 * through ResponseAction and OverlayListener, which View_Overlay_Base sets for MOVIE_INTERACTION
 * popups before any click.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;
using System;
using Android.Views.Animations;
using Java.Net;
using System.Net.Http;

namespace Pelmeto.Mitemex.Views.Overlay
{
	public class View_Overlay_Image : View_BaseOverlay_Dataholder
	{
		public const float POSTER_HEIGHTWIDTHRATIO = 0.66f;

		/// <summary>
		/// Casts PopupObject on each read, so content that is not a LikePopupContentVO throws once
		/// updateView runs.
		/// </summary>
		public LikePopupContentVO LikePopup { get { return (LikePopupContentVO)PopupObject; } }

		public TextView_CustomFont OverlayIcon { get; set; }

		public TextView OverlayTitle { get; set; }

		public ImageView_Base Overlay_Image { get; set; }

		public TextView OverlayMovieTitle { get; set; }

		public TextView Overlay_Content { get; set; }

		public TextView Overlay_Button_OK { get; set; }

		public TextView Overlay_Button_CANCEL { get; set; }

		public TextView_Base DontShowAgain_Button { get; set; }

		public LinearLayout ButtonContainer { get; set; }

		#region Constructors
		public View_Overlay_Image(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public View_Overlay_Image(Context context) : base(context)
		{
			initialize();
		}

		/// <summary>
		/// The only constructor that sets OverlayListener, which every button handler calls.
		/// </summary>
		public View_Overlay_Image(Context context, IOverlayClickListener listener) : base(context)
		{
			OverlayListener = listener;
			initialize();
		}

		public View_Overlay_Image(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public View_Overlay_Image(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public View_Overlay_Image(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}
		#endregion

		#region implemented abstract members of View_BaseOverlay_Dataholder
		public override void SetData(BasePopupContentVO contentVO)
		{
			base.SetData(contentVO);
			updateView();
		}
		#endregion

		#region implemented abstract members of ViewGroup

		protected override void OnFinishInflate()
		{
			OverlayIcon = base.FindViewById<TextView_CustomFont>(Resource.Id.tv_overlay_image_icon);
			OverlayTitle = base.FindViewById<TextView>(Resource.Id.tv_overlay_image_title);
			Overlay_Image = base.FindViewById<ImageView_Base>(Resource.Id.iv_overlay_image);
			OverlayMovieTitle = base.FindViewById<TextView>(Resource.Id.tv_overlay_image_movietitle);
			Overlay_Content = base.FindViewById<TextView>(Resource.Id.tv_overlay_image_content);
			Overlay_Button_OK = base.FindViewById<TextView>(Resource.Id.tv_overlay_image_ok);
			Overlay_Button_CANCEL = base.FindViewById<TextView>(Resource.Id.tv_overlay_image_cancel);
			DontShowAgain_Button = base.FindViewById<TextView_Base>(Resource.Id.tv_overlay_image_notagain);
			ButtonContainer = FindViewById<LinearLayout>(Resource.Id.ll_overlay_image_button_container);

			Overlay_Button_OK.Click += okClickedHandler;
			Overlay_Button_CANCEL.Click += cancelClickedHandler;
			DontShowAgain_Button.Click += dontShowAgain;

			DontShowAgain_Button.Text = AppController.Instance.GetCopy("COPTY_POPUP_NEVERSHOW_AGAIN");

			if (Constants_Android.IsTablet)
			{
				// On tablets the button row takes a third of the screen width. For example, 1200
				// px gives (int)(1200 × 0.33) = 396.
				ButtonContainer.LayoutParameters.Width = (int)(Constants_Android.SCREEN_WIDTH * 0.33f);
			}

			Overlay_Image.SetScaleType(ImageView.ScaleType.CenterInside);

			base.OnFinishInflate();

		}
		#endregion

		#region Private Methods
		private void initialize()
		{
			// Inflating with this view as root attaches the layout's children to it, so the
			// lookups in OnFinishInflate can find them.
			Android.Views.View.Inflate(Context, Resource.Layout.View_Overlay_Image, this);
			OnFinishInflate();
		}

		private void updateView()
		{
			// Without a URL no image is loaded, and the image view keeps whatever it showed
			// before.
			if (!string.IsNullOrEmpty(LikePopup.ImageUrl))
			{
				Overlay_Image.FitCenter = true;
				Overlay_Image.LoadImage(LikePopup.ImageUrl);
			}

			OverlayIcon.Text = PopupObject.Icon;
			OverlayMovieTitle.SetTypeface(Constants_Android.TYPEFACE_BOLD, Android.Graphics.TypefaceStyle.Normal);
			OverlayTitle.Text = PopupObject.Title;
			OverlayMovieTitle.Text = LikePopup.DetailTitle;
			Overlay_Content.Text = PopupObject.Description;
			Overlay_Button_OK.Text = PopupObject.AgreeText;
			Overlay_Button_CANCEL.Text = PopupObject.CancelText;
			DontShowAgain_Button.ShowTouch = true;
			DontShowAgain_Button.ActionUpColor = Color.White;
		}

		/// <summary>
		/// Cancel closes the popup in the controller without calling ResponseAction.
		/// </summary>
		private void cancelClickedHandler(object sender, System.EventArgs e)
		{
			AppController.Instance.ClosePopup();
			this.OverlayListener.CloseOverlay();
			AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_OVERLAY_CANCEL");

		}

		/// <summary>
		/// OK passes the content to ResponseAction before closing the overlay.
		/// </summary>
		private void okClickedHandler(object sender, System.EventArgs e)
		{
			ResponseAction(PopupObject);
			this.OverlayListener.CloseOverlay();
			AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_OVERLAY_OK");
		}

		private void dontShowAgain(object sender, System.EventArgs e)
		{
			// The flag is set before ResponseAction runs, so the callback receives content already
			// marked as not to be shown again.
			PopupObject.CanBeShownAgain = false;
			ResponseAction(PopupObject);
			AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_OVERLAY_NEVERSHOWAGAIN");
			this.OverlayListener.CloseOverlay();
		}
		#endregion
	}
}
