/*
 * Ticket screen kinds; MOVIE is 0 and so is the default, and TICKET is 1.
 */
namespace Pelmeto.Mitemex.BL.Enum
{
    public enum TicketScreenTypeEnum
    {
        TICKET = 1,
        MOVIE = 0
    }
}
