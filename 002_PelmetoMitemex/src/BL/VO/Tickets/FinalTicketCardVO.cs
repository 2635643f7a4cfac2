/*
 * Last ticket card, built from a filled TicketCardVO: it copies the title, background and options,
 * then holds the ticket groups for the chosen movie, theater and date. SetSelectedTicket marks one
 * showing hour across all groups and halls and enables continuing. UpdateSelectedMovieId swaps the
 * movie selection, drops loaded tickets and rebuilds the title.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;
using System.Linq;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class FinalTicketCardVO : BaseStepVO
    {
        public FinalTicketCardVO() 
        { 
        }

        /// <summary>
        /// Options are copied one by one, so each copy that has a selection is locked against
        /// editing and gets its own selection object. Tickets starts empty.
        /// </summary>
        public FinalTicketCardVO(TicketCardVO card, int step)
        {
            TitleWrapper = new TicketTitleWrapperVO(card.TitleWrapper);
            BackgroundImage = card.BackgroundImage;
            Options = new List<TicketOptionVO>();
            Step = step;
            Tickets = new List<TicketGroupVO>();

            foreach (var option in card.Options)
            {
                var newOption = new TicketOptionVO(option);
                Options.Add(newOption);
            }
        }

        public IList<TicketOptionVO> Options { get; set; }

        public IList<TicketGroupVO> Tickets { get; set; }

        public CinemaHallForTicketVO SelectedCinemaHall { get; private set; }

        public string SelectedMovieId
        {
            get
            {
                // Throws if no MOVIE option exists or it has no selection, since the lookup result
                // is dereferenced directly; the theater and date properties below behave the same.
                return Options.FirstOrDefault(x => x.Type == Enum.DropdownTypeEnum.MOVIE).SelectedOption.Id;
            }
        }

        public string SelectedTheaterId
        {
            get
            {
                return Options.FirstOrDefault(x => x.Type == Enum.DropdownTypeEnum.THEATER).SelectedOption.Id;
            }
        }

        public string SelectedDate
        {
            get
            {
                return Options.FirstOrDefault(x => x.Type == Enum.DropdownTypeEnum.DATE).SelectedOption.Id;
            }
        }

        public string SelectedTicketId { get; private set; }

        public TicketHourVO SelectedTicketHour { get; private set; }

        public void SetSelectedTicket(string prid, CinemaHallForTicketVO cinemaHall)
        {
            // First pass clears IsSelected on every hour in every hall; ToList makes the Select
            // run at once, so the flags are reset before the search below.
            foreach (var ticketGroup in Tickets)
            { 
                foreach (var hall in ticketGroup.CinemaHalls)
                {
                    hall.Hours = hall.Hours.Select(c =>
                        {
                            c.IsSelected = false;
                            return c;
                        }).ToList();
                }
            }

            SelectedTicketHour = null;
            // Finds the first hour, in group then hall order, whose PrId equals prid. break only
            // leaves the hall loop, so the group loop needs its own check.
            foreach (var ticketGroup in Tickets)
            { 
                foreach (var hall in ticketGroup.CinemaHalls)
                {
                    SelectedTicketHour = hall.Hours.FirstOrDefault(x => x.PrId == prid);
                    if (SelectedTicketHour != null)
                    {
                        SelectedCinemaHall = hall;
                        break;
                    }
                }

                if (SelectedTicketHour != null)
                {
                    break;
                }
            }

            // If nothing matches, SelectedCinemaHall, SelectedTicketId and CanContinue keep their
            // previous values while every hour is already unselected.
            if (SelectedTicketHour != null)
            {
                if (SelectedTicketHour != null)
                {
                    SelectedTicketHour.IsSelected = true;
                }
                SelectedTicketId = SelectedTicketHour.PrId;

                CanContinue = true;
            }
        }

        public void UpdateSelectedMovieId(string movieId, string title, string imageUrl)
        {
            // Without a MOVIE option nothing changes. Otherwise the selection is edited in place,
            // so its SelectedOption must be non-null; tickets are emptied and CanContinue cleared,
            // so tickets must be loaded again before continuing.
            var selectedMovie = Options.FirstOrDefault(x => x.Type == Enum.DropdownTypeEnum.MOVIE);

            if (selectedMovie != null)
            {
                selectedMovie.SelectedOption.Id = movieId;
                selectedMovie.SelectedOption.Title = title;
                selectedMovie.SelectedOption.ImageUrl = imageUrl;
                Tickets = new List<TicketGroupVO>();
                CanContinue = false;
                UpdateTitleWrapper();
            }
        }

        /// <summary>
        /// Rebuilds the title in option order from each option that has a selection, using the
        /// upper-cased title, the option's TitleType and "a" for favourites. The theater's image
        /// becomes the card background and the country's image the wrapper background; both start
        /// empty. Selection titles must be non-null for ToUpper.
        /// </summary>
        public override void UpdateTitleWrapper()
        {
            TitleWrapper.Title.Clear();
            TitleWrapper.BackgroundImage = "";
            BackgroundImage = "";

            foreach (var option in Options)
            {
                if (option.SelectedOption != null)
                {
                    var specialCharacter = "";
                    if (option.SelectedOption.IsFavorite)
                    { 
                        specialCharacter = "a";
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
