using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading;
using Xunit;

namespace Mitemex.Tests
{
    /// <summary>
    /// The movie detail through the host: The Lantern Keeper, first of the films tab's "now in my theater" page, at the
    /// first-run theater (Mitemex Gent), where it plays every day at 14:00 and 20:30 (OV, hall 1; tomorrow's 20:30
    /// sold out) and 17:15 (NV, hall 2). Bottom bar: GEZIEN, TICKETS, WIL IK ZIEN.
    /// </summary>
    public class MovieDetailTests
    {
        static HostSession OnDetail(HostSession app)
        {
            // The pages fill one by one; the second one may still be empty when another shows the film.
            app.WaitFor("De Lantaarnhouder");
            for (int i = 0; i < 60 && !app.Screen().StartsWith("Activity_Movie_Detail"); i++)
            {
                app.Run("pick List_Items@2 0");
                app.Run("wait 0.3");
            }
            app.WaitFor("movieDetail_tickets_text");
            // The bottom bar's last tab: the bar is built (again, once the film is loaded) up to its end.
            app.WaitFor("#Tabbar_TabText \"WIL IK ZIEN\"");
            return app;
        }

        /// <summary>The tests' server's "My movies" page of a user (its wish list, then its watched list).</summary>
        static string ServersLists(string email, string password)
        {
            using (var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }))
            {
                client.GetAsync(TestServer.Url + "account/login?username=" + Uri.EscapeDataString(email) + "&password=" + password).Wait();
                return client.GetStringAsync(TestServer.Url + "account/movies").Result;
            }
        }

        [Fact]
        public void TheDetailShowsTheFilmsPageAndItsShowtimesAtTheFavouriteTheater()
        {
            using (var app = OnDetail(HostSession.OnMainScreen()))
            {
                string screen = app.Screen();
                Assert.StartsWith("Activity_Movie_Detail", screen);
                foreach (var text in new[] { "#TitleBar_Title \"THE LANTERN KEEPER\"", "\"Drama\"", "\"Adventure\"", "\"7.4/10\"", "\"7.8/10\"", "\"1:58m\"",
                    "an old keeper and a runaway girl", "Rafael Oyelaran", "Ilse Vandermeer, Jonas Abeloos, Margot Declercq", "\"Quietly luminous.\"",
                    "\"Cried twice, would go again.\"", "#movieDetailAdditionalInfo_text \"12\"", "#Dropdown_Text2 \"GENT b\"", "\"14:00\"", "\"20:30\"", "\"17:15\"" })
                    Assert.Contains(text, screen);
                // The trailer and the two stills; the bottom bar once, though its tab list is read again once the film is loaded.
                Assert.Equal(3, screen.Split("#Img_Movie").Length - 1);
                Assert.Equal(3, screen.Split("#Tabbar_TabText").Length - 1);
            }
        }

        [Fact]
        public void TheDateDropdownSwitchesTheDaysHours()
        {
            using (var app = OnDetail(HostSession.OnMainScreen()))
            {
                app.Run("pick Dropdown_DateTime_Spinner 1");
                Assert.Contains("#Dropdown_Text2 \"" + DateTime.Today.AddDays(1).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "\"", app.Screen());
                // Tomorrow's 20:30 is the sold-out one.
                app.Run("tap movieDetail_tickets_touchzone@2");
                Assert.Contains("#Overlay_Title \"Uitverkocht\"", app.WaitFor("Uitverkocht"));
            }
        }

        [Fact]
        public void AStillOpensFullScreenOnThatImageAndPlayOpensTheTrailer()
        {
            using (var app = OnDetail(HostSession.OnMainScreen()))
            {
                app.Run("tap Img_Movie@3");
                string screen = app.WaitFor("FullscreenPager");
                Assert.StartsWith("Activity_Images_Fullscreen", screen);
                Assert.Contains("#FullscreenPager [page 3 of 3]", screen);

                app.Run("back");
                app.Run("tap TV_MOVIEDETAIL_PLAY");
                screen = app.WaitFor("FullscreenPager");
                Assert.Contains("#FullscreenPager [page 1 of 1]", screen);
                Assert.Contains("#fullscreenvideo_webview <" + TestServer.Url + "sites/be-nl.cinema.example/files/trailers/101-480.mp4>", screen);
            }
        }

        [Fact]
        public void SeenAndWishListSignedOutOpenTheLoginPopup()
        {
            using (var app = OnDetail(HostSession.OnMainScreen()))
            {
                app.Run("tap Tabbar_TabText@1");
                Assert.StartsWith("Activity_Overlay_Login", app.WaitFor("loginNextButton"));
                app.Run("back");
                app.Run("tap Tabbar_TabText@3");
                Assert.StartsWith("Activity_Overlay_Login", app.WaitFor("loginNextButton"));
            }
        }

        [Fact]
        public void SeenAndWishListSignedInReachTheServersListsAndASecondStartShowsThem()
        {
            TestServer.EnsureStarted();
            string email = "detail-" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@mitemex.example";
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                client.PostAsync(TestServer.Url + "account/register", new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "email", email }, { "password", "Secret12" }, { "name", "Dee Tail" } })).Wait();
            using (var app = HostSession.OnMainScreen())
            {
                app.SignIn(email, "Secret12");
                OnDetail(app);
                app.Run("tap Tabbar_TabText@1");
                Assert.Contains("#tv_overlay_image_content \"Toegevoegd aan gezien\"", app.WaitFor("tv_overlay_image_ok"));
                app.Run("tap tv_overlay_image_ok");
                // Seen asks for a score; the film goes to the server's list with it.
                app.WaitFor("Overlay_Button_OK");
                app.Run("tap Overlay_Button_OK");
                app.Run("tap Tabbar_TabText@3");
                Assert.Contains("#tv_overlay_image_content \"Toegevoegd aan wil ik zien\"", app.WaitFor("tv_overlay_image_ok"));
                app.Run("tap tv_overlay_image_ok");
                const string both = "<h2>Wishlist</h2><ul><li>The Lantern Keeper</li></ul><h2>Watched</h2><ul><li>The Lantern Keeper (0/5)</li></ul>";
                string lists = "";
                for (int i = 0; i < 100 && !(lists = ServersLists(email, "Secret12")).Contains(both); i++) Thread.Sleep(200);
                Assert.Contains(both, lists);

                app.Restart();
                app.WaitFor("Overlay_Button_CANCEL");
                app.Run("tap Overlay_Button_CANCEL");
                // The start signs the user in again (My Mitemex shows the name once it has).
                app.Run("tap Tabbar_TabText 5");
                app.Run("tap Cell_More_Title 1");
                Assert.Contains(" - Afmelden", app.WaitFor(" - Afmelden"));
                app.Run("back");
                app.Run("tap Tabbar_TabText 1");
                OnDetail(app);
                app.Run("tap Tabbar_TabText@1");
                Assert.Contains("#tv_overlay_image_content \"Verwijderd uit gezien\"", app.WaitFor("tv_overlay_image_ok"));
                app.Run("tap tv_overlay_image_cancel");
                app.Run("tap Tabbar_TabText@3");
                Assert.Contains("#tv_overlay_image_content \"Verwijderd uit wil ik zien\"", app.WaitFor("tv_overlay_image_ok"));
            }
        }

        /// <summary>
        /// Hour after hour, each from a film's page (every tap recreates the main screen, whose films tab reloads the
        /// movie list meanwhile): each reaches its purchase page, and each film's page shows its bottom bar.
        /// </summary>
        [Fact]
        public void HoursTappedOneAfterAnotherEachReachTheirPurchasePage()
        {
            using (var app = HostSession.OnMainScreen())
            {
                for (int i = 0; i < 5; i++)
                {
                    // The Lantern Keeper and Paper Comets in turn, tomorrow and the day after, their first hour.
                    app.Run("tap Tabbar_TabText 1");
                    app.WaitFor("De Lantaarnhouder");
                    for (int k = 0; k < 60 && !app.Screen().StartsWith("Activity_Movie_Detail"); k++)
                        app.Run("pick List_Items@2 " + i % 2);
                    Assert.Contains("#Tabbar_TabText \"WIL IK ZIEN\"", app.WaitFor("#Tabbar_TabText \"WIL IK ZIEN\"", 10));
                    app.Run("pick Dropdown_DateTime_Spinner " + (1 + i / 2 % 2));
                    app.Run("tap movieDetail_tickets_touchzone");
                    Assert.StartsWith("Activity_Tickets_WebView", app.WaitFor("/program/buy/", 20));
                    app.Run("back");
                }
            }
        }

        [Fact]
        public void AnHourGoesThroughTheTicketsTabToThatShowsPurchaseAndTheBottomBarsTicketsOpensTheTab()
        {
            using (var app = OnDetail(HostSession.OnMainScreen()))
            {
                app.Run("pick Dropdown_DateTime_Spinner 2");
                app.Run("tap movieDetail_tickets_touchzone@3");
                string screen = app.WaitFor("/program/buy/");
                Assert.StartsWith("Activity_Tickets_WebView", screen);
                Assert.Contains("/program/buy/1/1001-101-" + DateTime.Today.AddDays(2).ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "-1715/", screen);
                // It was opened from the tickets tab.
                app.Run("back");
                Assert.Contains("#title_text \"PROGRAMMA\"", app.WaitFor("Activity_Main"));
            }
            using (var app = OnDetail(HostSession.OnMainScreen()))
            {
                app.Run("tap Tabbar_TabText@2");
                // The tickets tab uses no film of its prefill: the favourite theater's programme, with the film.
                string screen = app.WaitFor("DE LANTAARNHOUDER");
                Assert.StartsWith("Activity_Main", screen);
                Assert.Contains("#title_text \"PROGRAMMA\"", screen);
                Assert.Contains("#Dropdown_Text2 \"GENT b\"", screen);
            }
        }
    }
}
