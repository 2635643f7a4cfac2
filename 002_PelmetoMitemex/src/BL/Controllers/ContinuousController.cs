/*
 * Keeps local copies of the ticket matrix, user notifications and alerts fresh by running
 * System.Timers timers that each queue a background fetch when they fire. Each Start method builds
 * its timer on first use, runs the handler once right away so data arrives without waiting a full
 * interval, then enables the timer. Each Stop method disables, disposes and clears its timer, so
 * the next Start begins afresh. Handlers check the shared internet and login state before queuing
 * work, and hand results to AppController for storage, badge updates and alerts.
 */
using System;
using System.Threading.Tasks;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.SAL;
using System.Linq;
using System.Timers;

namespace Pelmeto.Mitemex.BL.Controllers
{
    /// <summary>
    /// Continuously fetch the ticket matrix, alerts and user notifications.
    /// </summary>
    public class ContinuousController
    {
        
        /// <summary>
        /// Created once when the type initialises; Instance hands out this object, so timers
        /// started in one place can be stopped from another.
        /// </summary>
        private static readonly ContinuousController _instance = new ContinuousController();

        /// <summary>
        /// Each timer field is null until its Start method runs, and its Stop method resets it to
        /// null; the null check in Start relies on this.
        /// </summary>
        private Timer _ticketMatrixTimer;
        private Timer _notificationTimer;

        private Timer _alertTimer;

        private Timer _userInfoTimer;

        /// <summary>
        /// Created lazily on the first successful notification fetch and reused afterwards.
        /// </summary>
        private UserRepository _userRepo = null;

        /// <summary>
        /// Notification calls use this field; the ticket and user handlers call
        /// MitemexServiceAccess.Instance directly.
        /// </summary>
        private readonly MitemexServiceAccess _mitemexServiceAccess = null;

      	public ContinuousController()
        {
            _mitemexServiceAccess = MitemexServiceAccess.Instance;
        }

        public static ContinuousController Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Interval is in milliseconds: the default 900000 is 15 × 60 × 1000, so the matrix
        /// refreshes every 15 minutes. If the timer already exists, a call only re-enables it and
        /// any new interval is ignored.
        /// </summary>
        public void StartCollectTicketsMatrix(double interval = 900000.0)
        {
            if (_ticketMatrixTimer == null)
            {
                _ticketMatrixTimer = new Timer();
                _ticketMatrixTimer.Interval = interval;  //every 15 minutes
                _ticketMatrixTimer.Elapsed += ticketMatrixTimerElapsedHandler;
                // Fires one fetch immediately. EventArgs.Empty is not an ElapsedEventArgs, so the
                // handler receives null for e; it does not read e.
                ticketMatrixTimerElapsedHandler(_ticketMatrixTimer, EventArgs.Empty as ElapsedEventArgs);
            }
            _ticketMatrixTimer.Enabled = true;
        }


        /// <summary>
        /// Disposing and nulling the timer means a later Start creates a new one and fetches
        /// straight away.
        /// </summary>
        public void StopCollectTicketsMatrix()
        {
            if (_ticketMatrixTimer != null)
            {
                _ticketMatrixTimer.Enabled = false;
                _ticketMatrixTimer.Dispose();
                _ticketMatrixTimer = null;
            }
        }

        /// <summary>
        /// The default 600000 ms is 10 minutes; as with the ticket matrix, a second call with an
        /// existing timer only re-enables it.
        /// </summary>
        public void StartNotificationCollection(double interval = 600000.0)
		{
            if (_notificationTimer == null)
            {
                _notificationTimer = new Timer();
                _notificationTimer.Interval = interval;
                _notificationTimer.Elapsed += NotificationTimerElapsedHandler;
                NotificationTimerElapsedHandler(_notificationTimer, EventArgs.Empty as ElapsedEventArgs);
            }
            _notificationTimer.Enabled = true;
        }

        public void StopNotificationCollection()
		{
            if (_notificationTimer != null)
            {
                _notificationTimer.Enabled = false;
                _notificationTimer.Dispose();
                _notificationTimer = null;         
            }            
        }

        /// <summary>
        /// The default 300000 ms is 5 minutes.
        /// </summary>
        public void StartAlertCollection(double interval = 300000.0)
        {
            if (_alertTimer == null)
            {
                _alertTimer = new Timer();
                _alertTimer.Interval = interval;
                _alertTimer.Elapsed += alertTimerElapsedHandler;
                alertTimerElapsedHandler(_notificationTimer, EventArgs.Empty as ElapsedEventArgs);
            }
            _alertTimer.Enabled = true;
        }

        public void StopAlertCollection()
        {
            if (_alertTimer != null)
            {
                _alertTimer.Enabled = false;
                _alertTimer.Dispose();
                _alertTimer = null;
            }
        }
      
        public void StartUserCollection(double interval = 6000.0)
        {
          
        }

        public void StopUserCollection()
        {
          
        }


        /// <summary>
        /// Public, so a fetch can also be triggered outside the timer. Login and internet are
        /// checked before queuing, so nothing runs while offline or logged out.
        /// </summary>
        public void NotificationTimerElapsedHandler(object sender, ElapsedEventArgs e)
        {
            if (UserController.Instance.IsLoggedIn && AppController.Instance.InternetStatus)
            {
                //GetAllNotifications 
                Task.Run(() =>
                {
                    // .Result blocks the pool thread until the service call completes; because
                    // this runs inside Task.Run, the timer and UI threads are not held.
                    var json = _mitemexServiceAccess.GetUserNotifications().Result;

                    // An empty reply or one beginning with "error" counts as a failure and leaves
                    // the stored notifications untouched. Login is checked again because the user
                    // may have logged out while the request ran.
                    if (!string.IsNullOrEmpty(json) && !json.StartsWith("error")
                        && UserController.Instance.IsLoggedIn)
                    {
                        int newMsgNb;
                        var notifications = UserFactory.FormatUserNotifications(json, out newMsgNb);
                        if (_userRepo == null)
                        {
                            _userRepo = new UserRepository();
                        }
                        _userRepo.StoreAllNotifications(notifications);

                        // The unseen count comes from the parser's out value and is saved as a
                        // system value; the same number sets the badge on tab index 4.
                        AppController.Instance.SaveSystemValue("NotificationsUnSeen", newMsgNb.ToString());

                        AppController.Instance.UpdateTabBarBadgeNr(4, newMsgNb);
                    }
                });
            }
        }

        /// <summary>
        /// A reply containing "User is not logged in." while the app still counts the user as
        /// logged in is logged and triggers ResetUrlsAfter406.
        /// </summary>
        public void UserTimerElapsedHandler(object sender, ElapsedEventArgs e)
        {
            if (UserController.Instance.IsLoggedIn && AppController.Instance.InternetStatus)
            {
                Task.Run(() =>
                {
                    var userInfo = MitemexServiceAccess.Instance.GetUserInfo().Result;
                    if (!userInfo.StartsWith("error")
                        && UserController.Instance.IsLoggedIn)
                    {
                        UserController.Instance.ProcessUserDetailedInfo(userInfo, true);
                    }
                    else
                    {
                        if (userInfo.Contains("User is not logged in.") && UserController.Instance.IsLoggedIn)
                        {
                            System.BzLogging.Log("error on userinfo", "DEBUG", false, false);
                            AppController.Instance.ResetUrlsAfter406();
                        }
                    }
                });
            }
        }


        /// <summary>
        /// Only internet status gates this fetch, so the ticket matrix refreshes whether or not a
        /// user is logged in.
        /// </summary>
        void ticketMatrixTimerElapsedHandler(object sender, ElapsedEventArgs e)
        {
            if (AppController.Instance.InternetStatus)
            {
                //GetAllTicketMatrices
                Task.Run(() =>
                {
                    string ticketMatrixJson = MitemexServiceAccess.Instance.GetTicketMatrix().Result;
                    if (!string.IsNullOrEmpty(ticketMatrixJson) && !ticketMatrixJson.StartsWith("error"))
                    {
                        //Store it
                        AppController.Instance.SaveSystemValue("MitemexTicketMatrix", ticketMatrixJson);
                        // Saves the fetch time as a 14-digit local timestamp (year, month, day,
                        // hour, minute, second) beside the JSON, so readers can tell how old the
                        // stored matrix is.
                        AppController.Instance.SaveSystemValue("MitemexTicketMatrixTimestamp", DateTime.Now.ToString("yyyyMMddHHmmss"));
                    }
                });
            }
        }

        /// <summary>
        /// Alert fetching is left entirely to AppController.UpdateAlerts; this handler adds only
        /// the internet check and moves the call off the timer thread.
        /// </summary>
        void alertTimerElapsedHandler(object sender, ElapsedEventArgs e)
        {
            if (AppController.Instance.InternetStatus)
            {
                Task.Run(() =>
                {
                    AppController.Instance.UpdateAlerts();
                });
            }

        }

    }
}
