namespace Pelmeto.Mitemex.BL.VO.BaseVO
{
    /// <summary>
    /// Base sub filter vo.
    /// </summary>
    public class BaseSubFilterVO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseSubFilterVO"/> class.
        /// </summary>
        /// <param name="filterPosition">Filter position.</param>
        /// <param name="filterName">Filter name.</param>
        public BaseSubFilterVO(int filterPosition, string filterName  = "")
        {
            // The name is stored in upper case; a null name throws here.
            Position = filterPosition;
            Name = filterName.ToUpper();
        }


        #region Properties

        /// <summary>
        /// Gets the position.
        /// </summary>
        /// <value>The position.</value>
        public int Position { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        #endregion
    }
}
