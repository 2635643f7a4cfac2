/*
 * Login popup with icon, description and cancel text; cancel is shown and the toggle is off.
 * Controller is not set here and stays null until assigned.
 */
using Pelmeto.Mitemex.BL.Controllers;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public class LoginPopupContentVO : BasePopupContentVO {
		public LoginPopupContentVO(string title, string agreeText,
		                           string icon, string description, string cancelText) : base(PopupContentType.Login, title, agreeText, true, false) {
			Icon = icon;
			Description = description;
			CancelText = cancelText;
		}

		public LoginController Controller { get; set; }
	}
}
