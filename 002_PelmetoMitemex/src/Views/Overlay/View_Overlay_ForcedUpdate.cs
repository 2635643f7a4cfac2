/*
 * Overlay view that shows an icon, title and description from the popup content and, when asked,
 * one action button. Construction stores the listener, response callback and single-button flag
 * before calling the virtual initialize, which inflates the layout and then runs OnFinishInflate
 * to look up the child views; subclasses override initialize to inflate their own layout. SetData
 * stores the content through the base class and then redraws with updateView.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Utils;
using System.ComponentModel;

namespace Pelmeto.Mitemex.Views.Overlay
{
	public class View_Overlay_ForcedUpdate : View_BaseOverlay_Dataholder
	{
		public const float POSTER_HEIGHTWIDTHRATIO = 0.66f;

		public MessagePopupContentVO MyPopupObject { 
			// This is a direct cast, so content of another type throws InvalidCastException when
			// this property is read.
			get { return (MessagePopupContentVO) PopupObject; }
		}

		public TextView_CustomFont OverlayIcon { get; set; }
		public TextView OverlayTitle { get; set; }
		public TextView Overlay_Content { get; set; }
		public ImageView Overlay_Image { get; set; }
		public TextView_MitemexButton Overlay_Button_CANCEL { get; set; }

		bool _singleButton;

		public View_Overlay_ForcedUpdate(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer){}

		public View_Overlay_ForcedUpdate (Context context, IOverlayClickListener listener, Action<BasePopupContentVO> responseAction, bool singleButton) 
			: base (context)
		{
			OverlayListener = listener;
			ResponseAction = responseAction;
			_singleButton = singleButton;
			initialize ();
		}

		public View_Overlay_ForcedUpdate (Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize ();
		}

		public View_Overlay_ForcedUpdate (Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize ();
		}

		public View_Overlay_ForcedUpdate (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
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
			OverlayIcon = FindViewById<TextView_CustomFont> (Resource.Id.Overlay_Icon);
			OverlayTitle = FindViewById<TextView>(Resource.Id.Overlay_Title);
			Overlay_Content = FindViewById<TextView>(Resource.Id.Overlay_Content_Detail);
			// The button is looked up by the Overlay_Button_UPDATE id and starts Gone until
			// updateView decides to show it.
			Overlay_Button_CANCEL = FindViewById<TextView_MitemexButton> (Resource.Id.Overlay_Button_UPDATE);
			Overlay_Button_CANCEL.Visibility = Android.Views.ViewStates.Gone;

			if (Constants_Android.IsTablet)
				Overlay_Button_CANCEL.LayoutParameters.Width = (int)(0.3f * Constants_Android.SCREEN_WIDTH);

			base.OnFinishInflate ();
		}

		protected virtual void initialize ()
		{
			Inflate(Context, Resource.Layout.View_Overlay_ForcedUpdate, this);

			OnFinishInflate ();
		}

		protected virtual void updateView ()
		{
			OverlayIcon.Text = PopupObject.Icon;
			OverlayTitle.Text = PopupObject.Title;
			Overlay_Content.Text = PopupObject.Description;

			// The button appears when the content asks for cancel or the view was built with
			// singleButton; otherwise it is Invisible, which keeps its space in the layout. Its
			// click handler is added on each visible update.
			if (PopupObject.ShowsCancel || _singleButton)
			{
				Overlay_Button_CANCEL.Visibility = Android.Views.ViewStates.Visible;
				Overlay_Button_CANCEL.Text = PopupObject.AgreeText;
				Overlay_Button_CANCEL.Click += cancelClickedHandler;
			} 
			else 
				Overlay_Button_CANCEL.Visibility = Android.Views.ViewStates.Invisible;
		}

		protected virtual void cancelClickedHandler (object sender, EventArgs e)
		{
			// Constructors other than the callback one don't set ResponseAction here; when no
			// callback is present, a click does nothing.
			if (ResponseAction == null)
				return;

			ResponseAction (PopupObject);
		}
	}
}
