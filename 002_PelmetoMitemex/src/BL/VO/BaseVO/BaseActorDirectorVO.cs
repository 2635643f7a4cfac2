using System;

using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.BL.VO.BaseVO
{
	/// <summary>
	/// Base actor vo.
	/// </summary>
    public class BaseActorDirectorVO : ICanBeLiked
    {

		/// <summary>
		/// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseActorDirectorVO"/> class.
		/// </summary>
        public BaseActorDirectorVO()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseActorDirectorVO"/> class.
		/// </summary>
		/// <param name="person">Person.</param>
        /// <param name="mustShowAdditionalInfo">If set to <c>true</c> must show additional info.</param>
        /// <param name="liked">If set to <c>true</c> liked.</param>
        public BaseActorDirectorVO(DBPerson person, bool mustShowAdditionalInfo, bool liked = false)
		{
            // Builds a person from the cached row.
            UnformattedName = person.Name;
            RawImageUrl = person.Image;
            PersonId = person.Id;
            Liked = liked;
            MustShowAdditionalInfo = mustShowAdditionalInfo;
		}

		/// <summary>
		/// Service people are never liked, and MustShowAdditionalInfo stays false.
		/// </summary>
		public BaseActorDirectorVO(PeopleSO person)
		{
            UnformattedName = person.name;
            RawImageUrl = person.image;
            PersonId = person.pid;
            Liked = false;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseActorDirectorVO"/> class.
        /// </summary>
        /// <param name="id">Identifier.</param>
        /// <param name="name">Name.</param>
        /// <param name="imageUrl">Image URL.</param>
        /// <param name="mustShowAdditionalInfo">If set to <c>true</c> must show additional info.</param>
        /// <param name="liked">If set to <c>true</c> liked.</param>
        public BaseActorDirectorVO(int id, string name, string imageUrl, bool mustShowAdditionalInfo,  bool liked)
        {
            PersonId = id;
            UnformattedName = name;
            RawImageUrl = imageUrl;
            Liked = liked;
            MustShowAdditionalInfo = mustShowAdditionalInfo;
        }

        #region Properties Public

        /// <summary>
        /// Gets the person identifier.
        /// </summary>
        /// <value>The person identifier.</value>
        public int PersonId { get; private set; }

        /// <summary>
        /// Gets or sets the name of the unformatted.
        /// </summary>
        /// <value>The name of the unformatted.</value>
        public string UnformattedName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName
        {
            get
            {
                if (!String.IsNullOrEmpty(UnformattedName))
                {
                    // Splits only at the first space. Example: "Mary Ann Lee" gives FirstName
                    // "MARY" and LastName "ANN LEE".
                    string[] nameParts = UnformattedName.Split(new char[]{' ' }, 2);
                    return nameParts[0].ToUpper();
                }

                return "";
            }
        }

        /// <summary>
        /// Gets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName
        {
            get
            {
                if (!String.IsNullOrEmpty(UnformattedName))
                {
                    string[] nameParts = UnformattedName.Split(new char[] {' '}, 2);
                    // A single-word name has no last name.
                    if (nameParts.Length > 1)
                        return nameParts[1].ToUpper();
                }

                return "";
            }
        }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string RawImageUrl { get; private set; }

		/// <summary>
		/// Gets the image URL.
		/// </summary>
		/// <value>The image URL.</value>
		public string ImageUrl
		{
			get
			{
				if (!string.IsNullOrEmpty(RawImageUrl))
				{
					// Relative paths get the image prefix; a URL that starts with "http" is
					// returned as it is.
					if (!RawImageUrl.StartsWith("http"))
					{
						return GeneralConstants.ImagesPrefix + RawImageUrl;
					}
					return RawImageUrl;
				}
				else
				{
					return "";
				}
			}
		}

        /// <summary>
        /// Gets a value indicating whether this <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseActorDirectorVO"/> is liked.
        /// </summary>
        /// <value><c>true</c> if liked; otherwise, <c>false</c>.</value>
        public bool Liked { get; set; }

        #endregion

        #region ICanBeLiked implementation

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public int Id 
        { 
            get
            {
                return PersonId;
            }

            // The setter ignores the value, so Id always equals PersonId.
            set
            {
            }
        }

        public bool MustShowAdditionalInfo { get; set; }

        #endregion

    }
}
