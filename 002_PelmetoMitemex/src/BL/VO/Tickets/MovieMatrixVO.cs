using System.Collections.Generic;
using System.Linq;

namespace Pelmeto.Mitemex.BL.VO.Tickets
{
    public class MovieMatrixVO
    {
        public MovieMatrixVO(string movieId)
        {
            MovieId = movieId;
            // Starts empty; callers fill it with date keys mapped to theater id collections.
            TheatersMatchingDate = new Dictionary<string, ICollection<string>>();
        }

        /// <summary>
        /// MovieId
        /// </summary>
        public string MovieId { get; private set; }

        /// <summary>
        /// Dictionary that holds date(key) and list of theater id's
        /// </summary>
        public IDictionary<string, ICollection<string>> TheatersMatchingDate { get; private set; }

        /// <summary>
        /// Collects avaliable dates
        /// </summary>
        public ICollection<string> Dates
        {
            // The key collection is a live view, so dates added to the dictionary later show up
            // here too.
            get
            {
                return TheatersMatchingDate.Keys;
            }
        }

        /// <summary>
        /// Collects all theaters in which movie is shown
        /// </summary>
        public ICollection<string> MovieTheaters
        {
            get
            {
                ICollection<string> allTheatersMatchingMovie = new List<string>();
                if (TheatersMatchingDate != null)
                {
                    foreach (var it in TheatersMatchingDate)
                    {
                        // Each pass builds a new list, so duplicates across dates pile up until
                        // the Distinct below.
                        allTheatersMatchingMovie = allTheatersMatchingMovie.Concat(it.Value).ToList();
                    }
                }

                // A theater showing the movie on several dates is listed only once.
                return allTheatersMatchingMovie.Distinct().ToList();
            }
        }

        #region Methods

        /// <summary>
        /// Collects dates matching the given theaterId
        /// </summary>
        /// <param name="theater">theater id</param>
        /// <returns></returns>
        public ICollection<string> CollectDatesMatchingTheater(string theater)
        {
            ICollection<string> matchingDates = new List<string>();
            foreach (var it in TheatersMatchingDate)
            {
                // Runs one Contains per date, so cost grows with dates times theaters.
                if (it.Value.Contains(theater))
                {
                    matchingDates.Add(it.Key);
                }
            }
            return matchingDates;
        }

        /// <summary>
        /// Collects all theaters matching a given date
        /// </summary>
        /// <param name="date">Date in notation (yyyy-MM-dd)</param>
        /// <returns></returns>
        public ICollection<string> CollectTheatersMatchingDate(string date)
        {
            // An unknown date gives a new empty list instead of throwing a KeyNotFoundException.
            if (!TheatersMatchingDate.ContainsKey(date))
            {
                ICollection<string> emptyList = new List<string>();
                return emptyList;
            }
            // Returns the stored collection itself, so changes to it by the caller change this
            // matrix.
            return TheatersMatchingDate[date];
        }

        /// <summary>
        /// Does the movie play on this day in any theater?
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool MoviePlaysOnThisDate(string date)
        {
            // A date key with an empty theater collection still counts as playing.
            if (TheatersMatchingDate.ContainsKey(date))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does the movie play in this theater?
        /// </summary>
        /// <param name="theaterId"></param>
        /// <returns></returns>
        public bool MoviePlaysInThisTheater(string theaterId)
        {
            foreach (var it in TheatersMatchingDate)
            {
                if (it.Value.Contains(theaterId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Does the movie play on this date in this theater?
        /// </summary>
        /// <param name="theaterId"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public bool MoviePlaysInTheaterThisDate(string theaterId, string date)
        {
            // The ContainsKey check comes first so the indexer never throws on a missing date.
            if (TheatersMatchingDate.ContainsKey(date) && TheatersMatchingDate[date].Contains(theaterId))
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
