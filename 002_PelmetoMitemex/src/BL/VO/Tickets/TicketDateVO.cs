/*
 * Wraps a date and formats it three ways: upper-cased weekday name and day/month/year text in the
 * current culture, where '/' becomes the culture's date separator, and a fixed year-month-day
 * string.
 */
using System;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class TicketDateVO
    {
        public TicketDateVO(DateTime date)
        {
            Date = date;
        }

        public string Day
        {
            get
            {
                return Date.ToString("dddd").ToUpper();
            }
        }

        public string FormattedDate
        {
            get
            {
                return Date.ToString("dd/MM/yyyy");
            }
        }

        public string ServiceDate
        {
            get
            {
                return Date.ToString("yyyy-MM-dd");
            }
        }

        public DateTime Date { get; private set; } 
    }
}
