/*
 * Shapes ticket-flow data for the UI: it builds dropdown option lists for theaters, movies and
 * days, and parses JSON for the ticket matrix, the user's cards and tickets, and upsell offers.
 * Every dropdown list starts with the placeholder from createEmptyOption at Position 0, followed
 * by items numbered from 1 in input order. The JSON methods bind to the Raw* classes with
 * Json.NET, wrap each entry in a VO, and catch and log failures, returning whatever was collected
 * before the error. The dropdown builders have no catch, so bad input throws to the caller.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.BL.VO.Tickets;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Pelmeto.Mitemex.BL.Factory
{
    public static class TicketsFactory
    {
        #region dropdown handler

        /// <summary>
        /// A theater is flagged favorite when its TheaterId equals favoriteTheaterId by ordinal
        /// string comparison, and its background image becomes the option image.
        /// </summary>
        public static IList<DropdownOptionVO> FormatTheaters(IEnumerable<TheaterVO> theaters, string defaultValue, string favoriteTheaterId)
        {
            IList<DropdownOptionVO> outputList = new List<DropdownOptionVO>();
            outputList.Add(createEmptyOption(defaultValue));
            int itemIndex = 1;
            foreach (TheaterVO theater in theaters)
            {
                outputList.Add(new DropdownOptionVO() { Id = theater.TheaterId, IsFavorite = favoriteTheaterId == theater.TheaterId, Title = theater.Title, Position = itemIndex, ImageUrl = theater.BackgroundImage });
                itemIndex++;
            }
            return outputList;
        }

        public static IList<DropdownOptionVO> FormatMovies(IEnumerable<BaseMovieVO> movies, string defaultValue)
        {
            IList<DropdownOptionVO> outputList = new List<DropdownOptionVO>();
            outputList.Add(createEmptyOption(defaultValue));
            // Counting starts at 1, as the placeholder holds Position 0,
            // like theaters and days.
            int itemIndex = 1;
            foreach (BaseMovieVO movie in movies)
            {
                string theaterTitle = movie.Title;

                // The movie title and thumbnail feed the option, and no movie is marked favorite.
                outputList.Add(new DropdownOptionVO() { Id = movie.MovieId, IsFavorite = false, Title = theaterTitle, Position = itemIndex, ImageUrl = movie.ThumbImageUrl });
                itemIndex++;
            }
            return outputList;
        }
        public static IList<DropdownOptionVO> FormatDays(IEnumerable<string> dates, string defaultValue, string todayValue, string tomorrowValue)
        {
            IList<DropdownOptionVO> returnVal = new List<DropdownOptionVO>();
            returnVal.Add(createEmptyOption(defaultValue));
            int itemIndex = 1;
            foreach (string date in dates)
            {
                // Null or empty strings are skipped without using up a position, so positions stay
                // consecutive.
                if (!string.IsNullOrEmpty(date))
                {
                    // Each date must be exactly yyyy-MM-dd or ParseExact throws a FormatException
                    // out of the method. With a null provider the current culture is used, and
                    // that culture also names the weekday below.
                    DateTime dateParsed = DateTime.ParseExact(date, "yyyy-MM-dd", null);
                    string theaterTitle = dateParsed.ToString("dddd");
                    // The comparison uses the local current day: that day shows todayValue, the
                    // next day shows tomorrowValue, and any other day shows the weekday name. The
                    // date formatted with dd/MM/yyyy follows after a space in every case, and the
                    // raw input string stays the Id.
                    if (dateParsed.Date == DateTime.Now.Date)
                    {
                        theaterTitle = todayValue;
                    }
                    else if (dateParsed.Date == DateTime.Now.AddDays(1).Date)
                    {
                        theaterTitle = tomorrowValue;
                    }
                    returnVal.Add(new DropdownOptionVO() { Id = date, IsFavorite = false, Title = theaterTitle + dateParsed.ToString(" dd/MM/yyyy"), Position = itemIndex });
                    itemIndex++;
                }
            }
            return returnVal;
        }
        #endregion

        /// <summary>
        /// Formats the tickets matrix
        /// </summary>
        /// <param name="json">The Json String</param>
        public static IList<MovieMatrixVO> FormatTicketsMatrix(string json)
        {
            IList<MovieMatrixVO> ticketMatrixList = new List<MovieMatrixVO>();
            // A null or unparseable json is caught here and yields an empty list.
            try
            {
                RawTicketMatrixObject jsonObject = JsonConvert.DeserializeObject<RawTicketMatrixObject>(json);
                if (jsonObject.movies != null)
                {
                    foreach (BaseTicketMatrixSO movieDates in jsonObject.movies)
                    {
                        try
                        {
                            // Movies without a dates object are skipped. Each movie has its own
                            // try, so one failing movie is logged and the others are still added.
                            if (movieDates.dates != null)
                            {
                                MovieMatrixVO returnVal = new MovieMatrixVO(movieDates.mid);
                                ticketMatrixList.Add(FormatMovieDates(movieDates.dates, returnVal));
                            }
                        }
                        catch (Exception ex)
                        {
                            System.BzLogging.SendException(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.BzLogging.SendException(ex);
            }
            return ticketMatrixList;
        }

        /// <summary>
        /// Fills returnVal.TheatersMatchingDate with one entry per date key of the dates object,
        /// mapping the date to its list of theater ids, and returns the same instance.
        /// </summary>
        public static MovieMatrixVO FormatMovieDates(JContainer dates, MovieMatrixVO returnVal)
        {
            if (dates != null)
            {
                try
                {
                    foreach (JToken movieDate in dates)
                    {
                        try
                        {
                            // The token's Path serves as the date key and is then used to index
                            // back into dates. The entry's value is re-serialized and parsed as a
                            // list of strings, and a bad entry is logged and skipped while the
                            // rest continue.
                            if (!string.IsNullOrEmpty(movieDate.Path))
                            {
                                MovieProgrammationVO newDateItem = new MovieProgrammationVO() { Date = movieDate.Path };
                                newDateItem.RawTheaterIds = JsonConvert.DeserializeObject<List<string>>(dates[newDateItem.Date].ToString());

                                returnVal.TheatersMatchingDate.Add(newDateItem.Date, newDateItem.RawTheaterIds);
                            }
                        }
                        catch (Exception ex)
                        {
                            System.BzLogging.SendException(ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.BzLogging.SendException(ex);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// parses my cards of the user
        /// </summary>
        /// <param name="json">The Json string</param>
        public static ICollection<BaseMyTicketCardVO> ParseMyCards(string json)
        {
            ICollection<BaseMyTicketCardVO> returnlist = new List<BaseMyTicketCardVO>();
            try
            {
                RawUserCardObject cardData = JsonConvert.DeserializeObject<RawUserCardObject>(json);
                // A payload without a cards array throws here, and the catch then returns the
                // empty list.
                if (cardData != null && cardData.cards.Count > 0)
                {
                    foreach (MyCardSO card in cardData.cards)
                    {
                        returnlist.Add(new MyMitemexCardVO(card));
                    }
                }                
            }
            catch (Exception ex)
            {
                System.BzLogging.SendException(ex);
            }
            return returnlist;
        }


        /// <summary>
        /// Parses my tickets of the user
        /// </summary>
        /// <param name="json">The Json String</param>
        public static ICollection<BaseMyTicketCardVO> ParseMyTickets(string json)
        {
            ICollection<BaseMyTicketCardVO> returnlist = new List<BaseMyTicketCardVO>();
            try
            {
                RawUserTicketObject cardData = JsonConvert.DeserializeObject<RawUserTicketObject>(json);
                // This follows the same shape as ParseMyCards: a missing tickets array ends in the
                // catch with an empty list.
                if (cardData != null && cardData.tickets.Count > 0)
                {
                    foreach (MyTicketSO ticket in cardData.tickets)
                    {
                        returnlist.Add(new MyMitemexTicketVO(ticket));
                    }
                }                
            }
            catch (Exception ex)
            {
                System.BzLogging.SendException(ex);
            }
            return returnlist;
        }
                
        #region upsell        
        public static ICollection<UpsellTicketCollectionVO> FormatUpsell(string json)
        {
            ICollection<UpsellTicketCollectionVO> returnVal = new List<UpsellTicketCollectionVO>();
            try
            {
                RawUpsellObject juctionObjects = JsonConvert.DeserializeObject<RawUpsellObject>(json);
                // Flattens the related items of every upsell into one list with a running index
                // across groups, so two upsells with 2 and 3 related items give indexes 0 to 4. A
                // null related list stops the loop in the catch, keeping the items added so far.
                if (juctionObjects != null && juctionObjects.upsells.Count > 0)
                {
                    int itemCount = 0;
                    foreach (var item in juctionObjects.upsells)
	                {
                        foreach (var related in item.related)
                        {
                            returnVal.Add(new UpsellTicketCollectionVO(itemCount, related));
                            itemCount++;
                        }
	                }

                }
            }
            catch (Exception ex)
            {
                System.BzLogging.SendException(ex);
            }
            return returnVal;
        }
        #endregion

        #region private functions

        /// <summary>
        /// Placeholder option with an empty Id and Position 0 that heads every dropdown list,
        /// titled with the caller's default text.
        /// </summary>
        private static DropdownOptionVO createEmptyOption(string defaultValue)
        {
            return new DropdownOptionVO() { Id = "", IsFavorite = false, Title = defaultValue, Position = 0, ImageUrl = "" };
        }

        #endregion

        #region internal classes

        /// <summary>
        /// Binds the matrix response; each movie carries its mid and a raw dates object keyed by
        /// date.
        /// </summary>
        internal class RawTicketMatrixObject
        {
            public int timestamp
            {
                get;
                set;
            }

            public IEnumerable<BaseTicketMatrixSO> movies
            {
                get;
                set;
            }
        }

        internal class RawUserCardObject
        {
            public int timestamp
            {
                get;
                set;
            }

            public ICollection<MyCardSO> cards
            {
                get;
                set;
            }
        }

        internal class RawUserTicketObject
        {
            public int timestamp
            {
                get;
                set;
            }
            public ICollection<MyTicketSO> tickets { get; set; }
        }

        internal class RawUpsellObject
        {
            public int timestamp { get; set; }
            public ICollection<UpsellSO> upsells { get; set; }
        }
        #endregion
    }
}
