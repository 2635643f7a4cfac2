/*
 * Shows the user's notifications. Cached notifications are read from the local user repository,
 * sorted oldest first and passed to listeners on the UI thread. A reload fetches fresh
 * notifications from the service, stores them and then re-reads the cache. Marking a message seen
 * or read updates the local record first and then tells the service, both on background tasks.
 * Opening a notification also raises a navigation event carrying a new movie-detail or top-5
 * controller, chosen by what the notification refers to. IsUpdating links loading and reloading,
 * so only one reload runs at a time.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.SAL;
using System.Threading.Tasks;
using System.Linq;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class NotificationsDetailController : BaseDetailController, IGotoDetail, ICheckAsSeen
    {
        private UserRepository _userRepo;

        public delegate void DetailedInfoUpdatedDelegate(IList<NotificationVO> notifications);

        public event DetailedInfoUpdatedDelegate DetailedInfoUpdatedEvent;

        public delegate void GoToDetailDelegate(BaseDetailController controller);

        public event GoToDetailDelegate GoToSettingsEvent;

        public event GoToDetailDelegate GoToDetailEvent;

        public delegate void GoToMovieOverviewDelegate(SubFilterBaseController controller);

        public event GoToMovieOverviewDelegate GoToMatchingMoviesEvent;

        public IList<NotificationVO> Notifications { get; private set; }

        public NotificationsDetailController()
        {
            _userRepo = new UserRepository();

            // The cached list is published first so the view has content at once; the server
            // reload replaces it when it finishes.
            LoadDetailledInfo(null);
            ReloadNotifications();
        }

        public override IEnumerable<BaseMediaVO> MediaList
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public override string TopTitle
        {
            get
            {
                return _appController.GetCopy("MY_KINE_NOTIFICATIONS").ToUpper();
            }
        }

        /// <summary>
        /// baseObject is not used, and the list always comes from the repository. IsUpdating is
        /// cleared here, which is also how a reload started by ReloadNotifications is marked as
        /// finished.
        /// </summary>
        public override void LoadDetailledInfo(object baseObject)
        {
            IsUpdating = true;

            Notifications = _userRepo.GetAllUserNotifications().ToList();
            // Ascending CreatedDate puts the oldest notification first.
            Notifications = Notifications.OrderBy(x => x.CreatedDate).ToList();

            IsUpdating = false;
            // Listeners are raised through the UI dispatcher because ReloadNotifications also
            // calls this method from its background task.
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                if (DetailedInfoUpdatedEvent != null)
                {
                    DetailedInfoUpdatedEvent.Invoke(Notifications);
                }
            });
        }

        public void ReloadNotifications()
        {
            // Skipped while logged out or while a load is already in progress, so repeated calls
            // do not start overlapping requests.
            if (UserController.Instance.IsLoggedIn && !IsUpdating)
            {
                IsUpdating = true;

                //GetAllNotifications
                Task.Run(() =>
                {
                    if (AppController.Instance.InternetStatus)
                    {
                        var json = _mitemexServiceAccess.GetUserNotifications().Result;

                        if (!string.IsNullOrEmpty(json) && !json.StartsWith("error"))
                        {
                            int newMsgNb;
                            var notifications = UserFactory.FormatUserNotifications(json, out newMsgNb);
                            if (_userRepo == null)
                            {
                                _userRepo = new UserRepository();
                            }
                            _userRepo.StoreAllNotifications(notifications);

                            _appController.SaveSystemValue("NotificationsUnSeen", newMsgNb.ToString());

                            _appController.UpdateTabBarBadgeNr(4, newMsgNb);
                        }
                    }

                    // Runs even when offline or when the fetch fails, so the view refreshes from
                    // the cache and IsUpdating is reset either way.
                    LoadDetailledInfo(null);
                });
            }
        }

        /// <summary>
        /// Reports every notification in the current list to the service as read, one call after
        /// another, and logs each reply. It then reloads so the stored statuses match the server.
        /// </summary>
        public async void RemoveAllMessages()
        {
            await Task.Run(() =>
            {
                foreach (var msg in Notifications)
                {
                    var result = _mitemexServiceAccess.ReadNotification(msg.NotificationId).Result;
                    System.BzLogging.Log(result, "DEBUG", false, false);
                }
            });

            ReloadNotifications();
        }

        public void CheckMessageIsSeen(BaseCollectionVO item)
        {
            NotificationVO voObject = item as NotificationVO;
            // Only UNREAD moves to SEEN; notifications already SEEN or READ are left alone, so
            // repeated visibility checks send no extra calls.
            if (voObject.Status == MessageNotificationStatusEnum.UNREAD)
            {
                Task.Run(() =>
                {
                    voObject.SeenDate = DateTime.Now;
                    voObject.Status = MessageNotificationStatusEnum.SEEN;
                    // The local record is saved before the service call, so the cached status
                    // changes even if the call fails.
                    _userRepo.StoreNotification(voObject);

                    var result = _mitemexServiceAccess.ReadNotification(voObject.NotificationId).Result;
                });

            }
        }

        public void NavigateToNotificationSettings()
        {
            if (GoToSettingsEvent != null)
                GoToSettingsEvent.Invoke(new AppSettingsController(true));
        }

        public void GoToDetail(BaseCollectionVO item)
        {
            NotificationVO voObject = item as NotificationVO;

            // Anything not yet READ, including SEEN, is promoted to READ with a read date; the
            // navigation below happens whatever the status was.
            if (voObject != null && voObject.Status != MessageNotificationStatusEnum.READ)
            {
                Task.Run(() =>
                {
                    voObject.ReadDate = DateTime.Now;
                    voObject.Status = MessageNotificationStatusEnum.READ;
                    _userRepo.StoreNotification(voObject);

                    var result = _mitemexServiceAccess.ReadNotification(voObject.NotificationId).Result;
                });
            }

            if (voObject != null)
            {
                // MOVIE notifications open movie detail for ReferrerId, and TOP_5 notifications
                // open a film overview built from the notification itself; any other refer type
                // causes no navigation.
                if (voObject.NotificationReferType == NotificationReferTypeEnum.MOVIE)
                {
                    MovieDetailController movieDetailController = new MovieDetailController();
                    movieDetailController.LoadDetailledInfo(voObject.ReferrerId);
                    if (GoToDetailEvent != null)
                        GoToDetailEvent.Invoke(movieDetailController);
                }
                else if (voObject.NotificationReferType == NotificationReferTypeEnum.TOP_5)
                {
                    FilmEventOverviewController top5MovieController = new FilmEventOverviewController(item, false);
                    if (GoToMatchingMoviesEvent != null)
                    {
                        GoToMatchingMoviesEvent.Invoke(top5MovieController);
                    }
                }

            }
        }


    }
}
