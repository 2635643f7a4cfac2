/*
 * Drives the host app through signing in, creating an account, forgot password, Facebook login and
 * signing out, and checks what the app shows and what reached the tests' server. Each test opens a
 * HostSession and sends it text commands through Run (tap, pick, type, form, web, back). It reads
 * screen dumps from WaitFor and Screen, which the asserts expect to begin with the activity name
 * and to hold lines such as #Topbar_UserName "text". The helpers set up starting points: NewUser
 * makes an account directly on the server, OnLoginCard walks the first-run cards and MyMitemex
 * opens the My Mitemex screen. Several tests then check the server's side with a plain HttpClient
 * against TestServer.Url.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xunit;

namespace Mitemex.Tests
{
    /// <summary>
    /// The account as a user goes through it in the host: signing in on the identity server's page from the
    /// first-run card and from the sign-in popup, creating an account, forgot password, Facebook, signing out.
    /// </summary>
    public class AccountTests
    {
        /// <summary>A new verified user of the tests' server, with its e-mail address (password "Secret12").</summary>
        static string NewUser(string name)
        {
            // The server must be running before the form below is posted, and this helper runs
            // before the test has opened any HostSession.
            TestServer.EnsureStarted();
            string email = "account-" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@mitemex.example";
            // Automatic redirects are off so that the register page's own answer is seen; a 302
            // Redirect status is taken as the sign that the account was created.
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                Assert.Equal(System.Net.HttpStatusCode.Redirect, client.PostAsync(TestServer.Url + "account/register", new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "email", email }, { "password", "Secret12" }, { "name", name } })).Result.StatusCode);
            return email;
        }

        /// <summary>The first-run cards up to the login card.</summary>
        static HostSession OnLoginCard()
        {
            // The session starts with the first-run cards rather than the main screen, unlike
            // HostSession.OnMainScreen.
            var app = HostSession.FirstStart();
            app.WaitFor("countrySelection");
            // The same pick-and-next pair runs twice before the login card's loginNextButton is
            // awaited.
            foreach (var command in new[] { "pick countrySelection 1", "tap countryNextButton", "pick countrySelection 1", "tap countryNextButton" })
                app.Run(command);
            app.WaitFor("loginNextButton");
            return app;
        }

        /// <summary>From the main screen (or the ad): More, My Mitemex; its screen.</summary>
        static string MyMitemex(HostSession app)
        {
            // The main screen may still show the overlay with Overlay_Button_CANCEL (the tests
            // wait for it after a sign-in or a restart), so it is closed first and the taps below
            // then reach the tab bar.
            if (app.Screen().Contains("Overlay_Button_CANCEL")) app.Run("tap Overlay_Button_CANCEL");
            app.Run("tap Tabbar_TabText 5");
            app.Run("tap Cell_More_Title 1");
            // The returned dump is the screen at the moment Topbar_UserName appears; callers
            // search it for the name line or for TagLock marks.
            return app.WaitFor("Topbar_UserName");
        }

        [Fact]
        public void TheFirstRunCardSignsInOnTheServersPageAndAWrongPasswordStaysThere()
        {
            using (var app = OnLoginCard())
            {
                app.Run("tap loginNextButton");
                app.WaitFor("Log in to Mitemex");
                // A wrong password for the demo account must keep the app on the server's page in
                // the web view, showing the error.
                app.Run("form username=demo@mitemex.example password=wrong");
                string page = app.WaitFor("Invalid e-mail address or password.");
                Assert.StartsWith("Activity_MyMitemex_WebView", page);
                // The error and the page title are expected in the same line of the dump, joined
                // by " | ".
                Assert.Contains("Invalid e-mail address or password. | Log in to Mitemex", page);

                app.Run("form username=demo@mitemex.example password=Demo1234!");
                // After a good password from the first run, the app moves on to Activity_OpenX,
                // whose cancel button MyMitemex closes.
                Assert.StartsWith("Activity_OpenX", app.WaitFor("Overlay_Button_CANCEL"));
                // The expected name text is matched exactly, including the two spaces before the
                // dash; the Facebook test expects one.
                Assert.Contains("#Topbar_UserName \"Dana Demo  - Afmelden\"", MyMitemex(app));
            }
        }

        [Fact]
        public void ThePopupSignsInAndTheLoveThatAskedForItGoesOn()
        {
            string email = NewUser("Paula Popup");
            using (var app = HostSession.OnMainScreen())
            {
                app.Run("tap Img_Love 1");
                app.WaitFor("Activity_Overlay_Login");
                app.Run("tap loginNextButton");
                app.WaitFor("Log in to Mitemex");
                // An unknown address comes first, so the popup's web view must show the error and
                // stay open.
                app.Run("form username=nobody@mitemex.example password=Secret12");
                Assert.StartsWith("Activity_MyMitemex_WebView", app.WaitFor("Invalid e-mail address or password."));

                app.Run("form username=" + email + " password=Secret12");
                // After the good login the popup closes, and the app is back on Activity_Main.
                Assert.StartsWith("Activity_Main", app.WaitFor("Activity_Main"));
                Assert.Contains("#Topbar_UserName \"Paula Popup  - Afmelden\"", MyMitemex(app));
            }
            // The default handler keeps cookies, so the session set by account/login is sent with
            // the account/movies request.
            using (var client = new HttpClient())
            {
                client.PostAsync(TestServer.Url + "account/login", new FormUrlEncodedContent(new Dictionary<string, string>
                    { { "username", email }, { "password", "Secret12" } })).Result.EnsureSuccessStatusCode();
                // The pattern needs a list item right after the Wishlist heading. The account was
                // made just before, so the wish list must hold at least one entry once the love
                // tapped before signing in has gone through.
                Assert.Matches("<h2>Wishlist</h2><ul><li>", client.GetStringAsync(TestServer.Url + "account/movies").Result);
            }
        }

        [Fact]
        public void ALockedMyMitemexItemOpensOnceThePopupSignedIn()
        {
            using (var app = HostSession.OnMainScreen())
            {
                // Signed out, the member items carry a TagLock "v" mark; tapping the first one
                // must open the login card.
                Assert.Contains("#TagLock \"v\"", MyMitemex(app));
                app.Run("tap CellTitle 1");
                app.WaitFor("loginNextButton");
                app.Run("tap loginNextButton");
                app.WaitFor("Log in to Mitemex");
                app.Run("form username=demo@mitemex.example password=Demo1234!");
                // After signing in, the locked item opens at once, without a second tap.
                Assert.StartsWith("Activity_FAQ", app.WaitFor("\"My profile\""));
            }
        }

        [Fact]
        public void ForgotPasswordChecksTheAddressAndTheServerMailsAKnownOne()
        {
            string email = NewUser("Fien Forgot");
            using (var app = HostSession.OnMainScreen())
            {
                app.Run("tap Img_Love 1");
                app.WaitFor("forgotPassword");
                app.Run("tap forgotPassword");
                // The screen is read straight after the tap without a wait, so the message must
                // show at once for an empty field.
                Assert.Contains("#txt_floatingmessage \"Vul je e-mailadres in.\"", app.Screen());
                app.Run("type edt_input abc");
                app.Run("tap forgotPassword");
                Assert.Contains("#txt_floatingmessage \"Dit is geen geldig e-mailadres.\"", app.Screen());

                app.Run("type edt_input " + email);
                app.Run("tap forgotPassword");
                // A valid address of a known account gets the confirmation; the mail check below
                // then looks on the server for a mail to that address.
                Assert.Contains("#confirmBigContent \"Link verstuurd\"", app.WaitFor("confirmBigContent"));
            }
            using (var client = new HttpClient())
                Assert.Contains("reset your password", client.GetStringAsync(TestServer.Url + "mail?to=" + Uri.EscapeDataString(email)).Result);
        }

        [Fact]
        public void CreatingAnAccountOnTheRegisterPageSignsTheNewUserIn()
        {
            string email = "account-" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@mitemex.example";
            using (var app = OnLoginCard())
            {
                app.Run("tap loginNewAccount");
                app.WaitFor("Create a Mitemex account");
                // The form command's fields are separated by spaces, so the space in the name is
                // sent as %20; the expected name "Nina New" shows it arrives decoded.
                app.Run("form email=" + email + " password=Secret12 name=Nina%20New");
                Assert.StartsWith("Activity_OpenX", app.WaitFor("Overlay_Button_CANCEL"));
                Assert.Contains("#Topbar_UserName \"Nina New  - Afmelden\"", MyMitemex(app));
            }
        }

        /// <summary>
        /// The Facebook button signs in through the server's fblogin: My Mitemex shows the account's name, a love reaches
        /// that account's wish list on the server; after a restart the name and the members' items are back, and taking the
        /// love back and a seen with stars reach that account's lists with no error.
        /// </summary>
        [Fact]
        public void TheFacebookButtonSignsInThroughTheServersFbloginAndTheListsFollowTheAccount()
        {
            using (var app = HostSession.OnMainScreen())
            {
                MyMitemex(app);
                app.Run("tap Topbar_UserName");
                app.WaitFor("FBLoginButton");
                app.Run("tap FBLoginButton");
                // A successful Facebook sign-in is recognised by the account name line; the stub
                // server names such accounts "Facebook user".
                string screen = app.WaitFor("#Topbar_UserName \"Facebook user - Afmelden\"");
                Assert.StartsWith("Activity_MyMitemex", screen);
                Assert.Contains("#Topbar_UserName \"Facebook user - Afmelden\"", screen);

                // From My Mitemex: the films tab's want-to-see on The Lantern Keeper, its popup.
                Func<string> lovePopup = () =>
                {
                    app.Run("back");
                    app.Run("tap Tabbar_TabText 1");
                    app.WaitFor("Cold Harbour Line");
                    app.Run("tap Img_Love@2");
                    return app.WaitFor("tv_overlay_image_ok");
                };
                Assert.Contains("\"Toegevoegd aan wil ik zien\"", lovePopup());
                app.Run("tap tv_overlay_image_ok");
                // The Lantern Keeper (101) on the wish list of the account that the stand-in's Facebook token signs in.
                using (var client = new HttpClient())
                {
                    // The same token as the app's Facebook login is posted to fblogin; the stub
                    // server maps one token to one account, so this session belongs to the account
                    // the app signed in.
                    var session = System.Text.Json.JsonDocument.Parse(client.PostAsync(TestServer.Url + "nl/services/user/1.2/auth/fblogin", new FormUrlEncodedContent(new Dictionary<string, string>
                        { { "access_token", Xamarin.Facebook.Login.LoginManager.Token } })).Result.Content.ReadAsStringAsync().Result);
                    // The session cookie is set by hand from the sessid field of the fblogin
                    // answer, so the list requests below run as that account.
                    client.DefaultRequestHeaders.Add("Cookie", "SESSmitemex=" + session.RootElement.GetProperty("sessid").GetString());
                    Func<string, string, string> listOnServer = (list, text) =>
                    {
                        string answer = "";
                        // The app sends list changes in the background, so the list is polled up
                        // to 100 times, 200 ms apart (about 20 seconds), until it holds the text.
                        // The last answer is returned even without a match so the assert shows it.
                        for (int i = 0; i < 100 && !(answer = client.GetStringAsync(TestServer.Url + "api/Movie/" + list).Result).Contains(text); i++) System.Threading.Thread.Sleep(200);
                        return answer;
                    };
                    Assert.Contains("\"movies\":[101]", listOnServer("wishlist", "[101]"));

                    // After a restart the account's name is back and its changes still reach the server.
                    app.Restart();
                    app.WaitFor("Overlay_Button_CANCEL");
                    MyMitemex(app);
                    screen = app.WaitFor(" - Afmelden");
                    Assert.Contains("#Topbar_UserName \"Facebook user - Afmelden\"", screen);
                    // No TagLock line after the restart means the app is still signed in.
                    Assert.DoesNotContain("#TagLock", screen);
                    // The same love now removes the film, so the wish list on the server must
                    // become empty.
                    Assert.Contains("\"Verwijderd uit wil ik zien\"", lovePopup());
                    app.Run("tap tv_overlay_image_ok");
                    Assert.Contains("\"movies\":[]", listOnServer("wishlist", "[]"));
                    // Marking the third film as seen opens the rating overlay, which the test
                    // waits for with a longer limit.
                    app.Run("tap Img_WantToSee@3");
                    app.WaitFor("\"Toegevoegd aan gezien\"");
                    app.Run("tap tv_overlay_image_ok");
                    app.WaitFor("#View_Overlay_Rating_starContainer", 90);
                    app.Run("tap TextView_CustomFont_Rating@4");
                    app.Run("tap Overlay_Button_OK");
                    // The tapped fourth star must reach the watched list as rating 4.
                    Assert.Contains("\"rating\":4", listOnServer("watched", "\"rating\":4"));
                    // None of the list changes above may have put the app's error text on screen.
                    Assert.DoesNotContain("Er ging iets mis", app.Screen());
                }
            }
        }

        [Fact]
        public void SignOutAsksFirstThenEndsTheSessionAndLocksTheMembersItems()
        {
            using (var app = HostSession.OnMainScreen())
            {
                app.SignIn();
                Assert.DoesNotContain("#TagLock", MyMitemex(app));
                app.Run("tap Topbar_UserName");
                Assert.Contains("#android:message \"Wil je je afmelden?\"", app.Screen());
                // android:button1 is the dialog's positive button, the one that confirms signing
                // out.
                app.Run("tap android:button1");
                string screen = app.WaitFor("#TagLock");
                Assert.Contains("#Topbar_UserName \"Aanmelden\"", screen);
                // Signed out, the screen must show exactly three locked items.
                Assert.Equal(3, screen.Split('\n').Count(l => l.Contains("#TagLock \"v\"")));

                // The identity server's session ended too: signing in asks for the password again.
                app.Run("tap Topbar_UserName");
                app.WaitFor("loginNextButton");
                app.Run("tap loginNextButton");
                // The sign-in goes to the login page in the web view instead of returning signed
                // in, which shows the identity server's session was ended too.
                Assert.StartsWith("Activity_MyMitemex_WebView", app.WaitFor("Log in to Mitemex"));
            }
        }

        [Fact]
        public void ASecondStartIsStillSignedIn()
        {
            using (var app = HostSession.OnMainScreen())
            {
                app.SignIn();
                app.Restart();
                app.WaitFor("Overlay_Button_CANCEL");
                // After the restart the app must still show the demo account's name.
                Assert.Contains("#Topbar_UserName \"Dana Demo  - Afmelden\"", MyMitemex(app));
            }
        }

        [Fact]
        public void ARefusedCodeEndsTheSpinnerWithAnError()
        {
            using (var app = HostSession.OnMainScreen())
            {
                app.Run("tap Img_Love 1");
                app.WaitFor("loginNextButton");
                app.Run("tap loginNextButton");
                app.WaitFor("Log in to Mitemex");
                // The web command loads the loggedin address with a code the test calls refused,
                // as if the login page had returned it.
                app.Run("web " + TestServer.Url + "cinema.example/loggedin?code=refused");
                string screen = app.WaitFor("Er ging iets mis");
                Assert.StartsWith("Activity_Overlay_Login", screen);
                // The app must stay on the login popup, show the error and no longer show the
                // loginLoader spinner.
                Assert.DoesNotContain("#loginLoader", screen);
            }
        }
    }
}
