/*
 * Title fragment with size type, text, optional special character and a position. Neither
 * constructor sets Position, so it stays 0 until assigned; HasSpecialCharacter is false for null
 * or empty.
 */
using System;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class TicketTitleVO
    {
        public TicketTitleVO()
        { }

        public TicketTitleVO(TicketTitleTypeEnum type, string specialCharacter, string title)
        {
            Type = type;
            SpecialCharacter = specialCharacter;
            Title = title;
        }

        public int Position { get; set; }

        public TicketTitleTypeEnum Type { get; set; }

        public string Title { get; set; }

        public bool HasSpecialCharacter
        {
            get
            {
                return !string.IsNullOrEmpty(SpecialCharacter);
            }
        }

        public string SpecialCharacter { get; set; }
    }
}
