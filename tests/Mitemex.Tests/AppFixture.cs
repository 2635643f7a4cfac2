using System;
using System.IO;
using System.Threading;
using Android.Content;
using Android.OS;
using Microsoft.AspNetCore.Builder;
using Mitemex.StubServer;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mitemex.Tests
{
    /// <summary>
    /// One app per test run, as on a phone: a fresh app-data folder, the application context,
    /// and the stand-in server on the app's server address.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public WebApplication Server { get; }
        public string AppData { get; }

        public AppFixture()
        {
            AppData = Path.Combine(Path.GetTempPath(), "mitemex-tests-" + Guid.NewGuid().ToString("N"));
            Context.AppDataFolder = AppData;
            Android.App.Application.Context = new Android.App.Application();
            Looper.PrepareMainLooper();
            Server = StubServerApp.Build(Pelmeto.Mitemex.Utils.Constants.GeneralConstants.ServerUrl.TrimEnd('/'));
            Server.StartAsync().Wait();
        }

        static bool _started;
        public static bool AllSyncedRaised { get; private set; }

        /// <summary>
        /// The start-up as MainApplication.OnCreate calls it, once per run, waiting for the sync.
        /// </summary>
        public static void EnsureStarted()
        {
            if (_started)
                return;
            _started = true;
            var app = AppController.Instance;
            app.AllSyncedEvent += () => AllSyncedRaised = true;
            app.SetProjectConfiguration(ProjectConfigurationEnum.RELEASE);
            app.InitializeApp();
            RunMainQueueUntil(() => AllSyncedRaised);
        }

        /// <summary>
        /// Runs the main queue until the condition holds or the time is up.
        /// </summary>
        public static bool RunMainQueueUntil(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Looper.MainLooper.RunPending();
                Thread.Sleep(20);
            }
            return condition();
        }

        public void Dispose()
        {
            Server.StopAsync().Wait();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
