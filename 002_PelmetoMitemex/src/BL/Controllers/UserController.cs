/*
 * Holds the signed-in user's session and preferences as one process-wide instance. It signs in by
 * password, Facebook, Apple or an identity-server token, puts the resulting cookie and XCSRF token
 * on the shared service access object and in the account store, and loads the user's details into
 * UserInfo. Detailed user JSON goes through UserFactory into a UserVO, which is written to the
 * local UserRepository and announced through UserSettingsUpdatedEvent on the UI thread. Toggle
 * methods run on the thread pool: they change the in-memory list and the local table first, then
 * call the service, and undo both when the reply is not accepted. The async sign-in,
 * account-creation and recovery methods first wait until AppController reports IsSynced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Error;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.Manager;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.Utils.Constants;
using Newtonsoft.Json;
using Pelmeto.BL.Interfaces;

namespace Pelmeto.Mitemex.BL.Controllers
{
    /// <summary>
    /// There is only one instance, built by the static field below through the private constructor,
    /// so every caller reaches the same state through Instance.
    /// </summary>
    public sealed class UserController
    {
        /// <summary>
        /// Initialised with the class, so the AccountManager exists and UserState is NOT_LOGGED_IN
        /// before any member is used.
        /// </summary>
        private readonly static UserController _instance = new UserController();
        /// <summary>
        /// The shared service access object: the cookie and XCSRF token set on it here affect every
        /// later request made through it.
        /// </summary>
        private MitemexServiceAccess _serviceAccess = MitemexServiceAccess.Instance;
        /// <summary>
        /// Cached favorite theater. Null or a TheaterId of "-1" makes the FavoriteMovieTheater
        /// getter look it up again, and SaveFavoriteTheater resets it to null.
        /// </summary>
        private TheaterVO _favoriteTheaterVO = null;
        /// <summary>
        /// Created lazily by the FavoriteMovieTheater getter. Its instance is also the lock object
        /// for the reload.
        /// </summary>
        private TheaterRepository _theaterRepo = null;
        /// <summary>
        /// Created lazily by checkUserRepo or UpdateCheckLogin, so each method that touches it
        /// calls checkUserRepo first.
        /// </summary>
        private UserRepository _userRepository = null;
        private IdentityServerRepository _identityServerRepository = null;
        /// <summary>
        /// Credential store keyed by GeneralConstants names. Session values, login values and
        /// identity-server tokens all live here.
        /// </summary>
        private IAccountManager _accountManager;

        public static UserController Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Allowed whenever AppController does not limit the country.
        /// </summary>
        public bool CanStoreItemLinkedToAccount
        {
            get { return !AppController.Instance.LimitForCountry; }
        }

        /// <summary>
        /// Id of the current favorite theater, or "" when the getter yields null. When no theater
        /// exists at all, the getter's sentinel makes this "-1".
        /// </summary>
        public string FavoriteMovieTheaterShortcut
        {
            get
            {
                if(FavoriteMovieTheater == null)
                {
                    return "";
                }

                return FavoriteMovieTheater.TheaterId;
            }
        }

        /// <summary>
        /// On a cache miss, reads the stored "FavoriteTheater" value and looks it up in the
        /// repository. When nothing is stored, or the lookup returns an empty id, it falls back to
        /// getNewFavoriteTheater. The "-1" sentinel is never treated as a hit, so every read
        /// retries until a theater exists.
        /// </summary>
        public TheaterVO FavoriteMovieTheater
        {
            get
            {
                if (_favoriteTheaterVO == null || _favoriteTheaterVO.TheaterId == "-1")
                {
                    // Redundant but to be sure....
                    if (_theaterRepo == null)
                    {
                        _theaterRepo = new TheaterRepository();
                    }

                    // Serialises the reload between threads that share this repository instance,
                    // so two threads do not both pick and save a default theater.
                    lock (_theaterRepo)
                    {
                        string favoriteTheater = AppController.Instance.GetSystemValue("FavoriteTheater");

                        if (!string.IsNullOrEmpty(favoriteTheater))
                        {
                            _favoriteTheaterVO = _theaterRepo.GetTheaterMatchingId(favoriteTheater, false);
                            // An id that no longer matches a theater comes back with an empty
                            // TheaterId. That is replaced here by a fresh default.
                            if (string.IsNullOrEmpty(_favoriteTheaterVO.TheaterId))
                            {
                                _favoriteTheaterVO = getNewFavoriteTheater();
                            }
                        }
                        else
                        {
                            _favoriteTheaterVO = getNewFavoriteTheater();
                        }
                    }
                }

                return _favoriteTheaterVO;
            }
        }

        /// <summary>
        /// Chooses the theater whose City sorts first and saves its id. SaveFavoriteTheater nulls
        /// the cache, but the getter then assigns this return value, so the cache ends up holding
        /// this theater. Example: theaters in cities "B" and "A" give the one in "A". With no
        /// theaters at all, a "-1" VO is returned and nothing is saved.
        /// </summary>
        private TheaterVO getNewFavoriteTheater()
        {
            var firstTheater = _theaterRepo.GetAllTheaters(false).OrderBy(x => x.City).FirstOrDefault();
            if (firstTheater != null)
            {
                SaveFavoriteTheater(firstTheater.TheaterId);
                return firstTheater;
            }
            else
            {
                return new TheaterVO { TheaterId = "-1" };
            }
        }

        /// <summary>
        /// Set by parseUserBaseInfo, by the detail loads, and by UpdateCheckLogin from whether an
        /// identity-server token is stored. Cleared only by BaseLogout.
        /// </summary>
        public bool IsLoggedIn { get; private set; }

        /// <summary>
        /// This and the following getters return an empty string while no user is loaded, so UI
        /// bindings never see null from them.
        /// </summary>
        public string UserName
        {
            get
            {
                if (UserInfo == null)
                {
                    return "";
                }

                return UserInfo.FullName;
            }
        }

        public string UserEmail
        {
            get
            {
                if (UserInfo == null)
                {
                    return "";
                }

                return UserInfo.Email;
            }
        }

        public UserVO UserInfo
        {
            get; private set;
        }

        public string UId
        {
            get
            {
                if(UserInfo == null)
                {
                    return string.Empty;
                }

                return UserInfo.Uid;
            }
        }

        /// <summary>
        /// With no user loaded, each call returns a new empty list, so anything added to it is
        /// dropped. Otherwise the toggle methods add to and remove from the collection this
        /// returns.
        /// </summary>
        public ICollection<int> FavoriteMovieList
        {
            get
            {
                if (UserInfo == null)
                {
                    ICollection<int> emptyMoviesIds = new List<int>();
                    return emptyMoviesIds;
                }

                return UserInfo.FavoriteMovieIds;
            }
        }

        /// <summary>
        /// ToggleWatchedMovie checks membership through this list but adds and removes entries
        /// through UserInfo.WatchedMovies.
        /// </summary>
        public ICollection<int> WatchedMovieList
        {
            get
            {
                if (UserInfo == null)
                {
                    ICollection<int> emptyMoviesIds = new List<int>();
                    return emptyMoviesIds;
                }

                return UserInfo.WatchedMovieIds;
            }
        }

        public ICollection<int> ToSortMovieList
        {
            get
            {
                if (UserInfo == null)
                {
                    ICollection<int> emptyMoviesIds = new List<int>();
                    return emptyMoviesIds;
                }

                return UserInfo.SortMovieIds;
            }
        }

        public ICollection<int> Top5List
        {
            get
            {
                if (UserInfo == null)
                {
                    ICollection<int> emptyMoviesIds = new List<int>();
                    return emptyMoviesIds;
                }

                return UserInfo.Top5Ids;
            }
        }

        /// <summary>
        /// Filled by setUserFavoritePeople from the repository after each detail load.
        /// ToggleFavoritePerson edits it in place.
        /// </summary>
        public ICollection<BaseActorDirectorVO> FavoriteActors
        {
            get
            {
                if(UserInfo == null)
                {
                    ICollection<BaseActorDirectorVO> peopleGuid = new List<BaseActorDirectorVO>();
                    return peopleGuid;
                }

                return UserInfo.Actors;
            }
        }

        public ICollection<BaseActorDirectorVO> FavoriteDirectors
        {
            get
            {
                if (UserInfo == null)
                {
                    ICollection<BaseActorDirectorVO> peopleGuid = new List<BaseActorDirectorVO>();
                    return peopleGuid;
                }

                return UserInfo.Directors;
            }
        }

        public ICollection<GenreVO> FavoriteGenres
        {
            get
            {
                if (UserInfo == null)
                {
                    ICollection<GenreVO> genreCodes = new List<GenreVO>();
                    return genreCodes;
                }

                return UserInfo.Genres;
            }
        }

        /// <summary>
        /// NOT_LOGGED_IN from the constructor and BaseLogout. FULL_ACCESS after Login() finds a
        /// stored user or a detail load completes.
        /// </summary>
        public UserStateEnum UserState { get; private set; }

        /// <summary>
        /// A theater id held until ToggleFavoriteTheater() applies it and clears it.
        /// </summary>
        public string TemporarilyFavoriteTheater { get; set; }

        /// <summary>
        /// True when any one of three entries is stored: the email, the Facebook key (which Apple
        /// sign-in also writes), or the identity-server access token.
        /// </summary>
        public bool DeviceHasStoredUserCredentials
        {
            get
            {
                if(_accountManager.ContainsCredential(GeneralConstants.EmailInAccountStore) || _accountManager.ContainsCredential(GeneralConstants.FBInAccountStore) || _accountManager.ContainsCredential(GeneralConstants.IDServerAccessToken))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// UserLoggedInEvent is raised after the background work of a sign-in ends. The settings
        /// event is always raised through the UI dispatcher. UserLoggedOutEvent is raised on
        /// whatever thread ran Logout.
        /// </summary>
        public event UserLoggedInDelegate UserLoggedInEvent;
        public delegate void UserLoggedInDelegate(LoginStateEnum enumVal);

        public event AccountCreatedDelegate AccountCreatedEvent;
        public delegate void AccountCreatedDelegate(LoginStateEnum enumVal);

        public event PasswordRecoveredDelegate PasswordRecoveredEvent;
        public delegate void PasswordRecoveredDelegate(LoginStateEnum enumVal);

        public event UserSettingsUpdatedDelegate UserSettingsUpdatedEvent;
        public delegate void UserSettingsUpdatedDelegate(UserSettingsUpdateSubFilterEnum subfilterEnumVal);

        public event UserLoggedOut UserLoggedOutEvent;
        public delegate void UserLoggedOut();

        /// <summary>
        /// Private, so the static field is the only way an instance is made.
        /// </summary>
        private UserController() 
        {
            _accountManager = new AccountManager();
            UserState = UserStateEnum.NOT_LOGGED_IN;
        }

        /// <summary>
        /// Restores the stored XCSRF token and cookie onto the service access object without any
        /// network call. It does this only when one of the login credentials is present, and copies
        /// each value only if it is stored.
        /// </summary>
        public void LoginOnlyCredentialsServices()
        {
            if (DeviceHasStoredUserCredentials)
            {
                if(_accountManager.ContainsCredential(GeneralConstants.XCSRFTokenInAccountStore))
                {
                    _serviceAccess.XCSRFToken = _accountManager.GetCredential(GeneralConstants.XCSRFTokenInAccountStore);
                }

                if(_accountManager.ContainsCredential(GeneralConstants.CookieInAccountStore))
                {
                    _serviceAccess.CookieHeaderValue = _accountManager.GetCredential(GeneralConstants.CookieInAccountStore);
                }
            }
        }

        /// <summary>
        /// Rebuilds UserInfo from the local database through UpdateCheckLogin, with no network
        /// request. If a stored user is found, it marks full access, tells AppController and raises
        /// the settings event on the UI thread. Otherwise only the IsLoggedIn value set by
        /// UpdateCheckLogin remains.
        /// </summary>
        public void Login()
        {
            checkUserRepo();

            UpdateCheckLogin();

            if (UserInfo != null)
            {
                IsLoggedIn = true;
                UserState = UserStateEnum.FULL_ACCESS;
                AppController.Instance.UserLoggedIn();
                AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                {
                    UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                });
            }
        }

        /// <summary>
        /// Reads the stored user's raw JSON and chooses the parser by token. With a non-empty
        /// identity-server token, the identity-server format is used; otherwise the user API's
        /// format is used. IsLoggedIn becomes true whenever the token entry is non-null, even if it
        /// is empty.
        /// </summary>
        public void UpdateCheckLogin()
        {
            if (_identityServerRepository == null)
                _identityServerRepository = IdentityServerRepository.Instance;

            var token = _accountManager.GetCredential(GeneralConstants.IDServerAccessToken);

            IsLoggedIn = token != null ? true : false;

            if (_userRepository == null)
            {
                _userRepository = new UserRepository();
            }

            // Cleared first so that, when no user is stored, UserInfo stays null and the list
            // getters fall back to empty lists.
            UserInfo = null;

            DBUserInfo idServer = _userRepository.GetCurrentUser();

            if (idServer != null)
            {
                // A user stored by the user API's sign-in (no identity-server token) is in that API's form.
                UserInfo = !string.IsNullOrEmpty(token) ? UserFactory.FormatUserDetailedInformationIDServer(idServer.RawJson) : UserFactory.FormatUserDetailedInformation(idServer.RawJson);
                // The stored answer has the movie lists of the sign-in; the tables have every
                // change made since (ToggleWatchedMovie, ToggleFavoriteMovie), so a start reads those.
                if (UserInfo != null)
                {
                    UserInfo.FavoriteMovieIds = _userRepository.GetUserLinkedMovieIds<DBUserMovie>();
                    // Rebuilds the watched entries from the table ids. Each id keeps the parsed
                    // entry (with its rating) when one exists, otherwise it gets a zeroed entry.
                    // Example: table ids [5, 7], parsed entry for 5 rated 4, gives 5 rated 4 and 7
                    // with 0, 0.
                    UserInfo.WatchedMovies = _userRepository.GetUserLinkedMovieIds<DBUserWatchedMovie>().Select(id => UserInfo.WatchedMovies.FirstOrDefault(x => x.MovieId == id) ?? new WatchedMovieVO(id, 0, 0)).ToList();
                }
            }
        }

        /// <summary>
        /// An async void method, so the caller learns the outcome only through UserLoggedInEvent. A
        /// first attempt goes through checkLoginResult. Failing that, an existing cookie counts as
        /// signed in while details load in the background. Failing that too, it logs out without
        /// the settings event and tries exactly once more.
        /// </summary>
        public async void Login(string email, string password, string preferredTheaterId)
        {
            checkUserRepo();

            await returnWhenSynced();

            // Work runs on the thread pool because the service calls below block on .Result.
            LoginStateEnum returnVal = await Task.Run<LoginStateEnum>(delegate ()
            {
                // An empty email or password returns UNKNOWN_ERROR without any service call.
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
                {
                    return LoginStateEnum.UNKNOWN_ERROR;
                }

                // Normalised before the request, so checkLoginResult stores the lowercased,
                // trimmed email for later forced logins.
                email = email.ToLower().Trim();

                string json = _serviceAccess.Login(email, password, preferredTheaterId).Result;
                if (checkLoginResult(email, password, json) == LoginStateEnum.LOGGED_IN)
                {
                    AppController.Instance.UpdateAlerts();
                    return LoginStateEnum.LOGGED_IN;
                }
                else if (!string.IsNullOrEmpty(_serviceAccess.CookieHeaderValue))
                {
                    loadUserDetailedInfoAsync();
                    AppController.Instance.UpdateAlerts();
                    return LoginStateEnum.LOGGED_IN;
                }
                else
                {
                    // Clears the cookie, tokens, stored credentials and user tables so the retry
                    // starts with no session state. This still raises UserLoggedOutEvent.
                    Logout(false);
                    json = _serviceAccess.Login(email, password, preferredTheaterId).Result;
                    if (checkLoginResult(email, password, json) == LoginStateEnum.LOGGED_IN)
                    {
                        AppController.Instance.UpdateAlerts();
                        return LoginStateEnum.LOGGED_IN;
                    }
                    else
                    {
                        AppController.Instance.UserLoggedOut();
                        // Matched on the lowercased reply. Example: "Wrong Password" gives
                        // WRONG_PASSWORD; any other failure text gives UNKNOWN_ERROR.
                        if (json.ToLower().Contains("wrong username or password") || json.ToLower().Contains("wrong password"))
                        {
                            return LoginStateEnum.WRONG_PASSWORD;
                        }
                        else
                        {
                            return LoginStateEnum.UNKNOWN_ERROR;
                        }
                    }
                }
            });

            UserLoggedInEvent?.Invoke(returnVal);
        }

        /// <summary>
        /// Stores the Facebook id, takes the session from the reply, and loads details
        /// synchronously before reporting. On an error reply, it shows the service's message when
        /// one parses, reports UNKNOWN_ERROR, and only after the event asks AppController to log
        /// out.
        /// </summary>
        public async void LoginUsingFacebook(string facebookId)
        {
            await returnWhenSynced();

            bool shouldLogout = false;
            AppController.Instance.UpdateAlerts();

            LoginStateEnum returnVal = await Task.Run<LoginStateEnum>(delegate ()
            {
                string json = _serviceAccess.Login(facebookId, LoginThirdPartyEnum.FACEBOOK).Result;

                // Replies beginning with "error" mean failure, the convention every service call
                // in this class is checked against.
                if (!json.StartsWith("error"))
                {
                    _accountManager.StoreCredential(GeneralConstants.FBInAccountStore, facebookId);

                    parseUserBaseInfo(json);
                    // Loaded before LOGGED_IN is reported, so that an action waiting on the login
                    // finds the user.
                    loadUserDetailedInfo();

                    return LoginStateEnum.LOGGED_IN;
                }
                else
                {
                    ServiceErrorVO error = _serviceAccess.ParseError(json);
                    if (error?.Error != null)
                    {
                        AppController.Instance.DisplayErrorPopup("ERROR_TITLE", error.Error, false, true, AppController.Instance.ShowInitFlow);
                    }

                    shouldLogout = true;

                    return LoginStateEnum.UNKNOWN_ERROR;
                }
            });

            UserLoggedInEvent?.Invoke(returnVal);
            if (shouldLogout)
                AppController.Instance.Logout();
        }

        /// <summary>
        /// Same flow as the Facebook sign-in, with two differences. The Apple id is stored under
        /// the Facebook key, so DeviceHasStoredUserCredentials counts it. Details load in the
        /// background, so LOGGED_IN can be reported before UserInfo is filled.
        /// </summary>
        public async void LoginUsingApple(string appleId)
        {
            await returnWhenSynced();

            bool shouldLogout = false;
            AppController.Instance.UpdateAlerts();

            LoginStateEnum returnVal = await Task.Run<LoginStateEnum>(delegate ()
            {
                string json = _serviceAccess.Login(appleId, LoginThirdPartyEnum.APPLE).Result;

                if (!json.StartsWith("error"))
                {
                    _accountManager.StoreCredential(GeneralConstants.FBInAccountStore, appleId);

                    parseUserBaseInfo(json);
                    loadUserDetailedInfoAsync();

                    return LoginStateEnum.LOGGED_IN;
                }
                else
                {
                    ServiceErrorVO error = _serviceAccess.ParseError(json);
                    if (error?.Error != null)
                    {
                        AppController.Instance.DisplayErrorPopup("ERROR_TITLE", error.Error, false, true, AppController.Instance.ShowInitFlow);
                    }

                    shouldLogout = true;

                    return LoginStateEnum.UNKNOWN_ERROR;
                }
            });

            UserLoggedInEvent?.Invoke(returnVal);
            if (shouldLogout)
                AppController.Instance.Logout();
        }

        /// <summary>
        /// Fetches and stores the user with the given token, then runs Login() to rebuild UserInfo
        /// from the repository. Any exception escaping those two steps shows its message, reports
        /// UNKNOWN_ERROR and triggers AppController.Logout after the event.
        /// </summary>
        public async void LoginUsingIDServer(string IDServerToken)
        {
            await returnWhenSynced();

            bool shouldLogout = false;
            AppController.Instance.UpdateAlerts();

            LoginStateEnum returnVal = await Task.Run<LoginStateEnum>(delegate ()
            {
                try
                {
                    // The details are loaded before LOGGED_IN is reported, so that an action
                    // waiting on the login finds the user. Failures inside the load are handled
                    // there, not by this catch.
                    loadUserDetailedInfoIDServer(IDServerToken);
                    // Reads back what ProcessUserDetailedInfoIDServer just wrote to the
                    // repository, and raises the settings event again.
                    Login();
                    return LoginStateEnum.LOGGED_IN;
                }
                catch (Exception ex)
                {
                    if (ex.Message != null)
                    {
                        AppController.Instance.DisplayErrorPopup("ERROR_TITLE", ex.Message, false, true, AppController.Instance.ShowInitFlow);
                    }

                    shouldLogout = true;

                    return LoginStateEnum.UNKNOWN_ERROR;
                }
            });

            UserLoggedInEvent?.Invoke(returnVal);
            if (shouldLogout)
                AppController.Instance.Logout();
        }

        /// <summary>
        /// Sends the lowercased, trimmed email with the current favorite theater id, which may be
        /// "" or "-1". Reading that id can itself pick and save a default theater. Non-error
        /// replies are classified by UserFactory; error replies report UNKNOWN_ERROR.
        /// </summary>
        public async void CreateAccount(string email)
        {
            await returnWhenSynced();

            string json = await Task.Run<string>(delegate ()
            {
                email = email.ToLower().Trim();
                string returnedJson = _serviceAccess.CreateAccount(email, FavoriteMovieTheaterShortcut).Result;
                return returnedJson;
            });

            if (!json.StartsWith("error"))
            {
                LoginStateEnum enumVal = UserFactory.CreatedUserIsValid(json);
                AccountCreatedEvent?.Invoke(enumVal);
            }
            else
            {
                AccountCreatedEvent?.Invoke(LoginStateEnum.UNKNOWN_ERROR);
            }
        }

        /// <summary>
        /// The email is lowercased but not trimmed. Success is raised as the FROM_EMAIL variant
        /// only when the caller sets comesFromEmailInput.
        /// </summary>
        public async void RecoverEmail(string email, bool comesFromEmailInput = false)
        {
            await returnWhenSynced();

            email = email.ToLower();

            bool passwordReset = await Task.Run<bool>(delegate ()
            {
                string json = _serviceAccess.RecoverEmail(email).Result;
                return !json.StartsWith("error") && UserFactory.RecoverEmailResult(json);
            });

            if (passwordReset)
            {
                if (comesFromEmailInput)
                {
                    PasswordRecoveredEvent?.Invoke(LoginStateEnum.RECOVER_ACCOUNT_SUCCESS_FROM_EMAIL);
                }
                else
                {
                    PasswordRecoveredEvent?.Invoke(LoginStateEnum.RECOVER_ACCOUNT_SUCCESS);
                }
            }
            else
            {
                PasswordRecoveredEvent?.Invoke(LoginStateEnum.UNKNOWN_ERROR);
            }
        }

        /// <summary>
        /// Persists the id and drops the cache, so the next FavoriteMovieTheater read looks the
        /// theater up again.
        /// </summary>
        public void SaveFavoriteTheater(string theaterId)
        {
            AppController.Instance.SaveSystemValue("FavoriteTheater", theaterId);
            _favoriteTheaterVO = null;
        }

        /// <summary>
        /// movieId must be an integer string. Nothing happens when the repository holds no current
        /// user. The list and the table are changed before the service call, and both are restored
        /// if the reply is rejected.
        /// </summary>
        public void ToggleFavoriteMovie(string movieId)
        {
            ThreadPool.QueueUserWorkItem((w) =>
            {
                checkUserRepo();

                if (!string.IsNullOrEmpty(movieId))
                {
                    int parsedId = int.Parse(movieId);

                    if (_userRepository.GetCurrentUser() != null)
                    {
                        if (!FavoriteMovieList.Contains(parsedId))
                        {
                            FavoriteMovieList.Add(parsedId);
                            _userRepository.StoreFavoriteMovieId(parsedId);
                            var text = _serviceAccess.StoreFavoriteMovieId(movieId).Result;

                            // An add is accepted when the reply is "true" (any case) or empty.
                            // Example: "True" keeps the movie; "false" removes it again and shows
                            // the error popup.
                            if (text.ToLower() != "true" && text.ToLower() != "")
                            {
                                FavoriteMovieList.Remove(parsedId);
                                _userRepository.RemoveFavoriteMovieId(parsedId);
                                AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "ERROR_CONTENT", false, false, false);
                            }
                        }
                        else
                        {
                            FavoriteMovieList.Remove(parsedId);
                            _userRepository.RemoveFavoriteMovieId(parsedId);

                            var text = _serviceAccess.DeleteFavoriteMovieId(movieId).Result;
                            // Removal accepts only "true", so an empty reply here restores the
                            // favorite.
                            if (text.ToLower() != "true")
                            {
                                FavoriteMovieList.Add(parsedId);
                                _userRepository.StoreFavoriteMovieId(parsedId);
                                AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "ERROR_CONTENT", false, false, false);
                            }
                        }

                        // Raised even after a rollback, so the UI redraws from the restored list.
                        AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                        {
                            UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DO_NOT_UPDATE_FILTERS);
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Adding records the movie locally and asks the user for a rating, with no service call
        /// here. StoreWatchedMovieRatingOnline is the method in this class that sends a watched
        /// movie to the service. Removal deletes it from the table, then the service, then memory.
        /// </summary>
        public void ToggleWatchedMovie(MovieCollectionVO movie)
        {
            ThreadPool.QueueUserWorkItem((w) =>
            {
                checkUserRepo();

                if (movie != null)
                {
                    int listMovieId = int.Parse(movie.MovieId);
                    if (UserInfo != null)
                    {
                        // Checking for locally stored data
                        if (!WatchedMovieList.Contains(listMovieId))
                        {
                            UserInfo.WatchedMovies.Add(new WatchedMovieVO(listMovieId, 0, 0));
                            _userRepository.StoreWatchedMovieId(listMovieId);
                            AppController.Instance.DisplayPopupRateMovie(movie);
                        }
                        else
                        {
                            _userRepository.RemoveWatchedMovieId(listMovieId);
                            // The rating id is read before the entry is removed from memory,
                            // because it is needed for the delete. When no entry matches, the
                            // default value is passed.
                            _serviceAccess.DeleteWatchedMovieId(movie.MovieId, UserInfo.WatchedMovies.Where(x => x.MovieId == listMovieId).Select(x => x.RatingId).FirstOrDefault());
                            UserInfo.WatchedMovies.Remove(UserInfo.WatchedMovies.FirstOrDefault(x => x.MovieId == listMovieId));
                        }

                        AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                        {
                            UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Sets the rating on the in-memory entry; a missing entry or user only gets logged. The
        /// rating is then sent with the current theater id. Any reply other than "true" removes the
        /// watched movie from the table, the service and memory, and shows the error popup. The
        /// reply is logged in every case.
        /// </summary>
        public void StoreWatchedMovieRatingOnline(string movieId, int rating)
        {
            ThreadPool.QueueUserWorkItem(delegate (object w)
            {
                if (!string.IsNullOrEmpty(movieId))
                {
                    checkUserRepo();
                    try
                    {
                        UserInfo.WatchedMovies.FirstOrDefault(x => x.MovieId == int.Parse(movieId)).Rating = rating;
                    }
                    catch (Exception e)
                    {
                        BzLogging.SendException(e, "");
                    }

                    string debugText = _serviceAccess.StoreWatchedMovieId(movieId, FavoriteMovieTheaterShortcut, rating).Result;

                    if (debugText.ToLower() != "true")
                    {
                        _userRepository.RemoveWatchedMovieId(int.Parse(movieId));
                        var userInfo = UserInfo;
                        // Reads UserInfo once into a local, so a null user gives an empty sequence
                        // rather than a failing lookup.
                        _serviceAccess.DeleteWatchedMovieId(movieId, (userInfo?.WatchedMovies ?? new List<WatchedMovieVO>()).Where(x => x.MovieId == int.Parse(movieId)).Select(x => x.RatingId).FirstOrDefault());
                        userInfo?.WatchedMovies.Remove(userInfo.WatchedMovies.FirstOrDefault(x => x.MovieId == int.Parse(movieId)));

                        AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "ERROR_CONTENT", false, false, false);
                    }

                    BzLogging.Log(debugText, "DEBUG");
                }
            });
        }

        /// <summary>
        /// The type is compared with the PersonTypeEnum values as ints. Any other value changes
        /// nothing but still raises the settings event. A store counts as failed on an "error"
        /// reply or when the reply's actors or directors field is null; a delete fails only on an
        /// "error" reply.
        /// </summary>
        public void ToggleFavoritePerson(BaseActorDirectorVO person, int type)
        {
            ThreadPool.QueueUserWorkItem((w) =>
            {
                checkUserRepo();
                if (type == (int)PersonTypeEnum.ACTOR)
                {
                    if (FavoriteActors.FirstOrDefault(x => x.PersonId == person.PersonId) == null)
                    {
                        FavoriteActors.Add(person);
                        _userRepository.StoreFavoritePerson(person, type);
                        string json = _serviceAccess.StoreFavoriteActor(person.PersonId).Result;

                        // Failure is judged by the reply text: an "error" prefix, or a JSON body
                        // whose actors field is null.
                        if (json.StartsWith("error") || json.Contains("\"actors\":null"))
                        {
                            FavoriteActors.Remove(FavoriteActors.FirstOrDefault(x => x.PersonId == person.PersonId));
                            _userRepository.RemoveFavoritePerson(person, type);
                            AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "ERROR_CONTENT", false, false, false);
                        }
                    }
                    else
                    {
                        FavoriteActors.Remove(FavoriteActors.FirstOrDefault(x => x.PersonId == person.PersonId));
                        _userRepository.RemoveFavoritePerson(person, type);

                        string json = _serviceAccess.DeleteFavoriteActor(person.PersonId).Result;
                        if (json.StartsWith("error"))
                        {
                            FavoriteActors.Add(person);
                            _userRepository.StoreFavoritePerson(person, type);
                            AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "ERROR_CONTENT", false, false, false);
                        }
                    }
                }
                else if (type == (int)PersonTypeEnum.DIRECTOR)
                {
                    if (FavoriteDirectors.FirstOrDefault(x => x.PersonId == person.PersonId) == null)
                    {
                        FavoriteDirectors.Add(person);
                        _userRepository.StoreFavoritePerson(person, type);
                        string json = _serviceAccess.StoreFavoriteDirector(person.PersonId).Result;

                        if (json.StartsWith("error") || json.Contains("\"directors\":null"))
                        {
                            FavoriteDirectors.Remove(FavoriteDirectors.FirstOrDefault(x => x.PersonId == person.PersonId));
                            _userRepository.RemoveFavoritePerson(person, type);
                            AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "ERROR_CONTENT", false, false, false);
                        }
                    }
                    else
                    {
                        FavoriteDirectors.Remove(FavoriteDirectors.FirstOrDefault(x => x.PersonId == person.PersonId));
                        _userRepository.RemoveFavoritePerson(person, type);

                        string json = _serviceAccess.DeleteFavoriteDirector(person.PersonId).Result;
                        if (json.StartsWith("error"))
                        {
                            FavoriteDirectors.Add(person);
                            _userRepository.StoreFavoritePerson(person, type);
                            AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "ERROR_CONTENT", false, false, false);
                        }
                    }
                }

                AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                {
                    UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DO_NOT_UPDATE_FILTERS);
                });
            });
        }

        /// <summary>
        /// After an add, the genre list parsed from the reply must contain the genre; after a
        /// removal, it must not contain it. Otherwise the local change is reverted and the error
        /// popup shown.
        /// </summary>
        public void ToggleFavoriteGenre(GenreVO genre)
        {
            ThreadPool.QueueUserWorkItem((w) =>
            {
                checkUserRepo();

                if (FavoriteGenres.FirstOrDefault(x => x.Id == genre.Id) == null)
                {
                    FavoriteGenres.Add(genre);
                    _userRepository.StoreFavoriteGenre(genre);
                    string json = _serviceAccess.StoreFavoriteGenre(genre.Id).Result;

                    if (json.StartsWith("error") || UserFactory.FormatGenresFromUser(json).FirstOrDefault(x => x.Id == genre.Id) == null)
                    {
                        FavoriteGenres.Remove(FavoriteGenres.FirstOrDefault(x => x.Id == genre.Id));
                        _userRepository.RemoveFavoriteGenre(genre);
                        AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "ERROR_CONTENT", false, false, false);
                    }
                }
                else
                {
                    FavoriteGenres.Remove(FavoriteGenres.FirstOrDefault(x => x.Id == genre.Id));
                    _userRepository.RemoveFavoriteGenre(genre);

                    string json = _serviceAccess.DeleteFavoriteGenre(genre.Id).Result;
                    if (json.StartsWith("error") || UserFactory.FormatGenresFromUser(json).FirstOrDefault(x => x.Id == genre.Id) != null)
                    {
                        FavoriteGenres.Add(genre);
                        _userRepository.StoreFavoriteGenre(genre);
                        AppController.Instance.DisplayErrorPopup("ERROR_TITLE", "ERROR_CONTENT", false, false, false);
                    }
                }

                AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                {
                    UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DO_NOT_UPDATE_FILTERS);
                });
            });
        }

        /// <summary>
        /// Applies the pending theater if one is set. It always clears the pending value, even when
        /// nothing was applied.
        /// </summary>
        public void ToggleFavoriteTheater()
        {
            if (!string.IsNullOrEmpty(TemporarilyFavoriteTheater))
            {
                ToggleFavoriteTheater(TemporarilyFavoriteTheater);
            }

            TemporarilyFavoriteTheater = "";
        }

        /// <summary>
        /// Skips an empty id or one that already matches the favorite; reading the favorite can
        /// itself save a default theater. It clears "Top10Timestamp" whenever the favorite changes,
        /// and updates the table and the service only while logged in.
        /// </summary>
        public void ToggleFavoriteTheater(string theaterId)
        {
            ThreadPool.QueueUserWorkItem((w) =>
            {
                checkUserRepo();

                if (!string.IsNullOrEmpty(theaterId) && FavoriteMovieTheaterShortcut != theaterId)
                {
                    SaveFavoriteTheater(theaterId);
                    AppController.Instance.SaveSystemValue("Top10Timestamp", string.Empty);

                    if (IsLoggedIn)
                    {
                        _userRepository.UpdateFavoriteTheater(theaterId);
                        _serviceAccess.UpdateFavoriteTheater(theaterId);
                    }
               
                    AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                    {
                         UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                    });
                }
            });
        }

        /// <summary>
        /// Ends the session but keeps the stored email, password and tokens. The service logout
        /// runs in the background only while logged in, and its reply is only logged. The cookie is
        /// split on '=' into name and value, so "sid=abc" removes cookie "sid" with value "abc". A
        /// cookie without '=' throws on index 1, and that exception is only logged.
        /// </summary>
        public void BaseLogout()
        {
            checkUserRepo();

            if (IsLoggedIn)
            {
                Task.Run(delegate ()
                {
                    BzLogging.Log(_serviceAccess.Logout().Result, "DEBUG");
                });
            }

            IsLoggedIn = false;
            _accountManager.RemoveCredential(GeneralConstants.XCSRFTokenInAccountStore);
            _accountManager.RemoveCredential(GeneralConstants.CookieInAccountStore);
            UserState = UserStateEnum.NOT_LOGGED_IN;

            try
            {
                if (!string.IsNullOrEmpty(_serviceAccess.CookieHeaderValue))
                {
                    AppController.Instance.DeviceInformation.RemoveLocalStoredCookie(_serviceAccess.CookieHeaderValue.Split('=')[0], _serviceAccess.CookieHeaderValue.Split('=')[1]);
                }
            }
            catch (Exception ex)
            {
                BzLogging.SendException(ex, "");
            }

            // Cleared after the cookie removal above, which still needs the old value.
            _serviceAccess.CookieHeaderValue = string.Empty;
            _serviceAccess.XCSRFToken = string.Empty;
        }

        /// <summary>
        /// Full sign-out: the session (through BaseLogout), the email, password and Facebook
        /// entries, and the identity-server token set. User data in memory and in the repository is
        /// cleared only when a user was loaded. Identity-server data is cleared in the background.
        /// </summary>
        public void Logout(bool mustDispatchEvent = true)
        {
            checkUserRepo();

            BaseLogout();

            _accountManager.RemoveCredential(GeneralConstants.EmailInAccountStore);
            _accountManager.RemoveCredential(GeneralConstants.PasswordInAccountStore);
            _accountManager.RemoveCredential(GeneralConstants.FBInAccountStore);

            _accountManager.RemoveCredential(GeneralConstants.IDServerAccessToken);
            _accountManager.RemoveCredential(GeneralConstants.IDServerExpire);
            _accountManager.RemoveCredential(GeneralConstants.IDServerRefreshToken);

            if(UserInfo != null)
            {
                UserInfo.Clear();
                _userRepository.ClearAllUserInfo();
            }

            Task.Run(async () => {
                _identityServerRepository.ClearData();
            });

            // Cleared, as in ToggleFavoriteTheater, so the timestamp is reset after sign-out.
            AppController.Instance.SaveSystemValue("Top10Timestamp", string.Empty);

            if (mustDispatchEvent)
            {
                AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                {
                    UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                });
            }

            // Raised in both modes, including the Logout(false) calls made during a sign-in retry.
            UserLoggedOutEvent?.Invoke();
        }

        /// <summary>
        /// Blocks on two list requests. If either reply carries the 406 "not logged in" text,
        /// AppController resets its URLs and the method returns, leaving UserInfo unchanged and
        /// skipping the notification handler. Otherwise it builds the user, resolves favorite
        /// people, stores everything, and dispatches when needed.
        /// </summary>
        public void ProcessUserDetailedInfo(string json, bool isFromContinuousCall = false)
        {
            checkUserRepo();

            string WatchList = MitemexServiceAccess.Instance.GetWatchedList().Result;
            string FavoriteList = MitemexServiceAccess.Instance.GetFavoriteList().Result;

            // Sometimes happens, we should invalidate the token
            if (WatchList.Contains("406 (Not Acceptable : User is not logged in.)") || FavoriteList.Contains("406 (Not Acceptable : User is not logged in.)"))
            {
                BzLogging.Log("did load json: " + json, "DEBUG");
                AppController.Instance.ResetUrlsAfter406();
                return;
            }

            UserVO tmpUserInfo = UserFactory.FormatUserDetailedInformation(json, WatchList, FavoriteList, "");

            if (tmpUserInfo != null)
            {
                UserInfo = tmpUserInfo;

                bool needsDispatch = false;

                setUserFavoritePeople();
                // The repository's result is taken as the first reason to raise the settings
                // event; a theater change below adds a second.
                needsDispatch = _userRepository.StoreAllUserInfo(UserInfo);

                string theaterId = AppController.Instance.GetSystemValue("FavoriteTheater");
                // Example: stored "3" and the user's "5" give a save of "5" and a dispatch, even
                // on a continuous call.
                if (string.IsNullOrEmpty(theaterId) || theaterId != UserInfo.FavoriteTheaterId)
                {
                    SaveFavoriteTheater(UserInfo.FavoriteTheaterId);
                    needsDispatch = true;
                }

                // Continuous refreshes raise the event only when something changed. All other
                // calls always raise it and also report the login and run the notification handler
                // once.
                if (needsDispatch || !isFromContinuousCall)
                {
                    AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                    {
                        UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                    });
                }

                if (!isFromContinuousCall)
                {
                    AppController.Instance.UserLoggedIn();
                }
            }
            
            if (!isFromContinuousCall) { ContinuousController.Instance.NotificationTimerElapsedHandler(null, null); }
        }

        /// <summary>
        /// Same flow as ProcessUserDetailedInfo, except the user JSON is parsed in the
        /// identity-server format.
        /// </summary>
        public void ProcessUserDetailedInfoIDServer(string json, bool isFromContinuousCall = false)
        {
            checkUserRepo();

            string WatchList = MitemexServiceAccess.Instance.GetWatchedList().Result;
            string FavoriteList = MitemexServiceAccess.Instance.GetFavoriteList().Result;

            // Sometimes happens, we should invalidate the token
            if (WatchList.Contains("406 (Not Acceptable : User is not logged in.)") || FavoriteList.Contains("406 (Not Acceptable : User is not logged in.)"))
            {
                BzLogging.Log("did load json: " + json, "DEBUG");
                AppController.Instance.ResetUrlsAfter406();
                return;
            }

            UserVO tmpUserInfo = UserFactory.FormatUserDetailedInformationIDServer(json, WatchList, FavoriteList, "");

            if (tmpUserInfo != null)
            {
                UserInfo = tmpUserInfo;

                bool needsDispatch = false;

                setUserFavoritePeople();
                needsDispatch = _userRepository.StoreAllUserInfo(UserInfo);

                string theaterId = AppController.Instance.GetSystemValue("FavoriteTheater");
                if (string.IsNullOrEmpty(theaterId) || theaterId != UserInfo.FavoriteTheaterId)
                {
                    SaveFavoriteTheater(UserInfo.FavoriteTheaterId);
                    needsDispatch = true;
                }

                if (needsDispatch || !isFromContinuousCall)
                {
                    AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                    {
                        UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                    });
                }

                if (!isFromContinuousCall)
                {
                    AppController.Instance.UserLoggedIn();
                }
            }

            if (!isFromContinuousCall) { ContinuousController.Instance.NotificationTimerElapsedHandler(null, null); }
        }

        /// <summary>
        /// Polls IsSynced every 100 ms on a pool thread until it turns true, with no timeout. It
        /// returns immediately when already synced, and the result is always true.
        /// </summary>
        private async Task<bool> returnWhenSynced()
        {
            if (!AppController.Instance.IsSynced)
            {
                await Task.Run(delegate ()
                {
                    while (!AppController.Instance.IsSynced)
                    {
                        Thread.Sleep(100);
                    }
                });
            }

            return true;
        }

        /// <summary>
        /// Takes the cookie and XCSRF token from the reply, puts them on the service access object
        /// and in the account store, and sets IsLoggedIn before any detail load.
        /// </summary>
        private void parseUserBaseInfo(string json)
        {
            string cookieHeader;
            string xcsrf;
            UserFactory.FormatUserInformation(json, out cookieHeader, out xcsrf);
            
            _serviceAccess.CookieHeaderValue = cookieHeader;
            _serviceAccess.XCSRFToken = xcsrf;

            _accountManager.StoreCredential(GeneralConstants.XCSRFTokenInAccountStore, xcsrf);
            _accountManager.StoreCredential(GeneralConstants.CookieInAccountStore, cookieHeader);
            IsLoggedIn = true;
        }

        /// <summary>
        /// Fire-and-forget wrapper; the success flag of the load is dropped.
        /// </summary>
        private void loadUserDetailedInfoAsync(bool canForceLogin = false)
        {
            ThreadPool.QueueUserWorkItem((w) =>
            {
                loadUserDetailedInfo(canForceLogin);
            });
        }

        /// <summary>
        /// Returns false only when the fetch fails, canForceLogin is false and no user is in
        /// memory, and only after logging out. With canForceLogin, it clears the session and reruns
        /// the password Login from the stored credentials; that async void call still returns true
        /// at once. With a user already in memory, a failed fetch keeps that user and reports full
        /// access.
        /// </summary>
        private bool loadUserDetailedInfo(bool canForceLogin = false)
        {
            string json = _serviceAccess.GetUserInfo().Result;

            if (!json.StartsWith("error"))
            {
                IsLoggedIn = true;
                UserState = UserStateEnum.FULL_ACCESS;
                ProcessUserDetailedInfo(json);
            }
            else if (canForceLogin)
            {
                _serviceAccess.CookieHeaderValue = string.Empty;
                _serviceAccess.XCSRFToken = string.Empty;
                Login(_accountManager.GetCredential(GeneralConstants.EmailInAccountStore).Trim(), _accountManager.GetCredential(GeneralConstants.PasswordInAccountStore), FavoriteMovieTheaterShortcut);
            }
            else
            {
                if(UserInfo == null)
                {
                    Logout(false);
                    AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                    {
                        UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                    });
                    AppController.Instance.UserLoggedOut();
                    return false;
                }

                UserState = UserStateEnum.FULL_ACCESS;
                AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                {
                    UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                });
                AppController.Instance.UserLoggedIn();
            }

            return true;
        }

        // IDSERVER ////////////////////////////////////////////////////////////
        private void loadUserDetailedInfoAsyncIDServer(string IDServerToken, bool canForceLogin = false)
        {
            ThreadPool.QueueUserWorkItem((w) =>
            {
                loadUserDetailedInfoIDServer(IDServerToken, canForceLogin);
            });
        }

        /// <summary>
        /// Same as loadUserDetailedInfo, but the token goes with the request. An exception thrown
        /// by the fetch is handled like a failure with no user: it logs out, raises the settings
        /// event, reports the logout and returns false.
        /// </summary>
        private bool loadUserDetailedInfoIDServer(string IDServerToken, bool canForceLogin = false)
        {
            string json = "";
            try
            {
                json = _serviceAccess.GetUserInfo(IDServerToken).Result;
            }
            catch (Exception)
            {
                Logout(false);
                AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                {
                    UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                });
                AppController.Instance.UserLoggedOut();
                return false;
            }
            
            if (!json.StartsWith("error"))
            {
                IsLoggedIn = true;
                UserState = UserStateEnum.FULL_ACCESS;
                ProcessUserDetailedInfoIDServer(json);
            }
            else if (canForceLogin)
            {
                _serviceAccess.CookieHeaderValue = string.Empty;
                _serviceAccess.XCSRFToken = string.Empty;
                Login(_accountManager.GetCredential(GeneralConstants.EmailInAccountStore).Trim(), _accountManager.GetCredential(GeneralConstants.PasswordInAccountStore), FavoriteMovieTheaterShortcut);
            }
            else
            {
                if (UserInfo == null)
                {
                    Logout(false);
                    AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                    {
                        UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                    });
                    AppController.Instance.UserLoggedOut();
                    return false;
                }

                UserState = UserStateEnum.FULL_ACCESS;
                AppController.Instance.UIThreadDispatcher.Invoke(delegate ()
                {
                    UserSettingsUpdatedEvent?.Invoke(UserSettingsUpdateSubFilterEnum.DEFAULT_BEHAVIOUR);
                });
                AppController.Instance.UserLoggedIn();
            }

            return true;
        }
        ////////////////////////////////////////////////////////////////////////

        private void checkUserRepo()
        {
            if (_userRepository == null)
            {
                _userRepository = new UserRepository();
            }

            if (_identityServerRepository == null)
            {
                _identityServerRepository = IdentityServerRepository.Instance;
            }
        }

        /// <summary>
        /// On a non-error reply, it parses the session and loads details. The email and password
        /// are stored only when both succeed, so a failed detail load never saves credentials.
        /// Otherwise "wrong username or password" in the reply gives UNKNOWN_USER, and anything
        /// else gives UNKNOWN_ERROR.
        /// </summary>
        private LoginStateEnum checkLoginResult(string email, string password, string json)
        {
            if (!json.StartsWith("error"))
            {
                parseUserBaseInfo(json);
                if (loadUserDetailedInfo())
                {
                    _accountManager.StoreCredential(GeneralConstants.EmailInAccountStore, email);
                    _accountManager.StoreCredential(GeneralConstants.PasswordInAccountStore, password);
                    return LoginStateEnum.LOGGED_IN;
                }
            }

            if (json.ToLower().Contains("wrong username or password"))
            {
                return LoginStateEnum.UNKNOWN_USER;
            }
            else
            {
                return LoginStateEnum.UNKNOWN_ERROR;
            }
        }

        /// <summary>
        /// Replaces the actor and director lists with entries looked up from the repository by the
        /// user's raw id lists.
        /// </summary>
        private void setUserFavoritePeople()
        {
            checkUserRepo();

            if (UserInfo != null)
            {
                UserInfo.Actors = _userRepository.GetAllUserPeople(UserInfo.RawActorIds, true);
                UserInfo.Directors = _userRepository.GetAllUserPeople(UserInfo.RawDirectorIds, true);
            }
        }
    }
}
