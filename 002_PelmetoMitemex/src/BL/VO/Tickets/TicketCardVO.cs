/*
 * Ticket selection card holding dropdown options; copying a card produces the next step, with
 * already chosen options locked and the title rebuilt from the selections. SelectableOptions and
 * HasSelectedAllOptions are derived from the options on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.VO.BaseVO;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class TicketCardVO : BaseStepVO
    {
        public TicketCardVO()
        {
            Options = new List<TicketOptionVO>();
            BackgroundImage = "http://media.example/cases/logo_blue_background.jpg";
        }

        /// <summary>
        /// The copy's Step is one higher and CanContinue is false. BackgroundImage isn't copied but
        /// set by the closing UpdateTitleWrapper call, which also replaces the copied titles.
        /// </summary>
        public TicketCardVO(TicketCardVO duplicate)
        {
            TitleWrapper = new TicketTitleWrapperVO(duplicate.TitleWrapper);
            Options = new List<TicketOptionVO>();

            foreach (var option in duplicate.Options)
            {
                var newOption = new TicketOptionVO(option);
                Options.Add(newOption);
            }

            Step = duplicate.Step + 1;
            CanContinue = false;

            UpdateTitleWrapper();
        }

        public IList<TicketOptionVO> Options { get; set; }

        public IList<TicketOptionVO> SelectableOptions 
        { 
            get 
            {
                return Options.Where(x => x.CanBeEdited).ToList();
            }
        }

        public bool HasSelectedAllOptions
        {
            get {
                // True for an empty option list, since All holds when there are no items.
                return Options.All(x => x.SelectedOption != null);
            }
        }

        /// <summary>
        /// Clears the title, then adds each selected option's upper-cased title with its TitleType,
        /// and "b" for favourites. The background falls back to the fixed default image; if several
        /// THEATER options are selected, the last one's image wins. Country images go to the
        /// wrapper.
        /// </summary>
        public override void UpdateTitleWrapper()
        {
            TitleWrapper.Title.Clear();
            TitleWrapper.BackgroundImage = "";
            BackgroundImage = "http://media.example/cases/logo_blue_background.jpg";

            foreach (var option in Options)
            {
                if (option.SelectedOption != null)
                {
                    var specialCharacter = "";
                    if (option.SelectedOption.IsFavorite)
                    { 
                        specialCharacter = "b";
                    }
                    TitleWrapper.Title.Add(new TicketTitleVO { Title = option.SelectedOption.Title.ToUpper(), Type = option.TitleType, SpecialCharacter = specialCharacter });

                    if (option.Type == Enum.DropdownTypeEnum.THEATER)
                    {
                        BackgroundImage = option.SelectedOption.ImageUrl;
                    }
                    if (option.Type == Enum.DropdownTypeEnum.COUNTRY)
                    {
                        TitleWrapper.BackgroundImage = option.SelectedOption.ImageUrl;
                    }
                }
            }
        }
    }
}
