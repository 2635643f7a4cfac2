/*
 * Checks small rules of the app's library directly, without the host: reading query parameters,
 * unwrapping service errors, appending campaign tags, the per-country base URL, int to bool
 * conversion and access token expiry. The base URL test changes the shared AppController singleton
 * and restores Belgium with Dutch in a finally block. The "app" collection keeps xUnit from
 * running these tests in parallel with other tests of that collection.
 */
using System;
using Pelmeto.Extensions;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.Utils;
using Pelmeto.SAL;
using Xunit;

namespace Mitemex.Tests
{
    [Collection("app")]
    public class RulesTests
    {
        [Fact]
        public void QueryParametersMergeRepeatsKeepEqualsInValuesAndGiveNullWhenMissing()
        {
            // Repeated keys are joined with a comma, and only the first "=" separates the key from
            // its value.
            Assert.Equal("1,2", "x?id=1&id=2".GetQueryParameterValue("id"));
            Assert.Equal("b=c", "x?a=b=c".GetQueryParameterValue("a"));
            // A key with no "=" gives an empty string, while a key that is not in the URL gives
            // null.
            Assert.Equal("", "x?flag".GetQueryParameterValue("flag"));
            Assert.Null("x".GetQueryParameterValue("id"));
            Assert.Equal("42", "https://host/page?movieId=42".GetMovieIdParameter());
            // An empty value counts as no parameter.
            Assert.False("https://host/page?eventId=".ContainsEventIdParameter());
        }

        [Fact]
        public void ServiceErrorsLoseTheirWrapperAndEmptyGivesNone()
        {
            Assert.Equal("Bad login", MitemexServiceAccess.Instance.ParseError("error [\"Bad login\"]").Error);
            // An empty reply parses to no error at all, not to an empty one.
            Assert.Null(MitemexServiceAccess.Instance.ParseError(""));
        }

        [Fact]
        public void CampaignTagsStartTheQueryOrExtendIt()
        {
            // Without a query the tags open one with "?"; after an existing query they follow an
            // "&".
            Assert.StartsWith("http://a/b?application=CELL&", AppController.Instance.AddUtmTags("http://a/b"));
            Assert.StartsWith("http://a/b?c=1&application=CELL&", AppController.Instance.AddUtmTags("http://a/b?c=1"));
        }

        [Fact]
        public void BelgiumAndLuxembourgAddTheirLanguageToTheCountrysBaseUrl()
        {
            var app = AppController.Instance;
            try
            {
                app.Country = CountryEnum.LUXEMBOURG;
                app.Language = LanguageEnum.ENGLISH;
                Assert.EndsWith("/en/", app.BaseUrl);
                app.Language = LanguageEnum.FRENCH;
                Assert.EndsWith("/fr/", app.BaseUrl);
                app.Country = CountryEnum.NETHERLANDS;
                // The Netherlands takes no language segment.
                Assert.False(app.BaseUrl.EndsWith("/fr/"));
            }
            finally
            {
                // These values are restored even when an assertion fails, because later tests read
                // the same singleton.
                app.Country = CountryEnum.BELGIUM;
                app.Language = LanguageEnum.DUTCH;
            }
            Assert.EndsWith("/nl/", app.BaseUrl);
        }

        [Fact]
        public void OnlyZeroAndOneAreBooleans()
        {
            Assert.True(1.IntToBool());
            Assert.False(0.IntToBool());
            Assert.Throws<ArgumentException>(() => 2.IntToBool());
        }

        [Fact]
        public void AnAccessTokenWithoutRefreshTokenOrPastItsLifetimeIsExpired()
        {
            // creationDateTime is kept as a yyyyMMddHHmmss string, so with expires_in 60 a token
            // stamped two minutes earlier counts as past its lifetime.
            var token = new BaseServiceAccess.AccessToken { access_token = "a", refresh_token = "r", expires_in = 60, creationDateTime = DateTime.Now.ToString("yyyyMMddHHmmss") };
            Assert.False(token.Expired);
            token.creationDateTime = DateTime.Now.AddMinutes(-2).ToString("yyyyMMddHHmmss");
            Assert.True(token.Expired);
            token.refresh_token = "";
            Assert.True(token.Expired);
        }
    }
}
