using System.Threading;
using System.Threading.Tasks;

namespace Pelmeto.Mitemex.Utils
{
    public static class CustomSynchronizationContext
    {
        /// <summary>
        /// The scheduler of the calling thread's context (the main thread's when called there),
        /// else the default one.
        /// </summary>
        public static TaskScheduler GetSynchronizationContext()
        {
            return SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Default;
        }
    }
}
