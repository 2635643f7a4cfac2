/*
 * Checks two parts of sign-in without the host. The first test drives the first-run cards straight
 * on LoginController, whose choices land in the shared AppController singleton. The second signs
 * in for real on IdentityServer, then tests the token refresh of MitemexServiceAccess. Both tests
 * sit in the "app" collection, so xUnit runs them one after the other with that collection's other
 * tests, not in parallel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Login;
using Pelmeto.Mitemex.Manager;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Utils.Constants;
using Xunit;

namespace Mitemex.Tests
{
    [Collection("app")]
    public class LoginTests
    {
        [Fact]
        public void FirstRunCardsGoFromCountryToTheaterToTheSkippableLoginCard()
        {
            var controller = new LoginController();
            controller.StartLogin();
            var country = (DefaultLoginStepVO)controller.CurrentStep;
            Assert.Equal(LoginCardEnum.SELECT_COUNTRY, country.CardType);

            // Index 0 of the country list leaves the card unable to continue. Belgium in Dutch is
            // then found by its id "1-nl" rather than by a fixed position, and picking it sets
            // both country and language on AppController.
            controller.UpdateCurrentStep(DropdownTypeEnum.COUNTRY, 0);
            Assert.False(controller.CanContinue);
            int belgiumDutch = country.Option.Options.ToList().FindIndex(o => o.Id == "1-nl");
            controller.UpdateCurrentStep(DropdownTypeEnum.COUNTRY, belgiumDutch);
            Assert.True(controller.CanContinue);
            Assert.Equal(CountryEnum.BELGIUM, AppController.Instance.Country);
            Assert.Equal(LanguageEnum.DUTCH, AppController.Instance.Language);

            controller.GoToNextStep();
            var theater = (DefaultLoginStepVO)controller.CurrentStep;
            Assert.Equal(LoginCardEnum.SELECT_THEATER, theater.CardType);
            // Options with an empty id are skipped, so the first real theater is picked; choosing
            // it stores its id as the "FavoriteTheater" system value.
            var firstTheater = theater.Option.Options.First(o => !string.IsNullOrEmpty(o.Id));
            controller.UpdateCurrentStep(DropdownTypeEnum.THEATER, theater.Option.Options.IndexOf(firstTheater));
            Assert.Equal(firstTheater.Id, AppController.Instance.GetSystemValue("FavoriteTheater"));

            controller.GoToNextStep();
            Assert.Equal(LoginCardEnum.LOGIN, ((BaseLoginStepVO)controller.CurrentStep).CardType);
            Assert.True(controller.CanSkipStep);
            // Going back returns the very same theater step object, and there the card can no
            // longer be skipped.
            controller.GoToPreviousStep();
            Assert.Same(theater, controller.CurrentStep);
            Assert.False(controller.CanSkipStep);
        }

        [Fact]
        public void TwoRequestsWithAnExpiredTokenRefreshItOnceAndBothGetTheNewToken()
        {
            var service = MitemexServiceAccess.Instance;
            var accounts = new AccountManager();
            try
            {
                // Redirects are off so the login POST's redirect is not followed and its Location
                // header can be handed to RetrieveAccessTokenAsync. returnUrl is the login URL
                // with the server's base URL cut off, leaving its relative part.
                using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                {
                    var login = client.PostAsync(IdentityServer.BaseUrl + "/account/login", new FormUrlEncodedContent(new Dictionary<string, string>
                    {
                        { "username", "demo@mitemex.example" }, { "password", "Demo1234!" },
                        { "returnUrl", IdentityServer.CreateLoginUrl().Substring(IdentityServer.BaseUrl.Length) },
                    })).Result;
                    service.RetrieveAccessTokenAsync(login.Headers.Location.ToString()).Wait();
                }
                string signedIn = accounts.GetCredential(GeneralConstants.IDServerAccessToken);
                // Storing the expiry a minute in the past, in the sortable "s" format, makes the
                // next GetAccessToken calls treat the signed-in token as expired.
                accounts.StoreCredential(GeneralConstants.IDServerExpire, DateTime.Now.AddMinutes(-1).ToString("s"));

                // The second asks while the first refresh is still on its way to the server.
                var first = service.GetAccessToken();
                var second = service.GetAccessToken();

                // A token unlike the signed-in one proves a refresh happened; equal results show
                // both calls ended with the same new token.
                Assert.NotEqual(signedIn, first.Result);
                Assert.Equal(first.Result, second.Result);
            }
            finally
            {
                // Removing the three stored credentials keeps this sign-in from outlasting the
                // test, even when an assertion fails.
                foreach (var key in new[] { GeneralConstants.IDServerAccessToken, GeneralConstants.IDServerRefreshToken, GeneralConstants.IDServerExpire })
                    accounts.RemoveCredential(key);
            }
        }
    }
}
