/*
 * Callback contract receiving a clicked ticket's hour, passed as a string.
 */
namespace Pelmeto.Mitemex.Views.MovieDetail
{
    public interface ITicketClickedListener
    {
        void ticketClicked(string hour);
    }
}
