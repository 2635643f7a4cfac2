using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pelmeto.Extensions;
using Pelmeto.Mitemex.Utils.Constants;
using static Pelmeto.Mitemex.SAL.MitemexServiceAccess;

namespace Pelmeto.Mitemex.Utils
{
    /// <summary>
    /// The identity server's sign-in: its pages, and the code and refresh token exchanges at
    /// connect/token.
    /// </summary>
    public static class IdentityServer
    {
        public const string ClientId = "mitemex.app";
        public const string Scope = "openid profile offline_access mitemex-required KineUserProfileAPI";

        public static string BaseUrl => GeneralConstants.IDServerBaseUrl.TrimEnd('/');

        /// <summary>
        /// Where the sign-in sends the browser back to; the web view catches it by its
        /// "cinema.example/loggedin" part.
        /// </summary>
        public static string RedirectUrl => GeneralConstants.ServerUrl + "cinema.example/loggedin";

        /// <summary>
        /// The register page, returning to a new sign-in request so that the new account comes back
        /// to the app with a code, as a sign-in does.
        /// </summary>
        public static string NewAccountUrl => BaseUrl + "/account/register?returnUrl=" + Uri.EscapeDataString(CreateLoginUrl().Substring(BaseUrl.Length));
        public static string ProfileUrl => BaseUrl + "/account/profile";
        public static string MoviesUrl => BaseUrl + "/account/movies";
        public static string WalletUrl => BaseUrl + "/account/wallet";
        public static string LogoutUrl => BaseUrl + "/account/logout";

        public static string CreateLoginUrl()
        {
            return BaseUrl + "/connect/authorize?client_id=" + Uri.EscapeDataString(ClientId)
                + "&redirect_uri=" + Uri.EscapeDataString(RedirectUrl)
                + "&response_type=code&scope=" + Uri.EscapeDataString(Scope)
                + "&state=" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Exchanges the code of the sign-in's result url for tokens; null when the server
        /// refuses it.
        /// </summary>
        public static Task<AccessToken> RetrieveAccessTokenAsync(string loginResultUrl)
        {
            return requestTokenAsync(new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", loginResultUrl.GetQueryParameterValue("code") ?? "" },
                { "redirect_uri", RedirectUrl },
                { "client_id", ClientId },
            });
        }

        public static Task<AccessToken> RetrieveAccessTokenFromRefreshAsync(string refreshToken)
        {
            return requestTokenAsync(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken ?? "" },
                { "client_id", ClientId },
            });
        }

        static async Task<AccessToken> requestTokenAsync(Dictionary<string, string> form)
        {
            using (var client = new HttpClient())
            {
                var response = await client.PostAsync(BaseUrl + "/connect/token", new FormUrlEncodedContent(form));
                if (!response.IsSuccessStatusCode)
                    return null;
                var token = JsonConvert.DeserializeObject<AccessTokenIS>(await response.Content.ReadAsStringAsync());
                return token?.ToAccessToken();
            }
        }
    }
}
