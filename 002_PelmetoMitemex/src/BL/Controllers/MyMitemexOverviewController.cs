/*
 * Builds the menu of account sections, one entry per MyMitemexListTypesEnum value, and routes taps
 * to web pages opened through FaqDetailController. Each entry is locked unless the user has full
 * access. Locked entries are dropped when the country limit applies, and tapping one opens the
 * login popup. Login and logout events from the user controller update a loader flag that the view
 * receives on the UI thread. After a login the list is rebuilt and the remembered locked entry is
 * opened automatically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Utils;
using Microsoft.AppCenter.Analytics;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class MyMitemexOverviewController : BaseOverviewController
    {
        public delegate void GoToMatchingMoviesDelegate(FilmEventOverviewController controller);
        public delegate void GoToTheatersDelegate(TheaterOverviewController controller);
        public delegate void LoggedInLoaderChangedDelegate(bool loaderState);

        public event GoToDetailDelegate GoToFAQEvent;
        public event GoToDetailDelegate GoToMyProfileEvent;
        public event GoToDetailDelegate GoToNotificationsEvent;
        public event GoToDetailDelegate GoToPreferencesEvent;
        public event GoToMatchingMoviesDelegate GoToMatchingMoviesEvent;
        public event GoToDetailDelegate GoToMyCardsEvent;
        public event GoToTheatersDelegate GoToTheatersEvent;
        public event GoToDetailDelegate GoToSettingsEvent;
        public event LoggedInLoaderChangedDelegate LoggedInLoaderChangedEvent;

        #region Private Members
        /// <summary>
        /// Holds the entry that was tapped while locked; collectAllData reopens it by Position once
        /// the login callback rebuilds the list.
        /// </summary>
        BaseCollectionVO _navigateAfterLoginItem;
        #endregion

        #region Constructor

        public MyMitemexOverviewController()
        {
            // The list is built once here; later rebuilds come from the login callback in
            // GoToDetail.
            collectAllData();

            _userController.UserLoggedInEvent += userLoggedInHandler;
            _userController.UserLoggedOutEvent += userLoggedOutHandler;
        }

        #endregion

        #region Public Properties

        public bool ShowLoggedInBanner => _userController.IsLoggedIn;

        /// <summary>
        /// Prefers the user name and falls back to the e-mail when the name is null or empty.
        /// </summary>
        public string LoggedInUserName
        {
            get
            {
                string userName = _userController.UserName;
                if(!string.IsNullOrEmpty(userName))
                {
                    return userName;
                }

                return _userController.UserEmail;
            }
        }

        public bool IsLoggedIn => _userController.IsLoggedIn;

        #endregion

        #region Inherited Properties

        public override string TopTitle => AppController.Instance.GetCopy("COPY_TITLE_MYMITEMEX").ToUpper();

        public bool DisplayLoginLoader { get; private set; }

        public int RightbarBadgeNr => 1;

        #endregion

        #region Public Methods
        public override void GoToDetail(BaseCollectionVO item)
        {
            // Cleared on every call, so a replay started by collectAllData can't start another
            // replay.
            _navigateAfterLoginItem = null;

            // Assumes every item is a MyMitemexOverviewCollectionVO.
            if (!(item as MyMitemexOverviewCollectionVO).IsLocked)
            {
                // The three web-backed sections each open FaqDetailController with their own URL;
                // other subtypes do nothing.
                _appController.UIThreadDispatcher.Invoke(() =>
                {
                    switch ((item as MyMitemexOverviewCollectionVO).SubType)
                    {
                        case MyMitemexListTypesEnum.PROFILE:
                            FaqDetailController profileController = new FaqDetailController(IdentityServer.ProfileUrl);
                            GoToFAQEvent?.Invoke(profileController);
                            break;

                        case MyMitemexListTypesEnum.MOVIES:
                            FaqDetailController moviesController = new FaqDetailController(IdentityServer.MoviesUrl);
                            GoToFAQEvent?.Invoke(moviesController);
                            break;

                        case MyMitemexListTypesEnum.WALLET:
                            FaqDetailController walletsController = new FaqDetailController(IdentityServer.WalletUrl);
                            GoToFAQEvent?.Invoke(walletsController);
                            break;
						
						default:
                            break;
                    }
                });
            }
            else
            {
                // Locked item: remember it in the login callback and rebuild the list, which opens
                // it; the callback runs once the signed-in user is loaded.
                _appController.ShowLoginPopup(() =>
                {
                    _navigateAfterLoginItem = item;
                    collectAllData();
                });
            }
        }

        public void ShowLoginPopup()
        {
            // Does nothing when the user is already signed in; no callback is supplied to the
            // popup.
            if(!IsLoggedIn)
            {
                _appController.ShowLoginPopup(null);
            }
        }

        public void CanGoToTicket()
        {
            // Only resets the pending flag; nothing else happens here.
            if (_appController.GoToMyTicketsPage)
            {
                _appController.GoToMyTicketsPage = false;
            }
        }

        public void Logout()
        {
            // Opens the logout web page first, then clears the local session with true passed to
            // Logout.
            if (IsLoggedIn)
            {
                FaqDetailController detailController = new FaqDetailController(IdentityServer.LogoutUrl);
                GoToFAQEvent?.Invoke(detailController);
                _userController.Logout(true);
            }

        }
        #endregion

        #region Inherited methods
        protected override void collectAllData()
        {
            IList<BaseCollectionVO> items = new List<BaseCollectionVO>();

            // Iterates every enum value, so each new value adds a menu entry whose title copy key
            // is MY_KINE_ plus the value name, for example MY_KINE_PROFILE.
            foreach (int enumVal in System.Enum.GetValues(typeof(MyMitemexListTypesEnum)))
            {
                MyMitemexOverviewCollectionVO menuItem = new MyMitemexOverviewCollectionVO(
                    enumVal,
                    _appController.GetCopy("MY_KINE_" + ((MyMitemexListTypesEnum)enumVal).ToString()),
                    "http://www.pachd.com/free-images/nature-images/winter-14.jpg",
                    (MyMitemexListTypesEnum)enumVal,
                    0,
                    false
                );

                menuItem.IsLocked = checkIsLocked(menuItem.SubType);

                // An entry is hidden only when the country limit is on and the entry is locked;
                // otherwise it is added whether locked or not.
                if (!(_appController.LimitForCountry && menuItem.IsLocked))
                {
                    menuItem.BadgeNr = getBadgeNumber(menuItem.SubType);

                    items.Add(menuItem);
                }
            }

            BaseCollectionList = items;
            base.collectAllData();

            if(_navigateAfterLoginItem != null)
            {
                // Finds the rebuilt entry with the same Position, so the replay sees that entry's
                // updated IsLocked value.
                GoToDetail(BaseCollectionList.FirstOrDefault(x => x.Position == _navigateAfterLoginItem.Position));
            }
        }

        protected override void userSettingsUpdatedHandler(UserSettingsUpdateSubFilterEnum subfilterEnumVal)
        {
            base.userSettingsUpdatedHandler(subfilterEnumVal);

            // Any settings update hides the loader, and the view is told on the UI thread.
            DisplayLoginLoader = false;
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                if(LoggedInLoaderChangedEvent != null)
                {
                    LoggedInLoaderChangedEvent(DisplayLoginLoader);
                }
            });
        }
        #endregion

        #region Private methods
       
        /// <summary>
        /// The lock depends only on the user state: every entry is unlocked for FULL_ACCESS and
        /// locked otherwise.
        /// </summary>
        private bool checkIsLocked(MyMitemexListTypesEnum enumVal)
        {
            if(_userController.UserState == UserStateEnum.FULL_ACCESS)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns 0 for every subtype, since the switch has only a default branch.
        /// </summary>
        private int getBadgeNumber(MyMitemexListTypesEnum enumVal)
        {
            switch(enumVal)
            {
                default:
                    return 0;
            }
        }

        private void userLoggedInHandler(LoginStateEnum enumVal)
        {
            // The loader shows when a login event arrives while the user state is still
            // NOT_LOGGED_IN; a later settings update hides it.
            DisplayLoginLoader = _userController.UserState == UserStateEnum.NOT_LOGGED_IN;
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                if (LoggedInLoaderChangedEvent != null)
                {
                    LoggedInLoaderChangedEvent(DisplayLoginLoader);
                }
            });
        }

        private void userLoggedOutHandler()
        {
            // A logout always hides the loader.
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                LoggedInLoaderChangedEvent?.Invoke(false);
            });
        }
        #endregion
    }
}
