using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.Utils.Constants;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Pelmeto.Mitemex.BL.VO.Movie
{
    
    /// <summary>
    /// Base movie vo.
    /// </summary>
    public class BaseMovieVO : IDisposable, ITicketScreenType
    {
        #region CTOR

        /// <summary>
        /// Real Ctor.
        /// </summary>
        public BaseMovieVO()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseMovieVO"/> class.
        /// </summary>
        /// <param name="tableObject">Table object.</param>
        public BaseMovieVO(BaseMovieItem tableObject)
        {
            // Copies the cached row; flags stored as integers are turned into booleans and scores
            // stored as strings are parsed below.
            MovieId = tableObject.MovieId;
            RawThumbImageUrl = tableObject.ThumbImageUrl;
            RawTitle = tableObject.Title;
            Duration = tableObject.Duration;
            ReleaseDate = tableObject.ReleaseDate;
            PreSale = tableObject.Presale.IntToBool();
            Coming = tableObject.Coming.IntToBool();
            Released = tableObject.Released.IntToBool();
            IsEvent = tableObject.IsEvent.IntToBool();
            EventTitle = tableObject.EventTitle;
            Dates = new List<MovieProgrammationVO>();
            Ranking = tableObject.Ranking;
            Variants = tableObject.Variants;

            // A score that is missing or not a number leaves TryParse at 0, so an unparsable score
            // reads as 0 rather than throwing.
            double ivals;
            double.TryParse(tableObject.IMDBScore, out ivals);
            IMDBScore = ivals;

            double vvals;
            double.TryParse(tableObject.VisitorScore, out vvals);
            VisitorScore = vvals;
            // Must run after Variants is set, because Title reads VariantsPair, which only this
            // call creates.
            formatVariantsPair(Variants);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseMovieVO"/> class.
        /// </summary>
        /// <param name="soObject">So object.</param>
        public BaseMovieVO(BaseMovieSO soObject)
        {
           
            // Builds the movie from the service object; the poster name is prefixed here, so
            // ThumbImageUrl returns it unchanged.
            MovieId = soObject.mid;
            RawThumbImageUrl =
                GeneralConstants.PosterImagePrefix + soObject.poster;
            RawTitle = soObject.title;
            Duration = soObject.length;
            ReleaseDate = soObject.release_date;
            // The score fields are only copied when they arrive as a double; any other shape, such
            // as an integer, leaves the score at 0.
            if (soObject.score is double)
            {
                VisitorScore = Convert.ToDouble(soObject.score);
            }
            if (soObject.imdb is double)
            {
                IMDBScore = Convert.ToDouble(soObject.imdb);
            }
            PreSale = soObject.presale;
            Coming = soObject.coming;
            Released = soObject.active;
            IsEvent = soObject.@event;
            EventTitle = soObject.event_title;
            RawGenres = soObject.genre;
            RawCountries = soObject.country;
            RawRatings = soObject.rating;
            RawActors = soObject.actors;
            RawDirectors = soObject.directors;
            Dates = new List<MovieProgrammationVO>();

            // Variants is kept as JSON text so both constructors feed formatVariantsPair the same
            // way; a null variants value throws here.
            Variants = soObject.variants.ToString();
            formatVariantsPair(Variants);
        }

        #endregion

        #region Methods Public

        /// <summary>
        /// Adds the performance.
        /// </summary>
        /// <param name="programmation">Programmation.</param>
        public void AddPerformance(IEnumerable<DBMoviePerformance> programmation)
        {
            // Sorting first keeps Dates in ascending order, because day buckets are appended in
            // the order they are first seen.
            programmation = programmation.OrderBy(x => x.Date);

            foreach (DBMoviePerformance performance in programmation)
            {
                // Performances on the same date share one bucket; a date is only added the first
                // time it appears.
                MovieProgrammationVO tmpProgr = Dates.Where(x => x.Date == performance.Date).FirstOrDefault();

                if (tmpProgr == null)
                {
                    tmpProgr = new MovieProgrammationVO
                    {
                        Date = performance.Date
                    };
                    Dates.Add(tmpProgr);
                }
                tmpProgr.Performances.Add(new MovieInTheaterVO(performance));
            }
        }

        #endregion
        #region Properties Public

        /// <summary>
        /// Gets or sets the movie identifier.
        /// </summary>
        /// <value>The movie identifier.</value>
        public string MovieId { get; set; }

        /// <summary>
        /// Gets or sets the raw title.
        /// </summary>
        /// <value>The raw title.</value>
        public string RawTitle { get; set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                // Without variants, or with an empty JSON array, this falls through to
                // titleVariants with no preference, which returns RawTitle.
                if (!string.IsNullOrEmpty(Variants) && Variants != "[]")
                {
                    // Each case lists language variants in order of preference; the first one
                    // present in VariantsPair wins, and RawTitle is used if none match.
                    switch (AppController.Instance.Country)
                    {
                        case CountryEnum.BELGIUM:
                            if (AppController.Instance.Language == LanguageEnum.DUTCH)
                            {
                                return titleVariants(MovieLanguageEnum.NV, MovieLanguageEnum.OV, MovieLanguageEnum.VF);
                            }
                            else
                            {
                                return titleVariants(MovieLanguageEnum.VF, MovieLanguageEnum.OV, MovieLanguageEnum.NV);
                            }
                        case CountryEnum.FRANCE:
                            return titleVariants(MovieLanguageEnum.VF, MovieLanguageEnum.OV, MovieLanguageEnum.VO);
                        case CountryEnum.NETHERLANDS:
                            return titleVariants(MovieLanguageEnum.NV, MovieLanguageEnum.OV, MovieLanguageEnum.VO);
                        case CountryEnum.SPAIN:
                            return titleVariants(MovieLanguageEnum.DUB, MovieLanguageEnum.VOS);
                        case CountryEnum.SWITZERLAND:
                            return titleVariants(MovieLanguageEnum.DUB, MovieLanguageEnum.OV, MovieLanguageEnum.VO);
                        case CountryEnum.LUXEMBOURG:
                            if (AppController.Instance.Language == LanguageEnum.FRENCH)
                            {
                                return titleVariants(MovieLanguageEnum.VF, MovieLanguageEnum.OV, MovieLanguageEnum.VO);
                            }
                            else
                            {
                                return titleVariants(MovieLanguageEnum.DUB, MovieLanguageEnum.OV, MovieLanguageEnum.VO);
                            }
                    }
                }
                // Also reached for a country not listed above.
                return titleVariants();
            }
        }

        /// <summary>
        /// Gets or sets the raw thumb image URL.
        /// </summary>
        /// <value>The raw thumb image URL.</value>
        public string RawThumbImageUrl { get; set; }

        /// <summary>
        /// Gets the thumb image URL.
        /// </summary>
        /// <value>The thumb image URL.</value>
        public string ThumbImageUrl
        {
            get
            {
                return RawThumbImageUrl;
            }
        }
            
        /// <summary>
        /// Gets or sets the icon list.
        /// </summary>
        /// <value>The icon list.</value>
        public IList<MovieIconTypeVO> MovieIcons { get; set; }

        /// <summary>
        /// Gets or sets the genre list.
        /// </summary>
        /// <value>The genre list.</value>
        public IList<GenreVO> Genres { get; set; }

        /// <summary>
        /// Gets or sets the genre IDs.
        /// </summary>
        /// <value>The genre IDs.</value>
        public IList<int> RawGenres { get; set; }

        /// <summary>
        /// Gets or sets the country IDs.
        /// </summary>
        /// <value>The country IDs.</value>
        public IList<int> RawCountries { get; set; }

        /// <summary>
        /// Gets or sets the Rating IDs.
        /// </summary>
        /// <value>The Rating IDs.</value>
        public IList<int> RawRatings { get; set; }

        /// <summary>
        /// Gets or sets the raw actors.
        /// </summary>
        /// <value>The raw actors.</value>
        public IList<int> RawActors { get; set; }

        /// <summary>
        /// Gets or sets the raw directors.
        /// </summary>
        /// <value>The raw directors.</value>
        public IList<int> RawDirectors { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="BaseMovieVO"/> movie coming in time.
        /// </summary>
        /// <value><c>true</c> if movie coming in time; otherwise, <c>false</c>.</value>
        public bool MovieComingInTime
        {
            get
            {
                // True for a coming movie released within 56 days (8 weeks) from today, or already
                // past. Example: today is the 1st and the release is on the 50th day, so it is
                // included.
                if (Coming && !string.IsNullOrEmpty(ReleaseDate))
                {
                    // DateTime.Parse uses the current culture and throws on text it cannot parse.
                    DateTime RealeaseDate = DateTime.Parse(ReleaseDate).Date;

                    //+8 weeks filter
                    if (RealeaseDate <= DateTime.Now.AddDays(56).Date)
                    {
                        return true;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Gets or sets the Duration / length.
        /// </summary>
        /// <value>The Duration.</value>
        public int Duration { get; set; }
        /// <summary>
        /// Gets or sets the Release Date.
        /// </summary>
        /// <value>The Release date.</value>
        public string ReleaseDate { get; set; }
        /// <summary>
        /// Gets or sets the visitor score.
        /// </summary>
        /// <value>The visitor score.</value>
        public double VisitorScore { get; set; }
        /// <summary>
        /// Gets or sets the IMDB score.
        /// </summary>
        /// <value>The IMDB Score.</value>
        public double IMDBScore { get; set; }
        /// <summary>
        /// Gets or sets if the movie is presale.
        /// </summary>
        /// <value>True or false.</value>
        public bool PreSale { get; set; }
        /// <summary>
        /// Gets or sets if the movie is Coming.
        /// </summary>
        /// <value>True or false.</value>
        public bool Coming { get; set; }
        /// <summary>
        /// Gets or sets if the movie is Released.
        /// </summary>
        /// <value>True or false.</value>
        public bool Released { get; set; }
        /// <summary>
        /// Gets or sets if the movie is an event.
        /// </summary>
        /// <value>True or false.</value>
        public bool IsEvent { get; set; }
        /// <summary>
        /// Gets or sets the title of the event.
        /// </summary>
        /// <value>The event title.</value>
        public string EventTitle { get; set; }
        /// <summary>
        /// Gets or sets the ranking.
        /// </summary>
        /// <value>The ranking.</value>
        public int Ranking { get; set; }
        /// <summary>
        /// Gets or sets the dates.
        /// </summary>
        /// <value>The dates.</value>
        public IList<MovieProgrammationVO> Dates { get; set; }

        /// <summary>
        /// Gets or sets the variants.
        /// </summary>
        /// <value>The variants.</value>
        public string Variants { get; set; }

        /// <summary>
        /// Gets or sets the variants pair.
        /// </summary>
        /// <value>The variants pair.</value>
        private Dictionary<string, LanguageTitlePoster> VariantsPair { get; set; }

        /// <summary>
        /// Gets the type of the ticket screen.
        /// </summary>
        /// <value>The type.</value>
        public TicketScreenTypeEnum Type
        {
            get
            {
                return TicketScreenTypeEnum.MOVIE;
            }
        }

        /// <summary>
        /// Gets the title to sort on.
        /// </summary>
        /// <value>The title.</value>
        public string SortTitle
        {
            get
            {
                return Title;
            }
        }
        #endregion

        #region INTERNAL CLASS FOR DESERIALIZATION

        /// <summary>
        /// Shape of one language entry in the variants JSON.
        /// </summary>
        internal class LanguageTitlePoster
        {
            /// <summary>
            /// Gets or sets the title.
            /// </summary>
            /// <value>The title.</value>
            public string title { get; set; }

            /// <summary>
            /// Gets or sets the poster.
            /// </summary>
            /// <value>The poster.</value>
            public string poster { get; set; }
        }

        /// <summary>
        /// One variants JSON object, which can hold several language keys.
        /// </summary>
        internal class InternalBaseLanguageTitlePoster
        {
            /// <summary>
            /// Gets or sets the OV.
            /// </summary>
            /// <value>The OV.</value>
            public LanguageTitlePoster OV { get; set; }

            /// <summary>
            /// Gets or sets the VF.
            /// </summary>
            /// <value>The VF.</value>
            public LanguageTitlePoster VF { get; set; }

            /// <summary>
            /// Gets or sets the DUB.
            /// </summary>
            /// <value>The DUB.</value>
            public LanguageTitlePoster DUB { get; set; }

            /// <summary>
            /// Gets or sets the VOS.
            /// </summary>
            /// <value>The VOS.</value>
            public LanguageTitlePoster VOS { get; set; }

            /// <summary>
            /// Gets or sets the VO.
            /// </summary>
            /// <value>The VO.</value>
            public LanguageTitlePoster VO { get; set; }

            /// <summary>
            /// Gets or sets the NV.
            /// </summary>
            /// <value>The NV.</value>
            public LanguageTitlePoster NV { get; set; }
        }

        #endregion

        #region Local Variants

        /// <summary>
        /// Returns the title of the first listed language found in VariantsPair, else RawTitle.
        /// </summary>
        private string titleVariants(params MovieLanguageEnum[] enumVals)
        {
            foreach (MovieLanguageEnum v in enumVals) {
                if (VariantsPair.ContainsKey(v.ToString())) {
                    return VariantsPair[v.ToString()].title;
                }
            }
            return RawTitle;
        }

        /// <summary>
        /// Same lookup as titleVariants, but for the poster, falling back to RawThumbImageUrl.
        /// </summary>
        private string imageVariant(params MovieLanguageEnum[] enumVals)
        {
            foreach (MovieLanguageEnum v in enumVals) {
                if (VariantsPair.ContainsKey(v.ToString())) {
                    return VariantsPair[v.ToString()].poster;
                }
            }
            return RawThumbImageUrl;
        }
                                                  
        /// <summary>
        /// formats the variants pair.
        /// </summary>
        private void formatVariantsPair(string variants)
        {
            // Reset on every call, so an entry from an earlier parse never stays behind.
            VariantsPair = new Dictionary<string, LanguageTitlePoster>();
                                    
            try {
                var tmp = JsonConvert.DeserializeObject(variants);
                // Variants comes either as a single object or as an array of objects; the runtime
                // type of the untyped parse decides which typed form to deserialize.
                if (tmp.GetType() == typeof(JObject)) {
                    var variantObj = JsonConvert.DeserializeObject<InternalBaseLanguageTitlePoster>(variants);
                    addVariantToArray(variantObj);
                }
                else {
                    var variantObjs = JsonConvert.DeserializeObject<List<InternalBaseLanguageTitlePoster>>(variants);
                    foreach (InternalBaseLanguageTitlePoster variantObj in variantObjs) {
                        addVariantToArray(variantObj);
                    }
                }
            }
            catch(Exception ex) {
                BzLogging.SendException(ex, "");
            }
        }
                                  
        private void addVariantToArray (InternalBaseLanguageTitlePoster obj)
        {
            // Every non-null language of each object is kept. If two
            // array objects carry the same key, Dictionary.Add throws, and the catch above ends
            // the parse.
            if (obj.OV != null) {
                VariantsPair.Add("OV", obj.OV);
            }
            if (obj.DUB != null) {
                VariantsPair.Add("DUB", obj.DUB);
            }
            if (obj.NV != null) {
                VariantsPair.Add("NV", obj.NV);
            }
            if (obj.VF != null) {
                VariantsPair.Add("VF", obj.VF);
            }
            if (obj.VOS != null) {
                VariantsPair.Add("VOS", obj.VOS);
            }
            if (obj.VO != null) {
                VariantsPair.Add("VO", obj.VO);
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// laat alle elementen vrij van geheugen.
        /// </summary>
        public void Dispose()
        {
            // Drops the references to the lists; nothing unmanaged is held.
            Genres = null;

            RawGenres = RawDirectors = RawCountries = RawActors = RawRatings = null;

            Dates = null;

            MovieIcons = null;

        }

        #endregion
    }
}
