/*
 * Base for analytics senders that report screen views, button clicks and poster scans to App
 * Center Analytics, tagging each event with the current login id. The constructor subscribes to
 * the user controller's settings-updated event, and that handler keeps _loginId in step with the
 * login state. Subclasses supply Initialize and read AnalyticsCode through its protected getter.
 */
using Android.Content;
using Android.OS;
using Android.Text.Format;
using Pelmeto.Mitemex.BL.Controllers;
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.Managers
{
    public abstract class AnalyticsManager
    {
        public string AnalyticsCode { protected get; set; }

        public abstract void Initialize();
        
        /// <summary>
        /// Stays empty until a settings update arrives while the user is logged in, so events sent
        /// before that carry an empty LoginID.
        /// </summary>
        protected string _loginId = "";
        
        public AnalyticsManager()
        {
            UserController.Instance.UserSettingsUpdatedEvent += userStatusUpdated;
        }

        public virtual void RegisterPageView(object context, string screenName)
        {
            Analytics.TrackEvent("ScreenView", new Dictionary<string, string>
            {
                    { "ScreenName", screenName },
                    { "LoginID" , _loginId }
            });
        }

        public virtual void RegisterButtonClick(object context, string buttonName)
        {
            Analytics.TrackEvent("ButtonClick", new Dictionary<string, string>
            {
                    { "ButtonName", buttonName },
                    { "LoginID" , _loginId }
            });
        }

        public virtual void RegisterPosterScan(object context, string movieName, string movieId)
        {
            Analytics.TrackEvent("PosterScan", new Dictionary<string, string>
            {
                    { "MovieName", movieName },
                    { "MovieId", movieId },
                    { "LoginID" , _loginId }
            });
        }

        #region Eventers

        /// <summary>
        /// The update kind is not checked: any settings update re-reads the login state, storing
        /// UId when logged in and an empty string otherwise.
        /// </summary>
        private void userStatusUpdated(UserSettingsUpdateSubFilterEnum subfilterEnumVal)
        {
            if (UserController.Instance.IsLoggedIn)
            {
                _loginId = UserController.Instance.UId;
                return;
            }
            _loginId = "";
        }

        #endregion
    }
}
