using Pelmeto.Mitemex.BL.Interfaces;
using System;

namespace Pelmeto.Mitemex.BL.VO.BaseVO
{
    /// <summary>
    /// Base collection vo.
    /// </summary>
    public class BaseCollectionVO : IContainsIsFavovite, IAddedToWatchList
    {
        /// <summary>
        /// The kind of card, which a subclass reports through Type.
        /// </summary>
        public enum CollectionType
        {
            BASE,
            MOVIE,
            EVENT,
            GENRES,
            COUNTRY,
            ACTORS_DIRECTORS,
            THEATER,
            MY_MITEMEX,
            BUY_TICKET,
            MY_MITEMEX_DETAIL,
            NOTIFICATION,
            SEARCH_SUGGESTION,
            MORE
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseCollectionVO"/> class.
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="title">Title.</param>
        /// <param name="imageUrl">Image URL.</param>
        /// <param name="mustShowAdditionalInfo">If set to <c>true</c> must show additional info.</param>
        /// <param name="watched">If set to <c>true</c> watched.</param>
        /// <param name="favorite">If set to <c>true</c> favorite.</param>
        public BaseCollectionVO(int position,
                                string title,
                                string imageUrl,
                                bool mustShowAdditionalInfo,
                                bool watched = false,
                                bool favorite = false)
        {
            Position = position;
            Title = title;
            ImageUrl = imageUrl;
            MustShowAdditionalInfo = mustShowAdditionalInfo;
            // Colours start as the zero colour built with a false first argument.
            MainColor = new RGBColor(false, 0, 0, 0);
            AdditionalColor = new RGBColor(false, 0, 0, 0);
            AddedToWatchedList = watched;
            IsFavorite = favorite;
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public int Position { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the image URL.
        /// </summary>
        /// <value>The image URL.</value>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseCollectionVO"/> must show
        /// additional info.
        /// </summary>
        /// <value><c>true</c> if must show additional info; otherwise, <c>false</c>.</value>
        public bool MustShowAdditionalInfo { get; set; }

        public RGBColor MainColor { get; set; }

        public RGBColor AdditionalColor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this 
        /// <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseCollectionVO"/> is watched.
        /// </summary>
        /// <value><c>true</c> if watched; otherwise, <c>false</c>.</value>
        public bool AddedToWatchedList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this 
        /// <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseCollectionVO"/> is favorite.
        /// </summary>
        /// <value><c>true</c> if favorite; otherwise, <c>false</c>.</value>
        public bool IsFavorite { get; set; }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public virtual BaseCollectionVO.CollectionType Type
        {
            get
            {
                return CollectionType.BASE;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseCollectionVO"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseCollectionVO"/>.</returns>
        public override string ToString()
        {
            // AddedToWatchedList is printed under the label AddedToWishlist.
            return string.Format(
                "[BaseCollectionVO: Position={0}, Title={1}, ImageUrl={2}, MustShowAdditionalInfo={3}, MainColor={4}, AdditionalColor={5}, AddedToWishlist={6}, IsFavorite={7}, Type={8}]",
                Position,
                Title,
                ImageUrl,
                MustShowAdditionalInfo,
                MainColor,
                AdditionalColor,
                AddedToWatchedList,
                IsFavorite,
                this.Type);
        }

    }
}
