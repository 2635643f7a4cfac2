using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Mitemex.StubServer;
using Xunit;

namespace Mitemex.Tests
{
    /// <summary>The scan tab and the main screen's extras (issue 16), as a user reaches them through the host.</summary>
    public class ExtrasTests
    {
        /// <summary>On the scan tab the camera reads a QR code: a link to the cinema's site opens the in-app browser, plain text does nothing.</summary>
        [Fact]
        public void ScanningASiteLinkOpensTheInAppBrowserAndPlainTextDoesNothing()
        {
            using (var app = HostSession.OnMainScreen())
            {
                Assert.Contains("no camera running", app.Run("scan hello"));
                app.Run("tap Tabbar_TabText 2");
                Assert.Contains("code_scanner", app.WaitFor("SCAN EEN AFFICHE"));

                Assert.Equal("", app.Run("scan Two tickets for Paper Comets"));
                Assert.StartsWith("Activity_Main", app.Screen());

                string site = TestServer.Url.Replace("://localhost", "://www.mitemex.localhost") + "page/faq";
                app.Run("scan " + site);
                string screen = app.WaitFor("Frequently asked questions");
                Assert.StartsWith("Activity_WebView", screen);
                Assert.Contains("#URL \"" + site + "\"", screen);
            }
        }

        [Fact]
        public void ClosingOneAlertClosesOnlyThatOne()
        {
            using (var app = HostSession.OnMainScreen())
            {
                string screen = app.WaitFor("The roof bar closes");
                Assert.Contains("The lift to screens 3 and 4", screen);

                app.Run("tap Cell_Alert_Button 1");
                screen = app.Screen();
                Assert.DoesNotContain("The lift to screens 3 and 4", screen);
                Assert.Contains("The roof bar closes", screen);
            }
        }

        /// <summary>A link in the ad that is no film or event closes the ad and opens the tickets web view on it; back leads to the main screen.</summary>
        [Fact]
        public void ALinkInTheAdOpensTheTicketsWebView()
        {
            using (var app = HostSession.Started())
            {
                app.WaitFor("Verder");
                app.Run("web " + TestServer.Url + "page/offers");
                string screen = app.WaitFor("Activity_Tickets_WebView");
                Assert.Contains("#URL \"" + TestServer.Url + "page/offers\"", screen);

                app.Run("back");
                Assert.StartsWith("Activity_Main", app.WaitFor("Activity_Main"));
            }
        }

        /// <summary>A server started with a forced_update above the app's version (1.0): the sync shows the update popup, whose button hands the store link on.</summary>
        [Fact]
        public void AHigherForcedUpdateShowsThePopupWhoseButtonOpensTheStore()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string url = "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            var server = StubServerApp.Build(url.TrimEnd('/'), null, "99.0");
            server.StartAsync().Wait();
            try
            {
                using (var app = HostSession.FirstStart(url))
                {
                    Assert.Contains("Nieuwe versie", app.WaitFor("Overlay_Button_UPDATE"));
                    app.Run("tap Overlay_Button_UPDATE");
                    string[] lines = app.Screen().TrimEnd('\n').Split('\n');
                    Assert.StartsWith("handed to another app: android.intent.action.VIEW market://details?id=", lines[lines.Length - 1]);
                }
            }
            finally
            {
                server.StopAsync().Wait();
            }
        }

        /// <summary>
        /// The tenth start asks to rate the app (on the splash screen, before the ad); "Later" and OK both close the popup
        /// and the start goes on to the ad. A week and nine starts later (written into the app's database, the host has no
        /// clock) "Later" is asked again, a user who rated is not.
        /// </summary>
        [Fact]
        public void TheTenthStartAsksToRateTheAppAndARatingUserIsNotAskedAgain()
        {
            using (var app = HostSession.Started())
            {
                // The first start (the template) and this one are two; eight restarts more make ten.
                for (int start = 3; start <= 10; start++)
                {
                    Assert.DoesNotContain("View_Overlay_Rating", SyncedScreen(app));
                    app.Restart();
                }
                string screen = SyncedScreen(app);
                Assert.Contains("VIND JE DE APP LEUK?", screen);

                app.Run("tap Overlay_Button_CANCEL");
                screen = app.WaitFor("\"Verder\"");
                Assert.DoesNotContain("View_Overlay_Rating", screen);
                Assert.StartsWith("Activity_OpenX", screen);

                AWeekAndNineStartsLater(app);
                app.Restart();
                Assert.Contains("View_Overlay_Rating", SyncedScreen(app));
                app.Run("tap TextView_CustomFont_Rating@2");
                app.Run("tap Overlay_Button_OK");
                screen = app.WaitFor("\"Verder\"");
                Assert.DoesNotContain("View_Overlay_Rating", screen);
                Assert.DoesNotContain("handed to another app", screen);
                Assert.StartsWith("Activity_OpenX", screen);

                AWeekAndNineStartsLater(app);
                app.Restart();
                Assert.DoesNotContain("View_Overlay_Rating", SyncedScreen(app));
            }
        }

        /// <summary>Four or five stars for the app hand the store link on.</summary>
        [Fact]
        public void FiveStarsForTheAppOpenTheStore()
        {
            using (var app = HostSession.Started())
            {
                SyncedScreen(app);
                AWeekAndNineStartsLater(app);
                app.Restart();
                Assert.Contains("VIND JE DE APP LEUK?", SyncedScreen(app));
                app.Run("tap TextView_CustomFont_Rating@5");
                app.Run("tap Overlay_Button_OK");
                string[] lines = app.Screen().TrimEnd('\n').Split('\n');
                Assert.StartsWith("handed to another app: android.intent.action.VIEW market://details?id=", lines[lines.Length - 1]);
            }
        }

        /// <summary>Each page that calls for a tutorial shows it on its first visit; once dismissed it stays away, after a restart too.</summary>
        [Fact]
        public void EachPageShowsItsTutorialOnce()
        {
            using (var app = HostSession.OnMainScreen())
            {
                Assert.Contains("\"Films en events\"", app.WaitFor("tutorialTitleText"));
                app.Run("tap readyButton");
                Assert.DoesNotContain("tutorialTitleText", app.Screen());

                app.Run("tap Tabbar_TabText 5");
                Assert.Contains("\"Jouw Mitemex\"", app.WaitFor("tutorialTitleText"));
                app.Run("tap readyButton");
                Assert.DoesNotContain("tutorialTitleText", app.Screen());

                app.Restart();
                app.WaitFor("Verder");
                app.Run("tap Overlay_Button_CANCEL");
                Assert.DoesNotContain("tutorialTitleText", app.WaitFor("Activity_Main"));
                app.Run("tap Tabbar_TabText 5");
                Assert.DoesNotContain("tutorialTitleText", app.WaitFor("Cell_More_Title"));
            }
        }

        /// <summary>Signed in as a new user (two unread notifications on the server), the next start shows 2 on the More tab.</summary>
        [Fact]
        public void TheMoreTabsBadgeShowsTheServersUnreadCount()
        {
            string email = "badge-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@mitemex.example";
            using (var app = SignedInAtFirstStart(email))
            {
                app.Restart();
                app.WaitFor("Verder");
                app.Run("tap Overlay_Button_CANCEL");
                Assert.Contains("#Tabbar_Tag \"2\"", app.WaitFor("Tabbar_Tag"));
            }
        }

        /// <summary>A mitemex:// link coming back from a payment starts the main screen on the tab it leads to: My Mitemex (More on phones).</summary>
        [Fact]
        public void AMitemexLinkStartsTheAppOnTheTabItNames()
        {
            using (var app = SignedInAtFirstStart("demo@mitemex.example", "Demo1234!"))
            {
                app.Run("back");
                app.Run("back");
                Assert.DoesNotContain("Activity_", app.Screen());

                app.Run("link mitemex://payment/confirmation");
                string screen = app.WaitFor("Cell_More_Title");
                Assert.StartsWith("Activity_Main", screen);
                Assert.Contains("#title_text \"MEER\"", screen);
            }
        }

        [Fact]
        public void BackTwiceOnAMainTabShowsThePressAgainTextAndClosesTheApp()
        {
            using (var app = HostSession.OnMainScreen())
            {
                app.Run("back");
                string screen = app.Screen();
                Assert.StartsWith("Activity_Main", screen);
                Assert.Contains("Druk nog eens om te sluiten.", screen);

                app.Run("back");
                Assert.DoesNotContain("Activity_Main", app.Screen());
            }
        }

        /// <summary>The screen once the start's sync is through: the sync's popup on the splash screen, or the ad after it.</summary>
        static string SyncedScreen(HostSession app)
        {
            app.WaitFor("Overlay_Button_CANCEL");
            app.Run("wait 1");
            return app.Screen();
        }

        /// <summary>What a week and nine more starts leave in the app's database for the rate-the-app prompt.</summary>
        static void AWeekAndNineStartsLater(HostSession app)
        {
            using (var db = new SQLite.SQLiteConnection(Path.Combine(app.DataFolder, "files", "Mitemex", "Mitemex_040.pelmeto")))
            {
                db.Execute("UPDATE tblSystem SET systemValue = ? WHERE systemKey = 'RateThisAppDate'", DateTime.Now.AddDays(-8).ToString("yyyy-MM-dd HH:mm:ss"));
                db.Execute("UPDATE tblSystem SET systemValue = '9' WHERE systemKey = 'RateThisAppTriggers'");
            }
        }

        /// <summary>A first start that signs in on the first-run login card (the user is registered on the server first unless a password is given).</summary>
        static HostSession SignedInAtFirstStart(string email, string password = null)
        {
            TestServer.EnsureStarted();
            if (password == null)
            {
                password = "Badge1234!";
                using (var http = new HttpClient())
                    http.PostAsync(TestServer.Url + "account/register", new FormUrlEncodedContent(new Dictionary<string, string>
                    { ["email"] = email, ["password"] = password, ["name"] = "Bea Badge" })).Result.EnsureSuccessStatusCode();
            }
            var app = HostSession.FirstStart();
            app.WaitFor("countrySelection");
            foreach (var command in new[] { "pick countrySelection 1", "tap countryNextButton", "pick countrySelection 1", "tap countryNextButton" })
                app.Run(command);
            app.Run("type edt_input " + email);
            app.Run("tap loginNextButton");
            app.WaitFor("Log in to Mitemex");
            app.Run("form username=" + Uri.EscapeDataString(email) + " password=" + Uri.EscapeDataString(password));
            app.WaitFor("Verder");
            return app;
        }
    }
}
