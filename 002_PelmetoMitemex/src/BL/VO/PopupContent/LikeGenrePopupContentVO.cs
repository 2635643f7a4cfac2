/*
 * Like popup about a genre, using its image and its name as given, not upper-cased as in the genre
 * collection item, and keeping the genre.
 */
namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public class LikeGenrePopupContentVO : LikePopupContentVO {
		public LikeGenrePopupContentVO(string title, string agreeText,
		                               GenreVO genre,
		                               string icon, string description, string cancelText) 
            : base (title, agreeText, genre.ImageUrl, genre.Name, icon, description, cancelText) {
			Genre = genre;
		}

		public GenreVO Genre { get; set; }
	}
}
