/*
 * Cell kinds for a ticket list; only a header kind exists.
 */
namespace Pelmeto.Mitemex.Adapters.RecyclerViews
{
    public enum TicketCellType
    {
        HEADER
    }
}
