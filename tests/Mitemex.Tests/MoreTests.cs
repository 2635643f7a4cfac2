/*
 * Drives the More tab through HostSession the way a user would. Each test starts its own host
 * process on a copy of the first-run folder (Belgium, Dutch) and sends it tap, pick, type, form
 * and location commands. It then asserts on the text of the screen dump the host prints. A widget
 * id with "@n" addresses the nth widget of that id, counted from 1, as the taps here use it: @1 My
 * Mitemex, @2 settings, @3 FAQ, @4 terms. Some tests check that a change survives a second start
 * or reaches the tests' server.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Mitemex.Tests
{
    /// <summary>
    /// The More tab as a user goes through it in the host: its list, FAQ, terms, settings, report a problem and
    /// My Mitemex (in Belgium from the list, in Switzerland as the fourth tab).
    /// </summary>
    public class MoreTests
    {
        /// <summary>Started in Belgium, signed out, on the More tab.</summary>
        static HostSession OnMoreTab()
        {
            var app = HostSession.OnMainScreen();
            app.Run("tap Tabbar_TabText@5");
            app.WaitFor("GEBRUIKSVOORWAARDEN");
            return app;
        }

        /// <summary>From the main screen, or from the ad after a (re)start: More, Settings.</summary>
        static string Settings(HostSession app, bool fromTheAd = false)
        {
            // After Restart or a country or language change the app starts on the ad again, so the
            // ad is closed before the More tab can be tapped. The returned screen is the settings
            // page once its group title shows.
            if (fromTheAd)
            {
                app.WaitFor("Overlay_Button_CANCEL");
                app.Run("tap Overlay_Button_CANCEL");
            }
            app.Run("tap Tabbar_TabText@5");
            app.WaitFor("Cell_More_Title");
            app.Run("tap Cell_More_Title@2");
            return app.WaitFor("#settingsgroup_title");
        }

        [Fact]
        public void TheListShowsItsItemsAndReportAProblemNearATheaterWithAlerts()
        {
            using (var app = OnMoreTab())
            {
                string screen = app.Screen();
                foreach (var text in new[] { "#title_text \"MEER\"", "\"MY MITEMEX\"", "\"INSTELLINGEN\"", "\"VEELGESTELDE VRAGEN\"", "\"GEBRUIKSVOORWAARDEN\"" })
                    Assert.Contains(text, screen);
                Assert.DoesNotContain("PROBLEEM MELDEN", screen);

                // Once a location is sent to the host, the report item appears in the list, with
                // its lock tag on the line right below its title.
                app.Run("location 51.0545 3.7170");
                screen = app.WaitFor("PROBLEEM MELDEN");
                Assert.Contains("#Cell_More_Title \"PROBLEEM MELDEN\"\n                      TextView #Cell_More_Tag_Lock \"v\"", screen);
            }
        }

        [Fact]
        public void FaqOpensTheServersFaqPage()
        {
            using (var app = OnMoreTab())
            {
                app.Run("tap Cell_More_Title@3");
                string screen = app.WaitFor("Frequently asked questions");
                Assert.StartsWith("Activity_FAQ", screen);
                Assert.Contains("/nl/page/faq?", screen);
            }
        }

        [Fact]
        public void EachTermsLinkOpensItsServerPage()
        {
            using (var app = OnMoreTab())
            {
                app.Run("tap Cell_More_Title@4");
                string screen = app.WaitFor("Verkoopsvoorwaarden");
                Assert.StartsWith("Activity_MyProfile", screen);
                Assert.Contains("#titlebar_text \"GEBRUIKSVOORWAARDEN\"", screen);
                foreach (var (n, page, title) in new[] { (1, "terms", "Terms of use"), (2, "privacy", "Privacy"), (3, "sales", "Terms of sale") })
                {
                    app.Run("tap FunctionName@" + n);
                    screen = app.WaitFor("\"" + title + "\"");
                    Assert.StartsWith("Activity_MyMitemex_WebView", screen);
                    Assert.Contains("/nl/page/" + page + "?", screen);
                    app.Run("back");
                }
            }
        }

        [Fact]
        public void SettingsShowTheirGroupsAndRowsAndASecondStartKeepsAToggle()
        {
            using (var app = HostSession.OnMainScreen())
            {
                string screen = Settings(app);
                foreach (var text in new[] { "#settingsgroup_title \"Applicatie\"", "#settings_item_cell_title \"Land\"", "#settings_item_cell_value \"België\"",
                    "#settings_item_cell_title \"Taal\"", "#settings_item_cell_value \"Nederlands\"", "#settings_item_text_cell_value \"1.0\"",
                    "#settingsgroup_title \"Pop-ups\"", "\"Verberg de pop-up bij gezien\"" })
                    Assert.Contains(text, screen);
                // No toggle starts checked: the dump marks a checked toggle "[x]" and an unchecked
                // one "[ ]".
                Assert.DoesNotContain("[x]", screen);

                // The second toggle is the "seen" pop-up one, as the check after the restart
                // shows. Restart keeps the data folder, so the toggle can only show checked again
                // if the setting was stored.
                app.Run("tap settings_item_cell_toggle@2");
                app.Restart();
                screen = Settings(app, true);
                Assert.Contains("\"Verberg de pop-up bij gezien\"\n                        ToggleButton #settings_item_cell_toggle [x]", screen);
                Assert.Contains("\"Verberg de pop-up bij vind ik leuk\"\n                        ToggleButton #settings_item_cell_toggle [ ]", screen);
            }
        }

        [Fact]
        public void ChoosingAnotherCountryOrLanguageReloadsTheAppForIt()
        {
            using (var app = HostSession.OnMainScreen())
            {
                Settings(app);
                // The second value row is the language, and the second dialog entry is French. The
                // app reloads for it and shows the ad again, hence fromTheAd, and the settings
                // title turns French.
                app.Run("tap settings_item_cell_value@2");
                app.WaitFor("dialogCellText");
                app.Run("tap dialogCellText@2");
                string screen = Settings(app, true);
                Assert.Contains("#ticketdetail_top_tv \"PARAMÈTRES\"", screen);
                Assert.Contains("#settings_item_cell_value \"Français\"", screen);

                // The first value row is the country; its second entry, the Netherlands, reloads
                // the app onto the ad for the Dutch cinema's host. Afterwards the language shows
                // as Dutch in a text cell rather than in a value cell.
                app.Run("tap settings_item_cell_value@1");
                app.WaitFor("dialogCellText");
                app.Run("tap dialogCellText@2");
                Assert.StartsWith("Activity_OpenX", app.WaitFor("app.cinema-nl.example"));
                screen = Settings(app, true);
                Assert.Contains("#settings_item_cell_value \"Nederland\"", screen);
                Assert.Contains("#settings_item_text_cell_value \"Nederlands\"", screen);
            }
        }

        [Fact]
        public async Task AReportNeedsAGoodPhoneNumberAndReachesTheServer()
        {
            // Eight hex digits of a new GUID make the description unique, so the server's report
            // list can be matched to this run's report.
            string problem = "The sound drops out " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var app = HostSession.OnMainScreen())
            {
                app.SignIn();
                // Signed in and at that location, the report item sits second in the list, so
                // Cell_More_Title@2 opens the report rather than settings.
                app.Run("location 51.0545 3.7170");
                app.Run("tap Tabbar_TabText@5");
                app.WaitFor("PROBLEEM MELDEN");
                app.Run("tap Cell_More_Title@2");
                string screen = app.WaitFor("Report_Problem_TextView_Send");
                Assert.StartsWith("Activity_ProblemReport", screen);
                // The e-mail and theater fields come filled and disabled. Fields 5, 6 and 7 take
                // the spot in the hall, the description and the phone number.
                Assert.Contains("#edt_input \"demo@mitemex.example\" (disabled)", screen);
                Assert.Contains("#edt_input \"MITEMEX GENT\" (disabled)", screen);

                app.Run("type edt_input@5 Screen 3, row F");
                app.Run("type edt_input@6 " + problem);
                // A phone number of letters is refused with the "Ongeldig nummer" overlay; its
                // update button closes it so the number can be typed again.
                app.Run("type edt_input@7 abc");
                app.Run("tap Report_Problem_TextView_Send");
                Assert.Contains("#Overlay_Content_Detail \"Ongeldig nummer\"", app.WaitFor("Ongeldig nummer"));

                app.Run("tap Overlay_Button_UPDATE");
                app.Run("type edt_input@7 +32 470 12 34 56");
                app.Run("tap Report_Problem_TextView_Send");
                Assert.Contains("#Overlay_Title \"Bedankt!\"", app.WaitFor("Bedankt!"));
                app.Run("tap Overlay_Button_UPDATE");
                Assert.StartsWith("Activity_Main", app.WaitFor("Activity_Main"));
            }
            // The host session is disposed by now. The alert list on the tests' server must hold
            // the report with theater id 1001 and the three typed fields in that order.
            using (var client = new HttpClient())
            {
                string reports = await client.GetStringAsync(TestServer.Url + "services/user/1.2/theater/alert");
                Assert.Contains("\"theater_uuid\":\"1001\",\"location\":\"Screen 3, row F\",\"description\":\"" + problem + "\",\"phone\":\"+32 470 12 34 56\"", reports);
            }
        }

        [Fact]
        public void MyMitemexIsLockedSignedOutAndOpensTheServersPagesSignedIn()
        {
            using (var app = OnMoreTab())
            {
                // Signed out, My Mitemex shows the sign-in prompt and lock tags on its rows, and
                // tapping the second row opens the login popup instead of the page.
                app.Run("tap Cell_More_Title@1");
                string screen = app.WaitFor("MIJN PORTEMONNEE");
                Assert.Contains("#Topbar_UserName \"Aanmelden\"", screen);
                Assert.Contains("#CellTitle \"MIJN PROFIEL\"\n              TextView #TagLock \"v\"", screen);

                app.Run("tap CellTitle@2");
                Assert.StartsWith("Activity_Overlay_Login", app.WaitFor("loginNextButton"));
                app.Run("tap loginNextButton");
                app.WaitFor("Log in to Mitemex");
                // After signing in from that popup, the host goes on to the row's page, which is
                // the server's My movies page.
                app.Run("form username=demo@mitemex.example password=Demo1234!");
                screen = app.WaitFor("\"My movies\"");
                Assert.Contains("<" + TestServer.Url + "account/movies>", screen);

                app.Run("back");
                // Once the name line " - Afmelden" shows, the lock tags are gone, and profile and
                // wallet open the server's pages.
                Assert.DoesNotContain("#TagLock \"v\"", app.WaitFor(" - Afmelden"));
                foreach (var (n, path, title) in new[] { (1, "profile", "My profile"), (3, "wallet", "My wallet") })
                {
                    app.Run("tap CellTitle@" + n);
                    screen = app.WaitFor("\"" + title + "\"");
                    Assert.Contains("<" + TestServer.Url + "account/" + path + ">", screen);
                    app.Run("back");
                }
            }
        }

        [Fact]
        public void InSwitzerlandTheFourthTabIsMyMitemexWithTheServersPagesSignedIn()
        {
            // A first start on a new folder picks the sixth country (Switzerland, as the German
            // texts show) and its first theater. The login card is then gone through rather than
            // skipped.
            using (var app = HostSession.FirstStart())
            {
                app.WaitFor("countrySelection");
                foreach (var command in new[] { "pick countrySelection 6", "tap countryNextButton", "pick countrySelection 1", "tap countryNextButton" })
                    app.Run(command);
                app.WaitFor("loginNextButton");
                app.Run("tap loginNextButton");
                app.WaitFor("Log in to Mitemex");
                app.Run("form username=demo@mitemex.example password=Demo1234!");
                app.WaitFor("Tabbar_TabText");
                // Signed in, this tab opens My Mitemex directly under its own title bar, with no
                // lock tags.
                app.Run("tap Tabbar_TabText@5");
                string screen = app.WaitFor("MEIN GELDBEUTEL");
                Assert.Contains("#MyMitemex_TitleBar", screen);
                Assert.DoesNotContain("#TagLock \"v\"", screen);

                app.Run("tap CellTitle@3");
                screen = app.WaitFor("\"My wallet\"");
                Assert.Contains("<" + TestServer.Url + "account/wallet>", screen);
            }
        }
    }
}
