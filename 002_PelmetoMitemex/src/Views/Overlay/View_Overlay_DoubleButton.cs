/*
 * Two-button variant of the forced-update overlay: it inflates its own layout and wires an OK
 * button that answers with the popup object, while the inherited update button acts as cancel and
 * answers with null. The base constructor calls the overridden initialize, which inflates
 * View_Overlay_DoubleButton and then runs this OnFinishInflate before the base one. The layout
 * must therefore also contain the icon, title, detail and update views that the base looks up.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Utils;
using Pelmeto.Mitemex.Views.TextViews;

namespace Pelmeto.Mitemex.Views.Overlay
{
	public class View_Overlay_DoubleButton : View_Overlay_ForcedUpdate
	{
		TextView _overlay_Button;

		public View_Overlay_DoubleButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer){}

		public View_Overlay_DoubleButton (Context context, IOverlayClickListener listener, Action<BasePopupContentVO> responseAction, bool singleButton) : base (context, listener, responseAction, singleButton)
		{
		}

		public View_Overlay_DoubleButton (Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public View_Overlay_DoubleButton (Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public View_Overlay_DoubleButton (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		protected override void OnFinishInflate ()
		{
			_overlay_Button = FindViewById<TextView>(Resource.Id.Overlay_Button_OK);

			// On tablets the OK button takes 30 percent of the screen width, e.g. 360 px on a 1200
			// px screen.
			if(Constants_Android.IsTablet)
				_overlay_Button.LayoutParameters.Width = (int)(0.3f * Constants_Android.SCREEN_WIDTH);
			
			_overlay_Button.Click += overlayClickedHandler;
			base.OnFinishInflate ();
		}

		protected override void initialize ()
		{
			Inflate(Context, Resource.Layout.View_Overlay_DoubleButton, this);

			OnFinishInflate ();
		}

		protected override void updateView ()
		{
			base.updateView ();
			// The base updateView set the second button's text to AgreeText; it is overwritten
			// here with CancelText, and both labels are upper-cased.
			_overlay_Button.Text = PopupObject.AgreeText.ToUpper();
			Overlay_Button_CANCEL.Text = PopupObject.CancelText.ToUpper();

			if (PopupObject is ContactPermissionContentVO) {
				Overlay_Button_CANCEL.DefaultBackground = Resource.Drawable.OVERLAY_ButtonBackground_ContactPermision;
				Overlay_Button_CANCEL.ActionUpColor = Color.DarkGray;
			}
		}

		void overlayClickedHandler (object sender, EventArgs e)
		{
			ResponseAction (PopupObject);
		}

		protected override void cancelClickedHandler (object sender, EventArgs e)
		{
			// Cancel sends null instead of the popup object, which is how the receiver tells the
			// two answers apart.
			ResponseAction (null);
		}
	}
}
