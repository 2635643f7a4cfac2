/*
 * Row type for tblFullMovie that holds the detail data of one movie, keyed by MovieId. The detail
 * constructor copies from a MovieDetailVO, taking its unformatted title, raw thumbnail URL and raw
 * release date rather than display-formatted values. It stores both scores as text and the event
 * flag as an integer. The empty constructor lets the SQLite library build instances when loading
 * rows.
 */
using System;
using SQLite;
using Pelmeto.Mitemex.BL.VO.Movie;

namespace Pelmeto.Mitemex.DAL.DatabaseObjects
{
    [Table("tblFullMovie")]
    public class FullMovieItem
    {
        #region Constructors

        public FullMovieItem()
        {
        }

        public FullMovieItem(MovieDetailVO baseMovie)
        {
            MovieId = baseMovie.MovieId;
            Title = baseMovie.UnformattedTitle;
            ThumbImageUrl = baseMovie.RawThumbUrl;
            Duration = baseMovie.Duration;
            ReleaseDate = baseMovie.RawReleaseDate;
            VisitorScore = baseMovie.VisitorScore.ToString();
            IMDBScore = baseMovie.IMDBScore.ToString();
            Description = baseMovie.Description;
            // Updated is copied unchanged as an integer; it is not converted like the boolean and
            // score fields.
            Updated = baseMovie.Updated;
            IsEvent = baseMovie.IsEvent.BoolToInt();
        }

        #endregion

        #region Properties
        /// <summary>
        /// The primary key allows only one detail row per movie id in this table.
        /// </summary>
        [Column("MovieId")]
        [PrimaryKey]
        public string MovieId { get; set; }

        [Column("Title")]
        public string Title { get; set; }

        [Column("ThumbImageUrl")]
        public string ThumbImageUrl { get; set; }

        [Column("Duration")]
        public int Duration { get; set; }

        [Column("ReleaseDate")]
        public string ReleaseDate { get; set; }

        [Column("VisitorScore")]
        public string VisitorScore { get; set; }

        [Column("ImdbScore")]
        public string IMDBScore { get; set; }

        [Column("Description")]
        public string Description { get; set; }

        [Column("Updated")]
        public int Updated { get; set; }

        [Column("IsEvent")]
        public int IsEvent { get; set; }

        #endregion
    }
}
