/*
 * Banner popup with an image and a description; cancel is shown, the toggle is off, and a click
 * closes the popup by the base default.
 */
namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public class BannerPopupContentVO : BasePopupContentVO {
		public BannerPopupContentVO(string title, string agreeText,
		                            string imageUrl, string description) : base(PopupContentType.Banner, title, agreeText, true, false)
		{
			ImageUrl = imageUrl;
			Description = description;
		}

		public string ImageUrl { get; set; }
	}
}
