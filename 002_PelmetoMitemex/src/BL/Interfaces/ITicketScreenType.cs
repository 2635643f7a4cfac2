/*
 * Read-only screen type and sort title of a ticket list entry.
 */
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ITicketScreenType
    {
        TicketScreenTypeEnum Type { get; }
        string SortTitle { get; }
    }
}
