/*
 * Overlay that hosts a WebView carried by the OpenX popup content, with a background image and a
 * cancel button below it. It has no inflate step of its own, so its child lookups and sizing run
 * in OnFinishInflate when it is inflated from a layout. SetData stores the content, keeps the
 * response callback and calls updateView, which hands the callback to the WebView manager and
 * moves the WebView into this overlay's container.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;
using Pelmeto.Mitemex.Manager;
using Pelmeto.Mitemex.BL.VO.PopupContent;

namespace Pelmeto.Mitemex.Views.Overlay
{
	public class View_Overlay_OpenX : View_BaseOverlay_Dataholder, View.IOnTouchListener
	{
		public OpenXPopupContentVO ContentObject { 
			get { return PopupObject as OpenXPopupContentVO; }
		}

		public RelativeLayout OpenXWrapperContainer { get; set; }
		public ImageView_Base BackgroundImage { get; set; }
		public TextView_Base CancelButton { get; set; }
		public LinearLayout OpenXContainer { get; set; }
		public LinearLayout AnimationContainer { get; set; }

		Action<BasePopupContentVO> responseActionOpenX;

		public View_Overlay_OpenX(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer){}

		public View_Overlay_OpenX (Context context) : base (context)
		{ 
		}

		public View_Overlay_OpenX (Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public View_Overlay_OpenX (Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public View_Overlay_OpenX (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		public void SetData (BasePopupContentVO contentVO, Action<BasePopupContentVO> responseAction)
		{
			base.SetData (contentVO);
			responseActionOpenX = responseAction;
			updateView ();
		}

		protected override void OnFinishInflate ()
		{
			base.OnFinishInflate ();

			OpenXContainer = FindViewById<LinearLayout> (Resource.Id.View_Overlay_OpenX_OpenXContainer);
			CancelButton = FindViewById<TextView_Base> (Resource.Id.Overlay_Button_CANCEL);
			BackgroundImage = FindViewById<ImageView_Base> (Resource.Id.View_Overlay_OpenX_BackgroundImage);
			AnimationContainer = FindViewById<LinearLayout>(Resource.Id.View_Overlay_OpenX_DidyouknowContainer);

			BackgroundImage.LoadFile ("Mitemex/Images/", Constants_Android.BACKGROUND_SNAPSHOT_URL, ".jpg");

			CancelButton.ShowTouch = true;
			CancelButton.Click += cancelClicked;

			// The container is the screen height minus 220 dp, and its width is that height
			// divided by 1.52. For example, a 1920 px screen at density 3 gives 1920 − 660 = 1260
			// px high and 828 px wide, and the cancel button matches that width.
			int openxHeight = (int)(Constants_Android.SCREEN_HEIGHT - (220 * Context.Resources.DisplayMetrics.Density));
			OpenXContainer.LayoutParameters.Height = openxHeight;
			OpenXContainer.LayoutParameters.Width = (int)(openxHeight / 1.52f);
			CancelButton.LayoutParameters.Width = OpenXContainer.LayoutParameters.Width;
			OpenXContainer.Visibility = ViewStates.Visible;
		}

		void updateView ()
		{
			CancelButton.Text = ContentObject.CancelText;
			(ContentObject.WebView as OpenXWebviewManager).ResponseAction = responseActionOpenX;
			OpenXContainer.RemoveAllViews ();

			// Android allows a view only one parent, so the WebView is detached from any earlier
			// container before it is added here.
			if ((ContentObject.WebView as Android.Webkit.WebView).Parent != null)
				((ViewGroup)(ContentObject.WebView as Android.Webkit.WebView).Parent).RemoveView (ContentObject.WebView as Android.Webkit.WebView);

			var webview = (ContentObject.WebView as Android.Webkit.WebView);
			webview.OverScrollMode = OverScrollMode.Never;
			webview.SetOnTouchListener (this);
			OpenXContainer.AddView (webview);
		}

		void cancelClicked (object sender, EventArgs e)
		{
			CancelButton.SetTextColor (Color.Gray);
			// The button is greyed first, then the content object is passed back through the
			// callback given to SetData.
			responseActionOpenX (ContentObject as BasePopupContentVO);
		}

		public bool OnTouch (View v, MotionEvent e)
		{
			// Move events are consumed so that the WebView does not scroll; all other events
			// return false and reach the WebView normally.
			if( e.Action == MotionEventActions.Move ){
				return true;
			}
			return false;
		}
	}
}
