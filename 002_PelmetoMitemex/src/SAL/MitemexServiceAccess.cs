/*
 * Wraps the app's HTTP calls to four backends behind one shared instance: the main content and
 * user-auth service, an OpenX service, an identity-server API for the user's movie lists, and the
 * identity server's user-info endpoint. Calls build a list of ServiceVariable name/value pairs and
 * pass it to the PelmetoBaseService for that backend, mostly returning the raw response string as
 * a Task. Authenticated calls get headers from GenerateHeader, which reads the stored token
 * through GetAccessToken and may refresh it first. The token, refresh token and expiry are
 * persisted through the account manager. The two token retrieval methods share _accessToken and
 * _collectingAccesToken, which ResetService clears together with the cookie and CSRF values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Pelmeto.BL.Interfaces;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Error;
using Pelmeto.Mitemex.BL.VO.File;
using Pelmeto.Mitemex.BL.VO.Marker;
using Pelmeto.Mitemex.DAL;
using Pelmeto.Mitemex.Manager;
using Pelmeto.Mitemex.SL;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Utils.Constants;
using Pelmeto.SL;
using Newtonsoft.Json;
using SQLite;

namespace Pelmeto.Mitemex.SAL
{
    public class MitemexServiceAccess
    {
		/// <summary>
		/// The constructor is private, so every caller goes through this instance, which is built
		/// from GeneralConstants.BaseUrl when the type is first used.
		/// </summary>
		public static MitemexServiceAccess Instance = new MitemexServiceAccess(GeneralConstants.BaseUrl);
		#region Variables
		/// <summary>
		/// Main backend for content, settings and user-auth calls; ResetService is the only place
		/// that replaces it.
		/// </summary>
		private PelmetoBaseService _service;
		/// <summary>
		/// Used only by PerformOpenXRequest, which never adds authentication headers.
		/// </summary>
		private PelmetoBaseService _openXService;
		/// <summary>
		/// Backend for the api/Movie paths used by UserGetCall, UserDeleteCall and UserStoreCall.
		/// </summary>
		private PelmetoBaseService _IDServerService;
		/// <summary>
		/// Used only by GetUserInfo(string) for the userinfo endpoint.
		/// </summary>
		private PelmetoBaseService _IDServerUser;
        /// <summary>
        /// Held by several user calls while their headers are built, which can include a token
        /// refresh, and while the request task is started. The lock is released when the task is
        /// returned, not when the request completes.
        /// </summary>
        private object _locker = new object();
        /// <summary>
        /// Last token obtained by either retrieval method. Waiting callers return it once the
        /// running retrieval clears the flag below.
        /// </summary>
        private AccessToken _accessToken = null;
		/// <summary>
		/// True while a retrieval is talking to the identity server. Other callers poll it every 30
		/// ms instead of starting a second exchange.
		/// </summary>
		private bool _collectingAccesToken = false;
		/// <summary>
		/// Credential store keyed by the GeneralConstants IDServer names; it is the source of truth
		/// that GetAccessToken reads on every call.
		/// </summary>
		private IAccountManager _accountManager;
		private PelmetoFileService _pelmetoFileService = new PelmetoFileService();
		private FileHelper _fileHelper = new FileHelper();

		/// <summary>
		/// Version segments for the content, jwt and user services; the request paths below spell
		/// out the same segments inline.
		/// </summary>
		private const string contentVersionNr = "1.3/open";
		private const string jwtVersionNr = "1.0";
		private const string userVersionNr = "1.2";

		#endregion  

		#region Constructors

		/// <summary>
		/// Creates one service object per backend. Only the fourth takes its URL from
		/// IdentityServer rather than GeneralConstants.
		/// </summary>
		private MitemexServiceAccess(string tmpBaseUrl)
        {
			Console.WriteLine("BASE URL: " + tmpBaseUrl);
			_service = new MitemexServiceExtension(tmpBaseUrl);
			_openXService = new MitemexServiceExtension(GeneralConstants.OpenXBaseUrl);
			_IDServerService = new MitemexServiceExtension(GeneralConstants.IDServerBaseUrl);
			_IDServerUser = new MitemexServiceExtension(IdentityServer.BaseUrl);
			_accountManager = new AccountManager();
        }

		#endregion

		#region PROPERTIES
        /// <summary>
        /// Sent as the Cookie header by GenerateHeader, but only when non-empty.
        /// </summary>
        public string CookieHeaderValue { get; set; }

        /// <summary>
        /// Sent as the X-CSRF-Token header by GenerateHeader, but only when non-empty.
        /// </summary>
        public string XCSRFToken { get; set; }
        #endregion

        #region Raw Rest Casting methods

        /// <summary>
        /// Removes the error [" and "] wrappers so the message alone reaches ServiceErrorVO. For
        /// example, error ["Bad request"] becomes Bad request. Replace removes every occurrence,
        /// not only those at the ends. Null or empty input returns null.
        /// </summary>
        public ServiceErrorVO ParseError(string json)
        {
	        if (!string.IsNullOrEmpty(json))
	        {
		        return new ServiceErrorVO(json.Replace("error [\"", "")
			        .Replace("\"]", ""));
	        }

	        return null;
        }

		#endregion

        #region Reset Service
        // Reset methods
        public void ResetService(string newUrl)
		{
			// Only _service gets the new URL; the OpenX and identity-server services keep theirs.
			// The stored credentials are also left in place, so GetAccessToken still returns the
			// stored token after a reset.
			Console.WriteLine("RESET, NEW BASE URL: " + newUrl);
			_service = null;
			_collectingAccesToken = false;
			_service = new MitemexServiceExtension(newUrl);
			_accessToken = null;
			XCSRFToken = "";
			CookieHeaderValue = "";
		}

		#endregion


		#region TokenRetrieval


		/// <summary>
		/// Null when no access token is stored (a missing credential reads as ""): signed out, or
		/// signed in without the identity server, so there is nothing to refresh. Otherwise
		/// refreshes the token once when the stored expiry is missing, cannot be parsed (TryParse
		/// leaves expiredDate at DateTime.MinValue), or lies in the past, then returns whatever
		/// access token is stored at that point.
		/// </summary>
		public async Task<string> GetAccessToken()
		{
			if (string.IsNullOrEmpty(_accountManager.GetCredential(GeneralConstants.IDServerAccessToken)))
				return null;
			var expiredTimestring = _accountManager.GetCredential(GeneralConstants.IDServerExpire);
			// If TryParse fails, its out parameter is set to DateTime.MinValue and this initial
			// value is lost. That is what makes an unparsable expiry count as expired.
			DateTime expiredDate = DateTime.Now;
			DateTime.TryParse(expiredTimestring, out expiredDate);
			BzLogging.Log(expiredTimestring, "DEBUG");
			BzLogging.Log(expiredDate, "DEBUG");
			// The retrieval methods store the expiry with the "s" format, which has no offset, so
			// it parses back as local time and compares directly with DateTime.Now.
			if (expiredDate < DateTime.Now)
			{
				// The returned token is not used directly; the stored value read on the next line
				// is the refreshed one. If the refresh throws, the exception reaches the caller.
				// Through GenerateHeader().Result it surfaces as an AggregateException.
				await RetrieveAccessTokenFromRefreshAsync(_accountManager.GetCredential(GeneralConstants.IDServerRefreshToken));
			}
			return _accountManager.GetCredential(GeneralConstants.IDServerAccessToken);
		}

		#endregion


		#region GeneralIdentityserver
		/// <summary>
		/// Exchanges the login result URL for a token and persists the access token, refresh token
		/// and expiry, in that order. Returns the token of this exchange, so two exchanges at once
		/// each get their own; a refused exchange throws an ApplicationException and stores nothing.
		/// </summary>
		public async Task<AccessToken> RetrieveAccessTokenAsync(string loginResultUrl)
		{
			
			var isDecrypted = true;
			_collectingAccesToken = false;
			if (isDecrypted)
			{
				if (!_collectingAccesToken)
				{
					_collectingAccesToken = true;
					// Whatever token object the identity server returns is kept in memory and in
					// the store before the method returns it.
					var accessToken = await IdentityServer.RetrieveAccessTokenAsync(loginResultUrl);
					if (accessToken == null)
						throw new ApplicationException("Token could not be retrieved.");
					_accessToken = accessToken;
					// The three values are written in this order. The expiry uses the "s" format
					// so that GetAccessToken can parse it back.
					this._accountManager.StoreCredential(GeneralConstants.IDServerAccessToken, accessToken.token);
					this._accountManager.StoreCredential(GeneralConstants.IDServerRefreshToken, accessToken.refresh_token);
					BzLogging.Log(accessToken.ExpireDate.ToString("s"), "DEBUG");
					this._accountManager.StoreCredential(GeneralConstants.IDServerExpire, accessToken.ExpireDate.ToString("s"));
					_collectingAccesToken = false;
					return accessToken;
				}
				else
				{
					// The wait ends only when a token exists and no retrieval is running;
					// _accessToken is then returned below.
					await Task.Run(() =>
					{
						while ((_accessToken == null) || _collectingAccesToken)
						{
							Thread.Sleep(30);
						}
					});
				}
			}
			if (_accessToken != null)
				return _accessToken;
			throw new ApplicationException("Token could not be retrieved.");
        }

		/// <summary>
		/// Same persistence steps as RetrieveAccessTokenAsync, but the token comes from a refresh
		/// token. The stored refresh token is replaced by the one returned here. A refresh asked
		/// for while another runs waits for that one instead of spending the same refresh token
		/// again, and the flag is cleared however the refresh ends.
		/// </summary>
		public async Task<AccessToken> RetrieveAccessTokenFromRefreshAsync(string refreshToken)
		{

			var isDecrypted = true;
			if (isDecrypted)
			{
				if (!_collectingAccesToken)
				{
					_collectingAccesToken = true;
					try
					{
						// The refresh token passed in is spent here. The new refresh token from
						// the response replaces it in the store a few lines below.
						var accessToken = await IdentityServer.RetrieveAccessTokenFromRefreshAsync(refreshToken);
						if (accessToken == null)
							throw new ApplicationException("Token could not be retrieved.");
						_accessToken = accessToken;
						this._accountManager.StoreCredential(GeneralConstants.IDServerAccessToken, accessToken.token);
						this._accountManager.StoreCredential(GeneralConstants.IDServerRefreshToken, accessToken.refresh_token);
						BzLogging.Log(accessToken.ExpireDate.ToString("s"), "DEBUG");
						this._accountManager.StoreCredential(GeneralConstants.IDServerExpire, accessToken.ExpireDate.ToString("s"));
						return accessToken;
					}
					finally
					{
						_collectingAccesToken = false;
					}
				}
				else
				{
					// Waits for the running retrieval to finish. Its result, or any older
					// _accessToken, is returned below. If there is none, this call throws even
					// though the other run may have failed for its own reason.
					await Task.Run(() =>
					{
						while (_collectingAccesToken)
						{
							Thread.Sleep(30);
						}
					});
				}
			}
			if (_accessToken != null)
				return _accessToken;
			throw new ApplicationException("Token could not be retrieved.");
		}

		/// <summary>
		/// Calls a fixed absolute URL with its own HttpClient, not through any of the service
		/// objects, and sends no auth headers.
		/// </summary>
		public async Task<string> GetHomePage()
		{

			try
			{
				var request = new HttpRequestMessage(HttpMethod.Get, "https://cinema-acc.example/services/cinema_settings/selected_homepage_view");
				var client = new HttpClient();
				var response = await client.SendAsync(request);
				var responseBody = await response.Content.ReadAsStringAsync();
				// Strips brackets and quotes, so a one-element JSON array such as ["grid"] becomes
				// grid. The status code is not checked, so an error body is stripped the same way.
				// Any exception gives an empty string.
				return responseBody.Replace("[", string.Empty).Replace("]", string.Empty).Replace("\"",string.Empty);
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		#endregion


		#region GeneralRequests

		/// <summary>
		/// With addHeader true this blocks on GenerateHeader().Result, which may wait for a token
		/// refresh (run on the thread pool, so a UI thread can block on it). Methods other than
		/// GET, POST and PUT return a null Task, not a faulted one.
		/// </summary>
		public Task<string> PerformRequest(List<PelmetoBaseService.ServiceVariable> variableList, Method method, String url, ContentType type = ContentType.plaintext, bool addHeader = true)
        {
            // Headers are built outside the try. A failing token lookup or refresh therefore
            // propagates to the caller instead of becoming an "error: " task.
            WebHeaderCollection headerCollection = null;
            if (addHeader)
                headerCollection = GenerateHeader().Result;

			Console.WriteLine("Method: PerformRequest - Url: " +url);

			// The catch only sees exceptions thrown before a task is handed back. A task that
			// faults later is returned unchanged, and its fault reaches whoever awaits it.
			try
            {
				switch (method)
				{
					case Method.GET:
						return _service.asyncGetRequest(url, variableList, type, null, headerCollection);
					case Method.POST:
						return _service.asyncPostRequest(url, variableList, type, null, headerCollection);
					case Method.PUT:
						return _service.asyncPutRequest(url, variableList, type, null, headerCollection);
				    default:
				        return null;
				}
            }
            catch (Exception ex)
            {
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
            }

        }

        /// <summary>
        /// Sends the JSON string as the PUT body with no headers. Because the request is awaited
        /// inside the try, failures during the request itself also come back as an "error: "
        /// string.
        /// </summary>
        public async Task<string> PerformRequest(String json, Method method, String url)
		{
			// Any method other than PUT gives a null result rather than a request.
			try
			{
				switch (method)
				{
					case Method.PUT:
                        return await _service.asyncPutRequest(url, json, ContentType.json, null, null, false);
				    default:
				        return null;
				}
			}
			catch (Exception ex)
			{
				return "error: " + ex.Message;
			}
		}

		/// <summary>
		/// Sends an empty header collection, so OpenX requests carry no token, cookie or CSRF
		/// value.
		/// </summary>
		public Task<string> PerformOpenXRequest(List<PelmetoBaseService.ServiceVariable> variableList, Method method, String url, ContentType type = ContentType.plaintext)
        {
			var headerCollection = new WebHeaderCollection();
			try
			{
				switch (method)
				{
					case Method.GET:
						return _openXService.asyncGetRequest(url, variableList, type, null, headerCollection);
					case Method.POST:
						// POST always sends JSON, whatever type the caller passes; only GET
						// honours the type argument.
						return _openXService.asyncPostRequest(url, variableList, ContentType.json, null, headerCollection);
				    default:
				        return null;
				}
			}
			catch (Exception ex)
			{
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}


		/// <summary>
		/// The token is placed in Authorization exactly as given, so the caller supplies any scheme
		/// prefix.
		/// </summary>
		public async Task<string> GetUserInfo(string accessToken)
		{

			var headerCollection = new WebHeaderCollection();
			headerCollection.Add("Authorization", accessToken);
			var url = IdentityServer.BaseUrl + "/connect/userinfo?scope=profile%20mitemex-required%20openid%20KineUserProfileAPI";
			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
			new PelmetoBaseService.ServiceVariable("scope", "profile%20mitemex-required%20openid%20KineUserProfileAPI"),
			};

            // The scope is passed both in the built URL string and as a variable. The request
            // actually sent goes through _IDServerUser to the relative path connect/userinfo with
            // that variable.
            var json = await _IDServerUser.asyncGetRequest("connect/userinfo", variableList, ContentType.json, null, headerCollection);

            var client = new HttpClient();
			client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
			var request = new HttpRequestMessage(HttpMethod.Get, url);
			request.Headers.Add("User-Agent", "PostmanRuntime/7.28.4");

			// Invalid JSON makes DeserializeObject throw, so the method faults even though it
			// returns the raw json string.
			var userInfo = JsonConvert.DeserializeObject<UserInfoIS>(json);
            return json;
		}

		/// <summary>
		/// The argument is used as the request path on the OpenX base, with no parameters added.
		/// </summary>
		public Task<string> GetOpenXAvailable(string encoded_url = "")
        {

			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
			};
			return PerformOpenXRequest(variableList, Method.GET, encoded_url);
		}

		/// <summary>
		/// Like the other content reads, this passes addHeader false, so it never touches tokens
		/// and works signed out. progList is always 2; the theater filter is added only when a name
		/// is given.
		/// </summary>
		public Task<string> GetAllMovies( string theaterName = "")
		{
			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
			   new PelmetoBaseService.ServiceVariable("progList", 2),
			};
            if(!string.IsNullOrEmpty(theaterName)) variableList.Add(new PelmetoBaseService.ServiceVariable("filterProgTheater", theaterName));

			Console.WriteLine("Method: GetAllMovies - Url: services/content/1.3/open/movies");

			return PerformRequest(variableList, Method.GET, "services/content/1.3/open/movies", ContentType.plaintext, false);
		}

		/// <summary>
		/// The theater is sent under the name tid here, not filterProgTheater as in the movie
		/// queries.
		/// </summary>
		public Task<string> GetTop10(string theaterName = "")
		{
			var variableList = new List<PelmetoBaseService.ServiceVariable>();

			if (!string.IsNullOrEmpty(theaterName)) variableList.Add(new PelmetoBaseService.ServiceVariable("tid", theaterName));

			Console.WriteLine("Method: GetTop10 - Url: services/content/1.3/open/top10");

            return PerformRequest(variableList, Method.GET, "services/content/1.3/open/top10", ContentType.plaintext, false);
        }

		public Task<string> GetAllPeople()
        {
			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
			   new PelmetoBaseService.ServiceVariable("active", 1),
			};

			Console.WriteLine("Method: GetAllPeople - Url: services/content/1.3/open/persons");

            return PerformRequest(variableList, Method.GET, "services/content/1.3/open/persons", ContentType.plaintext, false);
        }

        public Task<string> GetAllMovieTheaters()
        {
			
			return PerformRequest(new List<PelmetoBaseService.ServiceVariable>(), Method.GET, "services/content/1.3/open/theaters", ContentType.plaintext, false);
        }

		/// <summary>
		/// Authenticates with the client name and secret from GeneralConstants in a JSON POST body
		/// rather than with a token header.
		/// </summary>
		public Task<string> GetAllSystemItems()
		{
			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
				new PelmetoBaseService.ServiceVariable("client", GeneralConstants.AuthClient),
				new PelmetoBaseService.ServiceVariable("secret", GeneralConstants.AuthPassword),
			};

			Console.WriteLine("Method: GetAllSystemItems - Url: services/jwt/1.0/settings");

			return PerformRequest(variableList, Method.POST, "services/jwt/1.0/settings", ContentType.json, false);
		}

		public Task<string> GetAllTerms()
		{
			Console.WriteLine("Method: GetAllTerms - Url: services/content/1.3/open/terms");
			
			return PerformRequest(new List<PelmetoBaseService.ServiceVariable>(), Method.GET, "services/content/1.3/open/terms", ContentType.plaintext, false);
		}


		/// <summary>
		/// Sends exactly one caller-chosen parameter to the movies endpoint; GetTicketMatrix uses
		/// it with progList 4.
		/// </summary>
		public Task<string> GetFilteredMovies(String key, object value)
        {
			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
				new PelmetoBaseService.ServiceVariable(key, value),
			};

			Console.WriteLine("Method: GetFilteredMovies - Url: services/content/1.3/open/movies");

			return PerformRequest(variableList, Method.GET, "services/content/1.3/open/movies", ContentType.plaintext, false);
		}

		public Task<string> GetTheaterDetailInfo(String theaterId)
        {
			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
			   new PelmetoBaseService.ServiceVariable("tid", theaterId),
			   new PelmetoBaseService.ServiceVariable("theaterDetail", 1),
			   new PelmetoBaseService.ServiceVariable("screenList", 1),
			};

			Console.WriteLine("Method: GetTheaterDetailInfo - Url: services/content/1.3/open/theaters", ContentType.plaintext, false);

			return PerformRequest(variableList, Method.GET, "services/content/1.3/open/theaters", ContentType.plaintext, false);
        }

		/// <summary>
		/// movieDetail defaults to 1, while the showtime queries below send 0.
		/// </summary>
		public Task<string> GetMovieDetail(String movieId, int movieDetail = 1)
        {
			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
			   new PelmetoBaseService.ServiceVariable("mid", movieId),
			   new PelmetoBaseService.ServiceVariable("movieDetail", movieDetail),
			};

			Console.WriteLine("Method: GetMovieDetail - Url: services/content/1.3/open/movies");

			return PerformRequest(variableList, Method.GET, "services/content/1.3/open/movies", ContentType.plaintext, false);
		}

		/// <summary>
		/// Parameters go out in list order. For theaterId "T1" and no date, the list is mid,
		/// movieDetail, progList, filterProgTheater, then progDetail, which is always appended
		/// last.
		/// </summary>
		public Task<string> GetMovieDatesInTheater(string movieId, string theaterId = "", string date = "")
		{
			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
			   new PelmetoBaseService.ServiceVariable("mid", movieId),
			   new PelmetoBaseService.ServiceVariable("movieDetail", 0),
			   new PelmetoBaseService.ServiceVariable("progList", 3),
			};

			if (!string.IsNullOrEmpty(theaterId)) variableList.Add(new PelmetoBaseService.ServiceVariable("filterProgTheater", theaterId));
			if (!string.IsNullOrEmpty(date)) variableList.Add(new PelmetoBaseService.ServiceVariable("filterProgDate", date));

			variableList.Add(new PelmetoBaseService.ServiceVariable("progDetail", 1));

			Console.WriteLine("Method: GetMovieDatesInTheater - Url: services/content/1.3/open/movies");

			return PerformRequest(variableList, Method.GET, "services/content/1.3/open/movies", ContentType.plaintext, false);
		}

        /// <summary>
        /// Unlike GetMovieDatesInTheater, both filters are sent even when theaterId or date is
        /// empty.
        /// </summary>
        public Task<string> GetAllTicketsForTheaterAndDate(String theaterId, string date)
        {
			var variableList = new List<PelmetoBaseService.ServiceVariable>()
			{
			   new PelmetoBaseService.ServiceVariable("movieDetail", 0),
			   new PelmetoBaseService.ServiceVariable("progDetail", 1),
			   new PelmetoBaseService.ServiceVariable("progList", 3),
			   new PelmetoBaseService.ServiceVariable("filterProgTheater", theaterId),
			   new PelmetoBaseService.ServiceVariable("filterProgDate", date),
			};

			Console.WriteLine("Method: GetAllTicketsForTheaterAndDate - Url: services/content/1.3/open/movies");

			return PerformRequest(variableList, Method.GET, "services/content/1.3/open/movies", ContentType.plaintext, false);
        }

        public Task<string> GetTicketMatrix()
        {
			return GetFilteredMovies("progList",4);
        }

		/// <summary>
		/// This content call keeps the defaults, plaintext and addHeader true. It therefore builds
		/// auth headers and can trigger a token refresh, unlike the other content reads. movieId is
		/// appended to the path as given.
		/// </summary>
		public Task<string> GetUpsellTickets(string movieId, string theaterId, string date)
        {
			var variableList = new List<PelmetoBaseService.ServiceVariable>();
			if (!string.IsNullOrEmpty(theaterId)) variableList.Add(new PelmetoBaseService.ServiceVariable("tid", theaterId));
			if (!string.IsNullOrEmpty(date)) variableList.Add(new PelmetoBaseService.ServiceVariable("date", date));

			return PerformRequest(variableList, Method.GET, "services/content/1.3/open/upsells/" + movieId);
		}

		public Task<string> GetAlerts()
        {
			return PerformRequest(new List<PelmetoBaseService.ServiceVariable>(), Method.GET, "services/content/1.3/open/alerts", ContentType.plaintext, false);
        }

		#endregion

		#region User CALLS

		/// <summary>
		/// GenerateHeader is called inside the try here. A token failure is reported through
		/// BzLogging and returned as an "error: " task rather than thrown.
		/// </summary>
		public Task<string> PostProblem(string fName, string lName, string email, string theaterId, string location, string message, string phone)
		{
			try
			{
				var headerCollection = GenerateHeader().Result;

				var variableList = new List<PelmetoBaseService.ServiceVariable>()
				{
					new PelmetoBaseService.ServiceVariable("first_name", fName),
					new PelmetoBaseService.ServiceVariable("name", lName),
					new PelmetoBaseService.ServiceVariable("email", email),
					new PelmetoBaseService.ServiceVariable("theater_uuid", theaterId),
					new PelmetoBaseService.ServiceVariable("location", location),
					new PelmetoBaseService.ServiceVariable("description", message),
					new PelmetoBaseService.ServiceVariable("phone", phone),
				};

				// Posts the form as JSON to the theater alert path with the service's default
				// timeout. Each variable name is the server's field name.
				return _service.asyncRawUrlPostRequest("services/user/1.2/theater/alert", variableList, ContentType.json, _service.DefaultTimeout,null, headerCollection);
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}

		public Task<string> CreateAccount(string email, string preferredTheaterId)
		{
			try
			{
				// Headers are built even for registration, so a stored token, if present, is sent
				// along.
				var headerCollection = GenerateHeader().Result;


				var variableList = new List<PelmetoBaseService.ServiceVariable>()
				{
					new PelmetoBaseService.ServiceVariable("username", email),
					new PelmetoBaseService.ServiceVariable("preferred_theater", preferredTheaterId),
				};

				return _service.asyncRawUrlPostRequest("services/user/1.2/auth/register", variableList, 
                    ContentType.json, _service.DefaultTimeout, null, headerCollection);
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}

		/// <summary>
		/// The password travels in the JSON body next to the username and preferred theater.
		/// </summary>
		public Task<string> Login(string email, string password, string preferredTheaterId)
		{
			try
			{
				var headerCollection = GenerateHeader().Result;


				var variableList = new List<PelmetoBaseService.ServiceVariable>()
				{
					new PelmetoBaseService.ServiceVariable("username", email),
					new PelmetoBaseService.ServiceVariable("password", password),
					new PelmetoBaseService.ServiceVariable("preferred_theater", preferredTheaterId),
				};

				return _service.asyncRawUrlPostRequest("services/user/1.2/auth/login", variableList, 
                    ContentType.json, _service.DefaultTimeout, null, headerCollection);
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}
		/// <summary>
		/// Completes at once with an empty string and sends no request.
		/// </summary>
		public async Task<string> Logout()
		{
            return string.Empty;
		}

		public Task<string> Login(string token, LoginThirdPartyEnum loginSource)
		{
			try
			{
				string method;
				// Maps the login source to the last path segment. Any value other than FACEBOOK or
				// APPLE leaves it empty, so the post goes to services/user/1.2/auth/ itself.
				switch (loginSource)
				{
					case LoginThirdPartyEnum.FACEBOOK:
						method = "fblogin";
						break;
					case LoginThirdPartyEnum.APPLE:
						method = "applelogin";
						break;
					default:
						method = "";
						break;

				}
				var headerCollection = GenerateHeader().Result;

				var variableList = new List<PelmetoBaseService.ServiceVariable>()
				{
					new PelmetoBaseService.ServiceVariable("access_token", token),
				};
                var preferredFavoriteTheater = UserController.Instance.FavoriteMovieTheaterShortcut;
                // preferred_theater is added only when the user has a favourite theater set;
                // otherwise only the third-party token is sent.
                if (preferredFavoriteTheater != null)
                    variableList.Add(new PelmetoBaseService.ServiceVariable("preferred_theater", preferredFavoriteTheater));
				return _service.asyncRawUrlPostRequest("services/user/1.2/auth/" + method, variableList, ContentType.json, _service.DefaultTimeout, null, headerCollection);
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}

		/// <summary>
		/// Posts only the username to the same login path that Login uses with a password.
		/// </summary>
		public Task<string> ValidateEmail(string email)
		{
			try
			{
				var headerCollection = GenerateHeader().Result;


				var variableList = new List<PelmetoBaseService.ServiceVariable>()
				{
					new PelmetoBaseService.ServiceVariable("username", email),
				};

				return _service.asyncRawUrlPostRequest("services/user/1.2/auth/login", variableList, ContentType.json, _service.DefaultTimeout, null, headerCollection);
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}

		public Task<string> RecoverEmail(string email)
		{
			try
			{
				var headerCollection = GenerateHeader().Result;


				var variableList = new List<PelmetoBaseService.ServiceVariable>()
				{
					new PelmetoBaseService.ServiceVariable("username", email),
				};

				return _service.asyncRawUrlPostRequest("services/user/1.2/auth/reset", variableList, ContentType.json, _service.DefaultTimeout, null, headerCollection);
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}

		/// <summary>
		/// Posts an empty body to auth/me under _locker. The response is the raw string from the
		/// main service, unlike GetUserInfo(string), which asks the identity server.
		/// </summary>
		public Task<string> GetUserInfo()
		{
			try
			{
				lock (_locker)
				{
					var headerCollection = GenerateHeader().Result;

					return _service.asyncRawUrlPostRequest("services/user/1.2/auth/me", new List<PelmetoBaseService.ServiceVariable>(), ContentType.json, _service.DefaultTimeout,null, headerCollection);
				}
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}

		/// <summary>
		/// Same pattern as GetUserInfo() but uses GET for the notification list.
		/// </summary>
		public Task<string> GetUserNotifications()
		{
			try
			{
				lock (_locker)
				{
					var headerCollection = GenerateHeader().Result;

					return _service.asyncRawGetRequest("services/user/1.2/notifications", new List<PelmetoBaseService.ServiceVariable>(), ContentType.json, _service.DefaultTimeout, null, headerCollection);
				}
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}
        
		/// <summary>
		/// The numeric id becomes the last path segment. For example, 42 gives
		/// services/user/1.2/notifications/read/42.
		/// </summary>
		public Task<string> ReadNotification( int id)
		{
			try
			{
				var headerCollection = GenerateHeader().Result;

				return _service.asyncRawUrlPostRequest("services/user/1.2/notifications/read/" + id, new List<PelmetoBaseService.ServiceVariable>(), ContentType.json, _service.DefaultTimeout, null, headerCollection);
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}

		public Task<string> SeenNotification(int id)
		{
			try
			{
				var headerCollection = GenerateHeader().Result;

				return _service.asyncRawUrlPostRequest("services/user/1.2/notifications/seen/" + id, new List<PelmetoBaseService.ServiceVariable>(), ContentType.json, _service.DefaultTimeout, null, headerCollection);
			}
			catch (Exception ex)
			{
				BzLogging.SendException(ex, "");
				return Task<string>.Factory.StartNew(() => "error: " + ex.Message);
			}
		}

		/// <summary>
		/// The list names top5, watched and wishlist below become paths such as api/Movie/top5 on
		/// the identity-server API.
		/// </summary>
		public Task<string> GetTop5()
		{
			return  UserGetCall("top5");
		}

		public Task<string> GetWatchedList()
		{
			return UserGetCall("watched");
		}

		public Task<string> GetFavoriteList()
		{
			return UserGetCall("wishlist");
		}

		public Task<string> StoreFavoriteMovieId(string movieId)
		{
			lock (_locker)
			{
				var variableList = new List<PelmetoBaseService.ServiceVariable>()
				{
				};

				// The movie id travels only in the path; the body list is empty.
				return UserStoreCall($"wishlist/{movieId}", variableList);

			}
		}

		public Task<string> DeleteFavoriteMovieId(string movieId)
		{
			lock (_locker)
			{
				return UserDeleteCall($"wishlist/{movieId}");
			}
		}

		/// <summary>
		/// The theater is sent under the field name complexCode; the rating is sent as the int
		/// given.
		/// </summary>
		public Task<string> StoreWatchedMovieId(string movieId, string theaterId, int rating)
		{
			lock (_locker)
			{
				var variableList = new List<PelmetoBaseService.ServiceVariable>()
				{
					new PelmetoBaseService.ServiceVariable("movieId", movieId),
					new PelmetoBaseService.ServiceVariable("rating", rating),
					new PelmetoBaseService.ServiceVariable("complexCode", theaterId),
				};

				return UserStoreCall("watched/add", variableList);
			}
		}

		public Task<string> DeleteWatchedMovieId(string movieId, int ratingId)
		{
			lock (_locker)
			{
				return UserDeleteCall($"watched/{movieId}");
			}
		}

		/// <summary>
		/// Actor, director and genre ids are ints formatted into the path, for example actors/12.
		/// </summary>
		public Task<string> StoreFavoriteActor(int actorId)
		{
			lock (_locker)
			{
				return UserStoreCall($"actors/{actorId}");
			}
		}

		public Task<string> DeleteFavoriteActor(int actorId)
		{
			lock (_locker)
			{
				return UserDeleteCall($"actors/{actorId}");
			}
		}

		public Task<string> StoreFavoriteDirector(int directorId)
		{
			lock (_locker)
			{
				return UserStoreCall($"directors/{directorId}");
			}
		}

		public Task<string> DeleteFavoriteDirector(int directorId)
		{
			lock (_locker)
			{
				return UserDeleteCall($"directors/{directorId}");
			}
		}

		public Task<string> StoreFavoriteGenre(int genreId)
		{
			lock (_locker)
			{
				return UserStoreCall($"genres/{genreId}");
			}
		}

		public Task<string> DeleteFavoriteGenre(int genreId)
		{
			lock (_locker)
			{
				return UserDeleteCall($"genres/{genreId}");
			}
		}

		/// <summary>
		/// Goes through UserStoreCall, so the theater is set by a POST to
		/// api/Movie/theaters/{theaterId}.
		/// </summary>
		public Task<string> UpdateFavoriteTheater(string theaterId)
		{
			lock (_locker)
			{
				return UserStoreCall($"theaters/{theaterId}");
			}
		}

		public Task<string> GetMyCards()
		{
			return UserGetCall("cards");
		}

		public Task<string> GetMyTickets()
		{
			return UserGetCall("tickets");
		}

        /// <summary>
        /// Shared by the list reads. It uses the identity-server backend but takes its timeout from
        /// _service. Null variables become an empty list, and headers are built synchronously, so a
        /// token refresh blocks the calling thread here.
        /// </summary>
        protected Task<string> UserGetCall(string url, List<PelmetoBaseService.ServiceVariable> variables = null)
        {
			var headerCollection = GenerateHeader().Result;

			if (variables == null)
				variables = new List<PelmetoBaseService.ServiceVariable>();
			Console.WriteLine("Method: UserGetCall - Url: api/movie/" + url);
			return _IDServerService.asyncRawGetRequest($"api/Movie/{url}", variables, ContentType.json, _service.DefaultTimeout, null, headerCollection);
        }

        /// <summary>
        /// Same header and variable handling as UserGetCall, but sends a DELETE with plaintext
        /// content type.
        /// </summary>
        protected Task<string> UserDeleteCall(string url, List<PelmetoBaseService.ServiceVariable> variables = null)
		{
			var headerCollection = GenerateHeader().Result;

			if (variables == null)
				variables = new List<PelmetoBaseService.ServiceVariable>();
			Console.WriteLine("Method: UserDeleteCall - Url: api/movie/" + url);
			return _IDServerService.asyncRawUrlDeleteRequest($"api/Movie/{url}", variables, ContentType.plaintext, _service.DefaultTimeout, null, headerCollection);
		}
        /// <summary>
        /// Same header and variable handling, but sends a POST with a JSON body built from the
        /// variables.
        /// </summary>
        protected Task<string> UserStoreCall(string url, List<PelmetoBaseService.ServiceVariable> variables = null)
        {
			var headerCollection = GenerateHeader().Result;

			if (variables == null)
				variables = new List<PelmetoBaseService.ServiceVariable>();
			Console.WriteLine("Method: UserPostCall - Url: api/movie/" + url);
			return _IDServerService.asyncRawUrlPostRequest($"api/Movie/{url}", variables, ContentType.json, _service.DefaultTimeout, null, headerCollection);
        }
        #endregion


        public async Task<FileObjectVO> DownloadWikitudeDataSet(MovieMarkersVO movieMarkersVO)
		{
			return null;
		}

		/// <summary>
		/// Builds the authenticated headers. The token goes into Authorization as-is, with no
		/// "Bearer" prefix added here. Authorization, Cookie and X-CSRF-Token are only added when
		/// non-empty, and ResetService sets the last two to "" so they drop out.
		/// </summary>
		private async Task<WebHeaderCollection> GenerateHeader()
        {
			// The token is fetched on the thread pool and awaited without the caller's context:
			// callers block on this task, and a refresh continuing on their blocked thread would
			// never finish.
			string accessToken = await Task.Run(() => GetAccessToken()).ConfigureAwait(false);

			var headerCollection = new WebHeaderCollection();
            if (!string.IsNullOrEmpty(accessToken))
                headerCollection.Add("Authorization", accessToken);
            if (!string.IsNullOrEmpty(CookieHeaderValue))
                headerCollection.Add("Cookie", CookieHeaderValue);
            if (!string.IsNullOrEmpty(XCSRFToken))
                headerCollection.Add("X-CSRF-Token", XCSRFToken);
			return headerCollection;

		}


		/// <summary>
		/// JSON shape of an identity-server token response. access_token is mapped onto token and
		/// refresh_token onto refresh_token.
		/// </summary>
		public class AccessTokenIS
		{
			public AccessTokenIS()
			{
				// Newtonsoft calls this constructor when deserializing, so lifetimes are counted
				// from the moment the response is parsed, not from when the server issued the
				// token.
				this.creationDateTime = System.DateTime.Now;
			}
			public string id_token { get; set; }

			[JsonProperty(PropertyName = "access_token")]
			public string token { get; set; }

			public int expires_in { get; set; }

			[JsonIgnore]
			public bool Expired
			{
				get
				{
					// Expired when there is no token or the lifetime has run out. For example,
					// with expires_in 3600, an object created at 10:00 counts as expired from just
					// after 11:00.
					if (string.IsNullOrEmpty(this.token) || this.creationDateTime.AddSeconds(this.expires_in) < System.DateTime.Now)
						return true;
					return false;
				}
			}

			[JsonProperty(PropertyName = "refresh_token")]
			public string refresh_token { get; set; }

			private System.DateTime creationDateTime;
		}

		/// <summary>
		/// Token record as returned by IdentityServer and mapped to the tblAccessToken table. Each
		/// new instance gets a fresh Guid key.
		/// </summary>
		[SQLite.Table("tblAccessToken")]
		public class AccessToken
		{
			public AccessToken()
			{
				this.creationDateTime = System.DateTime.Now;
				this.Id = Guid.NewGuid();
			}

			[JsonIgnore]
			[SQLite.Column("Id")][SQLite.PrimaryKey]
			public Guid Id { get; set; }
			/// <summary>
			/// This type has no JsonProperty attributes, so JSON fields must match the property
			/// names (token, refresh_token, expires_in, id_token) to be filled.
			/// </summary>
			[SQLite.Column("token")]
			public string token { get; set; }
			[SQLite.Column("refresh_token")]
            
			public string refresh_token { get; set; }
			[SQLite.Column("expires_in")]
			public int expires_in { get; set; }
			[SQLite.Column("id_token")]
			public string id_token { get; set; }

			[JsonIgnore]
			public bool Expired
			{
				get
				{
					if (string.IsNullOrEmpty(this.token) || this.creationDateTime.AddSeconds(this.expires_in) < System.DateTime.Now)
						return true;
					return false;
				}
			}
			[JsonIgnore]
			public DateTime ExpireDate { get
				{
					// This is the value the retrieval methods store as the expiry. For example, an
					// object built at 10:00 with expires_in 3600 yields 11:00, written as a
					// sortable string.
					return this.creationDateTime.AddSeconds(this.expires_in);
				}
			}
			/// <summary>
			/// Private field set only by the constructor, so ExpireDate is always relative to when
			/// this object was created.
			/// </summary>
			private System.DateTime creationDateTime;
		}

        #region File Download

        /// <summary>
        /// Treats file.BaseUrl as the full download URL. The same FileObjectVO is returned with
        /// DownloadSucces and, on success, Path updated.
        /// </summary>
        public static async Task<FileObjectVO> DownloadFileAsync(FileObjectVO file, bool deleteIfExists = false)
		{
			string urlToDownload = "";
            urlToDownload = file.BaseUrl;

			var client = new WebClient();
			try
			{
				// An invalid URL throws here and lands in the outer catch. The file is then
				// returned with DownloadSucces left as it was, not set to false.
				Uri uriToDownload = new Uri(urlToDownload);
				byte[] downloadedData = null;
				try
				{
					downloadedData = await client.DownloadDataTaskAsync(uriToDownload);
				}
				catch (OperationCanceledException)
				{
					file.DownloadSucces = false;
					return file;
				}
				catch (Exception ex)
				{
					// Any other download failure also returns the file with DownloadSucces false.
					// Inner exception details are printed with the URL for diagnosis.
					client.CancelAsync();
					if (ex.InnerException != null)
					{
						Console.WriteLine(ex.InnerException);
						Console.WriteLine(urlToDownload);
					}
					file.DownloadSucces = false;
					return file;
				}
				FileHelper fileHelper = new FileHelper();
				// The target path is the folder resolved by ConstructPath joined with the file
				// name. An existing file is removed first only when deleteIfExists is true.
				string localFilename = fileHelper.ConstructPath(file.Folder) + "/" + file.Name;
				if (deleteIfExists)
				{
					if (fileHelper.Exists(localFilename))
						fileHelper.Delete(localFilename);
				}
				// The folder is created before saving, so a first download into a new folder does
				// not fail.
				fileHelper.MakeDirectory(file.Folder);
				// An empty body saves nothing and leaves Path unchanged, yet still reports
				// DownloadSucces true below.
				if (downloadedData.Length == 0)
				{
					Console.WriteLine("Downloaded file is empty!");
				}
				else
				{
					// SaveLocalAsync's return value becomes the file's Path. If saving throws, the
					// outer catch returns the file without setting DownloadSucces.
					file.Path = await fileHelper.SaveLocalAsync(downloadedData, file.Folder, file.Name);
				}
				client.Dispose();
				file.DownloadSucces = true;
				return file;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				return file;
			}
		}

		#endregion


	}
}
