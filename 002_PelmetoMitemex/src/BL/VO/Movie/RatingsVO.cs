using Pelmeto.Mitemex.DAL.DatabaseObjects;
namespace Pelmeto.Mitemex.BL.VO.Movie
{
    /// <summary>
    /// Ratings vo.
    /// </summary>
    public class RatingsVO
    {
        /// <summary>
        /// Gets or sets the rating identifier.
        /// </summary>
        /// <value>The rating identifier.</value>
        public int RatingId { get; set; }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the image URL.
        /// </summary>
        /// <value>The image URL.</value>
        public string ImageUrl { get; set; }
        /// <summary>
        /// Copies one cached rating row.
        /// </summary>
        public RatingsVO(DBMovieRating rating)
        {
            RatingId = rating.Id;
            Description = rating.Description;
            ImageUrl = rating.Image;
        }
    }
}
