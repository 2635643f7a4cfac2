/*
 * Converts JSON from the server into view objects for movie lists, movie details, top-10 lists and
 * ticket screens, and turns movies, genres, countries and people into indexed collection items.
 * Each parser deserializes into one of the nested Raw* shapes, then wraps each service object in a
 * view object. Exceptions are logged through BzLogging, and the method returns whatever it has
 * built so far. Show dates arrive as a JContainer keyed by date, and FormatMovieDates(JContainer)
 * turns them into MovieProgrammationVO entries. formatTicketGroup then groups each date's
 * performances by format, subtitle, version and variant, and then by hall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.Repositories;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Pelmeto.Mitemex.BL.VO.Marker;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.Interfaces;

namespace Pelmeto.Mitemex.BL.Factory
{
    public static class MovieFactory
    {
        /// <summary>
        /// Shape of a movie-list response; property names follow the JSON keys so Json.NET can bind
        /// them.
        /// </summary>
        internal class RawMovieObject
        {
            public int timestamp { get; set; }
            public IEnumerable<BaseMovieSO> movies { get; set; }
            public MovieMarkersSO movie_markers { get; set; }
        }

        /// <summary>
        /// Shape of a full-movie response; only the first entry of movies is ever read.
        /// </summary>
        internal class RawFullMovieObject
        {
            public int timestamp { get; set; }
            public IList<FullMovieSO> movies { get; set; }
        }

        internal class RawTop10Object
        {
            public int timestamp { get; set; }
            public IEnumerable<Top10SO> top10 { get; set; }
        }

        /// <summary>
        /// Value type of the variants dictionary, whose keys are compared with
        /// TicketGroupVO.Variant when tickets are split per variant.
        /// </summary>
        public class MovieVariants
        {
           public string title { get; set; }
           public string poster { get; set; }

            public override string ToString()
            {
                return string.Format("[MovieVariants: title={0}, poster={1}]", title, poster);
            }
        }

        /// <summary>
        /// Out values are set to 0 and null first, so a failed parse still leaves the caller with
        /// defaults. A null movies list or a throwing constructor jumps to the outer catch and
        /// keeps the movies added so far. Because timestamp is assigned last, it stays 0 after any
        /// such failure.
        /// </summary>
        public static IEnumerable<BaseMovieVO> FormatBaseMovies(string json, out int timestamp, out MovieMarkersVO movieMarkersVO ) 
        {
            timestamp = 0;
            List<BaseMovieVO> collection = new List<BaseMovieVO>();
            movieMarkersVO = null;
            try 
            {
                var moviesJSON = JsonConvert.DeserializeObject<RawMovieObject>(json);

                foreach (var m in moviesJSON.movies)
                {
                    var movieVO = new BaseMovieVO(m);
                    if (m.dates != null) 
                    {
                        movieVO.Dates = FormatMovieDates(m.dates);
                    }
                    collection.Add(movieVO);
                }

                // A separate try so that a bad markers block is only logged, and the movies and
                // timestamp are still returned.
                try {

                    if (moviesJSON.movie_markers != null)
                    {
                        movieMarkersVO = new MovieMarkersVO(moviesJSON.movie_markers);
                    }
                } 
                catch (Exception ex)
                {
                    BzLogging.SendException(ex, "");
                }

                timestamp = moviesJSON.timestamp;
            }
            catch (Exception ex)
            {
                BzLogging.SendException(ex, "");
            }
            return collection;
        }

        /// <summary>
        /// Each item's index is collection.Count, the position it will take, so a skipped item
        /// leaves no gap. MovieId is parsed as an int for the watched and favorite lookups. A
        /// non-numeric id throws, is caught per item, and drops only that movie.
        /// </summary>
        public static IEnumerable<BaseCollectionVO> GenerateBaseCollectionVO(IEnumerable<BaseMovieVO> baseMovies, IEnumerable<int> watchedMovieIds, IEnumerable<int> favoriteMovieIds, bool showAdditionalInfo = false)
        {
            var collection = new List<BaseCollectionVO>(baseMovies.Count());

            foreach (var m in baseMovies)
            {
                try
                {
                    var isWatched = watchedMovieIds.Contains(int.Parse(m.MovieId));
                    var isFavorite = favoriteMovieIds.Contains(int.Parse(m.MovieId));
                    BaseCollectionVO collectionVO;
                    // Events carry their event title and release date, while plain movies do not.
                    if (m.IsEvent) {
                        collectionVO = new EventCollectionVO(m.MovieId, m.EventTitle, collection.Count, m.Title, m.ThumbImageUrl, showAdditionalInfo, m.ReleaseDate, isWatched, isFavorite);

                    } else {
                        collectionVO = new MovieCollectionVO(m.MovieId, collection.Count, m.Title, m.ThumbImageUrl, showAdditionalInfo, isWatched, isFavorite);
                    }

                    collection.Add(collectionVO);
                }
                catch (Exception ex)
                {
                    BzLogging.SendException(ex,"");
                }

            }
            return collection;
        }

        /// <summary>
        /// The index counts every genre in input order, starting at 0.
        /// </summary>
        public static IEnumerable<BaseCollectionVO> GenerateBaseCollectionVO(IEnumerable<GenreVO> genres, bool showAdditionalInfo = false)
        {
            var collection = new List<BaseCollectionVO>(genres.Count());

            int idx = 0;
            foreach (var m in genres)
            {
                collection.Add(new VO.Discover.GenresCollectionVO(idx, m, showAdditionalInfo));
                idx++;
            }
            return collection;
        }

        /// <summary>
        /// Country items are always built with additional info turned off.
        /// </summary>
        public static IEnumerable<BaseCollectionVO> GenerateBaseCollectionVO(IEnumerable<CountryVO> countries)
        {
            var collection = new List<BaseCollectionVO>();

            int idx = 0;
            foreach (var m in countries)
            {
                collection.Add(new VO.Discover.CountryCollectionVO(idx, m, false));
                idx++;
            }
            return collection;
        }

        public static IEnumerable<BaseCollectionVO> GenerateBaseCollectionVO(IEnumerable<BaseActorDirectorVO> peopleList, VO.Discover.ActorDirectorCollectionVO.ActorDirectorSubType subType, bool showAdditionalInfo = false)
        {
            var collection = new List<BaseCollectionVO>();

            int idx = 0;
            foreach (var m in peopleList)
            {
                collection.Add(new VO.Discover.ActorDirectorCollectionVO(m, idx, showAdditionalInfo, subType));
                idx++;
            }
            return collection;
        }

		/// <summary>
		/// Returns null when parsing fails or the response has no movies; only the first movie is
		/// used, and its Updated value comes from the response timestamp.
		/// </summary>
		public static MovieDetailVO FormatMovieDetail(string json, bool mustShowAdditionalInfo)
		{
			MovieDetailVO movieVO = null;

            // Keys that begin with a digit are renamed so they can bind to members named p360 and
            // p480, since a C# identifier cannot start with a digit.
            json = json.Replace("\"360p\"", "\"p360\"").Replace("\"480p\"", "\"p480\"");
			try
			{
				var movieJSON = JsonConvert.DeserializeObject<RawFullMovieObject>(json);

                if (movieJSON.movies != null && movieJSON.movies.Count > 0) {

                    movieVO = new MovieDetailVO(movieJSON.movies[0], mustShowAdditionalInfo);
                    movieVO.Updated = movieJSON.timestamp;
                }
			}
			catch (Exception ex)
			{
                BzLogging.SendException(ex,"");
			}
			return movieVO;
		}

		public static List<int> FormatMovieDetailRatings(string json)
		{
			return null;
		}

		/// <summary>
		/// Keeps at most 10 reviews in total, critics first, so users only fill the slots that
		/// remain. For example, 7 critics and 5 users give all 7 critics plus the first 3 users.
		/// Both loops still run to the end but add nothing once the cap is reached.
		/// </summary>
		public static IList<ReviewVO> FormatReviews(IList<ReviewsSO> critics, IList<ReviewsSO> users)
		{
            IList<ReviewVO> collection = new List<ReviewVO>();
            if (critics != null)
            {
                foreach (var m in critics)
                {
                    if (collection.Count < 10) {
						collection.Add(new ReviewVO(m, true));
					}
                }
            }
            if (users != null) {
				foreach (var m in users)
				{
					if (collection.Count < 10) {
						collection.Add(new ReviewVO(m, false));
					}
				}
            }
			return collection;
		}

        /// <summary>
        /// Trailers are placed before stills, each in its input order.
        /// </summary>
        public static IEnumerable<BaseMediaVO> FormatMedia(IList<string> stills, List<TrailerSO> trailer)
		{
            IList<BaseMediaVO> collection = new List<BaseMediaVO>();
            if (trailer != null) {
				foreach (var m in trailer)
				{
                    collection.Add(new VO.Media.VideoMediaVO(m));
				}
			}
            if (stills != null) {
				foreach (var m in stills)
				{
                    collection.Add(new VO.Media.ImageMediaVO(m));
				}
            }

			return collection;
		}

        /// <summary>
        /// Reads dates only from the first movie, and returns an empty list rather than null when
        /// there are none or parsing fails.
        /// </summary>
        public static IList<MovieProgrammationVO> FormatMovieDates(string json)
        {
            try
            {
                var movieJSON = JsonConvert.DeserializeObject<RawFullMovieObject>(json);

                if (movieJSON.movies != null && movieJSON.movies.Count > 0 && movieJSON.movies[0].dates != null) {
                    return FormatMovieDates(movieJSON.movies[0].dates);
                }
            }
            catch (Exception ex)
            {
                BzLogging.SendException(ex, "");
            }
            return new List<MovieProgrammationVO>();
        }

        /// <summary>
        /// Builds one flat list in which each movie header (a MovieDetailVO) is followed by its
        /// TicketGroupVO entries. Only the first programmed date of each movie is used. One
        /// GeneralRepository is shared by every formatTicketGroup call for the label lookups.
        /// </summary>
        public static IList<ITicketScreenType> FormatMovieDates(string json, MovieRepository movieRepo, string subtitleLabel)
        {
            // Variables
            GeneralRepository systemRepository = new GeneralRepository();
            List<ITicketScreenType> screens = new List<ITicketScreenType>();

            // If no json or empty, return empty list.
            try {
                var moviesJSON = JsonConvert.DeserializeObject<RawMovieObject>(json);

                foreach (var m in moviesJSON.movies)
                {
                    if (m.dates != null) 
                    {
                        // Get movie dates, and screens
                        MovieProgrammationVO dateVO = FormatMovieDates(m.dates).FirstOrDefault();

                        if (dateVO != null)
                        {
                            // Starts empty, so a movie without variant data takes the
                            // single-header branch below.
                            var variants = new Dictionary<string,MovieVariants>();

                            // Simple movies contain additional info, with variant type
                            if (m.variants != null && m.variants is Newtonsoft.Json.Linq.JContainer)
                            {
                                // The JContainer is written back to text and read again as a typed
                                // dictionary of variant key to title and poster.
                                variants = JsonConvert.DeserializeObject<Dictionary<string,MovieVariants>>(m.variants.ToString());
                            }

                            var countryData = movieRepo.GetCountryMatchingMovie(m.mid);
                            var rating = movieRepo.GetMatchingRatings(m.mid);

                            // If more than 1 title, and same type, else don't show the title at all.
                            if (variants.Any() && variants.Count > 1 && variants.Values.Where(x => x.title == variants.Values.ElementAt(0).title).Count() == 1)
                            {
                                foreach (var pair in variants)
                                {
                                    // A fresh detail object per variant, so each header carries
                                    // its own title, poster and sort title.
                                    MovieDetailVO baseMovieInTicket = new MovieDetailVO(movieRepo.GetBaseMovie(m.mid), false);
                                    baseMovieInTicket.Country = countryData;
                                    baseMovieInTicket.Ratings = rating;
                                    baseMovieInTicket.UnformattedTitle = pair.Value.title;
                                    baseMovieInTicket.RawThumbUrl = pair.Value.poster;
                                    // The same SortTitle is passed to the ticket groups, which
                                    // keeps a header and its groups together when sorted.
                                    baseMovieInTicket.SortTitle = baseMovieInTicket.Title + "_" + pair.Key;

                                    // Get the matching groups for this variant
                                    IList<TicketGroupVO> ticketPerScreenType = formatTicketGroup(dateVO, systemRepository, subtitleLabel, baseMovieInTicket.SortTitle);
                                    var ticket = ticketPerScreenType.Where(x => x.Variant == pair.Key);

                                    if (ticket != null && ticket.Any())
                                    {
                                        screens.Add(baseMovieInTicket);
                                        // The list is rebuilt so that this header's groups come
                                        // right after it.
                                        screens = screens.Concat(ticket).ToList();
                                    }
                                }
                            }
                            else
                            {
                                // Simple, only 1 variant info sent from server.
                                MovieDetailVO baseMovieInTicket = new MovieDetailVO(movieRepo.GetBaseMovie(m.mid), false);
                                baseMovieInTicket.Country = countryData;
                                baseMovieInTicket.Ratings = rating;
                                // In the single branch, the header is added even when its date
                                // yields no ticket groups.
                                baseMovieInTicket.SortTitle = baseMovieInTicket.FullTitle;

                                screens.Add(baseMovieInTicket);

                                IList<TicketGroupVO> ticketPerScreenType = formatTicketGroup(dateVO, systemRepository, subtitleLabel, baseMovieInTicket.SortTitle);
                                screens = screens.Concat(ticketPerScreenType).ToList();
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                BzLogging.SendException(ex, "");
            }
            System.BzLogging.Log("****", "DEBUG");
            return screens;
        }

        /// <summary>
        /// Adds each date's groups to the given dictionary and returns that same instance. The date
        /// text must match yyyy-MM-dd, and parsing uses the current culture. Errors from the parse,
        /// or from Add when an equal key already exists, are not caught here. The groups get an
        /// empty sort title.
        /// </summary>
        public static Dictionary<TicketDateVO,IList<TicketGroupVO>> ProcessMovieDatesToList(IList<MovieProgrammationVO> dates, Dictionary<TicketDateVO,IList<TicketGroupVO>> ticketsForMovie, string subtitleLabel)
        {
            // Variables
            GeneralRepository systemRepository = new GeneralRepository();

            if (dates != null && dates.Count > 0)
            {

                foreach (MovieProgrammationVO ticket in dates)
                {
                    IList<TicketGroupVO> ticketPerScreenType = formatTicketGroup(ticket, systemRepository, subtitleLabel);
                    var trueDate = DateTime.ParseExact(ticket.Date, "yyyy-MM-dd", null);
                    TicketDateVO dateVO = new TicketDateVO(trueDate);
                    ticketsForMovie.Add(dateVO, ticketPerScreenType);
                }
            }

            return ticketsForMovie;
        }

        /// <summary>
        /// Each child token's Path is used as the date, and that text is then used to look up the
        /// child's value. This relies on Path equalling the property name, which holds for
        /// top-level properties of a root object whose names need no escaping. A failure stops the
        /// loop and returns the dates parsed so far.
        /// </summary>
        public static IList<MovieProgrammationVO> FormatMovieDates(JContainer dates) 
        {
            IList<MovieProgrammationVO> performances = new List<MovieProgrammationVO>();
            try 
            {
                foreach (JToken element in dates) {
                    MovieProgrammationVO program = new MovieProgrammationVO(){ Date = element.Path };
                    program.Performances = JsonConvert.DeserializeObject<List<MovieInTheaterVO>>(dates[program.Date].ToString());
                    performances.Add(program);
                }
            }
            catch (Exception ex)
            {
                BzLogging.SendException(ex,"");
            }
            return performances;
        }

        /// <summary>
        /// The timestamp is taken only when at least one top-10 entry exists, and stays 0
        /// otherwise.
        /// </summary>
        public static IEnumerable<Top10VO> FormatTop10Movies(string json, out int timestamp)
		{
            timestamp = 0;
			IList<Top10VO> collection = new List<Top10VO>();
			try
			{
                var top10JSON = JsonConvert.DeserializeObject<RawTop10Object>(json);

				if (top10JSON.top10 != null && top10JSON.top10.Count() > 0) {
                    timestamp = top10JSON.timestamp;
					foreach (var m in top10JSON.top10)
					{
						collection.Add(new Top10VO(m));
					}
				}
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
			}
			return collection;
		}

		#region Ticket Info Formatting
        /// <summary>
        /// Appends each item followed by " / ". For example, "" with ["VF", "3D"] becomes "VF / 3D
        /// / ".
        /// </summary>
        private static string formatTitleTicketGroup(IList<String> list, string title)
		{
			if (list != null)
			{
                foreach (string format in list)
				{
					title += format + " / ";
				}
            }
            return title;
		}

		/// <summary>
		/// Adds the label, the items separated by spaces, and then "/ ", but only when there is at
		/// least one item. For example, label Sub with ["EN", "FR"] appends "Sub: EN FR / ".
		/// </summary>
		private static string formatSubtitleTicketGroup(IList<String> list, string title, string subtitleLabel)
		{
            if (list != null && list.Count > 0)
			{
                title += subtitleLabel + ": ";

                foreach (string format in list)
                {
                    title += format + " ";
                }

                title += "/ ";
            }
            return title;
		}

        /// <summary>
        /// Merges performances that share format, subtitle, version and variant into one group, and
        /// within a group merges them by hall number. Groups keep the order in which they first
        /// appear, and a failure returns the groups built so far.
        /// </summary>
        private static IList<TicketGroupVO> formatTicketGroup(MovieProgrammationVO date, GeneralRepository systemRepository, string subtitleLabel, string sortTitle = "")
		{
			IList<TicketGroupVO> ticketGroups = new List<TicketGroupVO>();
			int idx = 0;
			try
			{
                foreach (MovieInTheaterVO performance in date.Performances)
				{
                    CinemaHallForTicketVO hall = null;
                    TicketGroupVO group = null;
                    // Null id lists are replaced with empty ones on the performance itself, so
                    // EqualsGroup and the repository lookups always receive a list.
                    if (performance.format == null) {
                        performance.format = new List<int>();
                    }

                    if (performance.sub == null) {
                        performance.sub =  new List<int>();
                    }

                    if (performance.version == null) {
                        performance.version =  new List<int>();
                    }

                    
					if (ticketGroups.Any(x => x.EqualsGroup(performance.format, performance.sub, performance.version, performance.variant))) { 
						group = ticketGroups.FirstOrDefault(x => x.EqualsGroup(performance.format, performance.sub, performance.version, performance.variant));

						// A matching hall gets one more hour. Otherwise a new hall is added and
						// the halls are re-sorted by number.
						if (group.CinemaHalls.Any(x => x.HallNumber == performance.screen)) 
						{
							hall = group.CinemaHalls.Where(x => x.HallNumber == performance.screen).FirstOrDefault();
                            hall.AddHour(performance.time, performance.prid, performance.soldout, performance.saleable);
						}
						else 
						{
							hall = new CinemaHallForTicketVO(performance);
                            hall.AddHour(performance.time, performance.prid, performance.soldout, performance.saleable);
							group.CinemaHalls.Add(hall);
							group.CinemaHalls = group.CinemaHalls.OrderBy(x => x.HallNumber).ToList();
						}
					} 
					else 
					{
						// idx grows only when a new group is created, so group indexes run 0, 1, 2
						// and so on in order of first appearance.
						group = new TicketGroupVO(idx, performance.format, performance.sub, performance.version, performance.variant);
                        var formats = systemRepository.GetAllFormatsMatchingIds(performance.format);
                        var subtitles = systemRepository.GetAllSubtitlesMatchingIds(performance.sub);
                        var versions = systemRepository.GetAllVersionMatchingIds(performance.version);

						// The label is built in the order versions, formats, then subtitles.
						var title = "";
                        title = formatTitleTicketGroup(versions, title);
                        title = formatTitleTicketGroup(formats, title);
						title = formatSubtitleTicketGroup(subtitles, title, subtitleLabel);

						// Drops the trailing separator. For example, "VF / 3D / Sub: EN / "
						// becomes "VF / 3D / Sub: EN", and an empty title is left as it is.
						if (title.Length > 1) {
							title = title.Remove(title.Length - 2);
						}

                        group.Title = title;
						hall = new CinemaHallForTicketVO(performance);
                        hall.AddHour(performance.time, performance.prid, performance.soldout, performance.saleable);
						group.CinemaHalls.Add(hall);

                        // The sort title is set only when a group is created; performances merged
                        // later do not change it.
                        group.SortTitle = sortTitle;
						ticketGroups.Add(group);
						idx++;
					}
				}
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
			}
			return ticketGroups;
        }
        #endregion
    }
}
