/*
 * Base activity that owns an optional popup overlay and reacts to the app controller's popup
 * events. The overlay is inflated lazily from a ViewStub the first time a popup is shown, and it
 * receives the activity's CallbackManager. While the activity is resumed, show events un-hide the
 * overlay and fill it in its full or small form, and the close event hides it. Login popups skip
 * the overlay and open Activity_Overlay_Login instead. The controller, the content and this
 * activity as finish listener are handed over through NavigationBridge.
 */
using System;
using Android.Content;
using Android.Views;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Views.Overlay;
using Pelmeto.Utils;
using Java.IO;
using Mitemex.Droid.Pelmeto;

namespace Pelmeto.Mitemex.Activities
{
	public abstract class Activity_Overlay_Base : Activity_Base
	{
		public View_Overlay_Base Overlay { get; set; }

		public override string ScreenName
		{
			get { return "/app/TAG_SCREEN_OVERLAY_BASE"; }
		}

		public virtual void SetOverlayHiddenHandler(bool hidden)
		{
			if (Overlay != null)
				Overlay.SetOverlayHidden(hidden);
		}

		public void InitializeOverlay()
		{
			// Once the stub is made visible it inflates and replaces itself in the view tree, so
			// later calls get null here and only look up overlay_base again.
			var stub = FindViewById<ViewStub>(Resource.Id.overlay_stub);

			if (stub != null)
				stub.Visibility = ViewStates.Visible;

			Overlay = FindViewById<View_Overlay_Base>(Resource.Id.overlay_base);

			// Null when the layout has neither the stub nor overlay_base, and the show handlers
			// then do nothing.
			if(Overlay != null)
				Overlay.CallbackManager = CallbackManager;
		}

		public void ShowOverlay(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			if (Overlay != null)
				Overlay.ShowOverlay(popupType, popupContent, responseAction);
		}

		protected override void OnResume()
		{
			base.OnResume();

			// Paired with the removal in OnPause, so that only the resumed activity handles popup
			// events.
			_appController.ClosePopupEvent += SetOverlayHiddenHandler;
			_appController.ShowSmallPopupEvent += showSmallPopupHandler;
			_appController.ShowFullPopupEvent += showFullPopupHandler;
		}

	    protected override void OnPause()
		{
			base.OnPause();

			_appController.ClosePopupEvent -= SetOverlayHiddenHandler;
			_appController.ShowSmallPopupEvent -= showSmallPopupHandler;
			_appController.ShowFullPopupEvent -= showFullPopupHandler;
		}

		private void SetOverlayHiddenHandler(object sender, EventArgs e)
		{
			SetOverlayHiddenHandler(true);
		}

		private void showFullPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			// The overlay is un-hidden even for LOGIN, when the login activity is started instead.
			SetOverlayHiddenHandler(false);
            if (popupType != PopupTypeEnum.LOGIN)
            {
                if (Overlay == null)
                    InitializeOverlay();

                Overlay?.SetFullVersion();
                Overlay?.ShowOverlay(popupType, popupContent, responseAction);
            }
            else
			    showLoginPopup(popupContent);
		}

		private void showSmallPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			SetOverlayHiddenHandler(false);

			if (popupType != PopupTypeEnum.LOGIN)
			{
				if(Overlay == null)
					InitializeOverlay();

				Overlay?.SetSmallVersion();
				Overlay?.ShowOverlay(popupType, popupContent, responseAction);
			}
			else
				showLoginPopup(popupContent);
		}

		void showLoginPopup(BasePopupContentVO popupContent)
		{
			var intent = new Intent(this, typeof(Activity_Overlay_Login));
			var contentVo = popupContent as LoginPopupContentVO;

			// The callback reads contentVo only when Activity_Overlay_Login runs it during its
			// creation, not now.
			NavigationBridge.FinishedNavigating = activity2 =>
			{
				var navActivity = ((Activity_Overlay_Login)activity2);
				navActivity.MyController = contentVo.Controller;
				navActivity.LoginContent = contentVo;
				navActivity.FinishListener = this;
			};

			StartActivity(intent);
		}
	}
}
