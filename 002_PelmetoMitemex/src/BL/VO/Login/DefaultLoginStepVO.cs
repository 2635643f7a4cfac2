/*
 * Login step built around one dropdown option; it starts with an empty title wrapper and derives
 * its card type from the option's dropdown type.
 */
using System;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Tickets;

namespace Pelmeto.Mitemex.BL.VO.Login
{
    public class DefaultLoginStepVO : BaseLoginStepVO
    {
        public DefaultLoginStepVO(int step) : base(step)
        {
            TitleWrapper = new TicketTitleWrapperVO();
            // TitleWrapper must be assigned first, because UpdateTitleWrapper clears its Title
            // list.
            UpdateTitleWrapper();
        }

        public TicketOptionVO Option { get; set; }

        /// <summary>
        /// Leaves the title empty and restores the fixed background on every call.
        /// </summary>
        public override void UpdateTitleWrapper()
        {
            TitleWrapper.Title.Clear();
            BackgroundImage = "http://media.example/cases/logo_blue_background.jpg";
        }

        public override LoginCardEnum CardType
        {
            get
            {
                // Option must be set before this is read. COUNTRY, LANGUAGE and THEATER map to
                // their selection cards; any other type yields UNKNOWN.
                if (Option.Type == DropdownTypeEnum.COUNTRY)
                {
                    return LoginCardEnum.SELECT_COUNTRY;
                }
                if (Option.Type == DropdownTypeEnum.LANGUAGE)
                {
                    return LoginCardEnum.SELECT_LANGUAGE;
                }
                if (Option.Type == DropdownTypeEnum.THEATER)
                {
                    return LoginCardEnum.SELECT_THEATER;
                }


                return LoginCardEnum.UNKNOWN;
            }        
        }
    }
}
