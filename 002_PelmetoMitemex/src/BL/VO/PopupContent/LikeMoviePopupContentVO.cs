/*
 * Like popup for a movie that comes from a collection item, a detail or an event item. The caller
 * sets one of these three properties after construction, and MovieId and Movie resolve from
 * whichever is set.
 */
using Pelmeto.Mitemex.BL.VO.Movie;

namespace Pelmeto.Mitemex.BL.VO.PopupContent {
	public class LikeMoviePopupContentVO : LikePopupContentVO {
		public LikeMoviePopupContentVO(string title, string agreeText, string icon,
                                       string description, string cancelText, string imageUrl, string detailTitle)
            : base(title, agreeText, imageUrl, detailTitle, icon, description, cancelText) {
		}

		public MovieCollectionVO MovieCollectionVO { get; set; }
		public MovieDetailVO MovieDetailVO { get; set; }
		public EventCollectionVO EventCollectionVO { get; set; }

		/// <summary>
		/// Checks the collection item first, then the detail, then the event; when the first two
		/// are null, the event item must be set.
		/// </summary>
		public string MovieId {
			get {
				if(MovieCollectionVO != null) {
					return MovieCollectionVO.MovieId;
				}
				if(MovieDetailVO != null) {
					return MovieDetailVO.MovieId;
				}
				return EventCollectionVO.EventId;
			}

		}

		/// <summary>
		/// Returns the collection item itself, or builds a new one each call, from the detail
		/// through its constructor or from the event with position 0, no additional info, and the
		/// event's watched and favorite flags.
		/// </summary>
		public MovieCollectionVO Movie {
			get {
				if(MovieCollectionVO != null) {
					return MovieCollectionVO;
				}
				if(MovieDetailVO != null) {
					return new MovieCollectionVO(MovieDetailVO);
				}
				return new MovieCollectionVO(EventCollectionVO.EventId,0,EventCollectionVO.Title, EventCollectionVO.ImageUrl, false, EventCollectionVO.AddedToWatchedList, EventCollectionVO.IsFavorite);
			}

		}




	}
}
