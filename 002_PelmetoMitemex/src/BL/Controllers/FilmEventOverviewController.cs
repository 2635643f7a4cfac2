/*
 * Drives the film overview screen in two modes: a filter mode with movie tabs, discover tabs and
 * search, and a link-through mode that lists the movies tied to one selected collection item, such
 * as a theater. Movies come from MovieRepository into BaseMoviesList and BaseMovieDiscoverList;
 * filterResultMatchingEnum turns them, the discover collection or the search results into
 * BaseCollectionVO lists, which are published through events on the UI thread. Loading and
 * searching run on worker tasks, so results are written to shared properties first and events are
 * raised through UIThreadDispatcher afterwards. Top ten rankings are fetched only when the
 * discover data holds no ranked movie, and the result is written back to the repository before the
 * discover lists are rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Runtime;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Discover;
using Pelmeto.Mitemex.BL.VO.FilmEvent;
using Pelmeto.Mitemex.BL.VO.Marker;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.BL.Controllers
{
	public sealed class FilmEventOverviewController : SubFilterBaseController, ISearchController, ILikeActorDirector, ILikeGenreController
	{
		/// <summary>
		/// MOVIES_FILTER is the first member and so the default, which means only the link-through
		/// constructor switches the controller out of filter mode.
		/// </summary>
		internal enum FilmEventOverviewControllerType { MOVIES_FILTER, MOVIES_LINKTHROUGH }

		internal FilmEventOverviewControllerType _controllerType;

		public delegate void MoviesCollectedDelegate(IEnumerable<BaseCollectionVO> movies, FilmEventFilterTypeEnum filterType);

		public event MoviesCollectedDelegate MoviesCollectedEvent;

		public event Action<bool> SearchShowingHistoryDidChange;

		public delegate void DiscoverCollectionCollectedDelegate(IEnumerable<BaseCollectionVO> collection, FilmEventFilterTypeEnum filterType);

		public event DiscoverCollectionCollectedDelegate DiscoverCollectionCollectedEvent;

		public delegate void SearchSuggestionClickedDelegate(string text);

		public event SearchSuggestionClickedDelegate SearchSuggestionClickedEvent;

		MovieRepository _movieRepository;

		/// <summary>
		/// Events for the favorite theater, filled by generateLists and searched first by
		/// GoToMovieDetail before it falls back to the repository.
		/// </summary>
		IEnumerable<BaseMovieVO> _eventsList;

		public ICollection<BaseCollectionVO> CurrentlyFilteredMovies { get; private set; }

		public BaseCollectionVO SelectedLinkthrough { get; private set; }
		public bool DataLoaded { get; private set; }

		IList<MovieMatrixVO> _formattedTicketsMatrix;

		public string TopTitle { 
			get {
				// Only link-through mode with a selected item gives a title, upper-cased; every
				// other case yields an empty string.
				return (_controllerType == FilmEventOverviewControllerType.MOVIES_LINKTHROUGH && SelectedLinkthrough != null) ? SelectedLinkthrough.Title.ToUpper() : "";
			} 
		}

		public bool IsLoadingMovies { get; private set; }

        public ICollection<BaseCollectionVO> SearchResults { get; private set; }

        public ICollection<BaseCollectionVO> SearchHistory { get; private set; }

        public string SearchString { get; private set; }

        public FilmEventOverviewController(bool internalUsage = false)
		{
			// With internalUsage set, nothing is created or loaded, so the lists, the repository
			// and the selected filter are left unset for the caller.
			if (!internalUsage)
			{
				CurrentlyFilteredMovies = new List<BaseCollectionVO>();
                SearchResults = new List<BaseCollectionVO>();

				// Starts on the type of the first entry in the base sub-filter list before any
				// data arrives.
				SelectedFilterType = ((FilmEventSubFilterVO)SubFilterList[0]).Type;

				IsLoadingMovies = true;

				_movieRepository = new MovieRepository();
				// collectAllItems works on a worker task, so it can still be running while
				// ReloadMovies starts.
				collectAllItems();
				ReloadMovies();
			}
		}

        /// <summary>
        /// Holds the pending delayed search so a newer Search call can stop it before it fires.
        /// </summary>
        Timer _searchTimer;
        /// <summary>
        /// Last query the search callback handled, used to skip running the same query twice in a
        /// row.
        /// </summary>
        private String _currentSearchString;

        public FilmEventOverviewController(FilmEventFilterTypeEnum enumVal)
		{
			CurrentlyFilteredMovies = new List<BaseCollectionVO>();
            SearchResults = new List<BaseCollectionVO>();
            SelectedFilterType = enumVal;

			_movieRepository = new MovieRepository();

			IsLoadingMovies = true;

			collectAllItems();

			ReloadMovies();
		}

		bool _mustShowNotComing = false;

		/// <summary>
		/// Link-through mode uses the passed movies as BaseMoviesList and does not call
		/// ReloadMovies, so the first list is built from those movies by collectAllItems.
		/// </summary>
		public FilmEventOverviewController(BaseCollectionVO linkthrough, bool showNotComing = false, IEnumerable<BaseMovieVO> movies = null)
		{
			BaseMoviesList = movies;

			CurrentlyFilteredMovies = new List<BaseCollectionVO>();
            SearchResults = new List<BaseCollectionVO>();

            _controllerType = FilmEventOverviewControllerType.MOVIES_LINKTHROUGH;
			SelectedFilterType = FilmEventFilterTypeEnum.LINK_THROUGH;

			_movieRepository = new MovieRepository();

			IsLoadingMovies = true;

			SelectedLinkthrough = linkthrough;

			_mustShowNotComing = showNotComing;

			// A theater link-through keeps the theater id so that later movie details are opened
			// with LinkThroughFromTheaterId set.
			if (SelectedLinkthrough is TheaterCollectionVO)
			{
				_theaterRoomId = (SelectedLinkthrough as TheaterCollectionVO).Theater.TheaterId;
			}

			collectAllItems();
		}

		public override void Dispose()
		{
			base.Dispose();

			SelectedLinkthrough = null;
			CurrentlyFilteredMovies = null;
			BaseMoviesList = null;
			BaseMovieDiscoverList = null;
		}

		/// <summary>
		/// Only DISCOVER category filters start a new collection here; a MOVIES category filter
		/// only changes SelectedFilterType.
		/// </summary>
		public override void ChangedSelectedFilter(BaseSubFilterVO filter)
		{
			var filterType = (FilmEventSubFilterVO)filter;
			SelectedFilterType = filterType.Type;

			if (filterType.Category == FilmEventCategoryEnum.DISCOVER)
			{
				CollectMoviesMatchingFilter(((FilmEventSubFilterVO)filter).Type);
			}
		}

		public void CollectMoviesMatchingFilter()
		{
			CollectMoviesMatchingFilter(SelectedFilterType);
		}

		/// <summary>
		/// Routes to the discover collection or to the movie list depending on IsDiscoverType for
		/// the newly set filter type.
		/// </summary>
		public void CollectMoviesMatchingFilter(FilmEventFilterTypeEnum enumVal)
		{
			SelectedFilterType = enumVal;

			if (IsDiscoverType())
				collectCollectionMatchingEnum(enumVal);
			else
				collectMoviesMatchingEnum(enumVal);
		}

		public ICollection<BaseCollectionVO> BaseCollectionList { get; private set; }

		public IEnumerable<BaseCollectionVO> CurrentlyFilteredBaseCollection { get; private set; }

		public bool ListLoaded { get; private set; }

		public FilmEventFilterTypeEnum SelectedFilterType { get; private set; }


		public void TapLikeGenre(GenreVO genre)
		{
			_appController.DisplayPopupLikeGenre(genre);
		}

		/// <summary>
		/// The number passed to the popup is 1 for the actors filter and 2 for the directors
		/// filter; under any other filter a tap does nothing.
		/// </summary>
		public void TapLikeActorDirector(BaseActorDirectorVO person)
		{
			if (SelectedFilterType == FilmEventFilterTypeEnum.ACTORS)
			{
				_appController.DisplayPopupLikeActorDirector(person, 1);
			}
			else if (SelectedFilterType == FilmEventFilterTypeEnum.DIRECTORS)
			{
				_appController.DisplayPopupLikeActorDirector(person, 2);
			}
		}

        public override void GoToMovieDetail(BaseCollectionVO movie, bool discover)
        {
			// Events are resolved here rather than in the base class: the event id is looked up in
			// _eventsList and, if it is absent or the list is not yet built, loaded from the
			// repository.
			if (movie.Type == BaseCollectionVO.CollectionType.EVENT)
			{
				var controller = new MovieDetailController();

                if (!string.IsNullOrEmpty(_theaterRoomId))
				{
					controller.LinkThroughFromTheaterId = _theaterRoomId;
				}

				// Loading the detailed info runs on a worker task, and the detail event is
				// dispatched only once it has finished.
				Task.Run(() => 
				{
					controller.LoadDetailledInfo(_eventsList?.FirstOrDefault(x => x.MovieId == ((EventCollectionVO)movie).EventId) ?? _movieRepository.GetBaseMovie(((EventCollectionVO)movie).EventId));
					DispatchGoToDetailEvent(controller);
				});
			}
            else
			{
                base.GoToMovieDetail(movie, discover);
            }
        }

        public override void GoToMovieDetail(MovieDetailVO movie, bool discover)
        {
            base.GoToMovieDetail(movie, discover);
        }

		/// <summary>
		/// In filter mode the repository is refreshed, both movie lists are reloaded, the discover
		/// collection is rebuilt and then the current filter is applied; link-through mode
		/// refreshes the repository and replaces BaseMoviesList with every base movie before
		/// listing them.
		/// </summary>
		async public void ReloadMovies()
		{
			if (_controllerType == FilmEventOverviewControllerType.MOVIES_FILTER)
			{
                await _movieRepository.collectAllBaseMovies();

				BaseMoviesList = _movieRepository.LoadAllBaseMovies();
				BaseMovieDiscoverList = _movieRepository.GetAllBaseMoviesNotComingInTime();

				// Off the main thread: generateLists may block on the top ten call.
				await Task.Run(() => generateLists());

                CollectMoviesMatchingFilter();
			}
			else
			{
                await _movieRepository.collectAllBaseMovies();

				BaseMoviesList = _movieRepository.LoadAllBaseMovies();

				collectMoviesMatchingLinkthrough();
			}
		}

		public void SearchShowingHistory(bool showing)
		{
			if (SearchShowingHistoryDidChange != null)
			{
				SearchShowingHistoryDidChange(showing);
			}
		}

		/// <summary>
		/// Entering search shows the history through an empty query; leaving search rebuilds the
		/// full sub-filter list and shows the movies of its first entry, which is PRE_SALE in
		/// collectAllSubFilters.
		/// </summary>
		public void ToggleSearch()
		{
			IsSearching = !IsSearching;

			if (IsSearching)
			{
				Search("");
			}
			else
			{
				collectAllSubFilters(true);
				collectMoviesMatchingEnum(((FilmEventSubFilterVO)_subFilterList[0]).Type);
			}
		}

		public void SearchFromHistory(SearchHistoryVO historyVO)
		{
			Search(historyVO.Title, true);
		}

		/// <summary>
		/// Each call stops and drops any pending timer, then starts a new one that runs the
		/// callback after 400 ms.
		/// </summary>
		public void Search(string searchQuery, bool saveHistory = false)
		{
            if (_searchTimer != null)
            {
                _searchTimer.Stop();
                _searchTimer = null;
            }

            var timeToWait = 400;

            _searchTimer = new Timer(TimeSpan.FromMilliseconds(timeToWait), () =>
            {
                // The callback does nothing but record the query if search was switched off while
                // the timer was waiting.
                if (IsSearching)
                {
                    if (!string.IsNullOrEmpty(searchQuery))
                    {
                        // A query equal to the last handled one does not search again, though it
                        // can still be saved to history below.
                        if (_currentSearchString != searchQuery)
                        {
                            _currentSearchString = searchQuery;

                            Task.Run(() => 
                            {
                                SearchString = searchQuery;

                                // The search sub-filters are rebuilt from scratch in a fixed
                                // order: movies and events first, then actors, then directors,
                                // each added only when the results contain that kind.
                                _subFilterList = new List<BaseSubFilterVO>();
                                lock (SearchResults)
                                {
                                    SearchResults = _movieRepository.Search(SearchString).ToList();

                                    if (SearchResults.Any(x => x.Type == BaseCollectionVO.CollectionType.MOVIE || x.Type == BaseCollectionVO.CollectionType.EVENT))
                                    {
                                        _subFilterList.Add(new FilmEventSubFilterVO(FilmEventFilterTypeEnum.SEARCH, _appController.GetCopy("MOVIES_OVERVIEW_SECTION2")));
                                    }

                                    if (SearchResults.Any(x => x.Type == BaseCollectionVO.CollectionType.ACTORS_DIRECTORS && ((ActorDirectorCollectionVO)x).SubType == ActorDirectorCollectionVO.ActorDirectorSubType.ACTOR))
                                    {
                                        _subFilterList.Add(new FilmEventSubFilterVO(FilmEventFilterTypeEnum.ACTORS, _appController.GetCopy("ActorsSubfilter")));
                                    }

                                    if (SearchResults.Any(x => x.Type == BaseCollectionVO.CollectionType.ACTORS_DIRECTORS && ((ActorDirectorCollectionVO)x).SubType == ActorDirectorCollectionVO.ActorDirectorSubType.DIRECTOR))
                                    {
                                        _subFilterList.Add(new FilmEventSubFilterVO(FilmEventFilterTypeEnum.DIRECTORS, _appController.GetCopy("DirectorsSubfilter")));
                                    }

									// Search mode is checked again on the UI thread because it may
									// have been switched off while the repository search ran.
									_appController.UIThreadDispatcher.Invoke(() => 
									{
										if (IsSearching)
										{
											onSubFiltersUpdated(_subFilterList);
										}
									});
                                }
                            });
                        }

                        if (saveHistory)
                        {
                            SaveSearch(searchQuery);
                        }
                    }
                    else
                    {
                        // An empty query shows a single history sub-filter and reloads the stored
                        // history into SearchHistory.
                        _subFilterList = new List<BaseSubFilterVO>();
                        _subFilterList.Add(new FilmEventSubFilterVO(FilmEventFilterTypeEnum.SEARCH_HISTORY, ""));
                        SearchHistory = _movieRepository.LoadSearchHistory().ToList();
                        onSubFiltersUpdated(_subFilterList);
                    }
                }

                // Recorded even when search is off or the query is empty, so after an empty query
                // any non-empty one counts as new and is searched.
                _currentSearchString = searchQuery;
            }, true);

            _searchTimer.Start();
        }

		/// <summary>
		/// A null or empty text is not stored, but the history is reloaded from the repository
		/// either way.
		/// </summary>
		public void SaveSearch(string text)
		{
			if (text != null && text != "")
			{
				_movieRepository.SaveSearchHistory(text);
			}

			SearchHistory = _movieRepository.LoadSearchHistory().ToList();
		}

		public void SearchSuggestionClicked(string text)
		{
			SaveSearch(text);
			if (SearchSuggestionClickedEvent != null)
			{
				SearchSuggestionClickedEvent(text);
			}
		}

		public override void GoToDetail(BaseCollectionVO subType)
		{
			var movies = new List<BaseMovieVO>();

			// For a person, the movies are fetched by person id and favorite theater shortcut
			// before the base class opens the detail.
			if (subType.Type == BaseCollectionVO.CollectionType.ACTORS_DIRECTORS)
			{
				movies = _movieRepository.GetAllBaseMoviesMatchingPerson(((ActorDirectorCollectionVO)subType).Person.PersonId, _userController.FavoriteMovieTheaterShortcut).ToList();
				base.GoToDetail(movies, subType);
			}
			else
			{
				base.GoToDetail(subType);
			}
		}


		/// <summary>
		/// Marks the screen for reload, rebuilds and publishes the sub-filters unless told not to,
		/// and reloads the movies in every case.
		/// </summary>
		protected override void userSettingsUpdatedHandler(UserSettingsUpdateSubFilterEnum subfilterEnumVal)
        {
			MustReloadOnSight = true;

			if (subfilterEnumVal != UserSettingsUpdateSubFilterEnum.DO_NOT_UPDATE_FILTERS)
			{
				collectAllSubFilters(true);
			}

            ReloadMovies();
        }

        /// <summary>
        /// Three modes pick the source: movie tabs filter BaseMoviesList, discover tabs filter
        /// BaseCollectionList, and search mode splits SearchResults.
        /// </summary>
        protected override ICollection<BaseCollectionVO> filterResultMatchingEnum(System.Enum enumVal, bool discover)
		{
            if (!discover && !IsSearching)
			{
				if (BaseMoviesList == null) return new List<BaseCollectionVO>();

				// For an int-backed enum GetHashCode returns the underlying value, so this cast
				// gets back the FilmEventFilterTypeEnum member.
				var enumValEnum = (FilmEventFilterTypeEnum)enumVal.GetHashCode();

				var results = new List<BaseMovieVO>();

				switch (enumValEnum)
				{
					case FilmEventFilterTypeEnum.NOW_IN_MY_THEATHER:
						{
							// Performance dates are compared as yyyy-MM-dd strings, so only
							// entries for the current local day match.
							var today = DateTime.Now.ToString("yyyy-MM-dd");

							// A released movie is kept when today's entry has at least one
							// performance whose tid equals the favorite theater shortcut; a movie
							// shown today only at other theaters is dropped.
							results = BaseMoviesList.Where(x => x.Released && x.Dates != null && x.Dates.Any(y => y.Date == today && y.Performances.Any(z => z.tid == _userController.FavoriteMovieTheaterShortcut))).ToList();
						}
						break;

					case FilmEventFilterTypeEnum.PRE_SALE:
						{
                            // Presale movies need a performance at the favorite theater on any
                            // date, not just today.
                            results = BaseMoviesList.Where(x => x.PreSale && x.Dates != null && x.Dates.Any(y => y.Performances.Any(z => z.tid == _userController.FavoriteMovieTheaterShortcut))).ToList();
						}
						break;

					case FilmEventFilterTypeEnum.TO_BE_EXPECTED:
						{
                            // Upcoming events are always kept, while upcoming movies are kept only
                            // when their thumbnail is not the default image.
                            results = BaseMoviesList.Where(
                                x => x.MovieComingInTime &&
                                     ((x.IsEvent) || (!x.IsEvent && !Utils.StringHelper.IsDefaultImage(x.RawThumbImageUrl)))
                            ).ToList();
						}
						break;

					case FilmEventFilterTypeEnum.LINK_THROUGH:
						{
							results = BaseMoviesList.ToList();
						}
						break;

					case FilmEventFilterTypeEnum.MY_WISHLIST:
						{
						}
						break;
				}

				// Matching movies are turned into collection items with the watched and favorite
				// lists, then ordered by user preferences.
				var formattedMovies = MovieFactory.GenerateBaseCollectionVO(results, _userController.WatchedMovieList, _userController.FavoriteMovieList, _userController.CanStoreItemLinkedToAccount).ToList();

				formattedMovies = orderMoviesByUserPreferences(formattedMovies);

				return formattedMovies;
			}
			else if (discover && !IsSearching)
			{
				IEnumerable<BaseCollectionVO> orderedList = new List<BaseCollectionVO>();

				// Until generateLists has built BaseCollectionList, every discover tab yields an
				// empty list.
				if (BaseCollectionList != null)
				{
					switch ((FilmEventFilterTypeEnum)enumVal.GetHashCode())
					{
						case FilmEventFilterTypeEnum.GENRES:
							{
								orderedList = BaseCollectionList.Where(x => x.Type == BaseCollectionVO.CollectionType.GENRES).OrderBy(x => x.Title);
							}
							break;

						case FilmEventFilterTypeEnum.POPULAIR:
							{
								// Popular movies are not sorted again, so they keep the ranking
								// order generateLists gave them.
								orderedList = BaseCollectionList.Where(x => x.Type == BaseCollectionVO.CollectionType.MOVIE);
							}
							break;

						case FilmEventFilterTypeEnum.EVENTS:
							{
								// Events are listed by release date, earliest first.
								orderedList = BaseCollectionList.Where(x => x.Type == BaseCollectionVO.CollectionType.EVENT).OrderBy(x => ((EventCollectionVO)x).ReleaseDate);
							}
							break;

						case FilmEventFilterTypeEnum.COUNTRY:
							{
								orderedList = BaseCollectionList.Where(x => x.Type == BaseCollectionVO.CollectionType.COUNTRY).OrderBy(x => x.Title);
							}
							break;

						case FilmEventFilterTypeEnum.ACTORS:
							{
								// People are sorted by last name with leading spaces removed, so a
								// name stored as " Smith" sorts under S.
								orderedList = BaseCollectionList.Where(x => x.Type == BaseCollectionVO.CollectionType.ACTORS_DIRECTORS && ((ActorDirectorCollectionVO)x).SubType == ActorDirectorCollectionVO.ActorDirectorSubType.ACTOR).OfType<ActorDirectorCollectionVO>().OrderBy(person => person.Person.LastName.TrimStart(' '));
							}
							break;

						case FilmEventFilterTypeEnum.DIRECTORS:
							{
								orderedList = BaseCollectionList.Where(x => x.Type == BaseCollectionVO.CollectionType.ACTORS_DIRECTORS && ((ActorDirectorCollectionVO)x).SubType == ActorDirectorCollectionVO.ActorDirectorSubType.DIRECTOR).OfType<ActorDirectorCollectionVO>().OrderBy(person => person.Person.LastName.TrimStart(' '));
							}
							break;
					}
				}

				return orderedList.ToList();
			}
			else if (IsSearching)
            {
                if (enumVal.GetHashCode() == (int)FilmEventFilterTypeEnum.SEARCH)
                {
                    return SearchResults.Where(x => x.Type == BaseCollectionVO.CollectionType.MOVIE || x.Type == BaseCollectionVO.CollectionType.EVENT).ToList();
                }
                else if (enumVal.GetHashCode() == (int)FilmEventFilterTypeEnum.ACTORS)
                {
                    return SearchResults.Where(x => x.Type == BaseCollectionVO.CollectionType.ACTORS_DIRECTORS && ((ActorDirectorCollectionVO)x).SubType == ActorDirectorCollectionVO.ActorDirectorSubType.ACTOR).ToList();
                }
                else if (enumVal.GetHashCode() == (int)FilmEventFilterTypeEnum.DIRECTORS)
                {
                    return SearchResults.Where(x => x.Type == BaseCollectionVO.CollectionType.ACTORS_DIRECTORS && ((ActorDirectorCollectionVO)x).SubType == ActorDirectorCollectionVO.ActorDirectorSubType.DIRECTOR).ToList();
                }
                else
                {
                    // Any search filter other than movies, actors or directors, such as the
                    // history filter, returns the stored search history.
                    return SearchHistory;
                }
            }
			else
			{
				return new List<BaseCollectionVO>();
			}
		}

        /// <summary>
        /// Runs on a worker task: when oldMethod is set it reloads both lists from the repository
        /// if the app is synced and checks for a pending link to a detail, otherwise it builds the
        /// sub-filters or the link-through list depending on mode.
        /// </summary>
        protected override void collectAllItems()
		{
			Task.Run(() => 
			{
				if (oldMethod)
				{
					if (_appController.IsSynced)
					{
						BaseMoviesList = _movieRepository.LoadAllBaseMovies();
						BaseMovieDiscoverList = _movieRepository.GetAllBaseMoviesNotComingInTime();
					}
						checkLinkToDetail();
				}
				else
				{
					if (_controllerType == FilmEventOverviewControllerType.MOVIES_FILTER)
					{
						collectAllSubFilters();
					}
					else
					{
						collectMoviesMatchingLinkthrough();
					}
				}
			});
		}

		/// <summary>
		/// Builds three MOVIES tabs followed by six DISCOVER tabs; the now-playing title appends
		/// the favorite theater's title, and the event is raised only when asked for.
		/// </summary>
		protected override IList<BaseSubFilterVO> collectAllSubFilters(bool mustDispatchEvent = false)
		{
			_subFilterList = new List<BaseSubFilterVO>() {
				new FilmEventSubFilterVO(FilmEventFilterTypeEnum.PRE_SALE, FilmEventCategoryEnum.MOVIES, _appController.GetCopy("MOVIES_OVERVIEW_SECTION2")),
				new FilmEventSubFilterVO(FilmEventFilterTypeEnum.NOW_IN_MY_THEATHER, FilmEventCategoryEnum.MOVIES, _appController.GetCopy("MOVIES_OVERVIEW_SECTION1") + " " + _userController.FavoriteMovieTheater.Title),
				new FilmEventSubFilterVO(FilmEventFilterTypeEnum.TO_BE_EXPECTED, FilmEventCategoryEnum.MOVIES, _appController.GetCopy("MOVIES_OVERVIEW_SECTION3")),

				new FilmEventSubFilterVO(FilmEventFilterTypeEnum.GENRES, FilmEventCategoryEnum.DISCOVER, _appController.GetCopy("GenresSubfilter")),
				new FilmEventSubFilterVO(FilmEventFilterTypeEnum.POPULAIR, FilmEventCategoryEnum.DISCOVER, _appController.GetCopy("PopulairSubfilter")),
				new FilmEventSubFilterVO(FilmEventFilterTypeEnum.EVENTS, FilmEventCategoryEnum.DISCOVER, _appController.GetCopy("EventsSubfilter")),
				new FilmEventSubFilterVO(FilmEventFilterTypeEnum.COUNTRY, FilmEventCategoryEnum.DISCOVER, _appController.GetCopy("CountrySubfilter")),
				new FilmEventSubFilterVO(FilmEventFilterTypeEnum.ACTORS, FilmEventCategoryEnum.DISCOVER, _appController.GetCopy("ActorsSubfilter")),
				new FilmEventSubFilterVO(FilmEventFilterTypeEnum.DIRECTORS, FilmEventCategoryEnum.DISCOVER, _appController.GetCopy("DirectorsSubfilter"))};

			if (mustDispatchEvent)
			{
				onSubFiltersUpdated(_subFilterList);
			}

			return _subFilterList;
		}

		/// <summary>
		/// The result is stored in CurrentlyFilteredBaseCollection before the discover event is
		/// raised on the UI thread.
		/// </summary>
		void collectCollectionMatchingEnum(FilmEventFilterTypeEnum enumVal)
		{
			var collectionList = filterResultMatchingEnum(enumVal, true);

			if (collectionList != null)
			{
				CurrentlyFilteredBaseCollection = collectionList;

				_appController.UIThreadDispatcher.Invoke(() =>
				{
					if (DiscoverCollectionCollectedEvent != null)
					{
						DiscoverCollectionCollectedEvent(CurrentlyFilteredBaseCollection, SelectedFilterType);
					}
				});
			}
		}

		/// <summary>
		/// Reads a stored Unix timestamp for the key; a missing or empty value gives
		/// DateTime.MinValue, and int.Parse throws on a value that is not a number.
		/// </summary>
		DateTime lastTimeUpdated(string key)
		{
			var timestampStr = _appController.GetSystemValue(key);

			if (!string.IsNullOrEmpty(timestampStr))
			{
				var dateTime = DateTime.Now.GetDateTimeForUnixTimestamp(int.Parse(timestampStr));

				return dateTime;
			}
			else
			{
				return DateTime.MinValue;
			}
		}

		void loadPopularList()
		{
			// Without internet the rankings are left as they are and only the lists are rebuilt.
			if (AppController.Instance.InternetStatus)
			{
				// Blocks on the service call with Result, which is why generateLists is run off
				// the main thread.
				var response = _mitemexServiceAccess.GetTop10(_userController.FavoriteMovieTheaterShortcut).Result;

				// A response that starts with "error" leaves the rankings unchanged.
				if (!response.StartsWith("error"))
				{
					int updateTimestamp;

					var movies = MovieFactory.FormatTop10Movies(response, out updateTimestamp);

					// ToList forces the Select so every discover movie's Ranking is set to 0 in
					// memory, matching the repository reset on the next line.
					BaseMovieDiscoverList.Select(c => { c.Ranking = 0; return c; }).ToList();
					_movieRepository.ResetBaseMovieRanking();

					// Only top ten entries whose movie id exists in BaseMovieDiscoverList get a
					// ranking, and each ranked movie is also updated in the repository; unknown
					// ids are ignored.
					foreach (var top10 in movies)
					{
						var movie = BaseMovieDiscoverList.FirstOrDefault(x => x.MovieId == top10.MovieId);

						if (movie != null)
						{
							movie.Ranking = top10.Ranking;
							_movieRepository.UpdateBaseMovieRanking(movie);
						}
					}

					// A timestamp of 0 is not saved, so the stored top ten time stays as it was.
					if (updateTimestamp != 0)
					{
						_appController.SaveSystemValue("Top10Timestamp", updateTimestamp.ToString());
					}
				}
			}

			// Passing false stops generateLists from calling back here, so when the top ten still
			// ranks no movie the two methods do not loop.
			generateLists(false);
		}

		/// <summary>
		/// Builds BaseCollectionList from the discover movies in this order: ranked movies, events,
		/// genres, countries, actors, directors; genres, countries and people are limited to the
		/// discover movie ids.
		/// </summary>
		private void generateLists(bool reload = true)
		{
			bool byAccount = _userController.CanStoreItemLinkedToAccount;
			var movieIds = BaseMovieDiscoverList.Select(x => x.MovieId);

			var genres = _movieRepository.GetAllGenresMatchingExistingMovie(movieIds);

			// Only movies with a nonzero ranking take part, ordered by rank; a movie ranked 3
			// comes after one ranked 1.
			var rankedMovies = BaseMovieDiscoverList.Where(x => x.Ranking != 0).OrderBy(x => x.Ranking);

			_eventsList = _movieRepository.GetAllEventsForTheater(_userController.FavoriteMovieTheaterShortcut);

			var countries = _movieRepository.GetAllCountriesForMovies(movieIds);
			var actors = _movieRepository.GetAllActorsForMovies(movieIds);
			var directors = _movieRepository.GetAllDirectorsForMovies(movieIds);

			BaseCollectionList = MovieFactory.GenerateBaseCollectionVO(rankedMovies.ToList(), _userController.WatchedMovieList,
																   _userController.FavoriteMovieList, byAccount)
											 .Concat(MovieFactory.GenerateBaseCollectionVO(_eventsList.ToList(), _userController.WatchedMovieList, _userController.FavoriteMovieList,
																						   byAccount)
															.Concat(MovieFactory.GenerateBaseCollectionVO(genres.ToList(), byAccount))
															   .Concat(MovieFactory.GenerateBaseCollectionVO(countries.ToList())))
											 .Concat(MovieFactory.GenerateBaseCollectionVO(actors.ToList(), ActorDirectorCollectionVO.ActorDirectorSubType.ACTOR, byAccount))
											 .Concat(MovieFactory.GenerateBaseCollectionVO(directors.ToList(), ActorDirectorCollectionVO.ActorDirectorSubType.DIRECTOR,
																						   byAccount)).ToList();

			// The collection for the current filter type is published right away, before any top
			// ten fetch below.
			var filteredList = filterResultMatchingEnum(SelectedFilterType, true);
			ListLoaded = true;

			_appController.UIThreadDispatcher.Invoke(() =>
			{
				if (DiscoverCollectionCollectedEvent != null)
				{
					DiscoverCollectionCollectedEvent(filteredList, SelectedFilterType);
				}
			});

			// The ranked query is evaluated here against the current rankings; with none ranked
			// and reload true, the top ten is fetched once and the lists are rebuilt with reload
			// false.
			if (!rankedMovies.Any() && reload)
			{
				loadPopularList();
			}
		}

		void displayPopup(PopupTypeEnum enumType, BasePopupContentVO content, Action<BasePopupContentVO> action)
		{
			_appController.DisplayPopup(enumType, content, action, true);
		}

		void collectMoviesMatchingEnum(FilmEventFilterTypeEnum enumVal)
		{
			BzLogging.Log("1", "MOVIES COLLECTED", false, false);

			var isDiscover = IsDiscoverType();

			// Filters with the mode from IsDiscoverType, so a discover type stored as the selected
			// filter takes the discover path.
			CurrentlyFilteredMovies = filterResultMatchingEnum(enumVal, isDiscover);

			IsLoadingMovies = false;

			_appController.UIThreadDispatcher.Invoke(() =>
			{
				if (MoviesCollectedEvent != null)
				{
					// The reload flag is cleared only when a listener is attached to receive the
					// movies.
					MustReloadOnSight = false;
					MoviesCollectedEvent(CurrentlyFilteredMovies, enumVal);
				}
			});

			// Set after the UI dispatch call, so listeners may see DataLoaded still false while
			// handling the event.
			DataLoaded = true;
		}

		/// <summary>
		/// Link-through mode is never discover; in filter mode every type except the two search
		/// types and the three movie tabs counts as discover, for example GENRES gives true and
		/// PRE_SALE gives false.
		/// </summary>
		public bool IsDiscoverType()
		{
			if (_controllerType == FilmEventOverviewControllerType.MOVIES_FILTER)
			{
				if (SelectedFilterType != FilmEventFilterTypeEnum.SEARCH &&
					SelectedFilterType != FilmEventFilterTypeEnum.SEARCH_HISTORY && 
					SelectedFilterType != FilmEventFilterTypeEnum.PRE_SALE &&
					SelectedFilterType != FilmEventFilterTypeEnum.NOW_IN_MY_THEATHER && 
					SelectedFilterType != FilmEventFilterTypeEnum.TO_BE_EXPECTED)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		void collectMoviesMatchingLinkthrough()
		{
			BzLogging.Log("2", "MOVIES COLLECTED", false, false);

			var byAccount = UserController.Instance.CanStoreItemLinkedToAccount;
			// Every movie in BaseMoviesList becomes a collection item with no filtering, then the
			// list is ordered by user preferences.
			CurrentlyFilteredMovies = MovieFactory.GenerateBaseCollectionVO(BaseMoviesList.ToList(), _userController.WatchedMovieList, _userController.FavoriteMovieList, byAccount).ToList();
			CurrentlyFilteredMovies = orderMoviesByUserPreferences(CurrentlyFilteredMovies);

			IsLoadingMovies = false;

			_appController.UIThreadDispatcher.Invoke(() =>
			{
				if (MoviesCollectedEvent != null)
				{
					MustReloadOnSight = false;
					MoviesCollectedEvent(CurrentlyFilteredMovies, FilmEventFilterTypeEnum.LINK_THROUGH);
				}
			});

			DataLoaded = true;
		}

		/// <summary>
		/// Caps the number of checks at two; each call uses one attempt even when no link URL is
		/// pending.
		/// </summary>
		int checkOpenXLinkThroughAttempts = 2;

		public void checkLinkToDetail()
		{
			if (checkOpenXLinkThroughAttempts > 0)
			{
				checkOpenXLinkThroughAttempts--;

				// Handles a pending link under a lock on OpenXUrl: a movie is opened in preference
				// to an event, and an event is first turned into a collection item.
				lock (_appController.OpenXUrl)
				{
					if (!string.IsNullOrEmpty(_appController.OpenXUrl))
					{
						var openXMovie = AppController.Instance.OpenXMovie;

						if (openXMovie != null)
						{
								_appController.UIThreadDispatcher.Invoke(() =>
								{
									GoToMovieDetail(openXMovie, false);
								}
							);
						}
						else if (AppController.Instance.OpenXEvent != null)
						{
							var formattedMovie = MovieFactory.GenerateBaseCollectionVO(new List<BaseMovieVO>() { AppController.Instance.OpenXEvent }, _userController.WatchedMovieList,
								_userController.FavoriteMovieList, _userController.CanStoreItemLinkedToAccount).FirstOrDefault();

							if (formattedMovie != null)
							{
								_appController.UIThreadDispatcher.Invoke(() =>
								{
										GoToMovieDetail(formattedMovie, false);
								}
							);
							}
						}

							// The URL is cleared after handling, and also when neither a movie nor
							// an event was set, so the same link is not opened again.
							_appController.OpenXUrl = string.Empty;
						}
					}
				}
			}

		/// <summary>
		/// With internet, fetches every movie for the favorite theater, saves them, stores the
		/// update timestamp and clears the top ten timestamp.
		/// </summary>
		private void collectAllMoviesAndPopular()
		{
			if (AppController.Instance.InternetStatus)
			{
				var response = _mitemexServiceAccess.GetAllMovies(_userController.FavoriteMovieTheaterShortcut).Result;
				int updateTimestamp;

				MovieMarkersVO markers;

				var movies = MovieFactory.FormatBaseMovies(response, out updateTimestamp, out markers);

				_movieRepository.SaveBaseMovie(movies);

				_appController.SaveSystemValue("AllMoviesUpdatedTimestamp", updateTimestamp.ToString());
				_appController.SaveSystemValue("Top10Timestamp", string.Empty);
			}
		}

		/// <summary>
		/// Requires SelectedLinkthrough to be a TheaterCollectionVO, since its theater id is read
		/// directly after the cast.
		/// </summary>
		bool moviePlaysInSelectedTheater(MovieMatrixVO x)
		{
			return x.MoviePlaysInThisTheater((SelectedLinkthrough as TheaterCollectionVO).Theater.TheaterId);
		}
        
        public bool InsetsSet;
    }
}
