/*
 * Loads one theater for the detail screen, first from the local repository. It then fetches from
 * the remote service when the device is online and the cached copy is missing or older than
 * GeneralConstants.MinutesMovieDetail minutes. A fresh result is formatted, given screen icons,
 * saved back to the repository and replaces Theater. The result is reported once through
 * TheaterDetailsUpdatedEvent on the UI thread, and only when canUpdateData allows it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class TheaterDetailController : BaseDetailController
    {
        public delegate void TheaterDetailsUpdatedDelegate(TheaterVO theater);
        public delegate void GoToMatchingMoviesDelegate(FilmEventOverviewController controller);

        public event TheaterDetailsUpdatedDelegate TheaterDetailsUpdatedEvent;
        public event GoToMatchingMoviesDelegate GoToMatchingMoviesEvent;

        #region PrivateM members
        private TheaterRepository _theaterRepository;

        #endregion

        #region Constructor

        public TheaterDetailController()
        {
            _theaterRepository = new TheaterRepository();
        }

        #endregion

        #region Public Properties

        public TheaterVO Theater { get; private set; }
        public TheaterCollectionVO TheaterCollection { get; private set; }

        #endregion

        #region Inherited Properties

        public override IEnumerable<BaseMediaVO> MediaList => Theater != null ? (IEnumerable<BaseMediaVO>)Theater.MediaList : new List<BaseMediaVO>();

        /// <summary>
        /// Needs Theater, so read it only after LoadDetailledInfo has set it.
        /// </summary>
        public override string TopTitle => Theater.UnformattedTitle.ToUpper();

        #endregion

        #region Public Methods

        public void GoToMoviesMatchingTheater()
        {
            _appController.GoToTicketsUsingTheater(Theater.TheaterId);
        }

        /// <summary>
        /// Because this is async void, callers such as TheaterOverviewController.GoToDetail return
        /// before loading finishes, and results arrive only through the event.
        /// </summary>
        public override async void LoadDetailledInfo(object baseObject)
        {
            // Expects a TheaterCollectionVO; its summary Theater is used until a fuller one is
            // found.
            TheaterCollection = baseObject as TheaterCollectionVO;
            Theater = TheaterCollection.Theater;

            TheaterVO theaterFromDb = _theaterRepository.GetTheaterMatchingId(Theater.TheaterId, true);
            if (theaterFromDb != null)
            {

                // The cached row is rebuilt from its stored raw JSON; if formatting gives null,
                // the summary theater stays.
                TheaterVO fullMovie = TheaterFactory.FormatFullTheater(theaterFromDb.RawJsonData);
                if (fullMovie != null)
                {
                    Theater = fullMovie;
                    Theater.SetScreenIcons(_generalRepository);
                }
            }

            // Example: with MinutesMovieDetail at 30, a copy stamped 31 minutes ago is stale and
            // refetched, while one 29 minutes old is kept.
            if (theaterFromDb == null || theaterFromDb.FormattedTimestamp <= System.DateTime.Now.AddMinutes(-GeneralConstants.MinutesMovieDetail))
            {
                IsUpdating = false;
                if (AppController.Instance.InternetStatus)
                {
                    IsUpdating = true;

                    await Task.Run(() =>
                    {
                        // .Result blocks this pool thread until the service call completes, which
                        // keeps the UI thread free.
                        var result = _mitemexServiceAccess.GetTheaterDetailInfo(Theater.TheaterId).Result;

                        TheaterVO tempTheater = TheaterFactory.FormatFullTheater(result);
                        if (tempTheater != null)
                        {

                            tempTheater.SetScreenIcons(_generalRepository);
                            // Saved so that later opens can use the cached copy.
                            _theaterRepository.SaveOrReplaceTheater(tempTheater);
                            Theater = tempTheater;
                        }
                    });
                }
            }

            // Cleared on every path, including the offline and fresh-cache cases.
            IsUpdating = false;
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                if (TheaterDetailsUpdatedEvent != null && canUpdateData)
                {
                    TheaterDetailsUpdatedEvent(Theater);
                }
            });
        }
        #endregion
    }
}
