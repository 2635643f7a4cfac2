/*
 * UI tests of the films pages that drive the app through a HostSession: they pick pager pages, tap
 * views, type searches and read the text dump of the screen to check what is shown. The dump is
 * parsed by small helpers: Nth finds the N for a `tap id@N` command, Page cuts one pager page out
 * by indentation, and After runs a command and then waits for a text. Some tests also check the
 * server side. NewUser registers a user over HTTP, PopupOf taps again until a popup shows, and
 * ListOnServer polls the user's account page until a list holds an item. Each test opens its own
 * session in a using block, so it is disposed when the test ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Mitemex.Tests
{
    public class FilmsTests
    {
        /// <summary>The N (from 1) of the shown view #id whose line holds text, for `tap id@N`.</summary>
        static int Nth(string screen, string id, string text)
        {
            // Keeps the dump lines that carry the view id, either followed by a space and its text
            // or at the end of a line for a view with no text; the leading "#" and the trailing
            // space keep ids that merely contain this one from matching.
            var lines = screen.Split('\n').Where(l => l.Contains("#" + id + " ") || l.EndsWith("#" + id)).ToList();
            // FindIndex gives -1 when no line holds the text, so the result is then 0; a match on
            // the first such line gives 1.
            return lines.FindIndex(l => l.Contains(text)) + 1;
        }

        /// <summary>The lines of page N (from 0) of the films pager.</summary>
        static string Page(string screen, int n)
        {
            var lines = screen.Split('\n').ToList();
            int start = lines.FindIndex(l => l.Contains("#view_pager"));
            // The pager line's leading whitespace is the depth that every line belonging to the
            // pager must go deeper than.
            int indent = lines[start].Length - lines[start].TrimStart().Length;
            var pages = new List<string>();
            // Lines two spaces deeper than the pager start a new page and deeper lines are added
            // to the page above them. For example, with the pager at depth 2, lines at depth 4
            // open pages and lines at 6 or more fill them, and the first line back at depth 2 or
            // less ends the pager.
            foreach (var line in lines.Skip(start + 1).TakeWhile(l => l.Length - l.TrimStart().Length > indent))
                if (line.Length - line.TrimStart().Length == indent + 2) pages.Add(line + "\n");
                else pages[pages.Count - 1] += line + "\n";
            // A page that is not in the dump yet gives an empty string, so callers can poll until
            // the text shows up.
            return n < pages.Count ? pages[n] : "";
        }

        /// <summary>Runs the command, then lets the app run until the screen shows the text.</summary>
        static string After(HostSession app, string command, string text, int seconds = 30)
        {
            app.Run(command);
            return app.WaitFor(text, seconds);
        }

        [Fact]
        public void EveryDiscoverPageListsTheServersItems()
        {
            using (var app = HostSession.OnMainScreen())
            {
                // The first page's film shows the sync has loaded the films before any other page
                // is picked.
                app.WaitFor("Cold Harbour Line");
                // Keys are pager page numbers from 0; the last text of each page is the one the
                // loop waits for.
                var pages = new Dictionary<int, string[]>
                {
                    [3] = new[] { "#Genres_Title \"ADVENTURE\"", "\"DRAMA\"", "\"THRILLER\"" },
                    [4] = new[] { "\"De Lantaarnhouder\"", "\"Paper Comets\"" },
                    [5] = new[] { "#CellTitle \"Night of Short Films\"" },
                    [6] = new[] { "#Genres_Title \"BELGIUM\"", "\"IRELAND\"" },
                    [7] = new[] { "#Cell_FirstName \"ILSE\"", "#Cell_Title \"VANDERMEER\"", "\"KROONENBERG\"" },
                    [8] = new[] { "#Cell_FirstName \"WIES\"", "#Cell_Title \"VERCAUTEREN\"" },
                };
                foreach (var page in pages)
                {
                    app.Run("pick view_pager " + page.Key);
                    string shown = Page(app.Screen(), page.Key);
                    // Up to 30 reads with "wait 0.3" in between let a page that loads late fill
                    // in; the asserts below still run if it never does, so a failure names the
                    // missing text.
                    for (int i = 0; i < 30 && !shown.Contains(page.Value.Last()); i++, app.Run("wait 0.3"))
                        shown = Page(app.Screen(), page.Key);
                    foreach (var text in page.Value)
                        Assert.Contains(text, shown);
                }
            }
        }

        [Fact]
        public void AGenreOrPersonWithTwoFilmsListsThemAndOneFilmOpensItsDetail()
        {
            using (var app = HostSession.OnMainScreen())
            {
                string screen = After(app, "pick view_pager 3", "\"THRILLER\"");
                // DRAMA has two films, so its tap opens a genre list rather than a film.
                screen = After(app, "tap Genres_Title@" + Nth(screen, "Genres_Title", "\"DRAMA\""), "Nine Owls at Dusk");
                Assert.StartsWith("Activity_Genre_Detail", screen);
                Assert.Contains("#TopTitle \"DRAMA\"", screen);
                Assert.Contains("#movieTitle \"De Lantaarnhouder\"", screen);
                Assert.Equal(2, Regex.Matches(screen, "#movieTitle ").Count);
                screen = After(app, "tap movieTitle@" + Nth(screen, "movieTitle", "Nine Owls"), "Activity_Movie_Detail");
                Assert.Contains("#MovieTitle \"NINE OWLS AT DUSK\"", screen);

                // One back leaves the film detail and the second leaves the genre list, so the
                // pager is picked on the main screen again.
                app.Run("back");
                app.Run("back");
                screen = After(app, "pick view_pager 8", "VERCAUTEREN");
                // The person page lists their films the same way a genre does; Cold Harbour Line
                // is the marker that the list has loaded.
                screen = After(app, "tap Cell_Title@" + Nth(screen, "Cell_Title", "VERCAUTEREN"), "Cold Harbour Line");
                Assert.StartsWith("Activity_Genre_Detail", screen);
                Assert.Contains("#movieTitle \"Paper Comets\"", screen);

                app.Run("back");
                screen = After(app, "pick view_pager 3", "\"THRILLER\"");
                // THRILLER has a single film, so its tap goes straight to the film detail without
                // a list.
                screen = After(app, "tap Genres_Title@" + Nth(screen, "Genres_Title", "\"THRILLER\""), "Activity_Movie_Detail");
                Assert.Contains("#MovieTitle \"COLD HARBOUR LINE\"", app.WaitFor("COLD HARBOUR LINE"));
            }
        }

        [Fact]
        public void AnEventCardOpensItsDetail()
        {
            using (var app = HostSession.OnMainScreen())
            {
                string screen = After(app, "pick view_pager 5", "Night of Short Films");
                screen = After(app, "tap CellTitle@" + Nth(screen, "CellTitle", "Night of Short Films"), "Activity_Movie_Detail");
                Assert.Contains("#MovieTitle \"SHORT FILM NIGHT\"", app.WaitFor("SHORT FILM NIGHT"));
            }
        }

        [Fact]
        public void SearchFindsAPresaleFilmAndKeepsTheQueryInTheHistory()
        {
            using (var app = HostSession.OnMainScreen())
            {
                // The history is empty on a fresh app before the first search.
                Assert.Contains("#EmptyView \"Nog geen zoekopdrachten.\"", After(app, "tap searchBarButton", "zoekopdrachten"));
                app.Run("type View_SearchBar_EditText orb");
                // The action key sends the search; typing alone only fills the field.
                app.Run("action View_SearchBar_EditText");
                app.WaitFor("#Img_Movie");
                Assert.Contains("#MovieTitle \"ORBIT OF SALT\"", After(app, "tap Img_Movie", "ORBIT OF SALT"));
                app.Run("back");

                // Cancel closes the search, so the next tap on the search button shows the history
                // instead of results.
                app.Run("tap View_SearchBar_Cancel_Button");
                string screen = After(app, "tap searchBarButton", "#Cell_Search_Suggestion_Text");
                Assert.Contains("#Cell_Search_Suggestion_Text \"orb\"", screen);
                // Tapping a past query puts it back in the field and runs it again, which replaces
                // the suggestions with results.
                screen = After(app, "tap Cell_Search_Suggestion_Text", "#Img_Movie");
                Assert.Contains("#View_SearchBar_EditText \"orb\"", screen);
                Assert.DoesNotContain("#Cell_Search_Suggestion_Text", screen);
            }
        }

        [Fact]
        public void TheHistoryKeepsTheQueriesGivenAndCountsTheTappedOne()
        {
            using (var app = HostSession.OnMainScreen())
            {
                app.Run("tap searchBarButton");
                foreach (var query in new[] { "orb", "zzz" })
                {
                    app.Run("type View_SearchBar_EditText " + query);
                    app.Run("action View_SearchBar_EditText");
                    // Each search gets a second to finish before the next query is typed over it.
                    app.Run("wait 1");
                }
                app.Run("tap View_SearchBar_Cancel_Button");
                string screen = After(app, "tap searchBarButton", "\"zzz\"");
                Assert.Contains("#Cell_Search_Suggestion_Text \"orb\"", screen);
                Assert.Contains("#Cell_Search_Suggestion_Text \"zzz\"", screen);
                // Tapping "orb" runs it once more, so it has two searches against one for "zzz".
                app.Run("tap Cell_Search_Suggestion_Text@" + Nth(screen, "Cell_Search_Suggestion_Text", "\"orb\""));
                app.WaitFor("#Img_Movie");
                app.Run("tap View_SearchBar_Cancel_Button");
                screen = After(app, "tap searchBarButton", "\"zzz\"");
                // Most searched first: orb twice, zzz once.
                Assert.Equal(1, Nth(screen, "Cell_Search_Suggestion_Text", "\"orb\""));
            }
        }

        [Fact]
        public void AnEmptySearchOrOneThatMatchesNothingShowsTheEmptyText()
        {
            using (var app = HostSession.OnMainScreen())
            {
                app.Run("tap searchBarButton");
                // An empty search shows the history's empty text, not a no-results text.
                Assert.Contains("#EmptyView \"Nog geen zoekopdrachten.\"", After(app, "action View_SearchBar_EditText", "zoekopdrachten"));
                app.Run("type View_SearchBar_EditText zzz");
                // No action is sent after typing, so the no-match texts are expected from typing
                // alone.
                string screen = app.WaitFor("searchbar_emptytitle");
                Assert.Contains("#searchbar_emptytitle \"Niets gevonden\"", screen);
                Assert.Contains("#searchbar_emptycontent \"Probeer een ander woord.\"", screen);
            }
        }

        [Fact]
        public void PullToRefreshReloadsThePageFromTheServer()
        {
            using (var app = HostSession.OnMainScreen())
            {
                app.Run("pick view_pager 1");
                app.WaitFor("Cold Harbour Line");
                Func<int> calls = () =>
                {
                    // The log is opened with FileShare.ReadWrite because the app keeps writing to
                    // it; each read counts every GetAllMovies request so far.
                    using (var log = new StreamReader(new FileStream(app.LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        return Regex.Matches(log.ReadToEnd(), "Method: GetAllMovies").Count;
                };
                int before = calls();
                // The refresh goes to the second RefreshLayout in the dump.
                app.Run("refresh RefreshLayout@2");
                for (int i = 0; i < 30 && calls() == before; i++) app.Run("wait 0.3");
                // A count above the one taken before the refresh shows that the pull went back to
                // the server.
                Assert.True(calls() > before);
                Assert.Contains("#movieTitle \"Paper Comets\"", app.WaitFor("Paper Comets"));
            }
        }

        /// <summary>A new user of the server's own, signed in to the returned client's cookie.</summary>
        static HttpClient NewUser(string email)
        {
            TestServer.EnsureStarted();
            // The cookie container keeps the session cookie from registering, so later requests on
            // this client are made as this user; BaseAddress lets them use relative paths.
            var client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(TestServer.Url) };
            client.PostAsync("account/register", new FormUrlEncodedContent(new Dictionary<string, string>
                { ["email"] = email, ["password"] = "Films123", ["name"] = "Film Fan" })).Result.EnsureSuccessStatusCode();
            return client;
        }

        /// <summary>Taps the icon until its popup shows the text (the card is bound again once the change is back).</summary>
        static string PopupOf(HostSession app, string icon, string text)
        {
            string screen = "";
            for (int i = 0; i < 60 && !screen.Contains(text); i++)
            {
                // From the second try on, the popup left by the last tap is cancelled first and
                // the loop waits a second, so the icon is tapped on a card that has been bound
                // again.
                if (i > 0) app.Run("tap tv_overlay_image_cancel");
                app.Run("wait 1");
                app.Run("tap " + icon);
                screen = app.Screen();
            }
            // After 60 tries the last screen is returned as it is, and the caller's assert fails
            // on it.
            return screen;
        }

        /// <summary>The user's list ("Wishlist" or "Watched") on the server's My movies page, once it holds the text.</summary>
        static string ListOnServer(HttpClient user, string list, string text)
        {
            string items = "";
            for (int i = 0; i < 120 && !items.Contains(text); i++, System.Threading.Thread.Sleep(1000))
            {
                string page = user.GetStringAsync("account/movies").Result;
                // The list runs from its heading to the first closing list tag after it, which
                // keeps the other list's items out.
                items = page.Substring(page.IndexOf("<h2>" + list));
                items = items.Substring(0, items.IndexOf("</ul>"));
            }
            return items;
        }

        [Fact]
        public void LoveAndWantToSeeAskToSignInThenReachTheServerAndShowOnTheCard()
        {
            // A new address on each run means registering never hits an existing account.
            string email = "films-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@mitemex.example";
            using (var user = NewUser(email))
            using (var app = HostSession.OnMainScreen())
            {
                app.WaitFor("Cold Harbour Line");
                // Loving a film while signed out opens the login overlay instead of changing the
                // list.
                Assert.StartsWith("Activity_Overlay_Login", After(app, "tap Img_Love@1", "loginNextButton"));
                After(app, "tap loginNextButton", "Log in to Mitemex");
                // The password is the one NewUser registered with, so the app signs in as the same
                // user the HTTP client watches.
                After(app, "form username=" + email + " password=Films123", "Activity_Main");

                // The Lantern Keeper, first on the now-playing page.
                string screen = PopupOf(app, "Img_Love@2", "Toegevoegd aan wil ik zien");
                Assert.Contains("#tv_overlay_image_movietitle \"De Lantaarnhouder\"", screen);
                app.Run("tap tv_overlay_image_ok");
                // The server names the film "The Lantern Keeper", and the poll waits up to two
                // minutes for the change to arrive.
                Assert.Contains("<li>The Lantern Keeper</li>", ListOnServer(user, "Wishlist", "The Lantern Keeper"));
                // A second tap on the same icon removes the film from the wish list again.
                Assert.Contains("Verwijderd uit wil ik zien", PopupOf(app, "Img_Love@2", "Verwijderd uit wil ik zien"));
                app.Run("tap tv_overlay_image_cancel");
                // Cancel closed the popup: the next back is the main screen's own.
                app.Run("back");
                Assert.Contains("Toast \"Druk nog eens om te sluiten.\"", app.Screen());

                // The second icon on the card adds the film to the watched list.
                Assert.Contains("\"Toegevoegd aan gezien\"", PopupOf(app, "Img_WantToSee@2", "Toegevoegd aan gezien"));
                app.Run("tap tv_overlay_image_ok");
                // Confirming a watched film asks for a rating; the wait is longer because the
                // overlay can come after the server round trip.
                app.WaitFor("#View_Overlay_Rating_starContainer", 90);
                // The fourth star gives the "(4/5)" that the server's watched list shows.
                app.Run("tap TextView_CustomFont_Rating@4");
                app.Run("tap Overlay_Button_OK");
                Assert.Contains("<li>The Lantern Keeper (4/5)</li>", ListOnServer(user, "Watched", "The Lantern Keeper"));
                Assert.Contains("Verwijderd uit gezien", PopupOf(app, "Img_WantToSee@2", "Verwijderd uit gezien"));
            }
        }
    }
}
