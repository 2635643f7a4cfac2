using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.BL.SO;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
    /// <summary>
    /// Review vo.
    /// </summary>
    public class ReviewVO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.Movie.ReviewVO"/> class.
        /// </summary>
        /// <param name="review">Review.</param>
        public ReviewVO(DBReview review)
        {
            Author = review.Author;
            Review = review.Review;
            ImageUrl = review.ImageUrl;
            // The stored score must be numeric text; null or non-numeric text throws here.
            Score = double.Parse(review.Score);
            // The cached flag is an integer; only 1 counts as critic.
            IsCritic = review.IsCritic == 1;
            Title = review.Title;
        }

        /// <summary>
        /// Service reviews carry no image, so ImageUrl is empty; the critic flag must come from the
        /// caller.
        /// </summary>
        public ReviewVO(ReviewsSO review, bool isCritic = false)
        {
            Author = review.name;
            Review = review.review;
            ImageUrl = "";
            Score = review.score;
            IsCritic = isCritic;
            Title = review.title;
        }

        /// <summary>
        /// Gets the author.
        /// </summary>
        /// <value>The author.</value>
        public string Author { get; private set; }

        /// <summary>
        /// Gets the review.
        /// </summary>
        /// <value>The review.</value>
        public string Review { get; private set; }

        /// <summary>
        /// Gets the image URL.
        /// </summary>
        /// <value>The image URL.</value>
        public string ImageUrl { get; private set; }

        /// <summary>
        /// Gets the score.
        /// </summary>
        /// <value>The score.</value>
        public double Score { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is critic.
        /// </summary>
        /// <value><c>true</c> if this instance is critic; otherwise, <c>false</c>.</value>
        public bool IsCritic { get; private set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; private set; }
    }
}
