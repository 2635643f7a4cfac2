/*
 * Holds the full detail of one movie or event, built from a database row, from a lighter movie
 * record or from a server response. Each constructor fills what its source carries. The server
 * form keeps actors, directors, genres and icons as id lists in the Raw properties. Actors and
 * Directors start empty until PeopleLoaded supplies them. Display properties such as
 * FormattedDuration, ReleaseDate, CountryName and VideoUrl are derived again on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Media;
using Pelmeto.Mitemex.DAL.DatabaseObjects;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
	public class MovieDetailVO : BaseDetailVO, IContainsIsFavovite, IAddedToWatchList, ITicketScreenType
	{
		/// <summary>
		/// Placeholder holding only the id: title and both images are empty strings, and no list is
		/// created here, so every list property stays null.
		/// </summary>
		public MovieDetailVO (string movieId) : base ("", "", "", true, true) {
			MovieId = movieId;
		}

		public MovieDetailVO (FullMovieItem dbItem, bool mustShowAdditionalInfo) : base (dbItem.Title, dbItem.ThumbImageUrl, dbItem.ThumbImageUrl, mustShowAdditionalInfo, true)
		{
			if (dbItem != null) {
                MovieId = dbItem.MovieId;
				RawReleaseDate = dbItem.ReleaseDate;

                // Scores arrive as text; a null or unparsable value is swallowed, leaving the
                // score at 0 instead of failing construction.
                try {
                    VisitorScore = Double.Parse(dbItem.VisitorScore);
                }
                catch {
                    
                }

                try {
                    IMDBScore = Double.Parse(dbItem.IMDBScore);
                }
                catch {
                    
                }

                Description = dbItem.Description;
                Updated = dbItem.Updated;
                Duration = dbItem.Duration;

                IsEvent = dbItem.IsEvent.IntToBool();
			}

			// This constructor creates empty Reviews, Genres, MediaList and MovieIcons but sets no
			// Raw id list, so those stay null.
			Reviews = new List<ReviewVO>();
			Genres = new List<GenreVO>();
			MediaList = new List<BaseMediaVO>();
			MovieIcons = new List<MovieIconTypeVO>();
			Actors = new List<BaseActorDirectorVO>();
			Directors = new List<BaseActorDirectorVO>();
            // Every constructor except the id-only one starts both colors from the same
            // RGBColor(false, 0, 0, 0), and their setters are private.
            MainColor = new RGBColor(false, 0, 0,0);
            AdditionalColor = new RGBColor(false, 0, 0,0);
		}

		/// <summary>
		/// Takes resolved icons and genres from the source but never sets Description, Reviews,
		/// MediaList or RawRatings, so these stay null; the other Raw id lists start empty.
		/// </summary>
		public MovieDetailVO (BaseMovieVO baseMovie, bool mustShowAdditionalInfo) : base (baseMovie.Title, baseMovie.ThumbImageUrl, baseMovie.ThumbImageUrl, mustShowAdditionalInfo, true) {
			if (baseMovie != null) {
                MovieId = baseMovie.MovieId;
                MovieIcons = baseMovie.MovieIcons;
				Duration = baseMovie.Duration;
				RawReleaseDate = baseMovie.ReleaseDate;
				VisitorScore = baseMovie.VisitorScore;
                Genres = baseMovie.Genres;
				IMDBScore = baseMovie.IMDBScore;
				VisitorScore = baseMovie.VisitorScore;
                IsEvent = baseMovie.IsEvent;
			}

			Actors = new List<BaseActorDirectorVO>();
			Directors = new List<BaseActorDirectorVO>();

			RawActors = new List<int>();
			RawDirectors = new List<int>();
			RawGenres = new List<int>();
			RawIcons = new List<int>();

            MainColor = new RGBColor(false, 0, 0,0);
            AdditionalColor = new RGBColor(false, 0, 0,0);
		}

		/// <summary>
		/// For an event the base title joins the event title and the movie title with a colon:
		/// event_title "Gala" and title "Opera" give "Gala:Opera".
		/// </summary>
		public MovieDetailVO (FullMovieSO movieSO, bool mustShowAdditionalInfo) : 
            base ((movieSO.@event) ? movieSO.event_title + ":" + movieSO.title : movieSO.title, movieSO.poster, movieSO.poster, mustShowAdditionalInfo, true) {
			if (movieSO != null) {
				MovieId = movieSO.mid;
				RawIcons = movieSO.icons;
				RawReleaseDate = movieSO.release_date;

                // A score that is present is converted to text and parsed; a null score is skipped
                // and a failed parse leaves 0.
                if (movieSO.score != null) {
					try {
						VisitorScore = Double.Parse(movieSO.score.ToString());
					}
					catch {
						                        
					}
				}

                if (movieSO.imdb != null) {
					try {
						IMDBScore = Double.Parse(movieSO.imdb.ToString());
					}
					catch {
						                        
					}
				}
				RawGenres = movieSO.genre;
				Duration = movieSO.length;
				Description = movieSO.desc;
				RawDirectors = movieSO.directors;
				RawActors = movieSO.actors;
				RawRatings = movieSO.rating;
				Reviews = MovieFactory.FormatReviews(movieSO.critics_reviews, movieSO.user_reviews);
				MediaList = MovieFactory.FormatMedia(movieSO.stills, movieSO.trailers);
                Updated = movieSO.modified;
                IsEvent = movieSO.@event;
			}

			Actors = new List<BaseActorDirectorVO>();
			Directors = new List<BaseActorDirectorVO>();
            
			AddedToWatchedList = false;
			IsFavorite = false;

			// VideoVO becomes the first VIDEO item of MediaList, or null if there is none;
			// VideoUrl later reads it as a VideoMediaVO.
			VideoVO = MediaList.FirstOrDefault(x => x.Type == BaseMediaVO.MediaType.VIDEO);

            MainColor = new RGBColor(false, 0, 0,0);
            AdditionalColor = new RGBColor(false, 0, 0,0);
		}

		/// <summary>
		/// Replaces both people lists and turns a null argument into an empty list, so they are
		/// never null after this call.
		/// </summary>
		public void PeopleLoaded (IList<BaseActorDirectorVO> actors, IList<BaseActorDirectorVO> directors) {
			Actors = (actors == null) ? new List<BaseActorDirectorVO>() : actors;
			Directors = (directors == null) ? new List<BaseActorDirectorVO>() : directors;
		}

		public IList<MovieIconTypeVO> MovieIcons { get; set; }

		public List<int> RawActors { get; private set; }

		public List<int> RawDirectors { get; private set; }

		public List<int> RawRatings { get; private set; }

		public List<int> RawGenres { get; private set; }

		public List<int> RawIcons { get; private set; }

		public string MovieId { get; private set; }

		public int Duration { get; private set; }

		/// <summary>
		/// Duration is read as minutes and split into hours plus zero-padded minutes: 95 gives
		/// "1:35m", 65 gives "1:05m", and 0 or a negative value gives an empty string.
		/// </summary>
		public string FormattedDuration {
			get {
				if (Duration > 0) {
					int hours = Convert.ToInt32 (Math.Floor (Duration / 60.0));
					int minutes = Duration - (hours * 60);

					if (minutes < 10) {
						return hours.ToString () + ":0" + minutes.ToString () + "m";
					}
					else {
						return hours.ToString () + ":" + minutes.ToString () + "m";
					}

				}

				return string.Empty;
			}
		}

		/// <summary>
		/// A value with exactly three dash-separated parts is reversed into slash form, so "A-B-C"
		/// becomes "C/B/A"; any other shape, including empty or null, is returned unchanged.
		/// </summary>
		public string ReleaseDate {
			get {
				if (!string.IsNullOrEmpty (RawReleaseDate)) {
					string[] splitDate = RawReleaseDate.Split ('-');
					if (splitDate.Length == 3) {
						return string.Format ("{0}/{1}/{2}", splitDate[2], splitDate[1], splitDate[0]);
					}
				}
				return RawReleaseDate;
			}
		}

		public string RawReleaseDate { get; private set; }

		public double VisitorScore { get; private set; }

		public double IMDBScore { get; set; }

		public IList<GenreVO> Genres {
			get; set;
		}

		public string Description { get; set; }


		public IList<BaseActorDirectorVO> Directors { get; set; }

		public IList<BaseActorDirectorVO> Actors { get; set; }

		public bool AddedToWatchedList { get; set; }

		public bool IsFavorite { get; set; }

		/// <summary>
		/// One line per rating, its description with its image; null (the block hidden) without
		/// ratings.
		/// </summary>
		public IList<AdditionalMovieInfoVO> AdditionalInformation {
			get {
				return Ratings != null && Ratings.Any () ? Ratings.Select ((x, i) => new AdditionalMovieInfoVO (i, x.Description, x.ImageUrl)).ToList () : null;
			}
		}

		public IList<ReviewVO> Reviews { get; set; }

		/// <summary>
		/// No constructor sets Ratings, so AdditionalInformation stays null until a caller assigns
		/// it.
		/// </summary>
		public IList<RatingsVO> Ratings { get; set; }

		public CountryVO Country { get; set; }

		/// <summary>
		/// Empty string rather than null when no country is attached.
		/// </summary>
		public string CountryName {
			get {
				if (Country != null) {
					return Country.Name;
				}
				return "";
			}
		}

		/// <summary>
		/// Empty string without a video item; otherwise the mp4 choice made by
		/// VideoMediaVO.VideoUrl.
		/// </summary>
		public string VideoUrl {
			get {
				if (VideoVO != null) {
					return (VideoVO as VideoMediaVO).VideoUrl;
				}
				return "";
			}
		}

		public int Updated { get; set; }

      

        public BaseMediaVO VideoVO { get; set; }

		/// <summary>
		/// Always MOVIE, whatever the value of IsEvent.
		/// </summary>
		public TicketScreenTypeEnum Type {
			get { return TicketScreenTypeEnum.MOVIE; }
		}

	    public RGBColor MainColor { get; private set; }
	    public RGBColor AdditionalColor { get; private set; }


	    public bool IsEvent { get; private set; }

	    public string SortTitle { get; set; }
	}
}
