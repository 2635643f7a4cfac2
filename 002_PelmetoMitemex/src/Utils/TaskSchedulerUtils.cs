using System;
using System.Threading.Tasks;

namespace Pelmeto.Mitemex.Utils
{
    public static class TaskSchedulerUtils
    {
        /// <summary>
        /// A faulted task that nobody awaited is reported instead of ending the app.
        /// </summary>
        public static void InitializeUnobservedHandler()
        {
            TaskScheduler.UnobservedTaskException += (sender, e) =>
            {
                e.SetObserved();
                BzLogging.SendException(e.Exception, "Unobserved task exception");
            };
        }
    }
}
