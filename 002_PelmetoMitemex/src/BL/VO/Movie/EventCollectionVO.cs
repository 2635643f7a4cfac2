using System;

using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
    /// <summary>
    /// Event collection vo.
    /// </summary>
    public class EventCollectionVO : BaseCollectionVO
    {
        #region CTOR

		/// <summary>
		/// Initializes a new instance of the <see cref="EventCollectionVO"/> class.
		/// </summary>
		/// <param name="eventId">Event identifier.</param>
		/// <param name="eventTitle">Event title.</param>
		/// <param name="position">Position.</param>
		/// <param name="title">Title.</param>
		/// <param name="imageUrl">Image URL.</param>
        /// <param name="mustShowAdditionalInfo">If set to <c>true</c> must show additional info.</param>
		/// <param name="releaseDate">Release date.</param>
		/// <param name="watched">If set to <c>true</c> watched.</param>
		/// <param name="favorite">If set to <c>true</c> favorite.</param>
		public EventCollectionVO(string eventId,
                                          string eventTitle,
                                          int position,
                                          string title,
                                          string imageUrl,
                                          bool mustShowAdditionalInfo,
                                          string releaseDate,
                                          bool watched,
                                          bool favorite)
            : base(position, title,
                    imageUrl, mustShowAdditionalInfo, watched, favorite)
        {
            // Builds an event card; EventTitle is stored in upper case, so a null eventTitle
            // throws.
            EventId = eventId;
            EventTitle = eventTitle.ToUpper();
			// The release date must be exactly yyyy-MM-dd or ParseExact throws; null or empty
			// becomes DateTime.MinValue, which marks "no date".
			ReleaseDate = !string.IsNullOrEmpty(releaseDate) ? DateTime.ParseExact(releaseDate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) : DateTime.MinValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the event identifier.
        /// </summary>
        /// <value>The event identifier.</value>
        public string EventId { get; set; }

        /// <summary>
        /// Gets or sets the event title.
        /// </summary>
        /// <value>The event title.</value>
        public string EventTitle { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public override BaseCollectionVO.CollectionType Type
        {
            get
            {
                return BaseCollectionVO.CollectionType.EVENT;
            }
        }

		/// <summary>
		/// Gets or sets the release date.
		/// </summary>
		/// <value>The release date.</value>
        public DateTime ReleaseDate { get; set; }

        #endregion
    }
}
