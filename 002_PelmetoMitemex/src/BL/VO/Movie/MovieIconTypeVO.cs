/*
 * Pairs an icon type id with an image URL, given directly or taken from a database icon row, in
 * which case the row's thumbnail URL is used.
 */
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
	public class MovieIconTypeVO {
		public MovieIconTypeVO (int typeId, string imageUrl) {
			MovieIconTypeId = typeId;
			IconImageUrl = imageUrl;
		}

		public MovieIconTypeVO (DBIcon icon) {
			MovieIconTypeId = icon.Id;
			IconImageUrl = icon.ThumbUrl;
		}

		public int MovieIconTypeId { get; private set; }

		public string IconImageUrl { get; private set; }
	}
}
