/*
 * Builds the user's preferences screen as a list of sections in a fixed order: movies to watch,
 * watched movies, favourite genres, directors, then actors. A section is added only when it has
 * entries. Movie and genre sections come from the local movie repository, filtered by the user's
 * lists, while people sections come straight from the user controller. Taps on movies, genres and
 * people open the matching popup through the app controller. When user settings change, the list
 * is rebuilt and PreferencesUpdatedEvent delivers it on the UI thread.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.DAL.Repositories;
using System.Linq;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class PreferencesDetailController : BaseDetailController, IAddMovieToWishlist, IAddMovieToWatchList, ILikeActorDirector, ILikeGenreController
    {
        private MovieRepository _movieRepository;

        public delegate void PreferencesUpdatedDelegate(IEnumerable<BaseMyMitemexPreferenceHolderVO> newList);

        public event PreferencesUpdatedDelegate PreferencesUpdatedEvent;

        /// <summary>
        /// Replaced with a new list on every load, so consumers should use the list passed by
        /// PreferencesUpdatedEvent rather than keep an old reference.
        /// </summary>
        public IList<BaseMyMitemexPreferenceHolderVO> PreferencesList { get; private set; }

        public PreferencesDetailController()
        {
            _movieRepository = new MovieRepository();
            LoadDetailledInfo(null);
        }

        public override IEnumerable<BaseMediaVO> MediaList
        {
            get { throw new NotImplementedException(); }
        }

        public override string TopTitle
        {
            get { return _appController.GetCopy("MY_KINE_PREFERENCES").ToUpper(); }
        }

        public void TapLikeGenre(GenreVO genre)
        {
            _appController.DisplayPopupLikeGenre(genre);
        }

        public void TapAddMovieToWishlist(object movie)
        {
            // Objects of any other type are ignored, and no popup opens.
            if (movie is MovieCollectionVO || movie is MovieDetailVO)
                _appController.DisplayPopupFavoriteMovie(movie);
        }

        public void TapWatchedMovie(object movie)
        {
            if (movie is MovieCollectionVO || movie is MovieDetailVO)
                _appController.DisplayPopupWatchedMovie(movie);
        }

        public void TapLikeActorDirector(BaseActorDirectorVO person)
        {
            // The actors section is checked first, so a person listed under both actors and
            // directors gets the popup with 1; 2 is used only for directors. A person in neither
            // section, or a missing section, gets no popup.
            if (PreferencesList.OfType<PeopleHolderVO>().FirstOrDefault(x => x.Type == MyMitemexPreferenceTypeEnum.ACTORS)?.People.Contains(person) == true)
            {
                _appController.DisplayPopupLikeActorDirector(person, 1);
            }
            else if(PreferencesList.OfType<PeopleHolderVO>().FirstOrDefault(x => x.Type == MyMitemexPreferenceTypeEnum.DIRECTORS)?.People.Contains(person) == true)
            {
				_appController.DisplayPopupLikeActorDirector(person, 2);
            }
        }

        /// <summary>
        /// baseObject is not used; everything comes from the movie repository and the user
        /// controller.
        /// </summary>
        public override void LoadDetailledInfo(object baseObject)
        {
            PreferencesList = new List<BaseMyMitemexPreferenceHolderVO>();

            #region ToWatch

            MyMitemexPreferenceHolderVO moviesToWatchHolder = new MyMitemexPreferenceHolderVO(_appController.GetCopy("TO_WATCH_MOVIES_TITLE"), MyMitemexPreferenceTypeEnum.TO_WATCH);
            // Favourite movies are ordered by release date, oldest first, and passed to the
            // factory together with the user's watched and favourite lists.
            moviesToWatchHolder.Movies = MovieFactory.GenerateBaseCollectionVO(_movieRepository.GetAllFavoriteMovies().OrderBy(x => x.ReleaseDate), _userController.WatchedMovieList, _userController.FavoriteMovieList, true).ToList();
            if (moviesToWatchHolder.Movies.Count > 0)
            {
                PreferencesList.Add(moviesToWatchHolder);
            }

            #endregion

            #region Watched

            MyMitemexPreferenceHolderVO moviesWatchedHolder = new MyMitemexPreferenceHolderVO(_appController.GetCopy("WATCHED_MOVIES_TITLE"), MyMitemexPreferenceTypeEnum.WATCHED);
            moviesWatchedHolder.Movies = MovieFactory.GenerateBaseCollectionVO(_movieRepository.GetAllWatchedMovies().OrderBy(x => x.ReleaseDate), _userController.WatchedMovieList, _userController.FavoriteMovieList, true).ToList();
            if (moviesWatchedHolder.Movies.Count > 0)
            {
                PreferencesList.Add(moviesWatchedHolder);
            }

            #endregion

            #region Genres

            MyMitemexPreferenceHolderVO moviesGenresHolder = new MyMitemexPreferenceHolderVO(_appController.GetCopy("GENRES_TITLE"), MyMitemexPreferenceTypeEnum.GENRES);
            // Only genres whose Id appears among the user's favourite genres are loaded, sorted by
            // name.
            moviesGenresHolder.Movies = MovieFactory.GenerateBaseCollectionVO(_movieRepository.GetFullGenresMatchingId(_userController.FavoriteGenres.Select(x => x.Id)).OrderBy(x => x.Name), true).ToList();
            if (moviesGenresHolder.Movies.Count > 0)
            {
                PreferencesList.Add(moviesGenresHolder);
            }

            #endregion

            #region Directors

            PeopleHolderVO peopleDirectorsHolder = new PeopleHolderVO(null, _appController.GetCopy("DIRECTORS"), MyMitemexPreferenceTypeEnum.DIRECTORS);
            // People are sorted by UnformattedName rather than by a formatted name.
            peopleDirectorsHolder.People = _userController.FavoriteDirectors.OrderBy(x => x.UnformattedName).ToList();
            if (peopleDirectorsHolder.People.Count > 0)
            {
                PreferencesList.Add(peopleDirectorsHolder);
            }

            #endregion

            #region Actors

            PeopleHolderVO peopleHolder = new PeopleHolderVO(null, _appController.GetCopy("ACTORS"), MyMitemexPreferenceTypeEnum.ACTORS);
            peopleHolder.People = _userController.FavoriteActors.OrderBy(x => x.UnformattedName).ToList();
            if (peopleHolder.People.Count > 0)
            {
                PreferencesList.Add(peopleHolder);
            }

            #endregion
        }

        /// <summary>
        /// The base handler runs first, then the list is rebuilt on the calling thread; only the
        /// event is marshalled to the UI thread.
        /// </summary>
        protected override void userSettingsUpdatedHandler(UserSettingsUpdateSubFilterEnum subfilterEnumVal)
        {
            base.userSettingsUpdatedHandler(subfilterEnumVal);
            LoadDetailledInfo(null);
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                if (PreferencesUpdatedEvent != null)
                {
                    PreferencesUpdatedEvent.Invoke(PreferencesList);
                }
            });
        }
    }
}
