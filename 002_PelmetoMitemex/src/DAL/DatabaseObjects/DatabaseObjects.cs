/*
 * Defines the SQLite row classes (sqlite-net attributes) that the data layer reads and writes,
 * mapping the app's value objects onto tables. Each class has a parameterless constructor, which
 * the mapper uses when it builds rows from query results. Most classes also have a constructor
 * that copies fields from a value object. Across the file, booleans are stored as 1/0 integers,
 * and dates as "yyyy-MM-dd HH:mm:ss" strings, with an unset DateTime saved as an empty string.
 * BaseSystemItem holds one string per locale and picks one at read time from the language and
 * country in AppController.Instance.
 */
using Android.Runtime;
using Pelmeto.BL.Interfaces;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.BL.VO.Theater;
using SQLite;
using System;

namespace Pelmeto.Mitemex.DAL.DatabaseObjects
{
    [Table("tblPeople")]
    public class DBPerson
    {
        public DBPerson()
        {
        }

        /// <summary>
        /// Copies a cast or crew member into the people table: the unformatted name goes to Name
        /// and the raw image URL to Image.
        /// </summary>
        public DBPerson(BaseActorDirectorVO person)
        {
            this.Id = person.PersonId;
            this.Name = person.UnformattedName;
            this.Image = person.RawImageUrl;
        }

        /// <summary>
        /// The person id from the value object is the key, so saving the same person twice targets
        /// the same row.
        /// </summary>
        [Column("PId")][PrimaryKey]
        public int Id { get; set; }

        [Column("Name")]
        public string Name { get; set; }


        [Column("Image")]
        public string Image { get; set; }

    }
    
    [Table("tblGenres")]
    public class DBGenre
    {
        public DBGenre()
        {
        }

        /// <summary>
        /// Copies only Id, Name and ImageUrl from the genre value object.
        /// </summary>
        public DBGenre(GenreVO genre)
        {
            this.Id = genre.Id;
            this.Name = genre.Name;
            this.ImageUrl = genre.ImageUrl;
        }

        [Column("GenreId")][PrimaryKey]
        public int Id { get; set; }

        [Column("GenreName")]
        public string Name { get; set; }

        [Column("ImageUrl")]
        public string ImageUrl { get; set; }

    }

    [Table("tblImageMedia")]
    public class DBImageMedia
    {
        public DBImageMedia()
        {
        }

        /// <summary>
        /// The movie id is the key, so this table holds one image URL per movie.
        /// </summary>
        public DBImageMedia(string movieId, string imageUrl)
        {
            this.Id = movieId;
            this.ImageUrl = imageUrl;
        }

        [Column("MovieId")][PrimaryKey]
        public string Id { get; set; }

        [Column("ImageUrl")]
        public string ImageUrl { get; set; }

    }

    [Table("tblVideoMedia")]
    public class DBVideoMedia
    {
        public DBVideoMedia()
        {
        }

        /// <summary>
        /// The first argument becomes ThumbUrl, not the key. Id comes from the third argument, and
        /// Quality comes from the fourth. FileName, Uri and Mime are read from trailerInfo, which
        /// must not be null.
        /// </summary>
        public DBVideoMedia(string imageUrl, TrailerInfoObject trailerInfo, string movieId, string quality)
        {
            this.Id = movieId;
            this.Quality = quality;


            this.FileName = trailerInfo.filename;
            this.Uri = trailerInfo.uri;
            this.Mime = trailerInfo.filemime;

            this.ThumbUrl = imageUrl;

        }

        /// <summary>
        /// Keyed on the movie id alone, so a second trailer quality for the same movie lands on the
        /// same key as the first.
        /// </summary>
        [Column("MovieId")][PrimaryKey]
        public string Id { get; set; }

        [Column("Quality")]
        public string Quality { get; set; }

        [Column("Filename")]
        public string FileName { get; set; }

        [Column("Uri")]
        public string Uri { get; set; }

        [Column("Mime")]
        public string Mime { get; set; }

        [Column("ThumbUrl")]
        public string ThumbUrl { get; set; }

    }

    [Table("tblMovieIcons")]
    public class DBIcon
    {
        public DBIcon()
        {
        }

        /// <summary>
        /// Description is set to an empty string rather than null; only the id and icon image URL
        /// come from the value object.
        /// </summary>
        public DBIcon(MovieIconTypeVO icon)
        {
            this.Id = icon.MovieIconTypeId;
            this.Description = "";
            this.ThumbUrl = icon.IconImageUrl;
        }

        [Column("IconId")][PrimaryKey]
        public int Id { get; set; }

        [Column("Description")]
        public string Description { get; set; }

        [Column("ThumbUrl")]
        public string ThumbUrl { get; set; }
    }

    [Table("tblReviews")]
    public class DBReview
    {

        public DBReview()
        {
        }

        /// <summary>
        /// movieId arrives as a string and is converted with int.Parse. This throws for a null,
        /// non-numeric or out-of-range id, such as "abc" or "99999999999". ImageUrl is not set here
        /// and stays null. Score is saved as text through its ToString.
        /// </summary>
        public DBReview(ReviewVO review, string movieId)
        {
            

            this.Id = int.Parse(movieId);
            this.Author = review.Author;
            this.Review = review.Review;
            this.Score = review.Score.ToString();
            // The bool is stored as an integer column: true becomes 1 and false becomes 0.
            this.IsCritic = review.IsCritic ? 1 : 0;
            this.Title = review.Title;

        }
        /// <summary>
        /// The movie id is the only key, so a table keyed this way holds one review row per movie
        /// id.
        /// </summary>
        [Column("MovieId")][PrimaryKey]
        public int Id { get; set; }

        [Column("Author")]
        public string Author { get; set; }

        [Column("Review")]
        public string Review { get; set; }

        [Column("ImageUrl")]
        public string ImageUrl { get; set; }

        [Column("Score")]
        public string Score { get; set; }

        [Column("IsCritic")]
        public int IsCritic { get; set; }

        [Column("Title")]
        public string Title { get; set; }

    }

    [Table("tblTheater")]
    public class DBTheater
    {

        public DBTheater()
        {
        }

        /// <summary>
        /// Copies the theater value object field by field. The title goes to Name, the raw
        /// background image to Image, and the raw JSON and timestamp are kept as strings.
        /// </summary>
        public DBTheater(TheaterVO theater)
        {
            this.Id = theater.TheaterId;
            this.Name = theater.Title;
            this.Image = theater.RawBackgroundImage;
            this.Address = theater.Address;
            this.City = theater.City;
            this.Description = theater.Description;
            this.Latitude = theater.Latitude;
            this.Longitude = theater.Longitude;
            this.PostalCode = theater.PostalCode;
            this.JsonData = theater.RawJsonData;
            this.Timestamp = theater.Timestamp;
            // The alert flag is stored as 1 or 0, so readers must compare against 1 rather than
            // cast to bool.
            this.IsInTheaterAlertEnabled = theater.InTheaterAlertEnabled ? 1 : 0;
            this.InTheaterAlertIntro = theater.InTheaterAlertIntro;
        }

        [Column("tId")][PrimaryKey]
        public string Id { get; set; }

        [Column("Name")]
        public string Name { get; set; }

        [Column("Image")]
        public string Image { get; set; }
        
        [Column("Address")]
        public string Address { get; set; }

        [Column("City")]
        public string City { get; set; }

        [Column("Latitude")]
        public double Latitude { get; set; }

        [Column("Longitude")]
        public double Longitude { get; set; }
        
        [Column("Description")]
        public string Description { get; set; }

        [Column("PostalCode")]
        public string PostalCode { get; set; }

        [Column("JsonData")]
        public string JsonData { get; set; }

        [Column("timestamp")]
        public string Timestamp { get; set; }

        [Column("isInTheaterAlertEnabled")]
        public int IsInTheaterAlertEnabled { get; set; }

        [Column("inTheaterAlertIntro")]
        public string InTheaterAlertIntro { get; set; }
    }

    [Table("tblCountry")]
    public class DBCountry
    {
        public DBCountry()
        {
        }

        /// <summary>
        /// Same three fields as DBAppCountry, but this class writes to tblCountry, not
        /// tblAppCountry.
        /// </summary>
        public DBCountry(CountryVO country)
        {
            this.Id = country.Id;
            this.Name = country.Name;
            this.BaseUrl = country.BaseUrl;
        }

        [Column("CountryId")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("Name")]
        public string Name { get; set; }

        [Column("BaseUrl")]
        public string BaseUrl { get; set; }

    }


    [Table("tblMovieInTheaterDate")]

    public class DBMoviePerformance
    {
        public DBMoviePerformance() { }
        /// <summary>
        /// The date is stored exactly as the caller passes it. TheaterId, Hour and Screen come from
        /// the value object's tid, time and screen.
        /// </summary>
        public DBMoviePerformance(String date, String movieId, MovieInTheaterVO voObject)
        {

            this.MovieId = movieId;
            this.Date = date;
            this.TheaterId = voObject.tid;
            this.Hour = voObject.time;
            this.Screen = voObject.screen;

        }

        /// <summary>
        /// Every column in this class is marked as a key, so a row is meant to be told apart only
        /// by the full movie, theater, date, hour and screen combination.
        /// </summary>
        [Column("MovieId")]
        [PrimaryKey]
        public string MovieId { get; set; }

        [Column("TheaterId")]
        [PrimaryKey]
        public string TheaterId { get; set; }

        [Column("Date")]
        [PrimaryKey]
        public string Date { get; set; }


        [Column("Hour")]
        [PrimaryKey]
        public string Hour { get; set; }

        [Column("Screen")]
        [PrimaryKey]
        public int Screen { get; set; }

    }

    /// <summary>
    /// Adds a ThumbImageUrl column to the country fields. No constructor fills it, so it is only
    /// set by the mapper when reading or by callers.
    /// </summary>
    public class DBCountryAndImage : DBCountry
    {
        public DBCountryAndImage()
        {
        }
    

    [Column("ThumbImageUrl")]
        public string ThumbImageUrl { get; set; }

    }

    [Table("tblMovieLanguage")]
    public class DBMovieLanguage
    {
        public DBMovieLanguage(){}

        /// <summary>
        /// Copies the term's Id and Name; the term's image URL is not kept for languages.
        /// </summary>
        public DBMovieLanguage(BaseTermsVO vo)
        {
            this.Id = vo.Id;
            this.Description = vo.Name;
        }

        [Column("LanguageId")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("LanguageDescription")]
        public string Description { get; set; }
    }

    [Table("tblMovieFormat")]
    public class DBMovieFormat
    {
        public DBMovieFormat() { }

        /// <summary>
        /// Like DBMovieLanguage, keeps only Id and Name from the term.
        /// </summary>
        public DBMovieFormat(BaseTermsVO vo)
        {
            this.Id = vo.Id;
            this.Description = vo.Name;
        }

        [Column("FormatId")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("FormatDescription")]
        public string Description { get; set; }
    }

    [Table("tblMovieRating")]
    public class DBMovieRating
    {
        public DBMovieRating() { }

        /// <summary>
        /// Unlike the language, format and version tables, ratings also keep the term's image URL,
        /// in RatingImage.
        /// </summary>
        public DBMovieRating(BaseTermsVO vo)
        {
            this.Id = vo.Id;
            this.Description = vo.Name;
            this.Image = vo.ImageUrl;
        }

        [Column("RatingId")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("RatingDescription")]
        public string Description { get; set; }

        [Column("RatingImage")]
        public string Image { get; set; }
    }

    [Table("tblMovieTechnology")]
    public class DBMovieTechnology
    {
        public DBMovieTechnology() { }

        /// <summary>
        /// Keeps Id, Name and ImageUrl from the term.
        /// </summary>
        public DBMovieTechnology(BaseTermsVO vo)
        {
            this.Id = vo.Id;
            this.Description = vo.Name;
            this.ImageUrl = vo.ImageUrl;
        }

        [Column("TechnologyId")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("TechnologyDescription")]
        public string Description { get; set; }

        [Column("ImageUrl")]
        public string ImageUrl { get; set; }
    }

    [Table("tblMovieFacility")]
    public class DBMovieFacility
    {
        public DBMovieFacility() { }

        /// <summary>
        /// Keeps Id, Name and ImageUrl from the term, in the same shape as the technology table.
        /// </summary>
        public DBMovieFacility(BaseTermsVO vo)
        {
            this.Id = vo.Id;
            this.Description = vo.Name;
            this.ImageUrl = vo.ImageUrl;
        }

        [Column("FacilityId")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("FacilityDescription")]
        public string Description { get; set; }

        [Column("ImageUrl")]
        public string ImageUrl { get; set; }
    }

    [Table("tblMovieVersion")]
    public class DBMovieVersion
    {
        public DBMovieVersion() { }

        /// <summary>
        /// Keeps only Id and Name from the term.
        /// </summary>
        public DBMovieVersion(BaseTermsVO vo)
        {
            this.Id = vo.Id;
            this.Description = vo.Name;
        }

        [Column("VersionId")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("VersionDescription")]
        public string Description { get; set; }
    }

    [Table("tblAppCountry")]
    public class DBAppCountry
    {
        public DBAppCountry(){
        }

        /// <summary>
        /// Same copy as DBCountry, but rows go to tblAppCountry.
        /// </summary>
        public DBAppCountry(CountryVO country)
        {
            this.Id = country.Id;
            this.Name = country.Name;
            this.BaseUrl = country.BaseUrl;
        }

        [Column("CountryId")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("Name")]
        public string Name { get; set; }

        [Column("BaseUrl")]
        public string BaseUrl { get; set; }

    }

    /// <summary>
    /// Has no constructor from a value object; its columns are filled by the mapper or set by
    /// callers.
    /// </summary>
    [Table("tblSettingsToChange")]
    public class DBSetting
    {
        public DBSetting() { }

        [Column("settingId")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("copyTag")]
        public string CopyTag { get; set; }

        [Column("settingType")]
        public int SettingType { get; set; }

        [Column("Parent")]
        public int Parent { get; set; }

        [Column("settingsKey")]
        public string SettingsKey { get; set; }
    }

    [Table("tblUserGenre")]
    public class DBUserGenre
    {
        //empty constructor needed for SQLite
        public DBUserGenre() { }

        /// <summary>
        /// Copies only the genre id and name; the genre image URL is not saved for user genres.
        /// </summary>
        public DBUserGenre(GenreVO voObj)
        {
            this.Id = voObj.Id;

            this.Name = voObj.Name;
        }

        [Column("Id")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("Name")]
        public string Name { get; set; }
    }

 

    [Table("tblUserInfo")]
    public class DBUserInfo
    {
        //empty constructor needed for SQLite
        public DBUserInfo() { }

        /// <summary>
        /// The user's favorite theater id is saved in the TheaterId column; the raw JSON is kept
        /// alongside the parsed fields.
        /// </summary>
        public DBUserInfo(UserVO voObj)
        {
            this.Uid = voObj.Uid;
            this.Sid = voObj.Sid;
            this.FirstName = voObj.FirstName;
            this.LastName = voObj.LastName;
            this.TheaterId = voObj.FavoriteTheaterId;
            this.Email = voObj.Email;
            this.RawJson = voObj.RawJson;
        }

        [Column("Uid")]
        [PrimaryKey]
        public string Uid { get; set; }

        [Column("Sid")]
        public string Sid { get; set; }

        [Column("FirstName")]
        public string FirstName { get; set; }

        [Column("LastName")]
        public string LastName { get; set; }

        [Column("TheaterId")]
        public string TheaterId { get; set; }

        [Column("Email")]
        public string Email { get; set; }

        [Column("RawJson")]
        public string RawJson { get; set; }
    }

    [Table("tblUserMovie")]
    public class DBUserMovie
    {
        //empty constructor needed for SQLite
        public DBUserMovie() { }

        /// <summary>
        /// Only the movie id is stored, so each movie appears at most once in this table.
        /// </summary>
        public DBUserMovie(int movieId)
        {
            this.MovieId = movieId;
        }

        [Column("MovieId")][PrimaryKey]
        public int MovieId { get; set; }
    }

    [Table("tblUserPeople")]
    public class DBUserPeople
    {
        //empty constructor needed for SQLite
        public DBUserPeople() { }

        /// <summary>
        /// The type argument is stored with the person, so the same person id can be saved under
        /// different types.
        /// </summary>
        public DBUserPeople(BaseActorDirectorVO voObj, int type)
        {
            this.Id = voObj.PersonId;

            this.Name = voObj.UnformattedName;
            this.Image = voObj.RawImageUrl;
            this.Type = type;
        }

        /// <summary>
        /// Both Id and Type carry the key attribute.
        /// </summary>
        [Column("Id")]
        [PrimaryKey]
        public int Id { get; set; }

        [Column("Name")]
        public string Name { get; set; }

        [Column("Image")]
        public string Image { get; set; }

        [Column("Type")]
        [PrimaryKey]
        public int Type { get; set; }
    }

    /// <summary>
    /// Reuses the single MovieId column from DBUserMovie but is stored in its own table, keeping
    /// watched movies apart from other saved movies.
    /// </summary>
    [Table("tblUserWatchedMovie")]
	public class DBUserWatchedMovie : DBUserMovie
    {
		public DBUserWatchedMovie () : base() { }

		public DBUserWatchedMovie(int movieId) : base(movieId){}
    }

	/// <summary>
	/// Also reuses the MovieId column but writes to a separate sort table.
	/// </summary>
	[Table("tblUserMovieSort")]
    public class DBUserMovieSort : DBUserMovie
    { 
		public DBUserMovieSort () : base() { }

		public DBUserMovieSort(int movieId) : base(movieId){}
    }


    /// <summary>
    /// Adds an AlternativeUrl column to the genre fields. No constructor sets it, so it is only
    /// filled when read back or set by callers.
    /// </summary>
    public class DBGenreAlternativeImage : DBGenre
    {

        public DBGenreAlternativeImage()
        {

        }


        [Column("AlternativeUrl")]
        public string AlternativeUrl { get; set; }
    }

    /// <summary>
    /// No key column, so rows are only identified by their title and URL values.
    /// </summary>
    [Table("tblFaq")]
    public class DBFaq
    {
        public DBFaq()
        {
        }

        [Column("Title")]
        public string Title { get; set; }

        [Column("Url")]
        public string Url { get; set; }
    }

    [Table("tblNotifications")]
    public class DBNotification
    {
        public DBNotification()
        {
        }

        /// <summary>
        /// Unset seen or read dates, equal to default(DateTime), become empty strings, so an empty
        /// Seen or Read means not yet seen or read. The creation date is always formatted. The enum
        /// referrer type is stored as its integer value. The ':' in the format string uses the
        /// current culture's time separator, because no culture is passed.
        /// </summary>
        public DBNotification(NotificationVO voObject)
        {
            this.Id = voObject.NotificationId;
            this.Type = voObject.NotificationType;
            this.Created = voObject.CreatedDate.ToString("yyyy-MM-dd HH:mm:ss");
            this.Seen = voObject.SeenDate == default(DateTime) ? string.Empty : voObject.SeenDate.ToString("yyyy-MM-dd HH:mm:ss");
            this.Read = voObject.ReadDate == default(DateTime) ? string.Empty : voObject.ReadDate.ToString("yyyy-MM-dd HH:mm:ss");
            this.Description = voObject.Content;
            this.ReferrerType = (int)voObject.NotificationReferType;
            this.ReferrerId = voObject.ReferrerId;
        }

        
        /// <summary>
        /// The notification id from the server is the key, so saving a notification again targets
        /// the existing row.
        /// </summary>
        [PrimaryKey]
        [Column("NotificationId")]
        public int Id { get; set; }

        [Column("Type")]
        public string Type { get; set; }

        [Column("Created")]
        public string Created { get; set; }

        [Column("Seen")]
        public string Seen { get; set; }

        [Column("Read")]
        public string Read { get; set; }

        [Column("Description")]
        public string Description { get; set; }

        [Column("ReferrerType")]
        public int ReferrerType { get; set; }

        [Column("ReferrerId")]
        public int ReferrerId { get; set; }
    }

    [Table("tblUserCards")]
    public class DBUserCard : DBBaseTicketCard
    {
        public DBUserCard()
        {
        }

        /// <summary>
        /// The base constructor first fills the shared id, dates, barcode and title; then the card
        /// type and the remaining count are added.
        /// </summary>
        public DBUserCard(MyMitemexCardVO cardVo) : base(cardVo)
        {
            this.Type = cardVo.Type;
            this.CardsRemaining = cardVo.Remaining;
        }

        [Column("Type")]
        public string Type { get; set; }
        [Column("CardsRemaining")]
        public int CardsRemaining { get; set; }

    }

    [Table("tblUserTicket")]
    public class DBUserTicket : DBBaseTicketCard
    {
        public DBUserTicket()
        {
        }

        /// <summary>
        /// The base constructor fills the shared columns first. The movie date is always formatted,
        /// even when unset. Seats is saved as a JSON string through Newtonsoft.Json, so readers
        /// must deserialize it back.
        /// </summary>
        public DBUserTicket(MyMitemexTicketVO cardVo) : base(cardVo)
        {
            this.TheaterId = cardVo.TheaterId;
            this.TheaterName = cardVo.TheaterName;
            this.MovieName = cardVo.MovieName;
            this.DirectorName = cardVo.DirectorName;
            this.MovieImage = cardVo.MovieImage;
            this.MovieVersion = cardVo.MovieVersion;
            this.MovieSubtitles = cardVo.MovieSubtitles;
            this.MovieFormat = cardVo.MovieFormat;
            this.MovieDate = cardVo.MovieDate.ToString("yyyy-MM-dd HH:mm:ss");
            this.HallNumber = cardVo.HallNumber;
            this.Amount = cardVo.Amount;
            // A null seat collection serializes to the text "null", not to an empty string.
            this.Seats = Newtonsoft.Json.JsonConvert.SerializeObject(cardVo.Seats);
        }

        [Column("TheaterId")]
        public string TheaterId { get; set; }

        [Column("TheaterName")]
        public string TheaterName { get; set; }

        [Column("MovieName")]
        public string MovieName { get; set; }

        [Column("DirectorName")]
        public string DirectorName { get; set; }

        [Column("MovieImage")]
        public string MovieImage { get; set; }

        [Column("MovieVersion")]
        public string MovieVersion { get; set; }

        [Column("MovieSubtitles")]
        public string MovieSubtitles { get; set; }

        [Column("MovieFormat")]
        public string MovieFormat { get; set; }

        [Column("MovieDate")]
        public string MovieDate { get; set; }

        [Column("HallNumber")]
        public int HallNumber { get; set; }

        [Column("Amount")]
        public int Amount { get; set; }

        [Column("Seats")]
        public string Seats { get; set; }
    }

    /// <summary>
    /// Has no table attribute of its own; its columns are inherited by the card and ticket tables,
    /// which both use CardId as the key.
    /// </summary>
    public class DBBaseTicketCard
    {
        public DBBaseTicketCard()
        {
        }

        /// <summary>
        /// Dates left at default(DateTime) are stored as empty strings rather than as a formatted
        /// minimum date.
        /// </summary>
        public DBBaseTicketCard(BaseMyTicketCardVO voObject)
        {
            this.Id = voObject.Id;
            this.PurchasedDate = voObject.Purchased == default(DateTime) ? string.Empty : voObject.Purchased.ToString("yyyy-MM-dd HH:mm:ss");
            this.ExpiredDate = voObject.Expires == default(DateTime) ? string.Empty : voObject.Expires.ToString("yyyy-MM-dd HH:mm:ss");
            this.BarcodeNumber = voObject.BarcodeNumber;
            this.Title = voObject.Title;
        }

        [PrimaryKey]
        [Column("CardId")]
        public int Id { get; set; }

        [Column("PurchasedDate")]
        public string PurchasedDate { get; set; }

        [Column("ExpiredDate")]
        public string ExpiredDate { get; set; }

        [Column("BarcodeNumber")]
        public string BarcodeNumber { get; set; }

        [Column("Title")]
        public string Title { get; set; }

    }

    /// <summary>
    /// Keeps one text value per market locale; a subclass adds the key and the table. Value picks
    /// among these columns at read time.
    /// </summary>
    public abstract class BaseSystemItem
    {
        [Column("beNl")]
        public string beNl { get; set; }
        [Column("beFr")]
        public string beFr { get; set; }
        [Column("esEs")]
        public string esEs { get; set; }
        [Column("frFr")]
        public string frFr { get; set; }
        [Column("chDe")]
        public string chDe { get; set; }
        [Column("nlNl")]
        public string nlNl { get; set; }
        [Column("luFr")]
        public string luFr { get; set; }
        [Column("luEn")]
        public string luEn { get; set; }

        public BaseSystemItem() { }

        /// <summary>
        /// Copies the eight locale fields of the setting one to one into the matching columns.
        /// </summary>
        public BaseSystemItem(SettingVO settingVO)
        {
            this.beNl = settingVO.BE_NL;
            this.beFr = settingVO.BE_FR;
            this.esEs = settingVO.ES_ES;
            this.frFr = settingVO.FR_FR;
            this.chDe = settingVO.CH_DE;
            this.nlNl = settingVO.NL_NL;
            this.luFr = settingVO.LU_FR;
            this.luEn = settingVO.LU_EN;
        }

        /// <summary>
        /// Reads AppController.Instance on every access, so a change of language or country changes
        /// the result without reloading the row. Dutch in Belgium gives beNl and Dutch elsewhere
        /// gives nlNl. French gives beFr in Belgium, luFr in Luxembourg and frFr otherwise. German
        /// always gives chDe and Spanish gives esEs. English gives luEn in every country. Any other
        /// language falls back to beNl.
        /// </summary>
        public virtual string Value
        {
            get
            {
                switch (BL.Controllers.AppController.Instance.Language)
                {
                    case LanguageEnum.DUTCH:
                        if (BL.Controllers.AppController.Instance.Country == CountryEnum.BELGIUM) return this.beNl;
                        else return this.nlNl;

                    case LanguageEnum.FRENCH:
                        if (BL.Controllers.AppController.Instance.Country == CountryEnum.BELGIUM) return this.beFr;
                        else if (BL.Controllers.AppController.Instance.Country == CountryEnum.LUXEMBOURG) return this.luFr;
                        else return this.frFr;

                    case LanguageEnum.GERMAN:
                        return this.chDe;

                    case LanguageEnum.SPANISH:
                        return this.esEs;

                    case LanguageEnum.ENGLISH:
                        return this.luEn;

                    default:
                        return this.beNl;
                }
            }
        }
    }

    /// <summary>
    /// Preserve keeps all members when the Xamarin.Android linker trims the app, so the mapper can
    /// still reach the properties by reflection.
    /// </summary>
    [Table("tblUrls")]
    [Android.Runtime.Preserve(AllMembers = true)]
    public class DBUrl : BaseSystemItem, IDatabaseObject
    {
        /// <summary>
        /// The key carries both the key and unique attributes, so each URL key exists once in the
        /// table.
        /// </summary>
        [Column("key")]
        [PrimaryKey][Unique]
        public string Key { get; set;}

        /// <summary>
        /// These three properties give the table, key column and value column names for
        /// IDatabaseObject. ValueName always names the beNl column, whatever the current language.
        /// </summary>
        public string tblName

        {
            get { return "tblUrls"; }
        }

        public string KeyName
        {
            get { return "key"; }
        }

        public string ValueName
        {
            get { return "beNl"; }
        }

        public DBUrl() { }

        /// <summary>
        /// Sets only the key; all locale columns stay null until filled from a setting.
        /// </summary>
        public DBUrl(String key){
            this.Key = key;
        }

        /// <summary>
        /// The base constructor copies the locale values, and then the setting's key becomes the
        /// row key.
        /// </summary>
        public DBUrl(SettingVO copyVO) : base(copyVO)
        {
            this.Key = copyVO.Key;
        }
    }

    [Table("tblAppRedirections")]
    public class DBAppRedirections
    {
        public DBAppRedirections()
        {
        }

        /// <summary>
        /// The item's Key is saved as the URL scheme and its Value as the namespace. The table has
        /// no key column.
        /// </summary>
        public DBAppRedirections(SystemItemVO item)
        {
            this.Urlscheme = item.Key;
            this.Namespace = item.Value;
        }

        [Column("urlscheme")]
        public string Urlscheme { get; set; }

        [Column("namespace")]
        public string Namespace { get; set; }

    }

    /// <summary>
    /// Maps to the same tblPeople table as DBPerson and adds a Type column that DBPerson does not
    /// declare.
    /// </summary>
    [Table("tblPeople")]
    public class DBSearchPerson : DBPerson
    {
        public DBSearchPerson(){}

        [Column("Type")]
        public int Type { get; set; }
    }

    /// <summary>
    /// The search text is the key, so each distinct tag has one row with its Count.
    /// </summary>
    [Table("tblSearchHistory")]
    public class DBSearchHistory
    {
        public DBSearchHistory()
        {
        }

        [PrimaryKey]
        [Column("searchtag")]
        public string SearchTag { get; set; }

        [Column("count")]
        public int Count { get; set; }
    }

}
