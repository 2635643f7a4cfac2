/*
 * Collection item for a movie, keyed by MovieId. When built from a detail it gets position 0, the
 * detail's background image, additional info shown, and watched and favorite set to false.
 */
using System;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
	public class MovieCollectionVO : BaseVO.BaseCollectionVO {
		public MovieCollectionVO(MovieDetailVO detail) : base(0, detail.Title, detail.BackgroundImage, true, false, false) {
			MovieId = detail.MovieId;
		}

		public MovieCollectionVO(string movieId, int position, string title, string imageUrl, bool mustShowAdditionalInfo, bool watched, bool favorite) 
            : base(position, title, imageUrl, mustShowAdditionalInfo, watched, favorite) {
			MovieId = movieId;
		}

		public string MovieId { get; set; }

		public override CollectionType Type { get { return CollectionType.MOVIE;} }
	}
}
