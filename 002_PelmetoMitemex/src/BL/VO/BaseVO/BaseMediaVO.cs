using System;

using Pelmeto.Mitemex.Utils.Constants;
using Pelmeto.Mitemex.BL.VO.Media;

namespace Pelmeto.Mitemex.BL.VO.BaseVO
{
    /// <summary>
    /// Base media vo.
    /// </summary>
    public class BaseMediaVO
    {
        
        public enum MediaType
        {
            BASE,
            IMAGE,
            VIDEO
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pelmeto.Mitemex.BL.VO.BaseVO.BaseMediaVO"/> class.
        /// </summary>
        public BaseMediaVO()
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Url of the image in this instance.
        /// </summary>
        /// <value>The URL.</value>
        public string RawThumbUrl { get; set; }

        /// <summary>
        /// Gets the thumb URL.
        /// </summary>
        /// <value>The thumb URL.</value>
        public string ThumbUrl
        {
            // The prefix is always added, even to an absolute URL; an empty value gives "".
            get
            {
                if (!string.IsNullOrEmpty(RawThumbUrl))
                {
                    return GeneralConstants.ImagesPrefix + RawThumbUrl;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Gets the type of the media.
        /// </summary>
        /// <value>The type.</value>
        public MediaType Type
        {
            get
            {
                // The type is taken from the runtime subclass; any other subclass reports BASE.
                if (this is ImageMediaVO)
                {
                    return MediaType.IMAGE;
                }
                else if (this is VideoMediaVO)
                {
                    return MediaType.VIDEO;
                }

                return MediaType.BASE;
            }
        }

        #endregion
    }
}
