/*
 * Turns a recognised poster's movie id into a movie detail screen. The movie is read from the
 * local repository and refreshed from the service when stale. It is then handed to a new
 * MovieDetailController, together with a cinema: the favourite one, or the nearest one by device
 * location. That controller's MovieDatesUpdatedEvent comes back here and is forwarded as
 * ShowTicketsEvent or ShowMovieEvent. Dataset download results either clear the loading state or
 * show a failure popup. Detach must be called to drop the AppController subscription made in the
 * constructor.
 */
using System;
using System.Linq;
using Pelmeto.Mitemex.BL;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Utils.Constants;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Pelmeto.Mitemex.BL.Factory;
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelmeto.Mitemex.BL.VO;
using Android.Widget;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public class ScanPosterController
    {
        public delegate void ScannedPosterDelegate(string name, bool succes);
        public delegate void ResumeScanningDelegate();
        public delegate void UpdatedDataSetDelegate(bool succes, string javascript);
        public delegate void ShowMovieDelegate(MovieDetailController controller);
        public delegate void ShowTicketsDelegate(MovieDetailController controller, MovieDetailController.TicketStatus status, IList<TicketGroupVO> ticketGroup);

        public event ScannedPosterDelegate ScannedPosterEvent;
        public event ShowMovieDelegate ShowMovieEvent;
        public event ShowTicketsDelegate ShowTicketsEvent;
        public event UpdatedDataSetDelegate UpdatedDataSetEvent;
        public event ResumeScanningDelegate ResumeScanningEvent;

        /// <summary>
        /// Movie for the latest scan; it is replaced during ScannedPoster and again from the
        /// background refresh in LoadFullMovieInfo.
        /// </summary>
        public MovieDetailVO Movie { get; private set; }
        public string TopTitle { get { return AppController.Instance.GetCopy("COPY_SCAN_TAB_TITLE").ToUpper(); } }

        private Utils.FileHelper fileHelper = new Utils.FileHelper();

        protected MitemexServiceAccess _mitemexServiceAccess = MitemexServiceAccess.Instance;
        private MovieRepository _movieRepository;
        private UserController _userController;
        private bool canUpdateData = true;
        /// <summary>
        /// Guards the write-back of people, ratings, genres, flags and country onto Movie inside
        /// the background task.
        /// </summary>
        private object _lock = new object();
        private Utils.Geo _geoHelper = new Geo();
        private TheaterRepository _theaterRepository = new TheaterRepository();
        /// <summary>
        /// Controller for the most recent successful scan; its date event is re-wired each time it
        /// is replaced.
        /// </summary>
        MovieDetailController _movieDetailController;
        TheaterVO _selectedTheater;
        GeneralRepository generalRepository = new GeneralRepository();
        string lastScannedId = "";

        public ScanPosterController()
        {
            _movieRepository = new MovieRepository();
            _userController = UserController.Instance;
            // The AppController singleton keeps this handler, and with it this controller, until
            // Detach is called.
            AppController.Instance.WikitudeDownloadedEvent += Instance_WikitudeDownloadedEvent;
        }

        public void Detach()
        {
            AppController.Instance.WikitudeDownloadedEvent -= Instance_WikitudeDownloadedEvent;
        }

        /// <summary>
        /// Returns false on either path. The effect is to clear the loading state for SUCCESS or
        /// ALREADY_UP_TO_DATE and to show the dataset failure popup for any other state.
        /// </summary>
        public bool CheckVuforiaSynced()
        {
            if (AppController.Instance.WikitudeSynced == WikitudeDownloadState.SUCCESS ||
                AppController.Instance.WikitudeSynced == WikitudeDownloadState.ALREADY_UP_TO_DATE)
            {
                SetMarker();
                return false;
            }
            else
            {
                ShowDatasetFailed();
                return false;
            }
        }

        /// <summary>
        /// Same split as CheckVuforiaSynced, but driven by a download result that arrives after
        /// construction.
        /// </summary>
        void Instance_WikitudeDownloadedEvent(bool success)
        {
            if (success)
            {
                SetMarker();
            }
            else
            {
                ShowDatasetFailed();
            }
        }

        void ShowDatasetFailed()
        {

            // Single-button popup closed by SimpleClosePopup; no ClosePopupEvent handler is added
            // here, so closing it does not raise ResumeScanningEvent.
            var popupData = new VO.PopupContent.MessagePopupContentVO(VO.PopupContent.PopupContentType.Message, AppController.Instance.GetCopy("VUFORIA_LOADING_POSTERS"),
                                                                      AppController.Instance.GetCopy("OK_BTN"),  false, "r",
                                                                      AppController.Instance.GetCopy("VUFORIA_LOADING_POSTERS_ERROR"), false);
            AppController.Instance.DisplayPopup(PopupTypeEnum.SINGLE_BUTTON, popupData, AppController.Instance.SimpleClosePopup, true);
        }

        /// <summary>
        /// Unsubscribes itself first so each error popup yields one resume signal and later popups
        /// do not trigger it.
        /// </summary>
        void AppController_ClosePopupEvent(object sender, EventArgs e)
        {
            AppController.Instance.ClosePopupEvent -= AppController_ClosePopupEvent;
            if (ResumeScanningEvent != null)
            {
                ResumeScanningEvent();
            }
        }

        /// <summary>
        /// Routing rules: nothing happens while IsShowingTickets is true. A COLLECTED status opens
        /// the tickets screen, and any other status opens the movie screen. Both use the current
        /// _movieDetailController.
        /// </summary>
        void MovieDetailController_MovieDatesUpdatedEvent(MovieDetailController.TicketStatus status, IList<TicketGroupVO> ticketGroup)
        {
            global::System.BzLogging.Log("MovieDetailController_MovieDatesUpdatedEvent: " + status.ToString(), "DEBUG");
            global::System.BzLogging.Log("IsShowingTickets: " + IsShowingTickets.ToString(), "DEBUG");
            if (IsShowingTickets)
            {
                return;
            }
            if (status == MovieDetailController.TicketStatus.COLLECTED)
            {
                if (ShowTicketsEvent != null)
                {
                    ShowTicketsEvent(_movieDetailController, status, ticketGroup);
                }
            }
            else
            {
                if (ShowMovieEvent != null)
                {
                    ShowMovieEvent(_movieDetailController);
                }
            }
        }

        /// <summary>
        /// Runs as async void, so the caller regains control at the first await and learns the
        /// outcome only through ScannedPosterEvent.
        /// </summary>
        public async void ScannedPoster(string movieId)
        {
            // A locally known movie is refreshed and saved. An unknown id gets a bare
            // MovieDetailVO that is refreshed without saving, and the Title check below then
            // decides whether a movie was found.
            BaseMovieVO localMovies = _movieRepository.GetBaseMovie(movieId);

            bool succes;

            if (localMovies != null)
            {
                global::System.BzLogging.Log("localMovies is null", "DEBUG");

                Movie = new MovieDetailVO(localMovies, _userController.CanStoreItemLinkedToAccount);

                MovieDetailVO movie;
                // A stored full record replaces the one built from the base entry, so the
                // freshness check in LoadFullMovieInfo sees the stored Updated stamp.
                movie = _movieRepository.GetFullMovie(Movie.MovieId, _userController.CanStoreItemLinkedToAccount);
                if (movie != null)
                {
                    Movie = movie;
                }

                global::System.BzLogging.Log("LoadFullMovieInfo", "DEBUG");

                await LoadFullMovieInfo();
            }
            else
            {
                global::System.BzLogging.Log("localMovie is not null", "DEBUG");

                Movie = new MovieDetailVO(movieId);

                global::System.BzLogging.Log("LoadFullMovieInfo without saving", "DEBUG");

                await LoadFullMovieInfo(false);
            }

            succes = false;

            bool closePopupIfRequired = true;
            if (Movie != null && !string.IsNullOrEmpty(Movie?.Title))
            {
                global::System.BzLogging.Log("Movie is not null", "DEBUG");

                // Unhooking the old controller keeps a late date update from the previous movie
                // from reaching the handler here.
                if (_movieDetailController != null)
                {
                    _movieDetailController.MovieDatesUpdatedEvent -= MovieDetailController_MovieDatesUpdatedEvent;
                }
                _movieDetailController = new MovieDetailController();
                _movieDetailController.MovieDatesUpdatedEvent += MovieDetailController_MovieDatesUpdatedEvent;

                global::System.BzLogging.Log("Getting theater", "DEBUG");

                // GetTheater can return null when no cinema is marked favourite; TheaterId is only
                // read when a cinema was found.
                _selectedTheater = await GetTheater();

                global::System.BzLogging.Log("Setting further info", "DEBUG");

                if (_selectedTheater != null)
                    _movieDetailController.LinkThroughFromTheaterId = _selectedTheater.TheaterId;
                _movieDetailController.FromScanPage = true;
                // Here succes only means a titled movie was found; which screen opens is decided
                // later in MovieDetailController_MovieDatesUpdatedEvent.
                _movieDetailController.LoadDetailledInfo(Movie);
                succes = true;
            }
            else
            {
                global::System.BzLogging.Log("Movie is null", "DEBUG");

                global::System.BzLogging.Log("Scanned movie not found", "DEBUG");
                showScanErrorPopup();
                // The error popup just shown must stay open, so the generic ClosePopup below is
                // skipped.
                closePopupIfRequired = false;
            }

            if (closePopupIfRequired)
            {
                global::System.BzLogging.Log("Close popup if needed", "DEBUG");

                AppController.Instance.ClosePopup();
            }

            lastScannedId = movieId;

            global::System.BzLogging.Log("Invoke ScannedPosterEvent", "DEBUG");

            if (ScannedPosterEvent != null) ScannedPosterEvent(movieId, succes);

            AppController.Instance.AnalyticsManager.RegisterPosterScan(Android.App.Application.Context, Movie.Title, movieId);

        }

        /// <summary>
        /// Shown only when no popup is up. Otherwise no ClosePopupEvent handler is added, and this
        /// scan raises no ResumeScanningEvent.
        /// </summary>
        void showScanErrorPopup()
        {
            if (!AppController.Instance.IsShowingPopup)
            {
                AppController.Instance.ClosePopupEvent += AppController_ClosePopupEvent;
                AppController.Instance.DisplayErrorPopup("VUFORIA_SCANNED_MOVIE_ERROR_TITLE", "VUFORIA_SCANNED_MOVIE_ERROR_TITLE", false, false, false);
            }
        }

        public MovieDetailController GetMovieDetailController()
        {
            return _movieDetailController;
        }

        /// <summary>
        /// Refreshes Movie only when online and when Updated is 0 or older than MinutesMovieDetail.
        /// For example, with a 30 minute range, a stamp from 45 minutes ago is refetched and one
        /// from 10 minutes ago is kept.
        /// </summary>
        async Task LoadFullMovieInfo(bool saveLocally = true)
        {
            const int TIME_RANGE = GeneralConstants.MinutesMovieDetail;
            if (AppController.Instance.InternetStatus)
            {
                if (Movie.Updated == 0 || DateTime.Now.AddMinutes(-TIME_RANGE) > DateTimeExtension.GetDateTimeForUnixTimestamp(DateTime.Now, Movie.Updated))
                {
                    await Task.Run(() =>
                    {
                        // Blocking on .Result inside Task.Run keeps the wait on a pool thread
                        // instead of the caller's.
                        string movieRaw = _mitemexServiceAccess.GetMovieDetail(Movie.MovieId, 1).Result;

                        if (canUpdateData && !movieRaw.StartsWith("error"))
                        {
                            // If the reply starts with "error", Movie stays as it was. If parsing
                            // yields null, the previous Movie is kept, but favourite, watched,
                            // save and country below still run on it.
                            MovieDetailVO movie = MovieFactory.FormatMovieDetail(movieRaw, _userController.CanStoreItemLinkedToAccount);
                            if (movie != null)
                            {
                                Movie = movie;
                            }
                            if (Movie != null && canUpdateData)
                            {
                                lock (_lock)
                                {

                                    if (movie != null)
                                    {
                                        // People, ratings and genres are resolved from the
                                        // repository through the raw id lists of the parsed reply;
                                        // genres fall back to an empty list.
                                        Movie.PeopleLoaded(_movieRepository.GetPeopleMatchingId(movie.RawActors, 1), _movieRepository.GetPeopleMatchingId(movie.RawDirectors, 2));
                                        Movie.Ratings = _movieRepository.GetRatingsMatchingId(movie.RawRatings);
                                        Movie.Genres = _movieRepository.GetGenresMatchingMovie(movie.MovieId) ?? new List<GenreVO>();
                                    }

                                    // int.Parse needs a numeric MovieId; a non-numeric id throws
                                    // inside the task and surfaces at the await in ScannedPoster.
                                    Movie.IsFavorite = _userController.FavoriteMovieList.Contains(int.Parse(Movie.MovieId));
                                    Movie.AddedToWatchedList = _userController.WatchedMovieList.Contains(int.Parse(Movie.MovieId));



                                    // False for ids that were not in the local store before the
                                    // scan.
                                    if (saveLocally)
                                    {
                                        _movieRepository.SaveFullMovie(Movie);
                                    }


                                    Movie.Country = _movieRepository.GetCountryMatchingMovie(Movie.MovieId);
                                }
                            }
                        }
                    });
                }
            }
        }

        public void ShowMovie()
        {
            if (ShowMovieEvent != null)
            {
                ShowMovieEvent(_movieDetailController);
            }
        }

        /// <summary>
        /// Prefers the cached theater's raw JSON, adding screen icons to the parsed result.
        /// </summary>
        public async Task<TheaterVO> LoadTheaterDetail(TheaterVO theater)
        {
            TheaterVO localTheater = _theaterRepository.GetTheaterMatchingId(theater.TheaterId);
            if (localTheater != null)
            {
                TheaterVO fullTheater = TheaterFactory.FormatFullTheater(localTheater.RawJsonData);
                if (fullTheater != null)
                {
                    theater = fullTheater;
                    theater.SetScreenIcons(generalRepository);
                }
            }
            // Goes to the service only when online and when there is no cached entry or its
            // timestamp is older than MinutesMovieDetail. A parsed reply is saved and returned; if
            // neither source yields a theater, the argument comes back unchanged.
            if ((localTheater == null || localTheater.FormattedTimestamp <= DateTime.Now.AddMinutes(-GeneralConstants.MinutesMovieDetail)) && AppController.Instance.InternetStatus)
            {
                await Task.Run(() =>
                {
                    string theaterDetail = _mitemexServiceAccess.GetTheaterDetailInfo(theater.TheaterId).Result;
                    TheaterVO fullTheater = TheaterFactory.FormatFullTheater(theaterDetail);
                    if (fullTheater != null)
                    {
                        fullTheater.SetScreenIcons(generalRepository);
                        _theaterRepository.SaveOrReplaceTheater(fullTheater);
                        theater = fullTheater;
                    }
                });
            }
            return theater;
        }

        /// <summary>
        /// Chooses the cinema linked to the scan. When location is unavailable, disabled, throwing
        /// or null, it returns the first favourite, which may itself be null. It also returns the
        /// favourite when its coordinates stay unknown or it lies within
        /// VUFORIA_SCAN_THEATER_DISTANCE. Otherwise it returns the nearest stored cinema.
        /// </summary>
        async Task<TheaterVO> GetTheater()
        {
            IList<TheaterVO> theaters = _theaterRepository.GetAllTheaters();
            TheaterVO favoriteTheater = theaters.Where(theater => theater.IsFavorite == true).FirstOrDefault();
            Position currentPosition;
            try
            {
                if (CrossGeolocator.Current.IsGeolocationAvailable && CrossGeolocator.Current.IsGeolocationEnabled)
                {
                    CrossGeolocator.Current.DesiredAccuracy = 500; //Accuracy affects how accurate the current location is (delta dist in meters)
                    currentPosition = await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(3)); //Timeout affects how long until the task returns (seconds)
                }
                else
                {
                    return favoriteTheater;
                }
            }
            catch
            {
                return favoriteTheater;
            }
            if (currentPosition == null) return favoriteTheater;
            // Fills in the favourite's coordinates and distance, which may read cached or server
            // details and geocode its address.
            if (favoriteTheater != null)
                favoriteTheater = await UpdateTheaterDetails(favoriteTheater, currentPosition);

            // A coordinate of about zero counts as unknown, and in that case the favourite is
            // returned without any distance check. Without a favourite the nearest cinema is taken.
            if (favoriteTheater != null && (Math.Abs(favoriteTheater.Latitude) < 0.00000000001 || Math.Abs(favoriteTheater.Longitude) < 0.00000000001))
            {
                return favoriteTheater;
            }
            else if (favoriteTheater != null && favoriteTheater.Distance <= GeneralConstants.VUFORIA_SCAN_THEATER_DISTANCE)
            {
                return favoriteTheater;
            }
            else
            {
                // Placeholder with Distance double.MaxValue, so the first cinema with a computed
                // distance replaces it. With no stored cinemas this placeholder, not null, is
                // returned.
                TheaterVO closestTheater = new TheaterVO();
                closestTheater.Distance = double.MaxValue;

                // Cinemas are handled one after another, each possibly waiting on detail loading
                // and geocoding, so the wait grows with the list.
                foreach (var theater in theaters)
                {
                    TheaterVO newTheater = await UpdateTheaterDetails(theater, currentPosition);
                    if (newTheater.Distance < closestTheater.Distance)
                    {
                        closestTheater = newTheater;
                    }
                }
                return closestTheater;
            }
        }

        /// <summary>
        /// Coordinates within 1e-11 of zero count as unknown. The detail load is tried first, then
        /// geocoding of "Address, City", taking the first match. Failures are only logged, so
        /// Distance is still computed from zero coordinates.
        /// </summary>
        async Task<TheaterVO> UpdateTheaterDetails(TheaterVO theater, Position currentPosition)
        {
            if (Math.Abs(theater.Latitude) < 0.00000000001 || Math.Abs(theater.Longitude) < 0.00000000001)
            {
                theater = await LoadTheaterDetail(theater);
            }
            if (Math.Abs(theater.Latitude) < 0.00000000001 || Math.Abs(theater.Longitude) < 0.00000000001)
            {
                try
                {
                    var positions = await CrossGeolocator.Current
                                                 .GetPositionsForAddressAsync(theater.Address + ", " + theater.City);
                    var positionList = positions.ToList();
                    if (positionList.Count() > 0)
                    {
                        theater.Latitude = positionList[0].Latitude;
                        theater.Longitude = positionList[0].Longitude;
                    }
                }
                catch (Exception e)
                {
                    global::System.BzLogging.Log("UpdateTheaterDetails:" + e.Message, "DEBUG");
                }
            }

            theater.Distance = _geoHelper.Distance(currentPosition.Latitude, currentPosition.Longitude, theater.Latitude, theater.Longitude, 'K');
            return theater;
        }

        /// <summary>
        /// Only clears the loading indicator.
        /// </summary>
        public void SetMarker()
        {
            AppController.SetLoading(false);
        }

        /// <summary>
        /// While true, date updates from the detail controller are ignored instead of opening a
        /// screen.
        /// </summary>
        public bool IsShowingTickets
        {
            get;
            set;
        }
    }
}
