using System;
using System.IO;
using System.Threading;
using Android.StandIn;
using Pelmeto.Mitemex.BL.Controllers;
using Xunit;

// The tests of one class run one after another; the classes run side by side (each host is a process of its own).
[assembly: CollectionBehavior(MaxParallelThreads = 3)]

namespace Mitemex.Tests
{
    /// <summary>
    /// One app per test run, started as the host starts it on a fresh app-data folder, with the
    /// stand-in server on the app's server address.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public string AppData { get; }

        public AppFixture()
        {
            AppData = Path.Combine(Path.GetTempPath(), "mitemex-tests-" + Guid.NewGuid().ToString("N"));
            TestServer.EnsureStarted();
            Mitemex.Host.Program.Start(AppData);
            RunMainQueueUntil(() => AppController.Instance.IsSynced);
        }

        /// <summary>
        /// Runs the main queue until the condition holds or the time is up.
        /// </summary>
        public static bool RunMainQueueUntil(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
                StandInRuntime.RunFor(TimeSpan.FromMilliseconds(50));
            return condition();
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(null);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
