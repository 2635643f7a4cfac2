/*
 * Drives the tickets tab through a HostSession from a fresh main screen with Gent as favourite.
 * The favourite's dropdown label carries a " b", which moves to Liège once Liège is made
 * favourite. DatePosition pulls every dd/MM/yyyy date from the date items in screen order and
 * returns the index of the wanted day, or -1 when the list lacks it. The invariant culture keeps
 * "/" as the separator. The tests pick dates and theaters by dropdown position, tap the first
 * hour, and follow the purchase page, the warning for a theater that isn't the favourite, the pay
 * and cancel form actions and the empty day.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Mitemex.Tests
{
    /// <summary>
    /// The tickets tab through the host, signed out, on the first-run theater (Mitemex Gent) as favourite.
    /// Theater dropdown positions: 0 Gent, 1 Liège, 2 Utrecht, 3 Haarlem.
    /// </summary>
    public class TicketsTests
    {
        static HostSession OnTicketsTab()
        {
            var app = HostSession.OnMainScreen();
            app.Run("pick android:tabhost 2");
            // Waits for the first hour row, so every test starts with a filled list.
            app.WaitFor("movieDetail_tickets_text");
            return app;
        }

        /// <summary>The position of a day in the date dropdown (its items read "MONDAY, 14/12/2026").</summary>
        static int DatePosition(string screen, DateTime day) =>
            Regex.Matches(screen, "#itemText \"[^\"]*, (\\d\\d/\\d\\d/\\d{4})\"").Select(m => m.Groups[1].Value).ToList()
                .IndexOf(day.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));

        /// <summary>A later day of the list, so that its hours can still be bought whatever the time of day.</summary>
        static void PickALaterDay(HostSession app)
        {
            // Position 1 is the second day of the date dropdown.
            app.Run("pick Dropdown_DateTime_Spinner 1");
            app.WaitFor("movieDetail_tickets_text");
        }

        [Fact]
        public void TheTabListsTheFavouriteTheatersFilmsWithTheirHours()
        {
            using (var app = OnTicketsTab())
            {
                string screen = app.WaitFor("THE LANTERN KEEPER");
                // The favourite theater's label ends in " b", unlike the labels of the other
                // theaters.
                Assert.Contains("#Dropdown_Text2 \"GENT b\"", screen);
                foreach (var text in new[] { "COLD HARBOUR LINE", "PAPER COMETS", "THE LANTERN KEEPER", "DE LANTAARNHOUDER", "\"22:45\"", "\"13:30\"", "\"16:00\"", "\"17:15\"" })
                    Assert.Contains(text, screen);
            }
        }

        [Fact]
        public void AnotherDateAndAnotherTheaterChangeTheList()
        {
            using (var app = OnTicketsTab())
            {
                Assert.DoesNotContain("ORBIT OF SALT", app.Screen());
                // Orbit of Salt is absent on the first day and present four days on, at 20:00; its
                // position is read from the live dropdown, not assumed.
                app.Run("pick Dropdown_DateTime_Spinner " + DatePosition(app.Screen(), DateTime.Today.AddDays(4)));
                Assert.Contains("\"20:00\"", app.WaitFor("ORBIT OF SALT"));

                // @2 is the second spinner, the theater dropdown; position 1 is Liège, whose
                // version label VF / 2D marks that its list has loaded.
                app.Run("pick Dropdown_DateTime_Spinner@2 1");
                string screen = app.WaitFor("VF / 2D");
                Assert.Contains("#Dropdown_Text2 \"LIÈGE\"", screen);
                Assert.Contains("\"21:00\"", screen);
                Assert.DoesNotContain("COLD HARBOUR LINE", screen);
            }
        }

        [Fact]
        public void AnHourAtTheFavouriteTheaterOpensItsPurchasePage()
        {
            using (var app = OnTicketsTab())
            {
                // At the favourite no warning appears and the page opens directly; its URL carries
                // 1001- for Gent, where Liège's carries 1002-.
                app.Run("tap movieDetail_tickets_touchzone");
                string screen = app.WaitFor("\"Tickets\"");
                Assert.StartsWith("Activity_Tickets_WebView", screen);
                Assert.Contains("/nl/program/buy/1/1001-", screen);
            }
        }

        [Fact]
        public void AnHourAtAnotherTheaterWarnsAndKeepingMyTheaterBringsBackItsDays()
        {
            using (var app = OnTicketsTab())
            {
                var later = DateTime.Today.AddDays(12);   // Gent plays then; Haarlem's days end sooner
                Assert.True(DatePosition(app.Screen(), later) >= 0);
                // Switching to Haarlem rebuilds the date list without that day.
                app.Run("pick Dropdown_DateTime_Spinner@2 3");
                app.WaitFor("#Dropdown_Text2 \"HAARLEM\"");
                // A result of -1 from DatePosition means the day is not in the dropdown.
                Assert.Equal(-1, DatePosition(app.Screen(), later));

                app.Run("tap movieDetail_tickets_touchzone");
                string warning = app.WaitFor("aNotMyFavoriteTheater_Overlay_ButtonFurther");
                Assert.Contains("#aNotMyFavoriteTheater_Overlay_Title \"MITEMEX HAARLEM\"", warning);
                // Choosing my theater drops the warning and returns to Gent with its full date
                // list, not to a purchase page.
                app.Run("tap aNotMyFavoriteTheater_Overlay_ButtonChooseMyMitemex");
                string screen = app.WaitFor("COLD HARBOUR LINE");
                Assert.Contains("#Dropdown_Text2 \"GENT b\"", screen);
                Assert.DoesNotContain("aNotMyFavoriteTheater", screen);
                Assert.True(DatePosition(screen, later) >= 0);
            }
        }

        [Fact]
        public void MakingTheOtherTheaterMyFavouriteOrdersThereAndChangesTheFavourite()
        {
            using (var app = OnTicketsTab())
            {
                PickALaterDay(app);
                app.Run("pick Dropdown_DateTime_Spinner@2 1");
                app.WaitFor("VF / 2D");
                app.Run("tap movieDetail_tickets_touchzone");
                app.WaitFor("aNotMyFavoriteTheater_Overlay_ButtonSetAsFavorite");
                // Setting Liège as favourite still opens Liège's purchase page.
                app.Run("tap aNotMyFavoriteTheater_Overlay_ButtonSetAsFavorite");
                Assert.Contains("/nl/program/buy/1/1002-", app.WaitFor("Activity_Tickets_WebView"));

                // Back from the page, the " b" now follows Liège.
                app.Run("back");
                Assert.Contains("#Dropdown_Text2 \"LIÈGE b\"", app.WaitFor("LIÈGE b"));
            }
        }

        [Fact]
        public void ContinuingOrdersAtTheOtherTheaterAndBackThenClosesThePurchasePage()
        {
            using (var app = OnTicketsTab())
            {
                PickALaterDay(app);
                app.Run("pick Dropdown_DateTime_Spinner@2 1");
                app.WaitFor("VF / 2D");
                app.Run("tap movieDetail_tickets_touchzone");
                app.WaitFor("aNotMyFavoriteTheater_Overlay_ButtonFurther");
                // Further orders at Liège without changing the favourite, so going back returns to
                // the main screen on Gent.
                app.Run("tap aNotMyFavoriteTheater_Overlay_ButtonFurther");
                Assert.Contains("/nl/program/buy/1/1002-", app.WaitFor("Activity_Tickets_WebView"));

                app.Run("back");
                string screen = app.WaitFor("GENT b");
                Assert.StartsWith("Activity_Main", screen);
                Assert.Contains("#Dropdown_Text2 \"GENT b\"", screen);
            }
        }

        [Fact]
        public void PayingSignedOutAsksToSignInAndClosesThePage()
        {
            using (var app = OnTicketsTab())
            {
                PickALaterDay(app);
                app.Run("tap movieDetail_tickets_touchzone");
                app.WaitFor("\"Tickets\"");
                // The host submits the page's form with action=pay; signed out, a Dutch sign-in
                // popup appears whose dump contains /confirmation>.
                app.Run("form action=pay");
                string popup = app.WaitFor("Overlay_Button_OK");
                Assert.Contains("/confirmation>", popup);
                Assert.Contains("#Overlay_Title \"Meld je aan\"", popup);

                // Tapping UPDATE closes both the popup and the page, returning to the tickets tab.
                app.Run("tap Overlay_Button_UPDATE");
                string screen = app.WaitFor("#Tickets_TitleBar");
                Assert.StartsWith("Activity_Main", screen);
                Assert.DoesNotContain("Overlay_Button_OK", screen);
            }
        }

        [Fact]
        public void CancellingThePaymentClosesThePage()
        {
            using (var app = OnTicketsTab())
            {
                PickALaterDay(app);
                app.Run("tap movieDetail_tickets_touchzone");
                app.WaitFor("\"Tickets\"");
                // Cancel closes the page without any popup.
                app.Run("form action=cancel");
                string screen = app.WaitFor("#Tickets_TitleBar");
                Assert.StartsWith("Activity_Main", screen);
                Assert.DoesNotContain("Overlay_Button_OK", screen);
            }
        }

        [Fact]
        public void ADayWithoutProgrammeShowsTheEmptyState()
        {
            using (var app = OnTicketsTab())
            {
                // Utrecht's films play in Gent on that day, so the day is in Utrecht's list, but Utrecht has no show then.
                app.Run("pick Dropdown_DateTime_Spinner@2 2");
                string utrecht = app.WaitFor("#Dropdown_Text2 \"UTRECHT\"");
                // Utrecht's date list still holds the day twelve days on, so its position is
                // looked up in Utrecht's own dump.
                app.Run("pick Dropdown_DateTime_Spinner " + DatePosition(utrecht, DateTime.Today.AddDays(12)));
                string screen = app.WaitFor("Geen voorstellingen.");
                // The empty-state container shows "Geen voorstellingen." and no hour row is drawn.
                Assert.Contains("#FragmentTicketList_EmptyList_Container \"Geen voorstellingen.\"", screen);
                Assert.DoesNotContain("movieDetail_tickets_text", screen);
            }
        }
    }
}
