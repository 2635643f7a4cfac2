/*
 * Wraps a genre as a collection item titled with the genre name in upper case; watched is false,
 * and the genre's Liked value is passed as the favorite flag.
 */
using System;

using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.Discover
{
	public class GenresCollectionVO : BaseCollectionVO {
		public GenresCollectionVO (int position, GenreVO genre, bool showAdditionalInfo) : base (position, genre.Name.ToUpper(), genre.ImageUrl, showAdditionalInfo, false, genre.Liked) {
			Genre = genre;
		}

		public GenreVO Genre { get; private set; }

		public override CollectionType Type { get { return CollectionType.GENRES; } }
	}
}
