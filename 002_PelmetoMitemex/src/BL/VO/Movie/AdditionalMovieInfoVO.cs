namespace Pelmeto.Mitemex.BL.VO.Movie
{
    /// <summary>
    /// Additional movie info vo.
    /// </summary>
    public class AdditionalMovieInfoVO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.Movie.AdditionalMovieInfoVO"/> class.
        /// </summary>
        /// <param name="information">Information.</param>
        /// <param name="iconLocation">Icon location.</param>
        public AdditionalMovieInfoVO(int position, string information, string iconLocation)
        {
            // An immutable info line; Position gives its order in the list.
            Position = position;
            Information = information;
            IconLocation = iconLocation;
        }

        /// <summary>
        /// Gets the position.
        /// </summary>
        /// <value>The position.</value>
        public int Position { get; private set; }

        /// <summary>
        /// Gets the information.
        /// </summary>
        /// <value>The information.</value>
        public string Information { get; private set; }

        /// <summary>
        /// Gets the icon location.
        /// </summary>
        /// <value>The icon location.</value>
        public string IconLocation { get; private set; }
    }
}
