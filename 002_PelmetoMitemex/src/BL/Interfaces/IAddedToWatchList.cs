/*
 * Flag for items that record whether they are on the watched list.
 */
namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IAddedToWatchList
    {
        bool AddedToWatchedList { get; set; }
    }
}
