/*
 * Showing time with its PrId and selected and sold-out flags; the isUnavailable argument is stored
 * as IsSoldout.
 */
using System.Collections.Generic;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class TicketHourVO
    {
        public TicketHourVO(string hour, string prid, bool isUnavailable, bool isSelected)
        {
            OriginalHour = hour;
            PrId = prid;
            IsSelected = isSelected;
            IsSoldout = isUnavailable;
        }

        public bool IsSelected { get; set; }

        public bool IsSoldout { get; set; }

        public string PrId { get; set; }

        public string Hour
        {
            get
            { 
                // An eight-character value is cut to its first five, so "20:30:00" becomes
                // "20:30"; other lengths are returned unchanged. OriginalHour must be non-null.
                if (OriginalHour.Length == 8)
                {
                    return OriginalHour.Remove(5);
                }
                return OriginalHour; 
            }
        }

        public string OriginalHour { get; set; }
    }
}
