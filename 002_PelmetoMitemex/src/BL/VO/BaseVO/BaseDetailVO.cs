using System.Collections.Generic;

using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.BL.VO.BaseVO
{
    /// <summary>
    /// Base detail vo.
    /// </summary>
    public class BaseDetailVO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseDetailVO"/> class.
        /// </summary>
		/// <param name="title">Title.</param>
		/// <param name="backgroundImage">Background image.</param>
		/// <param name="thumbImage">Thumb image.</param>
        /// <param name="mustShowAdditionalInfo">If set to <c>true</c> must show additional info.</param>
		public BaseDetailVO(string title, string backgroundImage, string thumbImage, bool mustShowAdditionalInfo, bool canBeSplitted = true)
        {
            // The title is kept unformatted; Title, SubTitle and FullTitle derive the upper-case
            // forms when read.
            UnformattedTitle = title;
            RawBackgroundImage = backgroundImage;
            RawThumbUrl = thumbImage;
            MustBeSplitted = canBeSplitted;
            MustShowAdditionalInfo = mustShowAdditionalInfo;
        }


        #region Properties Protected

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseDetailVO"/> must
        /// be splitted.
        /// </summary>
        /// <value><c>true</c> if must be splitted; otherwise, <c>false</c>.</value>
        protected bool MustBeSplitted { get; set; }

        /// <summary>
        /// Gets the title of the unformatted.
        /// </summary>
        /// <value>The title of the unformatted.</value>
        public string UnformattedTitle { get; set; }

        /// <summary>
        /// Gets or sets the full title.
        /// </summary>
        /// <value>The full title.</value>
        public string FullTitle
        {
            // Throws if UnformattedTitle is null.
            get
            {
                return UnformattedTitle.ToUpper();
            }
        }

        /// <summary>
        /// Gets the sub title.
        /// </summary>
        /// <value>The sub title.</value>
        public string SubTitle
        {
            get
            {
                // The part after the first ':' is the subtitle. Example: "Alien: Covenant" gives
                // "COVENANT".
                if (MustBeSplitted && canSplit(UnformattedTitle))
                {
                    return splittedString(UnformattedTitle)[1].ToUpper().Trim();
                }
                return "";
            }
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                if (MustBeSplitted && canSplit(UnformattedTitle))
                {

                    // The part before the first ':'. Example: "Alien: Covenant" gives "ALIEN".
                    return splittedString(UnformattedTitle)[0].ToUpper().Trim();
                }
                return UnformattedTitle.ToUpper();
            }
        }

		/// <summary>
		/// Gets the Url of the image in this instance.
		/// </summary>
		/// <value>The thumb URL.</value>
		public string RawThumbUrl { get; set; }

		/// <summary>
		/// Gets the Url of the image in this instance.
		/// </summary>
		/// <value>The background image.</value>
		public string RawBackgroundImage { get; set; }

		/// <summary>
		/// Gets the background image.
		/// </summary>
		/// <value>The background image.</value>
		public string BackgroundImage
		{
			get {
				// Relative paths get the image prefix; empty or absolute values are returned as
				// they are.
				if (!string.IsNullOrEmpty(RawBackgroundImage) && !RawBackgroundImage.StartsWith("http")) {
					return GeneralConstants.ImagesPrefix + RawBackgroundImage;
				} else {
					return RawBackgroundImage;
				}
			}
		}

		/// <summary>
		/// Gets the thumb image.
		/// </summary>
		/// <value>The thumb image.</value>
		public string ThumbImage
		{
			get {
				// Relative paths get the image prefix, absolute "http" URLs are returned as they
				// are, and an empty value gives "".
				if (!string.IsNullOrEmpty(RawThumbUrl)) {
					if (!RawThumbUrl.StartsWith("http")) {
						return GeneralConstants.ImagesPrefix + RawThumbUrl;
					} else {
						return RawThumbUrl;
					}
				} else {
					return "";
				}
			}
		}

        #endregion

        public IEnumerable<BaseMediaVO> MediaList
        {
            get;
            set;
        }

        private bool canSplit(string str)
        {
            if (str.Split(':').Length > 1)
            {
                return true;
            }
            return false;
        }

        private string[] splittedString(string str)
        {
            // Returns two entries in every case, so callers may index [0] and [1].
            string[] arr = {"", ""};
            if (str.Split(':').Length > 1)
            {
                string[] tmp;
                tmp = str.Split(':');
                arr[0] = tmp[0];
                arr[1] = "";
                // Later parts are joined without the ':' separators. Example: "A:B:C" gives "B" +
                // "C" = "BC".
                for (int i = 1; i < tmp.Length; i++)
                {
                    arr[1] = arr[1] + tmp[i];
                }
            }
            return arr;
        }

        public bool MustShowAdditionalInfo
        {
            get;
            private set;
        }

    }
}
