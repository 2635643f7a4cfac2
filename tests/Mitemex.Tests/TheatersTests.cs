/*
 * Drives the theaters tab through a HostSession and reads its screen dump as text, one element per
 * line. Rows keeps the lines of theater titles and cuts each one from its first quote, so a row
 * compares as the quoted name. The tests check the favourite-first order, that a new favourite
 * re-sorts the list and survives a restart of the same session, and the detail page with its
 * programme button. The last test calls SetScreenIcons directly with a local ICollectTerms stub.
 */
using System.Collections.Generic;
using System.Linq;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Theater;
using Xunit;

namespace Mitemex.Tests
{
    public class TheatersTests
    {
        /// <summary>The theater rows of the shown list, top to bottom.</summary>
        static List<string> Rows(string screen) =>
            screen.Split('\n').Where(l => l.Contains("#Genres_Title")).Select(l => l.Substring(l.IndexOf('"'))).ToList();

        /// <summary>The theaters tab, once its list is there.</summary>
        static HostSession OnTheatersTab()
        {
            var app = HostSession.OnMainScreen();
            app.Run("pick android:tabhost 3");
            // Returns only once a theater title is on screen, so callers can read the list with
            // Screen().
            app.WaitFor("#Genres_Title");
            return app;
        }

        [Fact]
        public void TheTabListsTheTheatersWithTheFavouriteFirst()
        {
            using (var app = OnTheatersTab())
            {
                string screen = app.Screen();
                Assert.Contains("#TopTitle \"BIOSCOPEN\"", screen);
                // The first-run cards chose Gent; the others follow by name.
                Assert.Equal(new[] { "\"MITEMEX GENT\"", "\"MITEMEX HAARLEM\"", "\"MITEMEX LIÈGE\"", "\"MITEMEX UTRECHT\"" }, Rows(screen));
            }
        }

        [Fact]
        public void ChoosingAnotherFavouriteReSortsTheListAndASecondStartKeepsIt()
        {
            using (var app = OnTheatersTab())
            {
                // @4 is the heart of the fourth row, Utrecht, which comes last by name; the
                // overlay names the theater before the choice is confirmed.
                app.Run("tap Img_Like@4");
                Assert.Contains("#tv_overlay_image_movietitle \"MITEMEX UTRECHT\"", app.Screen());
                app.Run("tap tv_overlay_image_ok");
                var expected = new[] { "\"MITEMEX UTRECHT\"", "\"MITEMEX GENT\"", "\"MITEMEX HAARLEM\"", "\"MITEMEX LIÈGE\"" };
                string screen = app.Screen();
                // The re-sort can lag behind the overlay. The screen is polled up to 30 times with
                // 0.3 waits, about nine seconds, until Utrecht leads, and then the whole order is
                // checked.
                for (int i = 0; i < 30 && Rows(screen).FirstOrDefault() != expected[0]; i++)
                {
                    app.Run("wait 0.3");
                    screen = app.Screen();
                }
                Assert.Equal(expected, Rows(screen));

                // A restart shows the ad overlay again before the tabs, and the stored favourite
                // must keep Utrecht first.
                app.Restart();
                app.WaitFor("Overlay_Button_CANCEL");
                app.Run("tap Overlay_Button_CANCEL");
                app.Run("pick android:tabhost 3");
                Assert.Equal(expected, Rows(app.WaitFor("#Genres_Title")));
            }
        }

        [Fact]
        public void ARowShowsItsAddressPricesAndHallsOnTheFirstVisit()
        {
            using (var app = OnTheatersTab())
            {
                app.Run("tap Genres_Title@1");
                string screen = app.WaitFor("Ten visits");
                Assert.StartsWith("Activity_Movie_Detail", screen);
                foreach (var text in new[] { "#MovieTitle \"MITEMEX GENT\"", "#MovieSubtitle \"Lichtstraat 12\"", "\"9000 Gent\"",
                    "\"€ 12,50\"", "\"Child (under 12)\"", "#view_theater_detail_location_map_container",
                    "#TheaterRow_Information_Places \"320\"", "#TheaterRow_Information_Screensizes \"9 x 4\"" })
                    Assert.Contains(text, screen);
            }
        }

        [Fact]
        public void TheProgrammeButtonOpensTheTicketsTabOnThatTheater()
        {
            using (var app = OnTheatersTab())
            {
                // In the Gent, Haarlem, Liège, Utrecht order, row 3 is Liège, which the tickets
                // dropdown then shows.
                app.Run("tap Genres_Title@3");
                app.WaitFor("Student");
                app.Run("tap fragment_theater_detail_button");
                string screen = app.WaitFor("#Tickets_TitleBar");
                Assert.StartsWith("Activity_Main", screen);
                Assert.Contains("#Dropdown_Text2 \"LIÈGE\"", screen);
            }
        }

        sealed class Terms : ICollectTerms
        {
            /// <summary>
            /// Each id becomes a term named after its kind and id, and a null list gives no terms,
            /// so the expected icon shows which lookup was used.
            /// </summary>
            public IList<BaseTermsVO> GetAllFacilitiesMatchingIds(IList<int> ids) =>
                (ids ?? new List<int>()).Select(id => new BaseTermsVO(id, "", "facility-" + id)).ToList();
            public IList<BaseTermsVO> GetAllTechnologiesMatchingIds(IList<int> ids) =>
                (ids ?? new List<int>()).Select(id => new BaseTermsVO(id, "", "tech-" + id)).ToList();
        }

        [Fact]
        public void AHallsTechnologyIconsComeFromTheTechnologyTerms()
        {
            var theater = new TheaterVO { Screens = new List<TheaterScreenVO> { new TheaterScreenVO { RawTechnologies = new List<int> { 3 } } } };
            theater.SetScreenIcons(new Terms());
            Assert.Equal(new[] { "tech-3" }, theater.Screens[0].Icons);
        }
    }
}
