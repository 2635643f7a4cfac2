using Pelmeto.Mitemex.BL.VO.Movie;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	/// <summary>
	/// Rating popup for a movie collection item. Image and detail title are read from that item on
	/// each access, so Content must not be null. The icon is the fixed string "p", and RatedStars
	/// starts at 0.
	/// </summary>
	public class RatingPopupContentVO : BasePopupContentVO {
		public RatingPopupContentVO(string title, string agreeText, bool showsCancel,
		                            MovieCollectionVO content, string description) : 
	                                base(PopupContentType.Rating, title, agreeText, showsCancel, false) {
			Content = content;
			Description = description;
			Icon = "p";
			RatedStars = 0;
		}

		public MovieCollectionVO Content { get; private set; }

		public int RatedStars { get; set; }

		public string ImageUrl { get {return Content.ImageUrl; } }

		public string DetailTitle { get {return Content.Title; } }
	}
}
