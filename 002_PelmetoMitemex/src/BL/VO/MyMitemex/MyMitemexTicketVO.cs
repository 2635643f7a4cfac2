/*
 * Turns a ticket from literal values, a service object or a database row into one display object.
 * Each constructor runs setData, which parses the purchase and show times, copies the movie and
 * theater fields, sets the ticket count, creates an empty seat list and then fills the base class
 * TitleWrapper. Seats are added or replaced only after setData, because setData recreates the
 * list. SubTitle, FormattedMovieDate and FormattedSeats build display text from these fields each
 * time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.Utils;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.VO.MyMitemex
{
    public sealed class MyMitemexTicketVO : BaseMyTicketCardVO
    {
        public MyMitemexTicketVO(int id, string title, string barcode, string purchased)
            : base(id, title, barcode, true)
        {
            setData(purchased, "METRO", "Mitemex Antwerpen", "Point Break", "Quentin Tarantino",
                "http://images.example/posters/movie-poster.jpg", "OV",
                "Laser Ultra", "2016-02-24", 21, 2);
        }

        public MyMitemexTicketVO(MyTicketSO soObject) : base(soObject.ticid, soObject.film_name, soObject.barcode, true)
        {
            // The service object keeps date and time apart, so they are joined with a space:
            // 2016-02-24 and 21:30 give 2016-02-24 21:30 for setData to parse.
            setData(soObject.purchased, soObject.tid, soObject.theater, soObject.film_name, soObject.director,
                soObject.poster,
                soObject.version, soObject.format, soObject.date + " " + soObject.time, soObject.hall_number,
                soObject.amount);
            // Runs after setData, which created the empty Seats list; adding seats before it would
            // hit a null list.
            foreach (var seatso in soObject.seats)
            {
                Seats.Add(new SeatVO(seatso.row, seatso.seat));
            }
        }

        public MyMitemexTicketVO(DBUserTicket dbObject)
            : base(dbObject.Id, dbObject.MovieName, dbObject.BarcodeNumber, true)
        {
            setData(dbObject.PurchasedDate, dbObject.TheaterId, dbObject.TheaterName, dbObject.MovieName,
                dbObject.DirectorName,
                dbObject.MovieImage, dbObject.MovieVersion, dbObject.MovieFormat, dbObject.MovieDate, dbObject.HallNumber,
                dbObject.Amount);
            try
            {
                Seats = JsonConvert.DeserializeObject<List<SeatVO>>(dbObject.Seats);
            }
            catch (Exception ex)
            {
                // A seat string that fails to deserialize is logged and leaves an empty seat list,
                // so the ticket is still built.
                System.BzLogging.SendException(ex, "");
                Seats = new List<SeatVO>();
            }
        }

        private void setData(string purchased, string theaterId, string theaterName, string movieName, string directorName,
            string movieImage, string version, string format, string date, int hallNumber, int amount)
        {
            Purchased = DateTime.ParseExact(purchased, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            TheaterId = theaterId;
            TheaterName = theaterName;
            MovieName = movieName;
            DirectorName = directorName;
            MovieImage = movieImage;
            MovieVersion = version;
            MovieFormat = format;
            // The show time is parsed with the current culture first. If that fails, exact
            // invariant formats are tried, first without seconds and then with seconds. A string
            // matching neither throws a FormatException out of the constructor.
            DateTime movieDate;
            if (!DateTime.TryParse(date, out movieDate))
            {
                try
                {
                    movieDate = DateTime.ParseExact(date, "yyyy-MM-dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    movieDate = DateTime.ParseExact(date, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                
            }
            MovieDate = movieDate;
            HallNumber = hallNumber;
            Amount = amount;
            // Feeds the base FormattedPrintName, so title X with amount 2 gives X 2 Tickets.
            NumberOfTickets = amount;
            // Sets capacity only; the list starts empty and is filled by the calling constructor.
            Seats = new List<SeatVO>(amount);
            // Called last because it reads MovieImage, MovieDate, TheaterName, MovieName and
            // DirectorName, which are set above.
            formatTicketTitleWrapperVO();
        }

        public string TheaterId { get; private set; }
        public string TheaterName { get; set; }
        public string MovieName { get; set; }
        public string DirectorName { get; set; }
        public string MovieImage { get; set; }
        public string MovieVersion { get; private set; }
        public string MovieSubtitles { get; private set; }
        public string MovieFormat { get; private set; }
        public string SubTitle
        {
            get
            {
                // Joins the non-empty parts among version, format and subtitles with ' / '; for
                // example, OV and Laser Ultra with no subtitles give OV / Laser Ultra.
                var subTitle = string.Empty;
                if (!string.IsNullOrEmpty(MovieVersion))
                {
                    subTitle += MovieVersion;
                }
                if (!string.IsNullOrEmpty(MovieFormat))
                {
                    if (!string.IsNullOrEmpty(MovieVersion))
                    {
                        subTitle += " / ";
                    }

                    subTitle += MovieFormat;
                }
                if (!string.IsNullOrEmpty(MovieSubtitles))
                {
                    if (!string.IsNullOrEmpty(MovieVersion) || !string.IsNullOrEmpty(MovieFormat))
                    {
                        subTitle += " / ";
                    }
                    subTitle += MovieSubtitles;
                }
                return subTitle;
            }
        }

        public DateTime MovieDate { get; private set; }
        
        public string FormattedMovieDate
        {
            // Gives only the clock time, e.g. 21:30; the date appears in the title wrapper
            // instead.
            get { return MovieDate.ToString("HH:mm"); }
        }

        public int HallNumber { get; private set; }
        public int Amount { get; private set; }
        public IList<SeatVO> Seats { get; private set; }

        public string FormattedSeats
        {
            get
            {
                // Each seat's FormattedValue is followed by ', ' and the last two characters are
                // then cut off, so seats with values A1 and B2 give A1, B2. No seats give an empty
                // string.
                var formatted = string.Empty;
                foreach (var t in Seats)
                {
                    formatted += t.FormattedValue + ", ";
                }
                if (Seats.Any())
                {
                    formatted = formatted.Remove(formatted.Length - 2);
                }

                return formatted;
            }
        }

        protected override void formatTicketTitleWrapperVO()
        {
            // Lines are added in display order: day and date, theater, movie name as the BIG line,
            // and the director only when present.
            TitleWrapper.BackgroundImage = MovieImage;

            TitleWrapper.Title.Add(new TicketTitleVO(Pelmeto.Mitemex.BL.Enum.TicketTitleTypeEnum.SMALL, "",
                MovieDate.DayOfWeek + " " + MovieDate.ToString("dd/MM/yyyy")));
            TitleWrapper.Title.Add(new TicketTitleVO(Pelmeto.Mitemex.BL.Enum.TicketTitleTypeEnum.SMALL, "",
                TheaterName));
            TitleWrapper.Title.Add(new TicketTitleVO(Pelmeto.Mitemex.BL.Enum.TicketTitleTypeEnum.BIG, "b", MovieName));
            if (!string.IsNullOrEmpty(DirectorName))
                TitleWrapper.Title.Add(new TicketTitleVO(Pelmeto.Mitemex.BL.Enum.TicketTitleTypeEnum.SMALL, "",
                    DirectorName));
        }
    }
}
