/*
 * Builds a card value from loose values, from a service object or from a database row, parsing
 * dates with the invariant culture and keeping the card type and remaining count. Its
 * title-wrapper hook adds nothing, so TitleWrapper stays the empty wrapper made by the base class.
 */
using System;
using System.Globalization;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO.MyMitemex
{
    public class MyMitemexCardVO : BaseMyTicketCardVO
    {
        public MyMitemexCardVO(int id, string title, string barcode, string purchased, string expires, 
            string type, int remaining) : base(id, title, barcode,false)
        {
            // Expects a date-only string such as 2016-02-24; a string with a time part makes
            // ParseExact throw a FormatException.
            Purchased = DateTime.ParseExact(purchased, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            Expires = DateTime.ParseExact(expires, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            Type = type;
            Remaining = remaining;
        }

        public MyMitemexCardVO(MyCardSO card)
            : base(card.cid,card.cname,card.cnumber,false)
        {
            Purchased = DateTime.ParseExact(card.purchased, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            Expires = DateTime.ParseExact(card.expires, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            Type = card.type;
            Remaining = card.cremaining;
        }

        public MyMitemexCardVO(DBUserCard card) : base(card.Id,card.Title,card.BarcodeNumber,false)
        {
            // Database rows carry a time part, e.g. 2016-02-24 21:00:00, so this format differs
            // from the one used by the other two constructors.
            Purchased = DateTime.ParseExact(card.PurchasedDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            Expires = DateTime.ParseExact(card.ExpiredDate, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            Remaining = card.CardsRemaining;
            Type = card.Type;
        }

        // card type (member, flex, gold, platinum)
        public string Type { get; private set; }
        // unused cards
        public int Remaining { get; private set; }

        protected override void formatTicketTitleWrapperVO()
        {
        }
    }

}
