/*
 * OpenX popup that shows an image with a click URL in a web view. Its title and cancel label are
 * looked up through the app controller's GetCopy on every read, so the controller must be set
 * before either is read.
 */
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Interfaces;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public class OpenXPopupContentVO : BasePopupContentVO {

        protected AppController _appController;
        public OpenXController openXController;

		public OpenXPopupContentVO(IOpenXWebview webView, string imageUrl, string clickUrl, AppController controller, OpenXController openXController)
		    : base(PopupContentType.OpenX, "", "", true, false, true){
			WebView = webView;
			ImageUrl = imageUrl;
			ClickUrl = clickUrl;
			_appController = controller;
		}

		public IOpenXWebview WebView { get; set; }

		public string ImageUrl { get; set; }

		public string ClickUrl { get; set; }

		public override string CancelText {
			get { return _appController.GetCopy("CONTINUE_BTN"); }
			// A stored value goes to the base, but the getter above ignores it.
			set { base.CancelText = value; }
		}

		public override string Title {
			get { return _appController.GetCopy("OPEN_X_TITLE"); }
		}
	}
}
