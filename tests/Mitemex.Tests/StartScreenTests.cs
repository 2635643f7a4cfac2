using Xunit;

namespace Mitemex.Tests
{
    public class StartScreenTests
    {
        /// <summary>
        /// As a user does it through the host: the first-run cards (country, theater, skip the
        /// login), the server's ad, then the main screen with the films now playing.
        /// </summary>
        [Fact]
        public void FirstRunCardsLeadThroughTheAdToTheMainScreenWithTheServersMovies()
        {
            using (var app = HostSession.FirstStart())
            {
                Assert.Contains("countrySelection", app.WaitFor("countrySelection"));
                foreach (var command in new[] { "pick countrySelection 1", "tap countryNextButton", "pick countrySelection 1", "tap countryNextButton", "tap loginSkip" })
                    app.Run(command);
                Assert.StartsWith("Activity_OpenX", app.WaitFor("Overlay_Button_CANCEL"));

                app.Run("tap Overlay_Button_CANCEL");
                string screen = app.WaitFor("Cold Harbour Line");
                Assert.StartsWith("Activity_Main", screen);
                foreach (var text in new[] { "FILMS", "SCAN", "TICKETS", "BIOSCOPEN", "MEER", "De Lantaarnhouder", "Paper Comets", "Cold Harbour Line" })
                    Assert.Contains(text, screen);
            }
        }
    }
}
