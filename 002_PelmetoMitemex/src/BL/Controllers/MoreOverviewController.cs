/*
 * Builds the "More" menu list and turns taps on its entries into navigation events, while it
 * tracks the device position to find a nearby theater. The constructor starts a
 * location-permission request and geolocator listening, then builds the list at once. Each later
 * position change looks up the closest theater, stores it in _closestTheater and rebuilds the
 * list. The rebuilt list gains a problem-report entry only when that theater has in-theater alerts
 * enabled. A tap on a locked entry goes through the login popup, and the popup's callback records
 * the tapped item so the next rebuild reopens it. Theater coordinates come from the list entry,
 * then a cached or downloaded detail record, then address geocoding, in that order.
 */
using System;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using System.Threading.Tasks;
using Pelmeto.Mitemex.BL.VO.More;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.Geolocator;
using System.Linq;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.DAL.Repositories;
using Plugin.Geolocator.Abstractions;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class MoreOverviewController : BaseOverviewController
    {
        public event GoToMyMitemexDelegate GoToMyMitemexEvent;
        public event GoToProblemReportDelegate GoToProblemReportEvent;
        public event GoToDetailDelegate GoToSettingsEvent;
        public event GoToDetailDelegate GoToFAQEvent;
        public event GoToDetailDelegate GoToTermsEvent;
        /// <summary>
        /// Raised by setLoading: true before each position-driven theater lookup and false after
        /// it, including when the lookup fails.
        /// </summary>
        public event Action<bool> UpdateLoadingStatusEvent;

        private TheaterRepository _theaterRepository = new TheaterRepository();
        private GeneralRepository _generalRepository = new GeneralRepository();
        private Geo _geoHelper = new Geo();

        /// <summary>
        /// The entry tapped while locked, set by the login callback. GoToDetail clears it first
        /// thing, so the reopen in collectAllData happens only once per login.
        /// </summary>
        private BaseCollectionVO _navigateAfterLoginItem = null;

        /// <summary>
        /// Stays null until a position update finds a theater within MAX_DISTANCE. It controls
        /// whether the problem-report entry appears and is handed to ProblemReportController.
        /// </summary>
        private TheaterVO _closestTheater = null;

        public MoreOverviewController() : base()
        {
            // The returned task is not awaited, so the list below is built while the permission
            // request is still pending and has no problem-report entry yet.
            this.fetchPositionAfterPermissions();
            collectAllData();
        }

        #region Properties
        public override string TopTitle
        {
            get
            {
                return AppController.Instance.GetCopy("COPY_TITLE_MORE").ToUpper();
            }
        }

        public bool IsLoading { get; set; }

        #endregion

        #region Events

        public delegate void GoToMyMitemexDelegate();
        public delegate void GoToProblemReportDelegate(ProblemReportController problemReportController);
        #endregion

        #region Functions
        public override void GoToDetail(BaseCollectionVO item)
        {
            // Cleared before anything else, so a reopen started by collectAllData cannot repeat on
            // later rebuilds.
            _navigateAfterLoginItem = null;

            var moreItem = item as MoreOverviewCollectionVO;
            if (moreItem == null)
            {
                return;
            }

            // Locked items open the login popup instead; the callback, run once the signed-in user
            // is loaded, remembers the item and rebuilds the list, which reopens it.
            if (moreItem.IsLocked)
            {
                _appController.ShowLoginPopup(() =>
                {
                    _navigateAfterLoginItem = item;
                    collectAllData();
                });
                return;
            }

            // The chosen event is raised through the UI thread dispatcher, so subscribers run on
            // the UI thread even when a position callback led here.
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                switch (moreItem.SubType)
                {
                    case MoreListTypesEnum.MY_MITEMEX:
                        GoToMyMitemexEvent?.Invoke();
                        break;
                    case MoreListTypesEnum.PROBLEM_REPORT:
                        // Built with the theater known at the moment of the tap; later position
                        // changes do not update this controller.
                        ProblemReportController problemReportController = new ProblemReportController(_closestTheater);
                        GoToProblemReportEvent?.Invoke(problemReportController);
                        break;
                    case MoreListTypesEnum.SETTINGS:
                        AppSettingsController appSettingsController = new AppSettingsController();
                        GoToSettingsEvent?.Invoke(appSettingsController);
                        break;
                    case MoreListTypesEnum.FAQ:
                        FaqDetailController faqDetailController = new FaqDetailController();
                        GoToFAQEvent?.Invoke(faqDetailController);
                        break;
                    case MoreListTypesEnum.TERMS:
                        TermsDetailController termsDetailController = new TermsDetailController();
                        GoToTermsEvent?.Invoke(termsDetailController);
                        break;
                    default:
                        break;
                }
            });
        }

        protected override void collectAllData()
        {
            // Each entry gets its enum value cast to int as its first argument. The list is then
            // sorted by Position, and Position is also the key used to find a remembered entry
            // again after a rebuild.
            List<BaseCollectionVO> list = new List<BaseCollectionVO>()
            {
                new MoreOverviewCollectionVO((int)MoreListTypesEnum.SETTINGS, _appController.GetCopy("MY_KINE_SETTINGS"), "", MoreListTypesEnum.SETTINGS, 0),
                new MoreOverviewCollectionVO((int)MoreListTypesEnum.FAQ, _appController.GetCopy("MY_KINE_FAQ"), "", MoreListTypesEnum.FAQ, 0),
                new MoreOverviewCollectionVO((int)MoreListTypesEnum.TERMS, _appController.GetCopy("MY_KINE_TERMS"), "", MoreListTypesEnum.TERMS, 0),
            };

            // Switzerland gets no MY_MITEMEX entry.
            if (_appController.Country != CountryEnum.SWITZERLAND)
            {
                list.Add(new MoreOverviewCollectionVO((int)MoreListTypesEnum.MY_MITEMEX, _appController.GetCopy("MORE_MY_MITEMEX"), "", MoreListTypesEnum.MY_MITEMEX, 0));
            }

            if (_closestTheater != null && _closestTheater.InTheaterAlertEnabled)
            {
                MoreOverviewCollectionVO item = new MoreOverviewCollectionVO((int)MoreListTypesEnum.PROBLEM_REPORT, _appController.GetCopy("MORE_PROBLEM_REPORT"), "", MoreListTypesEnum.PROBLEM_REPORT, 0);
                // Locked unless the user has FULL_ACCESS, so any lesser state sends a tap on this
                // entry through the login popup.
                item.IsLocked = _userController.UserState != UserStateEnum.FULL_ACCESS;
                list.Add(item);
            }

            // Sorting by Position means the order of the Add calls above does not decide the
            // display order.
            this.BaseCollectionList = list.OrderBy(item => item.Position);

            // Called after the new list is assigned, so the base class works on the rebuilt list.
            base.collectAllData();

            if (_navigateAfterLoginItem != null)
            {
                // Matched by Position because the remembered object came from an earlier list. If
                // no entry matches, GoToDetail receives null and only clears the field.
                GoToDetail(BaseCollectionList.FirstOrDefault(x => x.Position == _navigateAfterLoginItem.Position));
            }
        }

        #region Location
        private async Task fetchPositionAfterPermissions()
        {
            // The permission result is ignored, so listening starts whether or not access was
            // granted.
            await CrossPermissions.Current.RequestPermissionsAsync(Permission.LocationWhenInUse);

            CrossGeolocator.Current.PositionChanged += positionChangedHandler;
            // Asks for updates no more often than every 20 seconds or every 100 metres of
            // movement.
            CrossGeolocator.Current.StartListeningAsync(TimeSpan.FromSeconds(20), 100);
        }

        private void setLoading(bool isLoading)
        {
            IsLoading = isLoading;
            this.UpdateLoadingStatusEvent?.Invoke(isLoading);
        }

        /// <summary>
        /// Exceptions from the lookup or the rebuild are only logged. The finally block always
        /// turns the loading flag back off.
        /// </summary>
        private async void positionChangedHandler(object sender, PositionEventArgs args)
        {
            setLoading(true);
            try
            {
                _closestTheater = await getClosestTheaterTo(args.Position);
                this.collectAllData();
            }
            catch (Exception e)
            {
                BzLogging.Log("PositionChangedHandler:" + e.Message, "DEBUG");
            }
            finally
            {
                setLoading(false);
            }
        }

        /// <summary>
        /// Updates each stored theater (which may mean network or geocoding calls, one after
        /// another) and keeps the one with the smallest distance. Example: with distances 3.2 and
        /// 7.5, the 3.2 theater wins, unless 3.2 exceeds MAX_DISTANCE, in which case the result is
        /// null. An empty list leaves the distance at double.MaxValue, which also returns null.
        /// </summary>
        private async Task<TheaterVO> getClosestTheaterTo(Position position)
        {

            var lstTheaters = _theaterRepository.GetAllTheaters(true);
            if (position == null)
            {
                return null;
            }

            TheaterVO closestTheater = null;
            double closestDistance = double.MaxValue;
            foreach (TheaterVO theater in lstTheaters)
            {
                TheaterVO updatedTheater = await updateTheaterDetails(theater, position);

                if (updatedTheater.Distance < closestDistance)
                {
                    closestTheater = updatedTheater;
                    closestDistance = updatedTheater.Distance;
                }
            }

            if (closestDistance > GeneralConstants.MAX_DISTANCE)
            {
                return null;
            }

            return closestTheater;
        }

        /// <summary>
        /// If the coordinates are still near zero after the detail reload, the address and city are
        /// geocoded and the first result is used. When geocoding fails or finds nothing, the
        /// coordinates stay at zero and the distance is measured from the 0,0 point.
        /// </summary>
        private async Task<TheaterVO> updateTheaterDetails(TheaterVO theater, Position currentPosition)
        {
            // Coordinates within 0.000001 of zero count as missing and trigger a reload.
            if (Math.Abs(theater.Latitude) < 0.000001
               || Math.Abs(theater.Longitude) < 0.000001)
            {
                theater = await loadTheaterDetail(theater);
            }

            if (Math.Abs(theater.Latitude) < 0.000001
                || Math.Abs(theater.Longitude) < 0.000001)
            {
                try
                {
                    var result = await CrossGeolocator.Current.GetPositionsForAddressAsync(theater.Address + ", " + theater.City);
                    var resultArray = result.ToList();
                    if (resultArray.Count() > 0)
                    {
                        theater.Latitude = resultArray[0].Latitude;
                        theater.Longitude = resultArray[0].Longitude;
                    }
                }
                catch (Exception e)
                {
                    BzLogging.Log("UpdateTheaterDetails:" + e.Message, "DEBUG");
                }
            }

            theater.Distance = _geoHelper.Distance(currentPosition.Latitude, currentPosition.Longitude, theater.Latitude, theater.Longitude, 'K');
            Console.WriteLine(string.Format("Distance {0}: {1}", theater.Address, theater.Distance));
            return theater;
        }

        /// <summary>
        /// Replaces the input with the stored copy when that copy parses. A fresh copy is then
        /// fetched if there is no stored copy, or the stored one is at least MinutesTheaterDetail
        /// minutes old, and the device is online. Example: with a limit of 60, a copy formatted 90
        /// minutes ago is fetched again. A fetch that fails to parse keeps whichever theater was
        /// already chosen.
        /// </summary>
        private async Task<TheaterVO> loadTheaterDetail(TheaterVO theater)
        {
            var storedTheater = _theaterRepository.GetTheaterMatchingId(theater.TheaterId, true);
            if (storedTheater != null)
            {
                var formattedTheater = TheaterFactory.FormatFullTheater(storedTheater.RawJsonData);
                if (formattedTheater != null)
                {
                    theater = formattedTheater;
                    theater.SetScreenIcons(_generalRepository);
                }
            }

            if ((storedTheater == null || storedTheater.FormattedTimestamp <= DateTime.Now.AddMinutes(-GeneralConstants.MinutesTheaterDetail))
                && AppController.Instance.InternetStatus)
            {
                await Task.Run(() =>
                {
                    // Blocks on .Result inside Task.Run, so the wait ties up a worker thread
                    // rather than the caller.
                    var result = MitemexServiceAccess.Instance.GetTheaterDetailInfo(theater.TheaterId).Result;
                    var formattedTheater = TheaterFactory.FormatFullTheater(result);
                    if (formattedTheater != null)
                    {
                        formattedTheater.SetScreenIcons(_generalRepository);
                        // Stored before it is returned, so the next lookup within the time limit
                        // uses this copy and skips the service.
                        _theaterRepository.SaveOrReplaceTheater(formattedTheater);
                        theater = formattedTheater;
                    }
                });
            }

            return theater;
        }
        #endregion

        #endregion

    }
}
