using Pelmeto.Mitemex.BL.VO.Theater;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	/// <summary>
	/// Like popup for a theater, using its raw background image and unformatted title, and setting
	/// the toggle on again after the base.
	/// </summary>
	public class TheaterPopupContentVO : LikePopupContentVO {
		public TheaterPopupContentVO(TheaterVO theater, string title, string agreeText,
                                      string icon, string description, string cancelText) 
            : base(title, agreeText, theater.RawBackgroundImage, theater.UnformattedTitle, icon, description, cancelText) {
			Theater = theater;
			MustShowToggle = true;
		}

		public TheaterVO Theater { get; private set; }

		/// <summary>
		/// Empty string when no theater is held.
		/// </summary>
		public string TheaterId
		{
			get
			{
				if (Theater != null) {
					return Theater.TheaterId;
				}
				return "";
			}
		}
	}
}
