/*
 * Lists all stored theaters with favorites first and the rest by title, wraps them as collection
 * items for the view, and opens a TheaterDetailController for a tapped item. Tapping like on a
 * theater that isn't yet the favorite asks the app controller to show the change-theater dialog.
 * The list is read from the local repository when the controller is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.DAL.Repositories;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class TheaterOverviewController : BaseOverviewController, ILikeMitemexTheater
    {
        #region Private members
        TheaterRepository _theaterRepository;

        #endregion

        #region Constructor

        public TheaterOverviewController()
        {
            _theaterRepository = new TheaterRepository();
            collectAllData();
        }

        #endregion

        #region Public Properties

        public IList<TheaterVO> TheatersList { get; private set; }

        #endregion

        #region Inherited Properties

        public override string TopTitle => _appController.GetCopy("MY_KINE_MOVIETHEATERS").ToUpper();

        #endregion

        #region Public Methods
        public override void GoToDetail(BaseCollectionVO item)
        {
            TheaterDetailController theaterDetailController = new TheaterDetailController();
            // Loading starts before the view attaches; the detail controller reports its result
            // later through its own event.
            theaterDetailController.LoadDetailledInfo(item);
            onDetailControllerCreated(theaterDetailController); //view must attach to this controller
        }

        public void TapLikeMitemexTheater(TheaterVO theater)
        {
            // Matches the tapped theater to its collection item by TheaterId, casting each item to
            // TheaterCollectionVO.
            TheaterCollectionVO collTheater = BaseCollectionList.FirstOrDefault(x => (x as TheaterCollectionVO).Theater.TheaterId == theater.TheaterId) as TheaterCollectionVO; 
            if (!collTheater.IsFavorite)
            {
                _appController.DisplayChangeTheater(theater);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Unsubscribes the settings handler after the base cleanup has run.
            _userController.UserSettingsUpdatedEvent -= userSettingsUpdatedHandler;
        }

        #endregion

        #region Inherited methods
        protected override void collectAllData()
        {
            TheatersList = _theaterRepository.GetAllTheaters(true);

            //At the end order by is favorite theater and then by title
            TheatersList =
                TheatersList
                    .OrderByDescending(x => x.IsFavorite)
                    .ThenBy(x => x.Title)
                .ToList();

            // The factory receives the already sorted list.
            BaseCollectionList = TheaterFactory.FormatTheatersToCollectionVO(TheatersList);
            base.collectAllData();
        }
        #endregion
    }
}
