/*
 * Dropdown question in a ticket card: its type, question text, choices, selection and default,
 * plus an editable flag. A new option starts editable; the copy constructor locks the copy once a
 * selection exists, and TitleType picks the title size from the type.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class TicketOptionVO
    {
        public TicketOptionVO(DropdownTypeEnum type, string question)
        {
            Type = type;
            Question = question;
            CanBeEdited = true;
        }

        public TicketOptionVO(TicketOptionVO option)
        {
            Type = option.Type;
            Question = option.Question;
            // A new list holding the same DropdownOptionVO objects; the source's Options must be
            // non-null, since the List constructor rejects null.
            Options = new List<DropdownOptionVO>(option.Options);
            PlaceholderText = option.PlaceholderText;
            // The selection is duplicated rather than shared, so edits to the copy's selection
            // leave the source intact. DefaultValue and DefaultValueLabel are not carried over.
            SelectedOption = option.SelectedOption != null ? new DropdownOptionVO(option.SelectedOption) : null;
            CanBeEdited = true;

            if (SelectedOption != null)
            {
                CanBeEdited = false;
            }
        }

        public DropdownTypeEnum Type { get; set; }

        public string Question { get; set; }

        public IList<DropdownOptionVO> Options { get; set; }

        public string PlaceholderText { get; set; }

        public DropdownOptionVO SelectedOption { get; set; }

        public bool CanBeEdited { get; set; }

        public bool HasDefaultValue
        {
            get
            {
                return DefaultValue != null;
            }
        }

        public DropdownOptionVO DefaultValue { get; set; }

        public string DefaultValueLabel { get; set; }

        public TicketTitleTypeEnum TitleType 
        { 
            get
            {
                // COUNTRY gives BIG, DATE gives SMALL, every other type MEDIUM.
                switch (Type)
                { 
                    case DropdownTypeEnum.COUNTRY: return TicketTitleTypeEnum.BIG;
                    case DropdownTypeEnum.DATE: return TicketTitleTypeEnum.SMALL;
                    default: return TicketTitleTypeEnum.MEDIUM;
                }
            }
        }
    }
}
