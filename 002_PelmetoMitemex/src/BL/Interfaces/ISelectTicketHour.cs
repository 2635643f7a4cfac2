/*
 * Receives a chosen program id with its CinemaHallForTicketVO; continueWithSelectedTicket defaults
 * to true.
 */
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ISelectTicketHour
    {
        void SelectTicketHour(string programId, CinemaHallForTicketVO cinemaHall, bool continueWithSelectedTicket = true);
    }
}
