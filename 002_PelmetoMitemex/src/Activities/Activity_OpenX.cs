/*
 * Shows a full-screen OpenX popup in the overlay of a no-history activity with a fixed
 * orientation. The content object arrives through the NavigationBridge callback, is saved to
 * MainApplication's instance-state store and is read back from it. On a fresh start the overlay is
 * inflated if needed, switched to its full version and given the content. closeOpenXPopup is the
 * response action, and it starts Activity_Main.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Mitemex.Droid.Pelmeto;
using Mitemex.Droid.Pelmeto.Mitemex.Activities;

namespace Pelmeto.Mitemex.Activities
{
	[Activity(Label = "Activity_OpenX", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent.NoAnimation", NoHistory = true)]
	public class Activity_OpenX : Activity_Overlay_Base
	{
        public override bool IsFullscreen { get { return true; } }
        public OpenXPopupContentVO ContentObject { get; set; }

		protected override void OnSaveInstanceState(Bundle outState)
		{
			outState.PutString("ContentObject", MainApplication.StoreInstanceState(ContentObject));
			base.OnSaveInstanceState(outState);
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Set before base.OnCreate so the activity is created in the required orientation from
			// the start.
			this.RequestedOrientation = Pelmeto.Utils.Constants_Android.MY_ORIENTATION;
			base.OnCreate(savedInstanceState);

			SetContentView(Resource.Layout.Activity_Generic_Container);

            if (NavigationBridge.FinishedNavigating != null) // we moeten een callback doen om nadat de intent aangemaakt is de data door te geven. Dit is normaal geen probleem, maar op de Android SDK wel.
            {
                NavigationBridge.FinishedNavigating(this);
                NavigationBridge.FinishedNavigating = null;
            }

			// On re-creation only the content object is restored, and the popup is not shown
			// again.
			if (savedInstanceState != null)
			{
				ContentObject = MainApplication.GetInstanceState(savedInstanceState.GetString("ContentObject")) as OpenXPopupContentVO;

				return;
			}
			else
			{
				showFullPopupHandler(PopupTypeEnum.OPENX, ContentObject, closeOpenXPopup);
			}
		}

		private void closeOpenXPopup(BasePopupContentVO popupObject)
		{
			// Because of NoHistory, this activity leaves the back stack once Activity_Main comes
			// to the front.
			var intent = new Intent(this, typeof(Activity_Main));
			StartActivity(intent);
		}

		private void setOverlayHiddenHandler(object sender, EventArgs e)
		{
			if (Overlay != null)
				Overlay.SetOverlayHidden(true);
		}

		private void showFullPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			// Unlike the base class handler, a LOGIN request does nothing here instead of opening
			// the login screen.
			if (popupType != PopupTypeEnum.LOGIN)
			{
				if (Overlay == null)
					InitializeOverlay();

				Overlay.SetFullVersion();
				Overlay.ShowOverlay(popupType, popupContent, responseAction);
			}
		}

		private void showSmallPopupHandler(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			if (popupType != PopupTypeEnum.LOGIN)
			{
				if (Overlay == null)
					InitializeOverlay();

				Overlay.SetSmallVersion();
				Overlay.ShowOverlay(popupType, popupContent, responseAction);
			}
		}
	}
}
