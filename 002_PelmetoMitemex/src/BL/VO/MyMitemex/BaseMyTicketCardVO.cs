/*
 * Holds the shared data of a purchased ticket or card: id, title, barcode, purchase and expiry
 * dates, and a title wrapper. Subclasses pass the barcode flag to this constructor and set the
 * dates and ticket count in their own constructors. They then fill TitleWrapper through the
 * abstract formatTicketTitleWrapperVO hook. The formatted properties build display strings from
 * those values each time they are read.
 */
using System;
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.BL.VO.MyMitemex
{
    public abstract class BaseMyTicketCardVO
    {
        public BaseMyTicketCardVO(int id, string title, string barcode,bool generateData=false)
        {
            Id = id;
            Title = title;
            BarcodeNumber = barcode;
            // Created here, before any subclass constructor body runs, so a subclass can add title
            // lines to it from its own constructor.
            TitleWrapper = new TicketTitleWrapperVO();
            // In the shown subclasses, tickets pass true and cards pass false.
            HasBarcodeImage = generateData;
        }

        public TicketTitleWrapperVO TitleWrapper { get; protected set; }


        public int Id { get; private set; }

        public string Title { get; private set; }
        /// <summary>
        /// Set by tickets to their amount; cards leave it at 0.
        /// </summary>
        public int NumberOfTickets { get; protected set; }
        public string BarcodeNumber { get; private set; }

        public byte[] BarcodeData { get; set; }

        public bool HasBarcodeImage { get; private set; }

        public string FormattedPurchadedTime
        {
            get
            {
                // A date that was never assigned formats as 01-01-0001.
                return Purchased.ToString("dd-MM-yyyy");
            }
        }

        public string FormattedExpireTime
        {
            get
            {
                return Expires.ToString("dd-MM-yyyy");
            }
        }

        public string FormattedPrintName
        {
            get
            {
                return Title + " " + NumberOfTickets.ToString() + " Tickets";
            }
        }

        public DateTime Purchased { get; protected set; }

        public DateTime Expires { get; protected set; }

        /// <summary>
        /// override in subclasses to get the titlewrappervo to be filled in
        /// </summary>
        protected abstract void formatTicketTitleWrapperVO();

    }
}
