using System;

namespace Pelmeto.Mitemex.Utils
{
    public static class RateThisAppHelper
    {
        public static int DaysInBetween { get; set; }
        public static int MaxRequestsAmount { get; set; }
        public static int TriggersToLaunchRateThisApp { get; set; }

        /// <summary>
        /// Counts one trigger. The prompt is due once enough triggers are counted, fewer than the
        /// maximum requests were made and the last prompt is at least DaysInBetween days ago;
        /// then the request is counted and the triggers start again.
        /// </summary>
        public static bool CanRateThisApp(DateTime lastPromptDate, int lastAttempt, int triggers, out int newLastAttempt, out int newTriggers)
        {
            newLastAttempt = lastAttempt;
            newTriggers = triggers + 1;
            if (newTriggers < TriggersToLaunchRateThisApp || lastAttempt >= MaxRequestsAmount || (DateTime.Now - lastPromptDate).TotalDays < DaysInBetween)
                return false;
            newLastAttempt = lastAttempt + 1;
            newTriggers = 0;
            return true;
        }
    }
}
