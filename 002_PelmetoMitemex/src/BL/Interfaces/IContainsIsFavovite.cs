/*
 * Items carrying a settable favorite flag.
 */
namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IContainsIsFavovite
    {
        bool IsFavorite { get; set; }
    }
}
