/*
 * Genre value object built from a bare id and name, a database genre, or a service term, with a
 * Liked flag for ICanBeLiked.
 */
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO
{
    public sealed class GenreVO : BaseTermsVO, ICanBeLiked
    {
        public GenreVO()
        {

        }

        public GenreVO(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Null name and image become empty strings. For a DBGenreAlternativeImage whose own image
        /// URL is null or empty, the alternative URL is used instead.
        /// </summary>
        public GenreVO(DBGenre genre, bool liked = false)
        {
            Id = genre.Id;
            Name = genre.Name ?? "";
            ImageUrl = genre.ImageUrl ?? "";
            Liked = liked;

            if (genre is DBGenreAlternativeImage && string.IsNullOrEmpty(ImageUrl))
            {
				ImageUrl = (genre as DBGenreAlternativeImage).AlternativeUrl ?? "";
            }
        }

        public GenreVO(TermsSO genre)
        {
            Id = genre.teid;
            Name = genre.name;
            ImageUrl = genre.image;
        }

        public bool Liked { get; set; }
    }
}
