/*
 * Callback for a tap that likes a genre.
 */
using Pelmeto.Mitemex.BL.VO;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ILikeGenreController
    {
        void TapLikeGenre(GenreVO genreCollectionVO);
    }
}
