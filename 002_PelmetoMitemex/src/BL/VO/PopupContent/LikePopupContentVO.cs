/*
 * Base for like popups: type Like, with cancel and toggle shown and a click closing the popup. It
 * stores the icon, description and cancel text, plus the image and detail title that each subclass
 * takes from its subject.
 */
using Pelmeto.Mitemex.BL.VO.Movie;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public abstract class LikePopupContentVO : BasePopupContentVO {
		protected LikePopupContentVO(string title, string agreeText, string imageUrl,
		                             string detailTitle, string icon,
		                             string description, string cancelText)
            : base(PopupContentType.Like, title, agreeText, true, true, true) {
			Icon = icon;
			Description = description;
			CancelText = cancelText;
			ImageUrl = imageUrl;
			DetailTitle = detailTitle;
		}

		public string ImageUrl { get; set; }

		public string DetailTitle { get; set; }
	}
}
