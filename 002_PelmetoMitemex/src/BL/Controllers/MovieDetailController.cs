/*
 * Drives a movie detail screen. It loads a movie from the local repository, refreshes it from the
 * service when it is stale, and then collects ticket dates for one theater in the background.
 * Results reach listeners through two events, mostly raised on the UI dispatcher.
 * LoadDetailledInfo sets Movie, awaits loadFullMovieInfo, announces the whole movie, and then
 * starts collectTicketInformation. ChangeTicketTheater and ChangeTicketDate later re-pick the
 * theater or the date. _lock is shared by Dispose and the background refresh, so the repositories
 * are not nulled while the refresh is writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Util;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.BL.Controllers
{
	public class MovieDetailController : BaseDetailController, IAddMovieToWishlist,
		IAddMovieToWatchList, ILikeActorDirector,
		ILikeGenreController, ISelectTicketHour,
		ITheaterDatePicker
	{
		/// <summary>
		/// Both Dispose and the write block in loadFullMovieInfo check IsDisposed inside this lock,
		/// so whichever runs second sees the other's effect.
		/// </summary>
		private object _lock = new object();
		/// <summary>
		/// Cached tab bar list. It stays null until collectTabBarItems first runs; after that the
		/// getter returns it without rebuilding.
		/// </summary>
		IList<TabBarButtonVO> _tabBarButtonList;
		MovieRepository _movieRepository;
		TheaterRepository _theaterRepository;
		/// <summary>
		/// Parsed ticket matrix. It is overwritten on every collectTicketInformation run and reused
		/// by hasTicketsForMovie, which parses it only when it is still null.
		/// </summary>
		IList<MovieMatrixVO> _formattedTicketsMatrix;

		/// <summary>
		/// Reset to NOT_COLLECTED at load and set to COLLECTING while fetching. Each background
		/// collection ends at COLLECTED or NOT_AVAILABLE.
		/// </summary>
		public enum TicketStatus { NOT_COLLECTED, COLLECTING, COLLECTED, NOT_AVAILABLE }

		public delegate void MovieDatesUpdatedDelegate(TicketStatus status, IList<TicketGroupVO> ticketGroup);

		public delegate void MovieDetailsUpdatedDelegate(MovieDetailVO movie, IEnumerable<MovieDetailChangedEnum> changedVal);

		/// <summary>
		/// The list says which parts changed: ALL after a load, or only the affected categories
		/// after a user settings change.
		/// </summary>
		public event MovieDetailsUpdatedDelegate MovieDetailsUpdatedEvent;

		/// <summary>
		/// ChangeTicketTheater raises this directly on the caller's thread; every other raise goes
		/// through the UI dispatcher.
		/// </summary>
		public event MovieDatesUpdatedDelegate MovieDatesUpdatedEvent;

		public MovieDetailController()
		{
			_movieRepository = new MovieRepository();
			_theaterRepository = new TheaterRepository();
		}

		public MovieDetailVO Movie { get; private set; }

		public BaseMediaVO SelectedMedia { get; set; }

		/// <summary>
		/// Gives an empty list instead of null before any movie is loaded.
		/// </summary>
		public override IEnumerable<BaseMediaVO> MediaList
		{
			get
			{
				if (Movie == null)
				{
					return new List<BaseMediaVO>();
				}

				return Movie.MediaList;
			}
		}

		/// <summary>
		/// Keyed by date; ChangeTicketDate indexes it directly, so the date passed there must be
		/// one of these keys.
		/// </summary>
		public Dictionary<TicketDateVO, IList<TicketGroupVO>> TicketsForMovie { get; private set; }

		public IList<TicketGroupVO> CurrentTicketGroup { get; private set; }

		public IList<TheaterCollectionVO> TheatersForMovie { get; private set; }

		public IList<TicketDateVO> DatesForMovie { get; private set; }

		public TicketStatus CurrentTicketStatus { get; private set; } = TicketStatus.NOT_COLLECTED;

		public TheaterCollectionVO SelectedTheater { get; private set; }

		public TicketDateVO SelectedDate { get; private set; }

		public override string TopTitle
		{
			get
			{
				// Null when there is no movie or no title, because of the null-conditional chain.
				return Movie?.UnformattedTitle?.ToUpper();
			}
		}

		public override IList<TabBarButtonVO> TabBarButtonList
		{
			get
			{
				if (_tabBarButtonList != null)
				{
					return _tabBarButtonList;
				}

				return collectTabBarItems();
			}
		}

		/// <summary>
		/// When set, this theater id takes precedence over the user's favourite theater shortcut
		/// when tickets are collected.
		/// </summary>
		public string LinkThroughFromTheaterId { get; set; }

		/// <summary>
		/// When true, Dispose keeps Movie.
		/// </summary>
		public bool FromScanPage { get; set; }

		/// <summary>
		/// Reads Movie without a null check, so it needs a loaded movie.
		/// </summary>
		public bool IsEvent { get { return Movie.IsEvent; } }

		/// <summary>
		/// Repeated calls return early. Afterwards the repositories are null, which is why the
		/// background refresh rechecks IsDisposed under the lock before touching them.
		/// </summary>
		public override void Dispose()
		{
			lock (_lock)
			{
				if (IsDisposed)
				{
					return;
				}

				base.Dispose();

				if (!FromScanPage)
				{
					Movie = null;
				}

				_theaterRepository = null;
				_movieRepository = null;
			}
		}

		public void TapLikeGenre(GenreVO genre)
		{
			_appController.DisplayPopupLikeGenre(genre);
		}

		/// <summary>
		/// Only the two movie types open the popup; any other object is ignored.
		/// </summary>
		public void TapAddMovieToWishlist(object movie)
		{
			if (movie is MovieCollectionVO || movie is MovieDetailVO)
			{
				_appController.DisplayPopupFavoriteMovie(movie);
			}
		}

		public void TapWatchedMovie(object movie)
		{
			if (movie is MovieCollectionVO || movie is MovieDetailVO)
			{
				_appController.DisplayPopupWatchedMovie(movie);
			}
		}

		/// <summary>
		/// Actors are checked before directors, so a person in both lists is treated as an actor.
		/// The code 1 or 2 matches the people type passed to GetPeopleMatchingId. A person in
		/// neither list does nothing.
		/// </summary>
		public void TapLikeActorDirector(BaseActorDirectorVO person)
		{
			if (Movie.Actors.Contains(person))
			{
				_appController.DisplayPopupLikeActorDirector(person, 1);
				return;
			}

			if (Movie.Directors.Contains(person))
			{
				_appController.DisplayPopupLikeActorDirector(person, 2);
				return;
			}
		}

		/// <summary>
		/// async void, so callers cannot await it. It accepts null, an int id, a MovieDetailVO or a
		/// BaseMovieVO. Null only re-announces the current Movie and collects no tickets.
		/// </summary>
		public override async void LoadDetailledInfo(object baseObject)
		{
			CurrentTicketStatus = TicketStatus.NOT_COLLECTED;
			if (baseObject == null)
			{
				AppController.Instance.UIThreadDispatcher.Invoke(() =>
				{
					MovieDetailsUpdatedEvent?.Invoke(Movie, new List<MovieDetailChangedEnum>()
					{ MovieDetailChangedEnum.ALL });
				});
			}
			else
			{
				// An int id is looked up locally, preferring a stored full movie. An unknown id
				// gets a placeholder built from the id string, refreshed with saveLocally false so
				// it is not stored.
				if (baseObject is int)
				{
					BaseMovieVO baseMovie = _movieRepository.GetBaseMovie(baseObject.ToString());
					if (baseMovie != null)
					{
						Movie = new MovieDetailVO(baseMovie, _userController.CanStoreItemLinkedToAccount);
						MovieDetailVO fullMovie = _movieRepository.GetFullMovie(Movie.MovieId, _userController.CanStoreItemLinkedToAccount);
						if (fullMovie != null)
						{
							Movie = fullMovie;
						}


						// Cleared before the refresh; loadFullMovieInfo sets it true only when it
						// actually goes to the network.
						IsUpdating = false;
						await loadFullMovieInfo(true);
					}
					else
					{
						Movie = new MovieDetailVO(baseObject.ToString());
						IsUpdating = false;
						await loadFullMovieInfo(false);
					}
					IsUpdating = false;
				}
				else
				{
					// A MovieDetailVO is used as-is. Its favourite and watched flags change only
					// if the refresh runs.
					if (baseObject is MovieDetailVO)
					{
						Movie = baseObject as MovieDetailVO;
					}
					else
					{
						// A base movie is replaced by the stored full movie if one exists,
						// otherwise it gets its genres. Country and the favourite and watched
						// flags are then set; int.Parse needs a numeric MovieId.
						Movie = new MovieDetailVO(baseObject as BaseMovieVO, _userController.CanStoreItemLinkedToAccount);
						MovieDetailVO fullMovie = _movieRepository.GetFullMovie((baseObject as BaseMovieVO).MovieId, _userController.CanStoreItemLinkedToAccount);
						if (fullMovie != null)
						{
							Movie = fullMovie;
						}
						else
						{
							Movie.Genres = _movieRepository.GetGenresMatchingMovie((baseObject as BaseMovieVO).MovieId);
						}

						Movie.Country = _movieRepository.GetCountryMatchingMovie(Movie.MovieId);
						Movie.IsFavorite = _userController.FavoriteMovieList.Contains(int.Parse(Movie.MovieId));
						Movie.AddedToWatchedList = _userController.WatchedMovieList.Contains(int.Parse(Movie.MovieId));
					}

					IsUpdating = false;
					// Built before the refresh in this branch; the int branch leaves it to the
					// TabBarButtonList getter.
					collectTabBarItems();
					await loadFullMovieInfo(true);
					IsUpdating = false;
				}

				// Runs only after the awaited refresh, so listeners see the refreshed movie.
				AppController.Instance.UIThreadDispatcher.Invoke(() =>
				{
					MovieDetailsUpdatedEvent?.Invoke(Movie, new List<MovieDetailChangedEnum>()
					{ MovieDetailChangedEnum.ALL });
				});

				if (string.IsNullOrEmpty(LinkThroughFromTheaterId))
				{
					collectTicketInformation(_userController.FavoriteMovieTheaterShortcut);
				}
				else
				{
					collectTicketInformation(LinkThroughFromTheaterId);
				}

			}
		}

		/// <summary>
		/// Compared by reference; picking the current theater does nothing. The group is cleared
		/// and COLLECTING is reported at once, before the background collection starts.
		/// </summary>
		public void ChangeTicketTheater(TheaterCollectionVO theater)
		{
			if (theater != SelectedTheater)
			{
				CurrentTicketGroup = new List<TicketGroupVO>();
				CurrentTicketStatus = TicketStatus.COLLECTING;
				MovieDatesUpdatedEvent?.Invoke(CurrentTicketStatus, CurrentTicketGroup);
				collectTicketInformation(theater.Theater.TheaterId);
			}
		}

		public void ChangeTicketDate(TicketDateVO date)
		{
			CurrentTicketGroup = TicketsForMovie[date];
			SelectedDate = date;

			// A null or empty group for the chosen date is reported as NOT_AVAILABLE.
			if (CurrentTicketGroup != null && CurrentTicketGroup.Count > 0)
			{
				CurrentTicketStatus = TicketStatus.COLLECTED;
			}
			else
			{
				CurrentTicketStatus = TicketStatus.NOT_AVAILABLE;
			}

			AppController.Instance.UIThreadDispatcher.Invoke(() =>
			{
				MovieDatesUpdatedEvent?.Invoke(CurrentTicketStatus, CurrentTicketGroup);
			});

		}

		public void SelectTicketHour(string hour, CinemaHallForTicketVO cinemaHall, bool continueWithSelectedTicket = true)
		{
			// Does nothing until a movie, date and theater are all selected. The date is sent as
			// yyyy-MM-dd.
			if (Movie != null && SelectedDate != null && SelectedTheater != null)
			{
				_appController.GoToTickets(Movie.MovieId, hour, SelectedDate.Date.ToString("yyyy-MM-dd"), SelectedTheater.Theater.TheaterId);
			}
		}

		public void NavigateToTicket()
		{
			_appController.GoToTickets(Movie.MovieId);
		}

		/// <summary>
		/// Compares the cached liked, favourite and watched flags with the user's current lists and
		/// updates them. It then raises the event with only the categories that flipped, and only
		/// while canUpdateData holds.
		/// </summary>
		protected override void userSettingsUpdatedHandler(UserSettingsUpdateSubFilterEnum subfilterEnumVal)
		{
			base.userSettingsUpdatedHandler(subfilterEnumVal);

			var detailChangedList = new List<MovieDetailChangedEnum>();

			if (Movie != null)
			{
				detailChangedList = checkIfMovieItemChanged(detailChangedList, Movie.Genres,
					_userController.FavoriteGenres, MovieDetailChangedEnum.GENRE);

				// The comparison has to happen before the flag is overwritten, or the change would
				// not be detected.
				if (Movie.IsFavorite != _userController.FavoriteMovieList.Contains(int.Parse(Movie.MovieId)))
				{
					detailChangedList.Add(MovieDetailChangedEnum.LIKED);
				}
				Movie.IsFavorite = _userController.FavoriteMovieList.Contains(int.Parse(Movie.MovieId));

				if (Movie.AddedToWatchedList != _userController.WatchedMovieList.Contains(int.Parse(Movie.MovieId)))
				{
					detailChangedList.Add(MovieDetailChangedEnum.WATCHED);
				}
				Movie.AddedToWatchedList = _userController.WatchedMovieList.Contains(int.Parse(Movie.MovieId));

				detailChangedList = checkIfMovieItemChanged(detailChangedList, Movie.Actors,
					_userController.FavoriteActors, MovieDetailChangedEnum.ACTORS);
				detailChangedList = checkIfMovieItemChanged(detailChangedList, Movie.Directors,
					_userController.FavoriteDirectors, MovieDetailChangedEnum.DIRECTORS);

				AppController.Instance.UIThreadDispatcher.Invoke(() =>
				{
					if (MovieDetailsUpdatedEvent != null && canUpdateData)
					{
						MovieDetailsUpdatedEvent(Movie, detailChangedList);
					}
				});
			}
		}

		/// <summary>
		/// Refreshes only when online and when Updated is 0 or older than MinutesMovieDetail
		/// minutes. For example, with a 60-minute limit, a movie updated 90 minutes ago is
		/// refetched and one updated 30 minutes ago is not.
		/// </summary>
		private async Task loadFullMovieInfo(bool saveLocally = true)
		{
			if (AppController.Instance.InternetStatus)
			{
				if (Movie.Updated == 0
					|| DateTime.Now.AddMinutes(-GeneralConstants.MinutesMovieDetail) > DateTime.Now.GetDateTimeForUnixTimestamp(Movie.Updated))
				{
					IsUpdating = true;
					// The blocking .Result call runs on a worker thread, which keeps the caller's
					// thread free.
					await Task.Run(() =>
					{
						_mitemexServiceAccess = MitemexServiceAccess.Instance;
						string stringResponse = _mitemexServiceAccess.GetMovieDetail(Movie.MovieId, 1).Result;

						// Responses starting with "error" are ignored, and the current Movie is
						// kept.
						if (canUpdateData && !stringResponse.StartsWith("error"))
						{
							MovieDetailVO result = MovieFactory.FormatMovieDetail(stringResponse, _userController.CanStoreItemLinkedToAccount);

							if (result != null)
							{
								Movie = result;
							}

							if (Movie != null && canUpdateData && !IsDisposed)
							{
								// Without this lock, Dispose could null _movieRepository partway
								// through the block; IsDisposed is checked again inside.
								lock (_lock)
								{
									if (IsDisposed)
									{
										return;
									}

									if (result != null)
									{
										// People type 1 loads actors and 2 loads directors. Genres
										// fall back to an empty list.
										Movie.PeopleLoaded(_movieRepository.GetPeopleMatchingId(result.RawActors, 1),
											_movieRepository.GetPeopleMatchingId(result.RawDirectors, 2));


										Movie.Ratings = _movieRepository.GetRatingsMatchingId(result.RawRatings);
										Movie.Genres = _movieRepository.GetGenresMatchingMovie(result.MovieId) ?? new List<GenreVO>();
									}

									Movie.IsFavorite = _userController.FavoriteMovieList.Contains(int.Parse(Movie.MovieId));
									Movie.AddedToWatchedList = _userController.WatchedMovieList.Contains(int.Parse(Movie.MovieId));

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

		/// <summary>
		/// For each item, it is liked when its Id appears in likedList; a null likedList counts as
		/// nothing liked. The category is added once if any item flipped, and every Liked flag is
		/// overwritten. Example: an actor with Liked true who is missing from FavoriteActors adds
		/// ACTORS and ends with Liked false.
		/// </summary>
		private List<MovieDetailChangedEnum> checkIfMovieItemChanged(List<MovieDetailChangedEnum> detailChangedList,
			IEnumerable<ICanBeLiked> movieItemList, IEnumerable<ICanBeLiked> likedList, MovieDetailChangedEnum toCheckEnum)
		{

			foreach (ICanBeLiked movieItem in movieItemList)
			{
				// Null items are logged and skipped, not compared.
				if (movieItem == null)
				{
					AppCenterController.Instance.TrackEvent("MovieDetailController.checkIfMovieItemChanged: movieItemList constains null element");
					continue;
				}

				bool itemIsLiked = (likedList?.FirstOrDefault(x => x.Id == movieItem.Id) != null);

				if (movieItem.Liked && !itemIsLiked || !movieItem.Liked && itemIsLiked)
				{
					if (detailChangedList == null)
					{
						AppCenterController.Instance.TrackEvent("MovieDetailController.checkIfMovieItemChanged: detailChangedList is null");
					}
					else if (!detailChangedList.Contains(toCheckEnum))
					{
						detailChangedList.Add(toCheckEnum);
					}
				}

				movieItem.Liked = itemIsLiked;
			}

			return detailChangedList;
		}

		/// <summary>
		/// Fire-and-forget work on a worker thread. The status starts at NOT_AVAILABLE, moves to
		/// COLLECTING when online, and the event is raised once at the end.
		/// </summary>
		private void collectTicketInformation(string theaterId)
		{
			Task.Run(() =>
			{
				CurrentTicketGroup = new List<TicketGroupVO>();
				CurrentTicketStatus = TicketStatus.NOT_AVAILABLE;

				if (AppController.Instance.InternetStatus)
				{
					CurrentTicketStatus = TicketStatus.COLLECTING;
					// The matrix pairs movie ids with the theaters that sell tickets for them;
					// this movie's entry gives the candidate theaters.
					string response = _appController.GetSystemValue("MitemexTicketMatrix");
					_formattedTicketsMatrix = TicketsFactory.FormatTicketsMatrix(response);

					if (Movie != null)
					{
						MovieMatrixVO formattedMovieMatrix = _formattedTicketsMatrix?.FirstOrDefault(x => x.MovieId == Movie.MovieId);

						if (formattedMovieMatrix != null && !IsDisposed)
						{
							// Check/get/format all matching theaters
							var allMatchingTheaters = _theaterRepository.GetAllTheatersMatchingIds(formattedMovieMatrix.MovieTheaters);

							if (allMatchingTheaters.Count > 0)
							{
								TheatersForMovie = TheaterFactory.FormatTheatersToCollectionVO(allMatchingTheaters);

								// Select first theater with matching favorite theater id, if not found the first theater will be selected
								SelectedTheater = TheatersForMovie.FirstOrDefault(x => x.Theater.TheaterId == theaterId);
								// The preferred theater id is used when it is among the movie's
								// theaters; otherwise the first theater is selected.
								if (SelectedTheater == null)
								{
									SelectedTheater = TheatersForMovie.First();
								}

								if (SelectedTheater != null && !IsDisposed)
								{
									DatesForMovie = new List<TicketDateVO>();
									// Call ticket dates for the movie
									string responseDates = _mitemexServiceAccess.GetMovieDatesInTheater(Movie.MovieId, SelectedTheater.Theater.TheaterId, "").Result;
									IList<MovieProgrammationVO> result = MovieFactory.FormatMovieDates(responseDates);
									TicketsForMovie = new Dictionary<TicketDateVO, IList<TicketGroupVO>>();

									// Convert all dates & tickets to the list
									TicketsForMovie = MovieFactory.ProcessMovieDatesToList(result, TicketsForMovie, _appController.GetCopy("MOVIE_SUBTITLE"));

									if (TicketsForMovie != null && TicketsForMovie.Count > 0 && !IsDisposed)
									{
										foreach (KeyValuePair<TicketDateVO, IList<TicketGroupVO>> item in TicketsForMovie)
										{
											DatesForMovie.Add(item.Key);
										}

										DatesForMovie = DatesForMovie.OrderBy(x => x.Date).ToList();

										// Keeps SelectedDate if the new theater offers exactly
										// that date; otherwise it falls back to the earliest date.
										DateTime selectDatetime = DateTime.Now;
										if (SelectedDate != null)
										{
											selectDatetime = SelectedDate.Date;
										}

										KeyValuePair<TicketDateVO, IList<TicketGroupVO>> firstOrDefault = TicketsForMovie.FirstOrDefault(x => x.Key.Date == selectDatetime);
										// A default pair, with a null key, means no date matched.
										if (firstOrDefault.Equals(new KeyValuePair<TicketDateVO, IList<TicketGroupVO>>()))
										{
											firstOrDefault = TicketsForMovie.OrderBy(x => x.Key.Date).First();
										}

										if (!firstOrDefault.Equals(new KeyValuePair<TicketDateVO, IList<TicketGroupVO>>()))
										{
											CurrentTicketGroup = firstOrDefault.Value;
											SelectedDate = firstOrDefault.Key;
										}

										if (CurrentTicketGroup != null && CurrentTicketGroup.Count > 0)
										{
											CurrentTicketStatus = TicketStatus.COLLECTED;
										}
									}
								}
							}
							else
							{
								CurrentTicketStatus = TicketStatus.NOT_AVAILABLE;
							}
						}
						else
						{
							CurrentTicketStatus = TicketStatus.NOT_AVAILABLE;
						}
					}

				}

				// Any path that left the status at COLLECTING, such as a missing movie or no
				// dates, ends as NOT_AVAILABLE.
				if (CurrentTicketStatus == TicketStatus.COLLECTING)
				{
					CurrentTicketStatus = TicketStatus.NOT_AVAILABLE;
				}

				AppController.Instance.UIThreadDispatcher.Invoke(() =>
				{
					MovieDatesUpdatedEvent?.Invoke(CurrentTicketStatus, CurrentTicketGroup);
				});
			});
		}

		/// <summary>
		/// Parses the matrix lazily and returns true when it has an entry for this movie. An empty
		/// system value, an unparsed matrix or no movie gives false.
		/// </summary>
		private bool hasTicketsForMovie()
		{
			if (_formattedTicketsMatrix == null)
			{
				string responseMatrix = _appController.GetSystemValue("MitemexTicketMatrix");

				if (string.IsNullOrEmpty(responseMatrix))
				{
					return false;
				}

				_formattedTicketsMatrix = TicketsFactory.FormatTicketsMatrix(responseMatrix);
			}

			if (_formattedTicketsMatrix == null)
			{
				return false;
			}

			//Check if there's a contingent for this movie & at least 1 theater that has tickets for this movie
			if (Movie == null)
			{
				return false;
			}

			MovieMatrixVO formattedMovieMatrix = _formattedTicketsMatrix?.FirstOrDefault(x => x.MovieId == Movie.MovieId);
			return formattedMovieMatrix != null;
		}

		/// <summary>
		/// The seen and favourite buttons appear only when the account can store items; the tickets
		/// button appears only when hasTicketsForMovie is true.
		/// </summary>
		private IList<TabBarButtonVO> collectTabBarItems()
		{
			// Built in a list of its own, so two builds at once (the detail load and the tab bar)
			// don't add to the same list.
			var tabBarButtonList = new List<TabBarButtonVO>();

			if (_userController.CanStoreItemLinkedToAccount)
			{
				tabBarButtonList.Add(new TabBarButtonVO(_appController.GetCopy("COPY_MOVIEDETAIL_SEEN").ToUpper(), 0, "a"));
				tabBarButtonList.Add(new TabBarButtonVO(_appController.GetCopy("COPY_MOVIEDETAIL_ISFAVORITE").ToUpper(), 2, "b"));
			}

			if (hasTicketsForMovie())
			{
				tabBarButtonList.Add(new TabBarButtonVO(_appController.GetCopy("TABBAR_3").ToUpper(), 1, "x"));
			}

			// Sorted by number, so the order is seen (0), tickets (1), favourite (2). The result
			// is cached for the getter.
			_tabBarButtonList = tabBarButtonList.OrderBy(x => x.TabBarNr).ToList();
			return _tabBarButtonList;
		}
	}
}
