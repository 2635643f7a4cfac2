/*
 * Callback for a tap that adds an untyped movie object to the wishlist.
 */
namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IAddMovieToWishlist
    {
        void TapAddMovieToWishlist(object movie);
    }
}
