/*
 * Builds a theater detail value from a database row or a service object. When the service object
 * is the full variant, it also adds the description, seat and screen counts, opening period and a
 * price list. Update control rests on a stored timestamp string that is turned into a DateTime
 * when read. SetScreenIcons resolves each screen's raw facility and technology ids through a terms
 * collector.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.Utils;
using System.Linq;
using Pelmeto.Mitemex.BL.Interfaces;

namespace Pelmeto.Mitemex.BL.VO.Theater
{
    public class TheaterVO : BaseDetailVO, IContainsIsFavovite
    {
        public TheaterVO() : base("", "", "", false, false) { }

        #region Constructors

        /// <summary>
        /// The row's image is passed as both the second and third base arguments.
        /// </summary>
        public TheaterVO(DBTheater theaterDB)
            : base(theaterDB.Name, theaterDB.Image, theaterDB.Image, false, false)
        {
            TheaterId = theaterDB.Id;
            Address = theaterDB.Address;
            PostalCode = theaterDB.PostalCode;
            City = theaterDB.City;
            Latitude = theaterDB.Latitude;
            Longitude = theaterDB.Longitude;
            RawJsonData = theaterDB.JsonData;
            Timestamp = theaterDB.Timestamp;
            // The row stores the flag as an integer; only 1 counts as enabled.
            InTheaterAlertEnabled = theaterDB.IsInTheaterAlertEnabled == 1;
            InTheaterAlertIntro = theaterDB.InTheaterAlertIntro;
        }

        /// <summary>
        /// The timestamp comes from the caller, not from the service object.
        /// </summary>
        public TheaterVO(BaseTheaterSO theaterSO, string timestamp)
            : base(theaterSO.name, theaterSO.img, theaterSO.img, false, false)
        {
            TheaterId = theaterSO.tid;
            Address = theaterSO.address;
            PostalCode = theaterSO.postal;
            City = theaterSO.city;
            Timestamp = timestamp;
            Latitude = theaterSO.lat;
            Longitude = theaterSO.lon;

            // Only the full service variant carries the description, counts and tariffs; a basic
            // one leaves those fields and Prizes unset.
            if (theaterSO as FullTheaterSO != null)
            {
                addFullInfo(theaterSO as FullTheaterSO);
            }
            // theaterSO.alerts must be non-null, for basic and full objects alike.
            InTheaterAlertIntro = theaterSO.alerts.alert_intro;
            InTheaterAlertEnabled = theaterSO.alerts.alert_active;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Mitemex theater id
        /// </summary>
        public string TheaterId { get; set; }

        public string Address { get; private set; }

        public string PostalCode { get; private set; }

        public string City { get; private set; }

        public string CityFormatted
        {
            get
            {
                // City must be set; a null City throws here.
                return City.ToUpper();
            }
        }

        /// <summary>
        /// The description of a theater
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Directions to the theater
        /// </summary>
        public string Directions { get; private set; }

        /// <summary>
        /// In which period is the theater open
        /// </summary>
        public string Open { get; private set; }

        /// <summary>
        /// amount of seats in theater
        /// </summary>
        public int TotalSeats { get; private set; }

        /// <summary>
        /// amount of screens in the theater
        /// </summary>
        public int TotalScreens { get; private set; }

        /// <summary>
        /// total screens in the theater
        /// </summary>
        public List<TheaterScreenVO> Screens { get; set; }

        /// <summary>
        /// Different kinds of prizes
        /// </summary>
        public List<TicketPriceVO> Prizes { get; set; }

        /// <summary>
        /// Latitude
        /// </summary>
        public double Latitude { get; set; }

        /// <summary>
        /// Longitude
        /// </summary>
        public double Longitude { get; set; }

        /// <summary>
        /// Distance to the user's current location
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// raw JSON string as received by the API
        /// </summary>
        public string RawJsonData { get; set; }
        #endregion

        #region Update Control Properties

        public string Timestamp { get; set; }

        public bool IsFavorite { get; set; }

        public DateTime FormattedTimestamp
        {
            get
            {
                // Timestamp must hold an integer; int.Parse throws on other text or on values
                // beyond the int range. An empty or null Timestamp gives new DateTime(), which is
                // DateTime.MinValue.
                if (!string.IsNullOrEmpty(Timestamp))
                    return DateTimeExtension.GetDateTimeForUnixTimestamp(DateTime.Now, int.Parse(Timestamp));
                return new DateTime();
            }
        }
        #endregion

        #region Alert section

        public bool InTheaterAlertEnabled { get; set; }

        public string InTheaterAlertIntro { get; set; }
        #endregion

        public void SetScreenIcons(ICollectTerms termsCollector)
        {
            // Screens must be filled before this call; neither constructor sets it, so calling
            // this first throws on the null list.
            foreach (var screen in Screens)
            {
                screen.Facility = termsCollector.GetAllFacilitiesMatchingIds(screen.RawFacilities);
                screen.Technology = termsCollector.GetAllTechnologiesMatchingIds(screen.RawTechnologies);
            }
        }
        /// <summary>
        /// Add all the extra information to the vo (only if it is necessary)
        /// </summary>
        /// <param name="theaterSO"></param>
        private void addFullInfo(FullTheaterSO theaterSO)
        {
            Description = theaterSO.desc;
            TotalSeats = theaterSO.total_seats;
            TotalScreens = theaterSO.total_screens;
            Open = theaterSO.open;
            Latitude = theaterSO.lat;
            Longitude = theaterSO.lon;

            Prizes = new List<TicketPriceVO>();
            // PriceIsLeft is decided once for the whole list. The first price row whose second
            // entry starts with € marks the amount as being on the right, and foundAmount stops
            // later rows from checking again.
            var amountIsLeft = true;
            var foundAmount = false;
            foreach (var tarif in theaterSO.tariffs)
            {
                foreach (var prize in tarif.tarifs)
                {
                    // Each row needs at least two entries, or indexing [1] throws.
                    if (!foundAmount && prize[1].StartsWith("€"))
                    {
                        amountIsLeft = false;
                        foundAmount = true;
                    }
                    Prizes.Add(new TicketPriceVO() { RawData = prize });
                }
            }

            // For example, rows Adult, €10 and Child, €7 give PriceIsLeft false for both; if no
            // row has € at the start of its second entry, every price gets true.
            Prizes = Prizes.Select(c =>
            {
                c.PriceIsLeft = amountIsLeft;
                return c;
            }).ToList();
            // Directions is set to an empty string rather than left null.
            Directions = "";
        }
    }
}
