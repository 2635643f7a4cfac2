/*
 * Drives an Android ticket-buying screen: it picks a theater and a date, fetches that day's
 * programme from the service in the background and reports back to the view through events.
 * StartNewTicket rebuilds the theater list, gets the allowed dates from a system-value matrix
 * through checkAvailableDates, then calls loadAllTicketsForSelectedDateAndTheater. Choosing a
 * showtime stores its program id and either opens the buy URL at once or first shows a popup about
 * a non-favorite theater. Payment results come back as URLs through an app-wide event and are
 * turned into success or error events. _programId is shared state that outlives a reload, so a
 * pending showtime is selected again once the tickets arrive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.SAL;

namespace Pelmeto.Mitemex.BL.Controllers
{
	/// <summary>
	/// One instance holds the current theater, date and ticket list, and must be disposed to detach
	/// its handler from AppController.
	/// </summary>
	public class TicketsController : ISelectTicketHour, IProcessUrl, ITheaterDatePicker, IDisposable
	{
        private TheaterRepository _theaterRepository;
        private MovieRepository _movieRepository;
		private AppController _appController;
		private UserController _userController;
		private GeneralRepository _generalRepository;
        private bool _isDisposed;
        /// <summary>
        /// Set by GoToDetail so that the next StartNewTicket re-sends the list already loaded
        /// instead of fetching again; StartNewTicket clears it afterwards.
        /// </summary>
        private bool _comesFromDetail;

        /// <summary>
        /// TicketsLoadedEvent, DatesAndTheatersUpdateEvent, GoToWebPageForTicketEvent and
        /// StartedLoadingTickets are raised through UIThreadDispatcher; the two order events and
        /// GoToDetailEvent fire on the caller's thread.
        /// </summary>
        public delegate void TicketsLoadedDelegate(IEnumerable<ITicketScreenType> tickets);
        public event TicketsLoadedDelegate TicketsLoadedEvent;

        public delegate void DatesAndTheatersUpdateDelegate(IList<TheaterCollectionVO> theaters, IList<TicketDateVO> dates);
        public event DatesAndTheatersUpdateDelegate DatesAndTheatersUpdateEvent;

        public delegate void GoToWebPageForTicketDelegate(string url);
        public event GoToWebPageForTicketDelegate GoToWebPageForTicketEvent;

        public delegate void TicketsOrderedErrorDelegate(TicketsOrderedErrorEnum enumVal);
        public event TicketsOrderedErrorDelegate TicketsOrderedErrorEvent;

        public delegate void TicketsOrderedSuccessDelegate();
        public event TicketsOrderedSuccessDelegate TicketsOrderedSuccessEvent;

        public event EventHandler StartedLoadingTickets;

        public delegate void GoToDetailDelegate(BaseDetailController controller);
        public event GoToDetailDelegate GoToDetailEvent;

        /// <summary>
        /// Subscribes to the app-wide opened-from-other-app event so payment results coming back
        /// from the browser reach this instance; Dispose unsubscribes.
        /// </summary>
        public TicketsController()
        {
			_appController = AppController.Instance;
			_appController.AppOpenedFromOtherAppEvent += ProcessUrlChange;
			_theaterRepository = new TheaterRepository();
		    _movieRepository = new MovieRepository();
		    _generalRepository = new GeneralRepository();
			_userController = UserController.Instance;
		}

        /// <summary>
        /// Program id of the showtime to buy, empty when none is pending. It is cleared once the
        /// buy URL is built, or when SelectTicketHour does not find the id in the loaded list.
        /// </summary>
        private string _programId = string.Empty;

		public IList<TheaterCollectionVO> TheatersForTickets { get; private set; }
		public IList<TicketDateVO> DatesTickets { get; private set; }

		public TheaterCollectionVO SelectedTheater { get; private set; }
        public TicketDateVO SelectedDate { get; private set; }

		public IEnumerable<ITicketScreenType> TicketsList { get; private set; }
        public bool LoadingTickets { get; private set; }
        /// <summary>
        /// True as soon as any list is assigned, including the empty list used after a failed or
        /// impossible fetch.
        /// </summary>
        public bool TicketsLoaded => TicketsList != null;

        public string TopTitle => AppController.Instance.GetCopy("COPY_THEATERDETAIL_PROGRAMMATION").ToUpper();

        /// <summary>
        /// Guarded by _isDisposed, so a second call does nothing. After the first call the
        /// references are null, so the other methods must not be used.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed) return;
            _isDisposed = true;

            _appController.AppOpenedFromOtherAppEvent -= ProcessUrlChange;
            _appController = null;
            _theaterRepository = null;
            _movieRepository = null;
            _generalRepository = null;
            _userController = null;
        }

        /// <summary>
        /// A prefilled object on AppController is used once and then cleared. Without one, the
        /// favorite theater shortcut is used with no date, movie id "0" and no hour.
        /// </summary>
        public void StartNewTicket(bool forceReset = false)
        {
            if (!_comesFromDetail)
            {
                if (_appController.TicketPrefilledObject != null)
                {
					StartNewTicket(_appController.TicketPrefilledObject.TheaterId, _appController.TicketPrefilledObject.dateId, _appController.TicketPrefilledObject.MovieId, _appController.TicketPrefilledObject.fullSelectedHourId);
                    _appController.TicketPrefilledObject = null;
                }
				else
					StartNewTicket(_userController.FavoriteMovieTheaterShortcut, "", "0", "");
            }
            else
            {
                // Coming back from the movie detail: the list loaded before leaving is sent to the
                // view again without a new fetch.
                _appController.UIThreadDispatcher.Invoke(() =>
                {
                    TicketsLoadedEvent?.Invoke(TicketsList);
                });
            }
            _comesFromDetail = false;
        }

        /// <summary>
        /// The flag is set before the event is raised, so the StartNewTicket that follows on return
        /// skips the reload.
        /// </summary>
        public void GoToDetail(MovieDetailVO item)
        {
            _comesFromDetail = true;

            MovieDetailController controller = new MovieDetailController();
            controller.LoadDetailledInfo(item);

            GoToDetailEvent?.Invoke(controller);
        }

		/// <summary>
		/// Performs a full reset. The theater is matched by id, falling back to the favorite
		/// shortcut when the id is empty or unknown; SelectedTheater stays null if the favorite is
		/// missing too.
		/// </summary>
		public void StartNewTicket(string bioscoopId, string date, string movieId, string hourId = "")
		{
            // Kept so that the loader selects the matching showtime automatically once the list
            // has arrived.
            _programId = hourId;

			LoadingTickets = true;

			//Reset everything to nothing
			SelectedDate = null;
			SelectedTheater = null;

			// 1. Fetch *all* theaters in DB
			TheatersForTickets = Factory.TheaterFactory.FormatTheatersToCollectionVO(_theaterRepository.GetAllTheaters(true));

            // 2. Select the right bioscoop
            if (!string.IsNullOrEmpty(bioscoopId))
            {
                SelectedTheater = TheatersForTickets.FirstOrDefault(x => x.Theater.TheaterId == bioscoopId);
                if (SelectedTheater == null)
                {
                    // If the prefilled theater is not found, use the favorite theater
                    SelectedTheater = TheatersForTickets.FirstOrDefault(x => x.Theater.TheaterId == _userController.FavoriteMovieTheaterShortcut);
                }    
            }
            else
            {
                SelectedTheater = TheatersForTickets.FirstOrDefault(x => x.Theater.TheaterId == _userController.FavoriteMovieTheaterShortcut);
            }

			// 3. Create the datatable based on the theater
			checkAvailableDates(false);

			if (!string.IsNullOrEmpty(date))
			{
				// ParseExact throws a FormatException on any string that does not follow this
				// pattern. A parsed date that is not among the available dates falls back to the
				// first available one.
				var formattedDate = DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.CurrentCulture);
				SelectedDate = DatesTickets.FirstOrDefault(x => x.Date == formattedDate);

				if (SelectedDate == null)
				{
					SelectedDate = DatesTickets.FirstOrDefault();
				}
			}
			else
			{
				SelectedDate = DatesTickets.FirstOrDefault();
			}

            _appController.UIThreadDispatcher.Invoke(() =>
            {
                DatesAndTheatersUpdateEvent?.Invoke(TheatersForTickets, DatesTickets);
            });

			// 4. Fetch the movieprogs
			loadAllTicketsForSelectedDateAndTheater(SelectedDate, SelectedTheater);
		}

		/// <summary>
		/// A different theater recomputes the dates, with an event and possibly a new SelectedDate
		/// plus a popup, before loading. The same theater only re-sends the current list, if there
		/// is one.
		/// </summary>
		public void ChangeTicketTheater(TheaterCollectionVO theater)
		{
			if (theater != SelectedTheater)
			{
				SelectedTheater = theater;
				LoadingTickets = true;
				checkAvailableDates();
				loadAllTicketsForSelectedDateAndTheater(SelectedDate, SelectedTheater);
			}
            else
            {
                _appController.UIThreadDispatcher.Invoke(() =>
                {
                    if (TicketsLoadedEvent != null && TicketsList != null)
                    {
                        TicketsLoadedEvent?.Invoke(TicketsList);
                    }
                });
            }
		}

		/// <summary>
		/// A date different from the selection starts a reload; the same selection re-sends the
		/// existing list without fetching.
		/// </summary>
		public void ChangeTicketDate(TicketDateVO date)
		{
			if (SelectedDate != date)
			{
				SelectedDate = date;
				LoadingTickets = true;
				loadAllTicketsForSelectedDateAndTheater(SelectedDate, SelectedTheater);
			}
            else
            {
                _appController.UIThreadDispatcher.Invoke(() =>
                {
                    if (TicketsLoadedEvent != null && TicketsList != null)
                    {
                        TicketsLoadedEvent?.Invoke(TicketsList);
                    }
                });
            }
		}

        /// <summary>
        /// Searches the TICKET-type groups for the program id. If it is found, the id is kept and
        /// the purchase goes straight to the web page when the selected theater is the favorite,
        /// otherwise through a popup. If it is not found, the pending id is dropped. The loader
        /// also calls this with the id left by StartNewTicket.
        /// </summary>
        public void SelectTicketHour(string programId, CinemaHallForTicketVO cinemaHall, bool continueWithSelectedTicket = true)
        {
            IEnumerable<TicketGroupVO> groups = TicketsList.Where(x => x.Type == TicketScreenTypeEnum.TICKET).Cast<TicketGroupVO>();

            // A group matches when any of its halls has an hour whose PrId equals programId.
            var t = groups.FirstOrDefault(x => x.CinemaHalls.FirstOrDefault(y => y.Hours.Any(z => z.PrId == programId)) != null);
            if (t != null)
            {
                _programId = programId;
                if (SelectedTheater.Theater.TheaterId != _userController.FavoriteMovieTheater.TheaterId)
                {
                    _appController.DisplayNotFavoriteTheaterTicketPopup(SelectedTheater.Theater.TheaterId, SelectedTheater.Theater.Title, changeToDefaultTheater, goToWebPageForTicket);
                }
                else goToWebPageForTicket();
            }
            else
            {
                _programId = string.Empty;
            }
        }

        /// <summary>
        /// Handler for AppOpenedFromOtherAppEvent; forwards to the static overload with this
        /// instance as the event target.
        /// </summary>
        public void ProcessUrlChange(string url)
		{
			ProcessUrlChange(url, this);
		}

        public void DispatchTicketsOrderSuccess()
        {
            TicketsOrderedSuccessEvent?.Invoke();
        }

        public void DispatchTicketsOrderFailed(TicketsOrderedErrorEnum enumType)
        {
            TicketsOrderedErrorEvent?.Invoke(enumType);
        }

        /// <summary>
        /// Matches the lower-cased URL by its ending: confirmpayment, paymentredirect and
        /// confirmation mean success; process-stopped, paymentcancel or cancelpayment, and wrong
        /// map to the three error values. Any other URL is ignored. eventDispatcher may be null,
        /// and then only the AppController side effects happen.
        /// </summary>
        public static void ProcessUrlChange(string url, TicketsController eventDispatcher)
        {
            url = url.ToLower();
            AppController _appController = AppController.Instance;

            if (url.EndsWith("confirmpayment") || url.EndsWith("paymentredirect") || url.EndsWith("confirmation"))
            {
                // When the user is logged in, success is raised at once and the my-tickets page is
                // flagged. Otherwise a login popup comes first, and the flag is set only if its
                // callback receives a non-null value.
                if (UserController.Instance.IsLoggedIn)
                {
                    eventDispatcher?.DispatchTicketsOrderSuccess();
                    _appController.GoToMyTicketsPage = true;
                }
                else
                {
                    _appController.DisplayTicketOrderedSuccessLoginPopup(o =>
                    {
                        _appController.ClosePopup();
                        eventDispatcher?.DispatchTicketsOrderSuccess();
                        if(o != null)
                            _appController.GoToMyTicketsPage = true;
                    });
                }
            }
            else if (url.EndsWith("process-stopped"))
            {
                eventDispatcher?.DispatchTicketsOrderFailed(TicketsOrderedErrorEnum.STOPPED);
            }
            else if (url.EndsWith("paymentcancel") || url.EndsWith("cancelpayment"))
            {
                eventDispatcher?.DispatchTicketsOrderFailed(TicketsOrderedErrorEnum.CANCEL_PAYMENT);
            }
            else if (url.EndsWith("wrong"))
            {
                eventDispatcher?.DispatchTicketsOrderFailed(TicketsOrderedErrorEnum.UNKNOWN);
            }
        }

        /// <summary>
        /// Ignored while a load is in flight, so repeated refreshes do not start parallel fetches.
        /// </summary>
        public void Refresh()
        {
            if (!LoadingTickets)
            {
                LoadingTickets = true;
                loadAllTicketsForSelectedDateAndTheater(SelectedDate, SelectedTheater);
            }
        }

		/// <summary>
		/// A missing theater or date is treated like a service reply starting with "error": it
		/// gives an empty list instead of an exception. Results are sorted by SortTitle, then by
		/// Type within the same title.
		/// </summary>
		private void loadAllTicketsForSelectedDateAndTheater(TicketDateVO date, TheaterCollectionVO theater)
		{
			_appController.UIThreadDispatcher.Invoke(() =>
			{
				StartedLoadingTickets?.Invoke(this, EventArgs.Empty);
			});

            Task.Run(() =>
			{
                var bioscoopKasDataAPIManager = MitemexServiceAccess.Instance;
				var json = theater == null || date == null ? "error" : bioscoopKasDataAPIManager.GetAllTicketsForTheaterAndDate(theater.Theater.TheaterId, date.ServiceDate).Result;

				// Any response whose text starts with "error" gives an empty list, so
				// TicketsLoaded becomes true even on failure.
				if (!json.StartsWith("error"))
				{
					//We dispatch the next event when view is loaded.
					TicketsList = Factory.MovieFactory.FormatMovieDates(json, _movieRepository, _appController.GetCopy("MOVIE_SUBTITLE"))
						.OrderBy(x => x.SortTitle)
						.ThenBy(x => x.Type);
				}
				else
				{
					TicketsList = new List<ITicketScreenType>();
				}

				// LoadingTickets is reset together with the event on the UI thread, so Refresh
				// stays blocked until the view has received the result.
				_appController.UIThreadDispatcher.Invoke(() =>
				{
					//yes is loaded! 
					LoadingTickets = false;
					TicketsLoadedEvent?.Invoke(TicketsList);
				});

                // Selects a showtime carried over from StartNewTicket; this runs on the worker
                // thread after the list is set.
                if(!string.IsNullOrEmpty(_programId))
                {
                    SelectTicketHour(_programId, null);
                }
            });
		}

        /// <summary>
        /// Logs the click, calls ToggleFavoriteTheater and builds the buy URL; for example, id 123
        /// gives BaseUrl + "program/buy/1/123/0/0" before the UTM tags are added. The id is cleared
        /// before the event so that a later load does not open the page again.
        /// </summary>
        private void goToWebPageForTicket()
        {
			_appController.AnalyticsManager.RegisterButtonClick(Android.App.Application.Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_BUYTICKET_ONWEBSITE");
			_userController.ToggleFavoriteTheater();
			var url = _appController.AddUtmTags(_appController.BaseUrl + "program/buy/1/" + _programId + "/0/0");
            _programId = string.Empty;
 	        _appController.UIThreadDispatcher.Invoke(() =>
			{
				GoToWebPageForTicketEvent?.Invoke(url);
			});
        }

        /// <summary>
        /// Passed to the non-favorite theater popup together with goToWebPageForTicket. It clears
        /// the temporary favorite and selects the favorite theater again. checkAvailableDates must
        /// run before the load because it may replace SelectedDate; a single combined update
        /// follows.
        /// </summary>
        private void changeToDefaultTheater()
        {
			_userController.TemporarilyFavoriteTheater = "";
			SelectedTheater = TheatersForTickets.FirstOrDefault(x => x.Theater.TheaterId == _userController.FavoriteMovieTheaterShortcut);
			checkAvailableDates(false);
			loadAllTicketsForSelectedDateAndTheater(SelectedDate, SelectedTheater);
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                DatesAndTheatersUpdateEvent?.Invoke(TheatersForTickets, DatesTickets);
            });
        }

		// The selected date is obtained from the jsonmatrix + the available theaters for that specific theater.
		private void checkAvailableDates(bool dispatchEvent = true)
		{
			// Dates from every matrix entry that names the selected theater are merged,
			// de-duplicated and sorted as strings.
			var ticketMatrix = Factory.TicketsFactory.FormatTicketsMatrix(_appController.GetSystemValue("MitemexTicketMatrix"));
        
			var dates = new List<string>();

			foreach (var matrixItem in ticketMatrix)
            {
                if (matrixItem.MovieTheaters != null)
                {
                    if (matrixItem.MovieTheaters.Any(x => x == SelectedTheater?.Theater?.TheaterId))
                    {
						dates = dates.Concat(matrixItem.Dates).ToList();
					}
				}
			}

			dates = dates.Distinct().ToList();
			dates.Sort();

			// Starts as true, so that with no selected date nothing is replaced and no popup
			// appears.
			var dateExists = true;
			
            // Check if found Dates contains previous selected Date
            try
            {
				// The current selection survives only if its ServiceDate text equals one of the
				// matrix strings. An exception here is reported to AppCenter and leaves dateExists
				// true.
				if (SelectedDate != null)
				{
					string selectedDate = SelectedDate.ServiceDate;
					dateExists = dates.Any(x => x == selectedDate);
				}
			}
            catch (Exception e)
            {
                AppCenterController.Instance.TrackException("TicketsController.checkAvailableDates(SelectedDate=" + SelectedDate + ", SelectedDate.Date=" + SelectedDate?.Date + ")", e);
            }

			// Rebuilt on each call; DateTime.Parse uses the current culture and throws on a matrix
			// string it cannot parse.
			DatesTickets = new List<TicketDateVO>();
			foreach (var date in dates)
			{
				DatesTickets.Add(new TicketDateVO(DateTime.Parse(date)));
			}

			// A vanished date is replaced by the first available one, and a popup names it. If the
			// theater has no dates, SelectedDate silently becomes null and the loader then gives
			// an empty list.
			if (!dateExists)
			{
				//Select new date
				SelectedDate = DatesTickets.FirstOrDefault();

				//MessageBox about it
                if(SelectedDate != null)
                _appController.DisplayErrorPopup(_appController.GetCopy("NO_PROGRAM_AVAILABLE_TITLE"),string.Format(_appController.GetCopy("NO_PROGRAM_AVAILABLE_CONTENT"), SelectedDate.FormattedDate), false, false, false);
			}

            // Raised only when dispatchEvent is true; StartNewTicket and changeToDefaultTheater
            // pass false and raise the update themselves.
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                if (DatesAndTheatersUpdateEvent != null && dispatchEvent)
                {
                    DatesAndTheatersUpdateEvent?.Invoke(TheatersForTickets, DatesTickets);
                }
            });
		}
	}
}
