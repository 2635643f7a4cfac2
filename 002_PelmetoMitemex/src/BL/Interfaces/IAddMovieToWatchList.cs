/*
 * Callback for a tap that marks a movie, passed untyped, as watched.
 */
namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IAddMovieToWatchList
    {
        void TapWatchedMovie(object movie);
    }
}
