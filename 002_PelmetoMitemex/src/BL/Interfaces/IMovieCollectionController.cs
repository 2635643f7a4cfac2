/*
 * Combines wishlist and watched taps with navigation to a movie detail, flagged as discover or
 * not.
 */
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IMovieCollectionController : IAddMovieToWishlist, IAddMovieToWatchList
    {
        void GoToMovieDetail(BaseCollectionVO movie, bool discover);
    }
}
