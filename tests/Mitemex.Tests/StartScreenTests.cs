using Android.StandIn;
using Mitemex.Host;
using Pelmeto.Mitemex.Activities;
using Xunit;

namespace Mitemex.Tests
{
    [Collection("app")]
    public class StartScreenTests
    {
        static void Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                Program.Run(command);
                StandInRuntime.RunUntilIdle(System.TimeSpan.FromMilliseconds(400));
            }
        }

        /// <summary>
        /// As a user does it through the host: the first-run cards (country, theater, skip the
        /// login), the server's ad, then the main screen with the films now playing.
        /// </summary>
        [Fact]
        public void FirstRunCardsLeadThroughTheAdToTheMainScreenWithTheServersMovies()
        {
            Assert.Contains("countrySelection", Program.Run("screen"));
            Do("pick countrySelection 1", "tap countryNextButton", "pick countrySelection 1", "tap countryNextButton", "tap loginSkip");
            Assert.IsType<Activity_OpenX>(StandInRuntime.CurrentActivity);

            Do("tap Overlay_Button_CANCEL");
            AppFixture.RunMainQueueUntil(() => Program.Run("screen").Contains("Cold Harbour Line"));

            string screen = Program.Run("screen");
            Assert.IsType<global::Mitemex.Droid.Pelmeto.Mitemex.Activities.Activity_Main>(StandInRuntime.CurrentActivity);
            foreach (var text in new[] { "FILMS", "SCAN", "TICKETS", "BIOSCOPEN", "MEER", "The Lantern Keeper", "Paper Comets", "Cold Harbour Line" })
                Assert.Contains(text, screen);
        }
    }
}
