/*
 * Holds one watched-movie record (movie id, rating and rating id), filled from either of two
 * service objects, from plain values, or left at zero by the empty constructor.
 */
using Pelmeto.Mitemex.BL.SO;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
    /// <summary>
    /// Watched movie vo.
    /// </summary>
    public class WatchedMovieVO
    {
        public WatchedMovieVO(UserMovieWatchedSO soObject)
        {
            MovieId = soObject.mid;
            Rating = soObject.rating;
            RatingId = soObject.wid;
        }

        /// <summary>
        /// This service type names the movie id movieId rather than mid, so each constructor maps
        /// its own field onto MovieId.
        /// </summary>
        public WatchedMovieVO(UserMovieWatchedSOIDServer soObject)
        {
            MovieId = soObject.movieId;
            Rating = soObject.rating;
            RatingId = soObject.wid;
        }

        public WatchedMovieVO(int movieId, int rating, int ratingId)
        {
            MovieId = movieId;
            Rating = rating;
            RatingId = ratingId;
        }

        public WatchedMovieVO()
        {
        }

        public int MovieId { get; set; }

        public int Rating { get; set; }

        public int RatingId { get; set; }
    }
}
