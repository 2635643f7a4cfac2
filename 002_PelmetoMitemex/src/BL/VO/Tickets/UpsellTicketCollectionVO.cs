/*
 * Collection entry for buying tickets that always reports BUY_TICKET. One constructor builds it
 * from a chosen cinema and date with a buy label; the other from an UpsellRelatedSO, filling movie
 * id and event data but leaving the cinema and date titles without text.
 */
using System;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.SO;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class UpsellTicketCollectionVO : BaseCollectionVO
    {
        public UpsellTicketCollectionVO(int position, string title, string imageUrl, DropdownOptionVO cinemaTitle, DropdownOptionVO dateTitle, string buyLabel)
            : base(position, title, imageUrl, false, false, false)
        {
             BuyTicketsText = buyLabel;
            // Only the cinema title marks favourites, with "a"; the date title never gets a
            // special character. Titles are used as given, not upper-cased, and cinemaTitle and
            // dateTitle must be non-null.
            var specialCharacter = "";
            if (cinemaTitle.IsFavorite)
            { 
                specialCharacter = "a";
            }

            CinemaTitle = new TicketTitleVO { Title = cinemaTitle.Title, Type = Enum.TicketTitleTypeEnum.MEDIUM, SpecialCharacter = specialCharacter };
            DateTitle = new TicketTitleVO { Title = dateTitle.Title, Type = Enum.TicketTitleTypeEnum.MEDIUM, SpecialCharacter = "" };
        }

        public UpsellTicketCollectionVO(int position, UpsellRelatedSO relatedSO) : base(position, relatedSO.title, relatedSO.poster, false, false, false)
        {
            // The verbatim @event name is needed because event is a C# keyword. BuyTicketsText
            // stays null on this path.
            MovieId = relatedSO.mid.ToString();
            IsEvent = relatedSO.@event;
            EventTitle = relatedSO.event_title;
            CinemaTitle = new TicketTitleVO { Type = Enum.TicketTitleTypeEnum.MEDIUM };
            DateTitle = new TicketTitleVO { Type = Enum.TicketTitleTypeEnum.MEDIUM, SpecialCharacter = "" };
        }

        public string BuyTicketsText { get; set; }

        public TicketTitleVO CinemaTitle { get; private set; }

        public TicketTitleVO DateTitle { get; private set; }

        public string MovieId { get; set; }

        public bool IsEvent { get; set; }

        public string EventTitle { get; set; }

        public override CollectionType Type
        {
            get
            {
                return CollectionType.BUY_TICKET;
            }
        }
    }
}
