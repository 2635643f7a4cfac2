using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Discover;
using Pelmeto.Mitemex.BL.VO.FilmEvent;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.SAL;
using System.Threading.Tasks;

namespace Pelmeto.Mitemex.BL.Controllers.BaseControllers
{
	/// <summary>
	/// Base controller for SubFilter.
	/// This base class contains the common logic for all Sub-Filter Controllers.
	/// </summary>
	public abstract class SubFilterBaseController : ISubFilterController, IMovieCollectionController, IAddMovieToWishlist, IAddMovieToWatchList, IGotoDetail, IDisposable
	{
		/// <summary>
		/// The **protected** list of subfilters.<br />
		/// On the **eventual** call to SubfilterList property,
		/// this property will be checked to see if it contains a valid list of Subfilters. If not, collectAllSubFilters is called.
		/// </summary>
		protected IList<BaseSubFilterVO> _subFilterList;

		/// <summary>
		/// The **protected** mitemex service access controller to manage the service accesses
		/// </summary>
		protected MitemexServiceAccess _mitemexServiceAccess;

		/// <summary>
		/// The application controller.
		/// </summary>
		protected AppController _appController;

		/// <summary>
		/// The user controller
		/// </summary>
		protected UserController _userController;

		/// <summary>
		/// Delegate signature for the SubFiltersUpdated event
		/// </summary>
		public delegate void SubFiltersUpdatedDelegate(IList<BaseSubFilterVO> subfilterList);

		/// <summary>
		/// Occurs when the list of subfilters got updated.
		/// </summary>
		public event SubFiltersUpdatedDelegate SubFiltersUpdatedEvent;

		/// <summary>
		/// Delegate signature for the GoToDetailEvent event.
		/// </summary>
		public delegate void GoToDetailDelegate(BaseDetailController controller);

		/// <summary>
		/// Occurs when user wants to go to a detail page.
		/// </summary>
		public event GoToDetailDelegate GoToDetailEvent;

        /// <summary>
        /// Delegate signature for the GoToMatchingMoviesEvent event.
        /// </summary>
        public delegate void GoToMatchingMoviesDelegate(FilmEventOverviewController controller);

        /// <summary>
        /// Occurs when user wants to go a fileteredList
        /// </summary>
        public event GoToMatchingMoviesDelegate GoToMatchingMoviesEvent;

        protected bool _sortByUserPreferences = true;
        protected bool oldMethod;

        protected string _theaterRoomId = string.Empty;

        /// <summary>
        /// Subscribes to the shared user controller's settings event, so a subclass that never
        /// calls Dispose stays referenced by that singleton and keeps receiving updates.
        /// </summary>
        protected SubFilterBaseController()
		{
			_appController = AppController.Instance;
			_userController = UserController.Instance;

			_mitemexServiceAccess = MitemexServiceAccess.Instance;

			_userController.UserSettingsUpdatedEvent += userSettingsUpdatedHandler;

            // Runs inside the base constructor, before any FilmEventOverviewController constructor
            // body or field initialiser beyond the base ones has run, so checkLinkToDetail can
            // only rely on state set up to this point.
            if (this is FilmEventOverviewController)
                ((FilmEventOverviewController)this).checkLinkToDetail();
		}

		/// <summary>
		/// sub filter list property
		/// </summary>
		public virtual IList<BaseSubFilterVO> SubFilterList
		{
			
			get
			{
				// The lazily collected list is returned but not stored here; collectAllSubFilters
				// is called on every read until an implementation assigns _subFilterList itself.
				return null == _subFilterList ? collectAllSubFilters() : _subFilterList;
			}
		}

		/// <summary>
		/// Base movies list property.
		/// </summary>
		public virtual IEnumerable<BaseMovieVO> BaseMoviesList
		{
			get;
			protected set;
		}
        /// <summary>
        /// Base movies list property.
        /// </summary>
        public virtual IEnumerable<BaseMovieVO> BaseMovieDiscoverList
        {
            get;
            protected set;
        }

        /// <summary>
        /// Checks if the controller must reload before going to the Overview
        /// </summary>
        /// <value><c>true</c> if the controller has to reload before going to the Overview; otherwise, <c>false</c>.</value>
        public virtual bool MustReloadOnSight
        {
            get;
            protected set;
        }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is searching.
		/// </summary>
		/// <value><c>true</c> if this instance is searching; otherwise, <c>false</c>.</value>
		public bool IsSearching
		{
			get; set;
		}

		/// <summary>
		/// Clears the subfilters and stops listening to user settings updates.
		/// </summary>
		public virtual void Dispose()
		{
			// After Dispose the field is null, so a later read of SubFilterList collects the
			// subfilters again rather than failing.
			if (_subFilterList != null)
			{
				_subFilterList.Clear();
			}
			_subFilterList = null;
			_userController.UserSettingsUpdatedEvent -= userSettingsUpdatedHandler;
		}

		/// <summary>
		/// Taps the add movie to wishlist.
		/// </summary>
		/// <param name="movie">Movie.</param>
		public virtual void TapAddMovieToWishlist(object movie)
		{
			if (movie is MovieCollectionVO || movie is MovieDetailVO || movie is EventCollectionVO)
			{
				_appController.DisplayPopupFavoriteMovie(movie);
			}
		}

		/// <summary>
		/// Adds movie to the seen list.
		/// </summary>
		/// <param name="movie">Movie.</param>
		public virtual void TapWatchedMovie(object movie)
		{
			if (movie is MovieCollectionVO || movie is MovieDetailVO || movie is EventCollectionVO)
			{
				_appController.DisplayPopupWatchedMovie(movie);
			}
		}

		/// <summary>
		/// Gos to movie detail.
		/// </summary>
		/// <param name="movie">Movie.</param>
		/// <param name="discover"><c>true</c> if we are on the discover tabbar.</param>
		public virtual void GoToMovieDetail(BaseCollectionVO movie, bool discover)
		{
            IEnumerable<BaseMovieVO> baseMovieList;

            // When the controller was opened from a theater room, the detail controller gets that
            // id so the detail can link back to it; an empty id leaves the property untouched.
            MovieDetailController controller = new MovieDetailController();
            if (!string.IsNullOrEmpty(_theaterRoomId))
            {
                controller.LinkThroughFromTheaterId = _theaterRoomId;
            }

            if (discover)
            {
                // Each list is read from the repository only once per controller and then reused
                // for later taps, until something resets the property to null.
                if (BaseMovieDiscoverList == null)
                {
                    MovieRepository movierepo = new MovieRepository();
                    BaseMovieDiscoverList = movierepo.GetAllBaseForDiscoverTabMovies(_userController.FavoriteMovieTheaterShortcut);
                }

                baseMovieList = BaseMovieDiscoverList;
            }
            else
            {
                if (BaseMoviesList == null)
                {
                    MovieRepository movierepo = new MovieRepository();
                    BaseMoviesList = movierepo.GetAllBaseMovies(_userController.FavoriteMovieTheaterShortcut);
                }

                baseMovieList = BaseMoviesList;
            }

            // Detail info loads on a background thread while the detail event is dispatched
            // straight away, so the detail view may appear before its data is loaded. A movie
            // matches on MovieId, an event on EventId compared with MovieId; a type other than
            // MOVIE or EVENT loads nothing, and no match passes null to LoadDetailledInfo.
            Task.Run(() =>
            {
                if (movie.Type == BaseCollectionVO.CollectionType.MOVIE)
                {
                    controller.LoadDetailledInfo(baseMovieList.FirstOrDefault(x => x.MovieId == (movie as MovieCollectionVO).MovieId));
                }
                else if (movie.Type == BaseCollectionVO.CollectionType.EVENT)
                {
                    controller.LoadDetailledInfo(baseMovieList.FirstOrDefault(x => x.MovieId == (movie as EventCollectionVO).EventId));
                }
            });

			// Go to detail view.
			DispatchGoToDetailEvent(controller);
		}

        /// <summary>
        /// Gos to movie detail.
        /// </summary>
        /// <param name="movie">Movie.</param>
        /// <param name="discover"><c>true</c> if we are on the discover tabbar.</param>
        public virtual void GoToMovieDetail(MovieDetailVO movie, bool discover)
        {
            MovieDetailController controller = new MovieDetailController();
            if (!string.IsNullOrEmpty(_theaterRoomId))
            {
                controller.LinkThroughFromTheaterId = _theaterRoomId;
            }

            // Go to detail view.
            DispatchGoToDetailEvent(controller);

            // Here the event is dispatched before loading starts, and the given VO is passed on as
            // is without a repository lookup.
            Task.Run(() =>
            {
                controller.LoadDetailledInfo(movie);
            });
        }

		/// <summary>
		/// Filters the result matching filter.
		/// </summary>
		/// <returns>The result matching filter.</returns>
		/// <param name="filter">Filter.</param>
		public virtual IEnumerable<BaseCollectionVO> FilterResultMatchingFilter(BaseSubFilterVO filter)
		{
			// Only FilmEventSubFilterVO filters produce results; any other filter yields an empty
			// list rather than null. The DISCOVER category selects the discover variant.
			if (filter is FilmEventSubFilterVO)
			{
				return filterResultMatchingEnum((filter as FilmEventSubFilterVO).Type, (filter as FilmEventSubFilterVO).Category == FilmEventCategoryEnum.DISCOVER);
			}
			return new List<BaseCollectionVO>();
		}

		/// <summary>
		/// Gos to detail based on genrecollectionVO or CountryCollectionVO.
		/// </summary>
		/// <param name="subType">Sub type.</param>
		public virtual void GoToDetail(BaseCollectionVO subType)
		{
            using (MovieRepository repo = new MovieRepository())
			{
                List<BaseMovieVO> tmpList = new List<BaseMovieVO> ();
                // Coming movies are always excluded. A collection type other than genre, country
                // or person leaves tmpList empty, which then leads to no navigation.
                if (subType.Type == BaseCollectionVO.CollectionType.GENRES)
                {
                    tmpList = repo.GetAllBaseMoviesMatchingGenre((subType as GenresCollectionVO).Genre.Id, _userController.FavoriteMovieTheaterShortcut)
                        .Where(x => x.Coming == false).ToList();
                }
                else if (subType.Type == BaseCollectionVO.CollectionType.COUNTRY)
                {
                    tmpList = repo.GetAllBaseMoviesMatchingCountry((subType as CountryCollectionVO).Country.Id, _userController.FavoriteMovieTheaterShortcut)
                          .Where(x => x.Coming == false).ToList();
                }
                else if (subType.Type == BaseCollectionVO.CollectionType.ACTORS_DIRECTORS)
                {
                    tmpList = repo.GetAllBaseMoviesMatchingPerson((subType as ActorDirectorCollectionVO).Person.PersonId, _userController.FavoriteMovieTheaterShortcut)
                                         .Where(x => x.Coming == false).ToList();
                }

                // Called inside the using block, so the repository is still open while navigation
                // is decided.
                GoToDetail(tmpList, subType);
			}
		}

		protected virtual void onSubFiltersUpdated(IList<BaseSubFilterVO> subfilterList)
		{
			if (SubFiltersUpdatedEvent != null)
			{
				SubFiltersUpdatedEvent.Invoke(subfilterList);
			}
		}

		#region Abstract method(s) and collect subfilter implementing
		/// <summary>
		/// Changeds the selected filter.
		/// </summary>
		/// <param name="filter">Filter.</param>
		public abstract void ChangedSelectedFilter(BaseSubFilterVO filter);

		/// <summary>
		/// Filters the result matching enum.
		/// </summary>
		/// <returns>The result matching enum.</returns>
		/// <param name="enumVal">Enum value.</param>
		/// <param name="discover">If set to <c>true</c> discover.</param>
		protected abstract ICollection<BaseCollectionVO> filterResultMatchingEnum(System.Enum enumVal, bool discover);

		/// <summary>
		/// Collects all the items.
		/// </summary>
		protected abstract void collectAllItems();

		/// <summary>
		/// Collects all the subfilters
		/// </summary>
		/// <param name="mustDispatchEvent"></param>
		/// <returns>List of BaseSubfiltersVO</returns>
		protected abstract IList<BaseSubFilterVO> collectAllSubFilters(bool mustDispatchEvent = false);
		#endregion

		/// <summary>
		/// User settings updated handler.
		/// </summary>
		/// <param name="subfilterEnumVal">Subfilter enum value.</param>
		protected virtual void userSettingsUpdatedHandler(UserSettingsUpdateSubFilterEnum subfilterEnumVal)
		{
            // Flagged before reloading so the overview knows to refresh when it next becomes
            // visible.
            MustReloadOnSight = true;

			// Subfilters are rebuilt and announced before the items are collected again.
			collectAllSubFilters(mustDispatchEvent: true);

			// If the user has logged in or out, we should reload all items in all collections.
			collectAllItems();
		}

        /// <summary>
        /// Moves items whose id appears in ToSortMovieList to the front, in that list's order, and
        /// appends the rest in their original order. Example: input A(1), B(2), C(3) with sort list
        /// 3, 1 gives C, A, B. The list passed in is changed: the matched items are removed from
        /// it.
        /// </summary>
        protected virtual List<BaseCollectionVO> orderMoviesByUserPreferences(ICollection<BaseCollectionVO> list)
        {
            if (_sortByUserPreferences)
            {
                List<BaseCollectionVO> copy = new List<BaseCollectionVO>();

                // First order the list in our specific preferences order
                var movies = list.OfType<MovieCollectionVO>();
                var events = list.OfType<EventCollectionVO>();
                // When logged out, no preference order applies and the result is a copy in the
                // original order.
                if (_userController.IsLoggedIn)
                {
                    foreach (int movieId in _userController.ToSortMovieList)
                    {
                        // Ids are compared as strings, so the int from the sort list must match
                        // the VO id text exactly. A movie match is tried first; an event is used
                        // only when no movie has that id.
                        MovieCollectionVO movie = movies.FirstOrDefault(x => x.MovieId == movieId.ToString());
                        if (movie != null)
                        {
                            copy.Add(movie);
                            list.Remove(movie);
                        }
                        else
                        {
                            EventCollectionVO eventMovie = events.FirstOrDefault(x => x.EventId == movieId.ToString());
                            if (eventMovie != null)
                            {
                                copy.Add(eventMovie);
                                list.Remove(eventMovie);
                            }
                        }
                    }
                }
					

                // Add leftover items onto the list and return it
                copy.AddRange(list);
                return copy;
            }
            else
            {
                // Returns a new list, so callers can change the result without touching the input.
                return list.ToList();
            }
        }

        protected virtual void DispatchGoToDetailEvent(MovieDetailController controller)
        {
            // Handlers always run on the UI thread, even when called from the background task.
            AppController.Instance.UIThreadDispatcher.Invoke(() =>
            {
                if (GoToDetailEvent != null)
                {
                    GoToDetailEvent.Invoke(controller);
                }
            });
        }

        /// <summary>
        /// Gos to detail.
        /// </summary>
        protected virtual void GoToDetail(List<BaseMovieVO> tmpList, BaseCollectionVO subType)
        {
            // A null list or more than one match opens the filtered overview; exactly one match
            // opens its detail directly; an empty list does nothing.
            if (tmpList == null || tmpList.Count > 1)
            {
                FilmEventOverviewController controller = new FilmEventOverviewController(subType, IsSearching, tmpList);

                if (GoToMatchingMoviesEvent != null)
                    GoToMatchingMoviesEvent(controller);
            }
            else if (tmpList.Any() && tmpList.FirstOrDefault() != null)
            {
                MovieDetailController controller = new MovieDetailController();
                // Loaded synchronously here, unlike GoToMovieDetail, so the detail data is ready
                // before dispatch.
                controller.LoadDetailledInfo(tmpList.First());
                DispatchGoToDetailEvent(controller);
            }
        }
    }
}
