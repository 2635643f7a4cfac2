/*
 * Items that carry an id and a settable liked flag.
 */
namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ICanBeLiked
    {
        bool Liked { get; set; }
        int Id { get; set; }
    }
}
