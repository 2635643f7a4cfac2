/*
 * Message-type popup with a description and its own cancel label; cancel is shown, the toggle is
 * off, and a click closes it.
 */
namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public class ContactPermissionContentVO : BasePopupContentVO {
		public ContactPermissionContentVO(string title, string description,
		                                  string agreeText, string cancelText) : base(PopupContentType.Message, title, agreeText, true, false, true) {
			Description = description;
			CancelText = cancelText;
		}


	}
}
