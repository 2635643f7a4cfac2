/*
 * Maps a movie summary value object onto one row of the SQLite table tblBaseMovies, keyed by
 * MovieId. The value-object constructor copies the raw title and thumbnail fields, turns the
 * boolean flags into integers through BoolToInt, and stores both scores as text. The parameterless
 * constructor lets the SQLite library create instances when it reads rows back.
 */
using System;
using Pelmeto.Mitemex.BL.VO.Movie;
using SQLite;

namespace Pelmeto.Mitemex.DAL.DatabaseObjects
{
    [Table("tblBaseMovies")]
    public class BaseMovieItem
    {
        public BaseMovieItem(BaseMovieVO baseMovie)
        {
            MovieId = baseMovie.MovieId;
            Title = baseMovie.RawTitle;
            ThumbImageUrl = baseMovie.RawThumbImageUrl;
            Duration = baseMovie.Duration;
            ReleaseDate = baseMovie.ReleaseDate;
            // Scores are kept as their ToString text rather than as numbers, so code reading a row
            // back has to parse them again.
            VisitorScore = baseMovie.VisitorScore.ToString();
            Presale = baseMovie.PreSale.BoolToInt();
            Coming = baseMovie.Coming.BoolToInt();
            Released = baseMovie.Released.BoolToInt();
            IsEvent = baseMovie.IsEvent.BoolToInt();
            EventTitle = baseMovie.EventTitle;
            IMDBScore = baseMovie.IMDBScore.ToString();
            Ranking = baseMovie.Ranking;
            Variants = baseMovie.Variants;
        }

        /// <summary>
        /// Required by the SQLite library, which needs a parameterless constructor to materialise
        /// rows from queries.
        /// </summary>
        public BaseMovieItem()
        {
        }

        /// <summary>
        /// As primary key, MovieId allows one row per movie, so inserting a second item with an
        /// existing id collides with the stored row.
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

        [Column("Presale")]
        public int Presale { get; set; }

        [Column("Coming")]
        public int Coming { get; set; }

        [Column("Released")]
        public int Released { get; set; }

        [Column("IsEvent")]
        public int IsEvent { get; set; }

        [Column("EventTitle")]
        public string EventTitle { get; set; }

        [Column("Ranking")]
        public int Ranking { get; set; }

        [Column("Variants")]
        public string Variants { get; set; }
    }
}
