/*
 * Exposes the selected ticket date and theater as read-only properties; through this interface
 * they change only via ChangeTicketDate and ChangeTicketTheater.
 */
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ITheaterDatePicker
    {
        TicketDateVO SelectedDate { get; }
        TheaterCollectionVO SelectedTheater { get; }

        void ChangeTicketDate(TicketDateVO date);
        void ChangeTicketTheater(TheaterCollectionVO theater);
    }
}
