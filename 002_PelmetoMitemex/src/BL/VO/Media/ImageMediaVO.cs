/*
 * Image media item whose non-empty constructors store one URL as both RawImageUrl and RawThumbUrl,
 * so image and thumbnail point to the same file.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.BL.VO.Media {
	public class ImageMediaVO : BaseMediaVO {
		public ImageMediaVO() {
		}

		public ImageMediaVO(DBImageMedia voObject) {
			RawImageUrl = voObject.ImageUrl;
			RawThumbUrl = voObject.ImageUrl;
		}

		public ImageMediaVO(string imageUrl) {
			RawImageUrl = imageUrl;
			RawThumbUrl = imageUrl;
		}

		public string RawImageUrl { get; set; }

		public string FullImageUrl {
			get
			{
				// Plain concatenation, so a null RawImageUrl yields just the prefix.
				return GeneralConstants.ImagesPrefix + RawImageUrl;
			}
		}
	}
}
