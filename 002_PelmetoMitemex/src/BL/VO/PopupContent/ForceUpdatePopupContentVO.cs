/*
 * Popup of a type chosen by the caller, carrying only a title: empty agree text, no cancel and no
 * toggle.
 */
namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public class ForceUpdatePopupContentVO : BasePopupContentVO {
		public ForceUpdatePopupContentVO(PopupContentType type, string title) : base(type, title, "", false,false, true) {
		}
	}

}
