using Pelmeto.Mitemex.BL.SO;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
    /// <summary>
    /// Top10 vo.
    /// </summary>
    public class Top10VO
    {
        public Top10VO()
        {
        }

        /// <summary>
        /// The service movie id is numeric, but here it is stored as a string to match MovieId
        /// elsewhere.
        /// </summary>
        public Top10VO(Top10SO soObj)
        {
            Ranking = soObj.ranking;
            MovieId = soObj.mid.ToString();
        }

        /// <summary>
        /// Gets or sets the ranking.
        /// </summary>
        /// <value>The ranking.</value>
        public int Ranking { get; set; }

        /// <summary>
        /// Gets or sets the movie identifier.
        /// </summary>
        /// <value>The movie identifier.</value>
        public string MovieId { get; set; }
    }
}
