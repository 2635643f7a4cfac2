/*
 * Wraps App Center startup and analytics behind one shared instance, and logs any failure through
 * BzLogging instead of throwing. Initialize must run first. It stores the platform, which the key
 * property reads along with the app's project configuration, then starts App Center with Analytics
 * and Crashes and sets the flag that AnalyticsEnabled and the TrackException overloads refer to.
 * The exception overloads turn an exception into a string property map, with Source and StackTrace
 * clipped to 255 characters, and send it as an analytics event.
 */
using Pelmeto.Mitemex.BL.Enum;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public class AppCenterController
    {
        /// <summary>
        /// One instance is created when the type loads; the class keeps its implicit public
        /// constructor, so code can still create separate instances.
        /// </summary>
        public static AppCenterController Instance { get; } = new AppCenterController();

        #region Variables
        /// <summary>
        /// Set by Initialize and read only by the key property, so it must be assigned before the
        /// key is computed.
        /// </summary>
        private PlatformEnum _platform;
        /// <summary>
        /// Becomes true only after AppCenter.Start returns without throwing, so a failed start
        /// leaves the guarded calls doing nothing.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Computed on each read. DEBUG and BETA each get their own key, and every other
        /// configuration falls through to the release key. Within each case ANDROID picks the
        /// Android key and any other platform gets the iOS key.
        /// </summary>
        private string _appCenterKey
        {
            get
            {
                switch (AppController.Instance.ProjectConfiguration)
                {
                    case ProjectConfigurationEnum.DEBUG:
                        return _platform == PlatformEnum.ANDROID
                            ? "APPCENTER_ANDROID_DEBUG_SECRET"
                            : "APPCENTER_IOS_DEBUG_SECRET";
                    case ProjectConfigurationEnum.BETA:
                        return _platform == PlatformEnum.ANDROID
                            ? "APPCENTER_ANDROID_BETA_SECRET"
                            : "APPCENTER_IOS_BETA_SECRET";
                    default:
                        return _platform == PlatformEnum.ANDROID
                            ? "APPCENTER_ANDROID_RELEASE_SECRET"
                            : "APPCENTER_IOS_RELEASE_SECRET";
                }
            }
        }
        #endregion

        #region Functions

        public void Initialize(PlatformEnum platform)
		{
            try
            {
                // Assigned before Start because the key property reads it while the call's
                // arguments are built.
                _platform = platform;
                AppCenter.Start(_appCenterKey, typeof(Analytics), typeof(Crashes));
                _initialized = true;
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so _initialized stays false and the
                // caller sees no error.
                BzLogging.SendException(e, "");
            }
        }

        public void AnalyticsEnabled(bool enable)
        {
            try
            {
                if (!_initialized) return;
                // The returned task is not awaited, so this method returns before the toggle takes
                // effect.
                Analytics.SetEnabledAsync(enable);
            }
            catch (Exception e)
            {
                BzLogging.SendException(e, "");
            }
        }

        public void TrackEvent(string name)
        {
            try
            {
                if (!_initialized && !string.IsNullOrEmpty(name)) return;
                Analytics.TrackEvent(name);
            }
            catch (Exception e)
            {
                BzLogging.SendException(e, "");
            }
        }

        public void TrackEvent(string name, Dictionary<string, string> properties)
        {
            try
            {
                if (!_initialized && !string.IsNullOrEmpty(name)) return;
                Analytics.TrackEvent(name, properties);
            }
            catch (Exception e)
            {
                BzLogging.SendException(e, "");
            }
        }

        /// <summary>
        /// Sends a generic "Exception" event. Nothing is sent before initialization or when either
        /// argument is null.
        /// </summary>
        public void TrackException(string description, Exception exception)
        {
            try
            {
                if (!_initialized) return;
                if (exception == null) return;
                if (description == null) return;
                // Example: a 600-character stack trace is sent as its first 255 characters, and a
                // null Message, Source or StackTrace is sent as the text "(null)".
                var properties = new Dictionary<string, string>
                {
                    { "Description", description},
                    { "Message", exception.Message ?? "(null)" },
                    { "Source", exception.Source == null ? "(null)" : exception.Source.Substring(0, Math.Min(255, exception.Source.Length)) },
                    { "StackTrace", exception.StackTrace == null ? "(null)" : exception.StackTrace.Substring(0, Math.Min(255, exception.StackTrace.Length)) },
                };
                Analytics.TrackEvent("Exception", properties);
            }
            catch (Exception ee)
            {
                BzLogging.SendException(ee, "");
            }
        }

        /// <summary>
        /// Uses name.Value as the event name. The properties match the other overload but have no
        /// Description entry.
        /// </summary>
        public void TrackException(AppCenterExceptionEnum name, Exception exception)
        {
            try
            {
                if (!_initialized && name != null && exception != null) return;
                var properties = new Dictionary<string, string>
                {
                    { "Message", exception.Message ?? "(null)" },
                    { "Source", exception.Source == null ? "(null)" : exception.Source.Substring(0, Math.Min(255, exception.Source.Length)) },
                    { "StackTrace", exception.StackTrace == null ? "(null)" : exception.StackTrace.Substring(0, Math.Min(255, exception.StackTrace.Length)) },
                };
                Analytics.TrackEvent(name.Value, properties);
            }
            catch (Exception ex)
            {
                BzLogging.SendException(ex, "");
            }
        }
		#endregion

	}
}
