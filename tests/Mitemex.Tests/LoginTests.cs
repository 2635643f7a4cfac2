using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Pelmeto.BL.Interfaces;
using Pelmeto.Extensions;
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
        /// <summary>
        /// What the sign-in web view does: the login page's form, sent with the demo user, ends
        /// in a redirect to the app's result url.
        /// </summary>
        static string SignIn(string user, string password)
        {
            string loginUrl = IdentityServer.CreateLoginUrl();
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var response = client.GetAsync(IdentityServer.BaseUrl + "/account/login?username=" + Uri.EscapeDataString(user)
                    + "&password=" + Uri.EscapeDataString(password) + "&returnUrl=" + Uri.EscapeDataString(loginUrl.Substring(IdentityServer.BaseUrl.Length))).Result;
                return response.StatusCode == HttpStatusCode.Redirect ? response.Headers.Location.ToString() : null;
            }
        }

        [Fact]
        public void IdentityServerSignInStoresTheTokensAndGivesTheUsersInfo()
        {
            string resultUrl = SignIn("demo@mitemex.example", "Demo1234!");
            Assert.Contains("cinema.example/loggedin", resultUrl);

            var token = MitemexServiceAccess.Instance.RetrieveAccessTokenAsync(resultUrl).Result;

            IAccountManager accounts = new AccountManager();
            Assert.Equal(token.token, accounts.GetCredential(GeneralConstants.IDServerAccessToken));
            Assert.Equal(token.refresh_token, accounts.GetCredential(GeneralConstants.IDServerRefreshToken));
            Assert.True(DateTime.Parse(accounts.GetCredential(GeneralConstants.IDServerExpire)) > DateTime.Now);
            Assert.Contains("demo@mitemex.example", MitemexServiceAccess.Instance.GetUserInfo(token.token).Result);
        }

        [Fact]
        public void WrongPasswordGetsNoCodeAndAnUnknownCodeNoToken()
        {
            Assert.Null(SignIn("demo@mitemex.example", "wrong"));
            Assert.Null(IdentityServer.RetrieveAccessTokenAsync(IdentityServer.RedirectUrl + "?code=unknown").Result);
        }

        [Fact]
        public void FirstRunCardsGoFromCountryToTheaterToTheSkippableLoginCard()
        {
            var controller = new LoginController();
            controller.StartLogin();
            var country = (DefaultLoginStepVO)controller.CurrentStep;
            Assert.Equal(LoginCardEnum.SELECT_COUNTRY, country.CardType);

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
            var firstTheater = theater.Option.Options.First(o => !string.IsNullOrEmpty(o.Id));
            controller.UpdateCurrentStep(DropdownTypeEnum.THEATER, theater.Option.Options.IndexOf(firstTheater));
            Assert.Equal(firstTheater.Id, AppController.Instance.GetSystemValue("FavoriteTheater"));

            controller.GoToNextStep();
            Assert.Equal(LoginCardEnum.LOGIN, ((BaseLoginStepVO)controller.CurrentStep).CardType);
            Assert.True(controller.CanSkipStep);
            controller.GoToPreviousStep();
            Assert.Same(theater, controller.CurrentStep);
            Assert.False(controller.CanSkipStep);
        }
    }
}
