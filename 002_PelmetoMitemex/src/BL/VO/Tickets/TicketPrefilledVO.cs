namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    /// <summary>
    /// Necessary data for making a ticket from a trailer
    /// </summary>
    public class TicketPrefilledVO
    {
        /// <summary>
        /// All fields start null and are set through the property setters.
        /// </summary>
        public TicketPrefilledVO()
        { }

        public string MovieId { get; set; }

        public string TheaterId { get; set; }

        public string dateId { get; set; }

        public string fullSelectedHourId { get; set; }
    }
}
