/*
 * Acts as the app-wide singleton that runs start-up and every later resync. InitializeApp builds
 * the repositories and calls ResetUrls, which points the service layer at the current country's
 * base URL and then starts background calls that store their results locally. Each finished call
 * reports to allBasicDataCollected, which counts the reports in _callsSucceeded; once the count
 * reaches FullSyncCallsSucceededAmount it checks for a forced update, sets IsSynced and raises
 * AllSyncedEvent. A 20-second timer or a missing connection can complete the count instead.
 * Settings, copy text and timestamps all go through _generalRepository and _copyRepository, which
 * only InitializeApp creates. The remaining members relay popup, tab, tutorial, permission and
 * alert requests to the UI as events, most of them marshalled through UIThreadDispatcher.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Pelmeto.BL.Controllers;
using Pelmeto.BL.Interfaces;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.Barcode;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Factory;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.Managers;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Alert;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.File;
using Pelmeto.Mitemex.BL.VO.Marker;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.BL.VO.Theater;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.BL.VO.Tutorial;
using Pelmeto.Mitemex.DAL.DatabaseObjects;
using Pelmeto.Mitemex.DAL.Repositories;
using Pelmeto.Mitemex.Manager;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.SL;
using Pelmeto.Mitemex.Utils;
using Pelmeto.Mitemex.Utils.Constants;
using Newtonsoft.Json;
using SQLite;

namespace Pelmeto.Mitemex.BL.Controllers
{
    /// <summary>
    /// The only instance is created when the type is initialised and is reached through Instance,
    /// because the constructor is private.
    /// </summary>
    public sealed class AppController : BaseAppController
    {
        //Variables
        private IList<TabBarButtonVO> _tabBarButtonList;
        /// <summary>
        /// The repository and controller fields below stay null until InitializeApp runs, except
        /// _continuousController, which the constructor sets.
        /// </summary>
        private CopyRepository _copyRepository;
        private GeneralRepository _generalRepository;
        private MovieRepository _movieRepository;
        private MitemexServiceAccess _mitemexServiceAccess;
        private PeopleRepository _peopleRespository;
        private TheaterRepository _theaterRepository;
        private ContinuousController _continuousController;
        private OpenXController _openXController;
        private PopupController _popupController;
        /// <summary>
        /// Counts the reports made during one sync. It is set back to 0 by ResetUrls, raised by 4
        /// at once when the terms calls are skipped, and jumped to one below the target by the
        /// timeout and offline paths.
        /// </summary>
        private int _callsSucceeded;
        /// <summary>
        /// Holds the terms timestamp produced by getAllTerms. Any of the four terms-related calls
        /// sets it to 0 when it fails, and it is saved only when it is nonzero once every call has
        /// reported.
        /// </summary>
        private int _lastTimeAllTermsUpdated;
        private bool _goToMyTicketsPage;
        /// <summary>
        /// Set while the user is on a tab that needs a connection, so InternetStatusChangedHandler
        /// opens or closes the no-internet popup as the connection changes.
        /// </summary>
        private bool _onInternetCheckTab;
        private Timer _serviceTimer;
        /// <summary>
        /// Counts open popups. It is raised by DisplayPopup and CheckRateThisApp and lowered, never
        /// below 0, by ClosePopup and SettingPopup; IsShowingPopup reads it.
        /// </summary>
        private int _popupCount;
        /// <summary>
        /// Set only by ProcessOpenAppFromOtherApp with atStartup, so that allBasicDataCollected
        /// opens the tickets page once the sync is done.
        /// </summary>
        private bool _appOpenedFromOtherApp;
        private Timer _internetTimer;
        /// <summary>
        /// Ids of alerts the user has closed. ProcessAlerts creates the list and skips any id in
        /// it; CloseAlert adds to it.
        /// </summary>
        private List<long> _alertsDisplayed;
        private ICustomFileHelper fileHelper;
        private BaseDatabaseController databaseController;
        private static readonly AppController _instance = new AppController();
        private UserController _userController = UserController.Instance;
        /// <summary>
        /// Raised by checkWrongDbExists when the database files were swapped or the extra file was
        /// thrown away, and read through ShowLogin.
        /// </summary>
        private bool shouldShowLoginScreen = false;
        public ProjectConfigurationEnum ProjectConfiguration = ProjectConfigurationEnum.RELEASE;
        public static Action<bool> IsLoading;
        /// <summary>
        /// Counts nested SetLoading(true) calls that have not yet been matched by
        /// SetLoading(false).
        /// </summary>
        private static int loadingCount;
        /// <summary>
        /// Holds the last marker dataset result from the download in GetWikitude, whether or not
        /// that download succeeded.
        /// </summary>
        public static FileObjectVO CurrentMarkers;

        /// <summary>
        /// Returns the one instance; it is usable only after InitializeApp, because most members
        /// read repositories created there.
        /// </summary>
        public static AppController Instance
        {
            get
            {
                return _instance;
            }
        }
        //Details
        public MovieDetailVO OpenXMovie { get; set; }
        public BaseMovieVO OpenXEvent { get; set; }
        public string OpenXUrl { get; set; }
        /// <summary>
        /// Reads the live connectivity state on each access rather than caching it.
        /// </summary>
        public bool InternetStatus
        {
            get
            {
                return ConnectivityManager.HasWebConnection;
            }
        }
        /// <summary>
        /// Joins the no-internet label with the last movies update time when one is stored. For
        /// example, a stored stamp gives the FinalUpdateLabel text lower-cased, followed by a date
        /// such as 2020/05/01 14:30:00, with the first letter made upper case.
        /// </summary>
        public string NoInternetCopy
        {
            get
            {
                string updatedAllmoviesTimeStamp = GetSystemValue("AllMoviesUpdatedTimestamp");
                string dateTimeText = "";
                if (!string.IsNullOrEmpty(updatedAllmoviesTimeStamp))
                {
                    // int.Parse throws when the stored stamp is not a whole number.
                    dateTimeText = StringHelper.FirstLetterToUpper(GetCopy("FinalUpdateLabel").ToLower() + DateTimeExtension.GetDateTimeForUnixTimestamp(DateTime.Now, int.Parse(updatedAllmoviesTimeStamp)).ToString("yyyy/MM/dd HH:mm:ss"));
                }
                return GetCopy("NoInternetLabel") + " " + dateTimeText;
            }
        }

        /// <summary>
        /// The list is built and cached on first read. ResetUrls sets it back to null when it
        /// redisplays the splash screen, so the next read builds it again with the current language
        /// copy.
        /// </summary>
        public IList<TabBarButtonVO> TabBarButtonList
        {
            get
            {
                if (_tabBarButtonList != null)
                {
                    return _tabBarButtonList;
                }
                return collectTabBarItems();
            }
        }
        /// <summary>
        /// Stays true until a "SkipLogin" value is stored; ResetUrls (when credentials are stored)
        /// and UserCreationCompleted both store "1".
        /// </summary>
        public bool ShowInitFlow
        {
            get
            {
                string ShowInitFlow = GetSystemValue("SkipLogin");
                return string.IsNullOrEmpty(ShowInitFlow);
            }
        }
        /// <summary>
        /// True only when checkWrongDbExists asked for the login screen, the first-run flow is
        /// already done and no user is logged in.
        /// </summary>
        public bool ShowLogin
        {
            get
            {
                return shouldShowLoginScreen && !ShowInitFlow && !_userController.IsLoggedIn;
            }
            set
            {
                shouldShowLoginScreen = value;
            }
        }
        /// <summary>
        /// The language is stored as its number in string form, and Enum.Parse accepts that form.
        /// Reading it requires "AppLanguage" to have been saved.
        /// </summary>
        public LanguageEnum Language
        {
            get
            {
                return (LanguageEnum)System.Enum.Parse(typeof(LanguageEnum), GetSystemValue("AppLanguage"));
            }
            set
            {
                // Cached copy belongs to the old language, so the cache is emptied and GetCopy
                // reloads each text from the repository in the new language.
                _copyDictionary.Clear();
                SaveSystemValue("AppLanguage", ((int)value).ToString());
            }
        }
        /// <summary>
        /// Stored as its number in string form, like Language; the getter needs "AppCountry" to
        /// have been saved.
        /// </summary>
        public CountryEnum Country
        {
            get
            {
                return (CountryEnum)System.Enum.Parse(typeof(CountryEnum), GetSystemValue("AppCountry"));
            }
            set
            {
                if (AnalyticsManager != null)
                {
                    this.AnalyticsManager.AnalyticsCode = this.AnalyticsCode;
                }

                SaveSystemValue("AppCountry", ((int)value).ToString());
            }
        }
        /// <summary>
        /// Maps each supported country to the key name handed to AnalyticsManager; any other value
        /// gives an empty string.
        /// </summary>
        public string AnalyticsCode
        {
            get
            {
                switch (Country)
                {
                    case CountryEnum.BELGIUM: return "uaCodeBelgium";
                    case CountryEnum.NETHERLANDS: return "uaCodeNetherlands";
                    case CountryEnum.FRANCE: return "uaCodeFrance";
                    case CountryEnum.SPAIN: return "uaCodeSpain";
                    case CountryEnum.SWITZERLAND: return "uaCodeSuisse";
                    case CountryEnum.LUXEMBOURG: return "uaCodeLuxembourg";
                    default: return "";
                }
            }
        }
        /// <summary>
        /// True only for Switzerland.
        /// </summary>
        public bool LimitForCountry
        {
            get
            {
                return Country == CountryEnum.SWITZERLAND;
            }
        }
        public IBarcodeGenerator BarcodeGenerator
        {
            get;
            private set;
        }
        public AnalyticsManager AnalyticsManager
        {
            get;
            private set;
        }
        /// <summary>
        /// Looked up again on each read, so it follows the current Country and Language.
        /// </summary>
        public string BaseUrl
        {
            get
            {
                CountryVO country = this._generalRepository.GetCountryInfo((int)Country);
                if (country != null)
                {
                    string baseUrl = country.BaseUrl;
                    if (Country == CountryEnum.BELGIUM)
                    {
                        // Belgian URLs get a language path: Dutch gives "nl/" and any other
                        // language gives "fr/".
                        baseUrl += Language == LanguageEnum.DUTCH ? "nl/" : "fr/";
                    }
                    else if (Country == CountryEnum.LUXEMBOURG)
                    {
                        // Luxembourg gets "en/" for English and "fr/" for any other language.
                        baseUrl += Language == LanguageEnum.ENGLISH ? "en/" : "fr/";
                    }
                    return baseUrl;
                }
                // Used when the repository holds no row for the country, for example before the
                // terms have been stored.
                return "https://cinema.example/nl/";
            }
        }

        /// <summary>
        /// Adds the fixed campaign query string to a URL. A URL with neither '?' nor '=', such as
        /// "a/b", gets it after '?'. A URL such as "a/b?x=1" gets it after '&amp;'.
        /// </summary>
        public string AddUtmTags(string url)
        {
            var index = url.IndexOf('?');
            // A '=' without a '?' still counts as an existing query, so the tags are then joined
            // with '&'.
            if (index == -1 && !url.Contains("="))
            {
                return url + "?application=CELL&utm_source=mitemex_app&utm_medium=referral&utm_campaign=mitemex_app_referrals";
            }
            return url + "&application=CELL&utm_source=mitemex_app&utm_medium=referral&utm_campaign=mitemex_app_referrals";
        }

        /// <summary>
        /// Returns the country's base URL with the scheme removed, for use as a cookie domain and
        /// path.
        /// </summary>
        public string BaseCookieUrl
        {
            get
            {
                CountryVO country = this._generalRepository.GetCountryInfo((int)Country);
                if (country != null)
                {
                    string baseUrl = country.BaseUrl;
                    baseUrl = baseUrl.Replace("https://", "");
                    baseUrl = baseUrl.Replace("http://", "");
                    return baseUrl;
                }
                return "cinema.example/";
            }
        }
        public TicketPrefilledVO TicketPrefilledObject
        {
            get;
            set;
        }
        public bool HasPrefilledTicketObject
        {
            get {
                return TicketPrefilledObject != null;
            }
        }
        /// <summary>
        /// Empty until InitializeApp has set the service access.
        /// </summary>
        public string UserCookie
        {
            get
            {
                if (_mitemexServiceAccess == null)
                {
                    return string.Empty;
                }
                return _mitemexServiceAccess.CookieHeaderValue;
            }
        }
        /// <summary>
        /// Setting it to true also asks the UI to switch to the MYMITEMEX tab.
        /// </summary>
        public bool GoToMyTicketsPage
        {
            get
            {
                return _goToMyTicketsPage;
            }
            set
            {
                _goToMyTicketsPage = value;
                if (_goToMyTicketsPage)
                {
                    NavigateToTabEvent?.Invoke((int)TabBarIndexEnum.MYMITEMEX);
                }
            }
        }
        public string UserId
        {
            get
            {
                return _userController.UId;
            }
        }
        public bool ShowOpenXAdd
        {
            get;
            private set;
        }
        /// <summary>
        /// True while at least one counted popup has not been closed.
        /// </summary>
        public bool IsShowingPopup
        {
            get
            {
                return _popupCount > 0;
            }
        }
        public OpenXPopupContentVO OpenXContentVO
        {
            get; private set;
        }
        public IEnumerable<string> SplashScreenImageUrls
        {
            get; private set;
        }
        public List<BaseAlertVO> VisibleAlerts
        {
            get; private set;
        }
        public IEnumerable<TheaterVO> Theaters
        {
            get
            {
                return _theaterRepository.GetAllTheaters(true);
            }
        }
        /// <summary>
        /// Asks the device for the id once and keeps it for later reads.
        /// </summary>
        public override string PhoneID
        {
            get
            {
                if (string.IsNullOrEmpty(_phoneID))
                {
                    _phoneID = DeviceInformation.PhoneId();
                }

                return _phoneID;
            }
        }
        protected override bool EnableDebugLog
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Each read builds a new database object after first reconciling the database files on
        /// disk.
        /// </summary>
        public override Pelmeto.DL.BasePelmetoDatabase Database
        {
            get
            {
                this.checkWrongDbExists();
                return new Pelmeto.Mitemex.DL.MitemexLocalDB(this.FileHelper);
            }
        }

        protected override bool UsesDatabase
        {
            get
            {
                return true;
            }
        }

        public event WikitudeDownloadedDelegate WikitudeDownloadedEvent;
        public event TabBarBadgeUpdatedDelegate TabBarBadgeUpdatedEvent;
        public event InternetChangedDelegate InternetChangedEvent;
        public override event AllSyncedDelegate AllSyncedEvent;
        public event ShowPopupDelegate ShowFullPopupEvent;
        public event ShowTheaterTicketPopupDelegate ShowTheaterTicketPopupEvent;
        public event ShowPopupDelegate ShowSmallPopupEvent;
        public event TutorialDelegate ShowTutorialEvent;
        public event TutorialDelegate HideTutorialEvent;
        public event EventHandler ClosePopupEvent;
        public event EventHandler SettingPopupEvent;
        public event EventHandler CameraPermissionEvent;
        public event EventHandler CameraPermissionDeniedEvent;
        public event EventHandler CameraPermissionsCheckResetEvent;
        public event EventHandler LocationPermissionEvent;
        public event EventHandler LocationPermissionDeniedEvent;
        public event EventHandler SimpleClosePopupEvent;
        public event EventHandler UserCreationCompleteEvent;
        public event NavigateToTabDelegate NavigateToTabEvent;
        public event ShowOpenXPopupDelegate ShowOpenXPopupEvent;
        public event ShowSplashScreenImagesDelegate ShowSplashScreenImagesEvent;
        public event EventHandler ForceShowSplashScreen;
        public event AppOpenedFromOtherAppDelegate AppOpenedFromOtherAppEvent;
        public event AlertsReceivedDelegate AlertsReceivedEvent;
        public event AppRestartDelegate AppRestartEvent;
        public event ForceAppRestartDelegate ForceAppRestartEvent;
        public event CopyUpdatedDelegate CopyUpdatedEvent;
        //Handlers
        private AppController()
            : base()
        {
            // Marks faulted tasks that nobody awaited as observed and logs them; see
            // TaskScheduler_UnobservedTaskException.
            TaskScheduler.UnobservedTaskException +=
              new EventHandler<UnobservedTaskExceptionEventArgs>(TaskScheduler_UnobservedTaskException);

            // The copy cache must exist before anything calls GetCopy, or before the Language
            // setter or ResetUrls clears it.
            _copyDictionary = new Dictionary<string, string>();

            BzLogging.IsDebug = false;

            _continuousController = ContinuousController.Instance;

            // Subscribes for the whole life of the singleton, because the instance is never
            // replaced.
            ConnectivityManager.Instance.InternetStatusChanged += InternetStatusChangedHandler;
            TaskSchedulerUtils.InitializeUnobservedHandler();
        }

        /// <summary>
        /// While the user is on a connection-dependent tab, it opens the no-internet popup when the
        /// connection drops and no popup is open, and closes a popup when the connection returns.
        /// </summary>
        private void InternetStatusChangedHandler(bool newStatus)
        {
            if (_onInternetCheckTab)
            {
                if (_popupCount == 0 && !InternetStatus)
                {
                    this.DisplayNoInternetPopup();
                }
                else if (_popupCount > 0 && InternetStatus)
                {
                    this.ClosePopup();
                }
            }
            
            // forceNotify makes checkInternet raise InternetChangedEvent with the current status
            // on every change.
            checkInternet(true);
        }

        /// <summary>
        /// Done callback for a tutorial overlay. It appends the page's hash code to the
        /// ';'-separated "tutorialsViewed" value, which ShowTutorial splits on ';'. For example, ""
        /// becomes "3", and "3" becomes "3;5".
        /// </summary>
        private void processTutorialAction(TutorialVO tutorial)
        {
            string tutsViewedKey = GetSystemValue("tutorialsViewed");
            if (string.IsNullOrEmpty(tutsViewedKey))
            {
                tutsViewedKey = tutorial.Type.GetHashCode().ToString();
            }
            else
            {
                tutsViewedKey += ";" + tutorial.Type.GetHashCode().ToString();
            }

            SaveSystemValue("tutorialsViewed", tutsViewedKey);

            // The action argument is null because the tutorial is already finished at this point.
            HideTutorialEvent?.Invoke(tutorial,null);
        }

        /// <summary>
        /// Ends the wait when not every call has reported within 20 seconds of ResetUrls, so
        /// start-up goes on with whatever data is stored.
        /// </summary>
        private void serviceTimeoutTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a pool thread. The timer is disposed and the
            // field set to null so that ResetUrls does not stop a disposed timer.
            _serviceTimer.Stop();
            _serviceTimer.Dispose();
            _serviceTimer = null;
            if(!IsSynced)
            {
                // Setting the count to one below the target makes the allBasicDataCollected call
                // that follows complete the sync. For example, with a target of 7 the count
                // becomes 6 and the report brings it to 7.
                _callsSucceeded = GeneralConstants.FullSyncCallsSucceededAmount - 1;
                try
                {
                    BzLogging.Log("allBasicDataCollected - serviceTimeoutTimerElapsed > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                }
                catch { }
                allBasicDataCollected();
            }
        }

        //Methods
        private void collectAllBasicData(bool forceCalls = false, bool performOpenXCall = true, bool setDefaultTheater = false, bool downloadWikitude = false)
        {
            // Zeroed so that a stamp from an earlier sync cannot be saved when getAllTerms does
            // not run this time.
            _lastTimeAllTermsUpdated = 0;

            BzLogging.Log("Openx: Should perform calls > " + performOpenXCall, "DEBUG");
            // Exactly one OpenX report is expected per sync. It comes from NoOpenXPopup here, or
            // from DisplayOpenXPopup when an ad is shown.
            if (performOpenXCall && _openXController != null)
            {
                _openXController.PerformCall();
            }
            else
            {
                // When OpenX is skipped, or its controller could not be made, NoOpenXPopup counts
                // its call once through allBasicDataCollected.
                this.NoOpenXPopup();
            }
            
            // The four terms-related calls run only when forced or when the stored stamp is older
            // than MinutesTerms minutes. A missing stamp reads as DateTime.MinValue, so it always
            // forces them. For example, with MinutesTerms at 60, a stamp from 30 minutes ago skips
            // them.
            if (forceCalls || DateTime.Now.AddMinutes(-GeneralConstants.MinutesTerms) > lastTimeUpdated("AllTermsUpdatedTimestamp"))
            {
                getAllSystemItems();
                getAllTerms();
                getAllTheaters(setDefaultTheater);
                getAllPeople();
            }
            else
            {
                // Adds the four reports that the skipped calls would have made, so the target is
                // still reachable.
                System.Threading.Interlocked.Add(ref _callsSucceeded, 4);
            }
            // getAllMovies reports once on every path, so that together with the OpenX report and
            // the four terms reports there are six reports; UserLoggedIn or UserLoggedOut supply a
            // seventh when credentials are stored.
            getAllMovies(forceCalls, downloadWikitude);
        }

        /// <summary>
        /// Fetches system settings on a pool thread and splits them into system values, copy texts,
        /// URLs and app redirections before storing each group.
        /// </summary>
        private void getAllSystemItems()
        {
            Task.Run(() =>
            {
                // .Result blocks the pool thread until the service answers. A response that starts
                // with "error" is treated as a failed call.
                string result = _mitemexServiceAccess.GetAllSystemItems().Result;
                if (!result.StartsWith("error"))
                {
                    System.Console.WriteLine(result);
                    IList<SystemItemVO> systemItems = new List<SystemItemVO>();
                    IList<SettingVO> copyItems = new List<SettingVO>();
                    IList<SettingVO> urls = new List<SettingVO>();
                    IList<SystemItemVO> redirections = new List<SystemItemVO>();
                    GeneralFactory.FormatSettings(result, out systemItems, out copyItems, out urls, out redirections);
                    _copyRepository.InsertOrUpdateAllCopy(copyItems);
                    _generalRepository.InsertOrUpdateAllUrls(urls);
                    _generalRepository.InsertOrUpdateAppRedirections(redirections);
                    foreach (SystemItemVO tempItem in systemItems)
                    {
                        _generalRepository.InsertOrUpdateSystemItem(tempItem.Key, tempItem.Value);
                    }
                    // Raised on the pool thread that ran the call, after the new copy is stored.
                    CopyUpdatedEvent?.Invoke();
                }
                else
                {
                    // A failed call keeps the terms stamp from being saved, so the calls run again
                    // on the next sync.
                    _lastTimeAllTermsUpdated = 0;
                }
                try
                {
                    BzLogging.Log("allBasicDataCollected - getAllSystemItems > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                }
                catch { }
                // The call reports whether it succeeded or failed; a failure therefore does not
                // hold up start-up.
                allBasicDataCollected();
            });
        }

        /// <summary>
        /// Fetches all term lists on a pool thread. FormatTerms writes the server's terms stamp
        /// straight into _lastTimeAllTermsUpdated through its out parameter.
        /// </summary>
        private void getAllTerms()
        {
            Task.Run(() =>
            {
                string result = _mitemexServiceAccess.GetAllTerms().Result;
                if (!result.StartsWith("error"))
                {
                    IList<CountryVO> countries;
                    IList<GenreVO> genres;
                    IList<BaseTermsVO> colors;
                    IList<BaseTermsVO> regions;
                    IList<BaseTermsVO> age;
                    IList<BaseTermsVO> language;
                    IList<BaseTermsVO> type;
                    IList<BaseTermsVO> distributor;
                    GeneralFactory.FormatTerms(result, out countries, out genres, out colors, out regions, out age, out language, out type, out distributor, out _lastTimeAllTermsUpdated);
                    _generalRepository.SaveTerms(countries, genres, colors, regions, age, language, type, distributor);
                }
                else
                {
                    _lastTimeAllTermsUpdated = 0;
                }
                try
                {
                    BzLogging.Log("allBasicDataCollected - getAllTerms > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                }
                catch { }
                allBasicDataCollected();
            });
        }

        public WikitudeDownloadState WikitudeSynced
        {
            get; set;
        }
        /// <summary>
        /// Brings the marker dataset up to date. Each exit path calls SetLoading(false) to match
        /// the SetLoading(true) at the start. WikitudeDownloadedEvent carries false only when the
        /// markers are null; in the other cases handlers read WikitudeSynced for the outcome.
        /// </summary>
        private void GetWikitude(MovieMarkersVO movieMarkersVO)
        {
            SetLoading(true);

            // Stores the saved dataset object string in the dataset-name constant before any
            // branch uses it.
            GeneralConstants.WIKITUDE_DATASET_NAME = GetSystemValue("WikitudeDatasetObject");

            if (movieMarkersVO == null)
            {
                BzLogging.Log("Wikitude markers from server are null", "DEBUG");

                WikitudeSynced = WikitudeDownloadState.MARKERS_NULL;
                WikitudeDownloadedEvent?.Invoke(false);
                SetLoading(false);
                return;
            }

            DateTime lastUpdated = lastTimeUpdated("WikitudeUpdatedTimestamp");
            // The dataset counts as current when the markers' time is not newer than the stored
            // one. An unset stamp reads as MinValue, and that case always downloads.
            if (movieMarkersVO.TimestampDateTime <= lastUpdated && lastUpdated != DateTime.MinValue)
            {
                BzLogging.Log("Wikitude already up to date", "DEBUG");

                WikitudeSynced = WikitudeDownloadState.ALREADY_UP_TO_DATE;
                // The stored dataset object has its path rebuilt from the current dataset folder
                // and saved file name, then it is saved again, so the path points at the file on
                // this install.
                var wikitudeDatasetObject = JsonConvert.DeserializeObject<FileObjectVO>(GetSystemValue("WikitudeDatasetObject"));
                var fileNamePrefix = "file:/";
                if (wikitudeDatasetObject != null)
                {
                    wikitudeDatasetObject.FilePath = fileNamePrefix + GeneralConstants.WIKITUDE_DATASET_PATH_FULL + "/" + Instance.GetSystemValue("WikitudeDatasetFileName");
                    SaveSystemValue("WikitudeDatasetObject", JsonConvert.SerializeObject(wikitudeDatasetObject));
                }
                WikitudeDownloadedEvent?.Invoke(true);
                SetLoading(false);
                return;
            }

            BzLogging.Log("Downloading Wikitude markers...", "DEBUG");
            // The new timestamp is stored before the download starts.
            SaveSystemValue("WikitudeUpdatedTimestamp", movieMarkersVO.Timestamp.ToString());

            Task.Run(async () =>
            {
                // The download is awaited on a pool thread, and the result is kept in
                // CurrentMarkers whether it succeeded or not.
                var wikitudeDatasetVO = await _mitemexServiceAccess?.DownloadWikitudeDataSet(movieMarkersVO);
                CurrentMarkers = wikitudeDatasetVO;

                if (CurrentMarkers != null && CurrentMarkers.DownloadSucces)
                {
                    WikitudeSynced = WikitudeDownloadState.SUCCESS;
                }
                else
                {
                    WikitudeSynced = WikitudeDownloadState.FAILURE;
                }

                WikitudeDownloadedEvent?.Invoke(true);
                SetLoading(false);
            })
            .ContinueWith(previousTask =>
            {
                // The continuation runs only when the task faulted, on the custom synchronization
                // context. It logs the exception, marks the download as failed, ends loading and
                // tracks the exception.
                var exceptionThrown = previousTask.Exception;
                BzLogging.Log("GetWikitude", exceptionThrown.Message);
                WikitudeSynced = WikitudeDownloadState.FAILURE;
                WikitudeDownloadedEvent?.Invoke(true);
                SetLoading(false);
                AppCenterController.Instance.TrackException(AppCenterExceptionEnum.GetWikitude, exceptionThrown);
            }, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, CustomSynchronizationContext.GetSynchronizationContext());
        }

        /// <summary>
        /// Fetches and stores theaters on a pool thread. When setDefaultTheater is set, it also
        /// picks a favourite theater.
        /// </summary>
        private void getAllTheaters(bool setDefaultTheater)
        {

            Task.Run(() =>
            {
                string result = _mitemexServiceAccess.GetAllMovieTheaters().Result;
                if (!result.StartsWith("error"))
                {
                    var theaters = TheaterFactory.FormatBaseTheaters(result);
                    _theaterRepository.SaveTheaters(theaters);
                    if (setDefaultTheater)
                    {                        
                        //give first city that has theaters a default theater
                        if (theaters.Any())
                        {
                            // OrderBy is stable, so this takes the first theater of the
                            // alphabetically first city, in list order. For example, with cities
                            // "Gent" and "Antwerpen", a theater in Antwerpen is chosen.
                            var lastTheatreId = theaters
                               .OrderBy(x => x.City)
                               .Select(x => x.TheaterId)
                               .FirstOrDefault();

                            this._userController.SaveFavoriteTheater(lastTheatreId);
                        }
                    }
                }
                else
                {
                    _lastTimeAllTermsUpdated = 0;
                }
                try
                {
                    BzLogging.Log("allBasicDataCollected - getAllTheaters > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                }
                catch { }
                allBasicDataCollected();
            });
        }

        /// <summary>
        /// Fetches people on a pool thread and stores them. A failure zeroes the terms stamp, as in
        /// the other terms-related calls.
        /// </summary>
        private void getAllPeople()
        {
            Task.Run(() =>
            {
                string result = _mitemexServiceAccess.GetAllPeople().Result;
                if (!result.StartsWith("error"))
                {
                    IEnumerable<BaseActorDirectorVO> people = PeopleFactory.FormatBasePeople(result);
                    _peopleRespository.SavePeople(people);
                }
                else
                {
                    _lastTimeAllTermsUpdated = 0;
                }
                try
                {
                    BzLogging.Log("allBasicDataCollected - getAllPeople > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                }
                catch { }
                allBasicDataCollected();
            });
        }

        /// <summary>
        /// The time check below never skips the fetch, because forceCalls is set to true first.
        /// </summary>
        private void getAllMovies(bool forceCalls, bool downloadWikitude)
        {
            forceCalls = true; // Always load data, because we might've modified member info that can impact all other tables
            if (forceCalls || DateTime.Now.AddMinutes(-GeneralConstants.MinutesMovieDetail) > lastTimeUpdated("AllMoviesUpdatedTimestamp"))
            {
                Task.Run(() =>
                {
                    // Blocks the pool thread until the movie list arrives; the empty argument is
                    // passed through to the service as is.
                    string result = _mitemexServiceAccess.GetAllMovies(string.Empty).Result;
                    // Sets the file and image prefixes for the current country before the movies
                    // that use them are parsed.
                    SetConstants();
                    // Stays null when the call fails, which sends GetWikitude down its
                    // MARKERS_NULL path.
                    MovieMarkersVO movieMarkersVO = null;
                    if (!result.StartsWith("error"))
                    {
                        int timestamp = 0;
                        IEnumerable<BaseMovieVO> movies = MovieFactory.FormatBaseMovies(result, out timestamp, out movieMarkersVO);
                        _movieRepository.SaveBaseMovie(movies);
                        SaveSystemValue("AllMoviesUpdatedTimestamp", timestamp.ToString());
                        // Clears the top-10 stamp so that it reads as unset after a new movie
                        // list.
                        SaveSystemValue("Top10Timestamp", string.Empty);
                    }
                    // Splash images come from the stored movies, so they are collected after the
                    // save; forceLoad guarantees a non-empty list.
                    collectSplashscreenImages(true);
                    try
                    {
                        BzLogging.Log("allBasicDataCollected - getAllMovies 1 > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                    }
                    catch { }
                    // The call reports before the marker download starts, so the sync does not
                    // wait for the dataset.
                    allBasicDataCollected();

                    if (downloadWikitude)
                    {
                        BzLogging.Log("Getting Wikitude dataset...", "DEBUG");

                        GetWikitude(movieMarkersVO);
                    }
                });
            }
            else
            {
                collectSplashscreenImages(true);
                try
                {
                    BzLogging.Log("allBasicDataCollected - getAllMovies 2 > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                }
                catch { }
                allBasicDataCollected();
            }
        }

        /// <summary>
        /// Counts one report per finished call. Only the report that brings the count exactly to
        /// the target runs the completion steps; any later reports pass the target and do nothing.
        /// </summary>
        private void allBasicDataCollected()
        {
            if (!IsSynced)
            {
                // Calls report from several threads at once, so the count is taken atomically.
                int callsSucceeded = System.Threading.Interlocked.Increment(ref _callsSucceeded);
                BzLogging.Log("_callsSucceeded " + callsSucceeded, "DEBUG");
                // FullSyncCallsSucceededAmount is 6 without stored credentials and 7 with them;
                // ResetUrls sets it.
                if (callsSucceeded == GeneralConstants.FullSyncCallsSucceededAmount)
                {
                    BzLogging.Log("Collected all basic data, starting app...", "DEBUG");

                    // Zero means a terms-related call failed or did not run, so the old stamp is
                    // kept.
                    if (_lastTimeAllTermsUpdated != 0)
                    {
                        SaveSystemValue("AllTermsUpdatedTimestamp", _lastTimeAllTermsUpdated.ToString());
                    }
                    // The forced-update and rate checks queue their popups before the sync
                    // counts as done: the splash screen, which goes on once IsSynced is set and no
                    // popup shows, would otherwise leave while a popup is on its way to it.
                    checkForcedUpdate();

                    this.CheckRateThisApp();

                    IsSynced = true;


                    // AllSyncedEvent and tab navigation touch the UI, so they are marshalled to
                    // the UI thread.
                    UIThreadDispatcher.Invoke(() =>
                    {
                        AllSyncedEvent?.Invoke();
                        // The flag is set only by ProcessOpenAppFromOtherApp with atStartup.
                        if (_appOpenedFromOtherApp)
                        {
                            this.GoToMyTicketsPage = true;
                            this.NavigateToTabEvent?.Invoke((int)TabBarIndexEnum.MYMITEMEX);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Shared response action for the forced-update and rate popups; it ignores the popup
        /// content and opens the app's store page.
        /// </summary>
        private void navigateToUpdateUrl(BasePopupContentVO content)
        {
            DeviceInformation.GoToAppInAppstore("");
        }

        /// <summary>
        /// Raises InternetChangedEvent with the current InternetStatus. With forceNotify the event
        /// fires whatever the comparison gives.
        /// </summary>
        private void checkInternet(bool forceNotify = false)
        {
            bool internetchanged = false;
            if (ConnectivityManager.HasWebConnection)
            {
                if (!InternetStatus)
                {
                    internetchanged = true;
                }
            }
            else
            {
                internetchanged = InternetStatus;
            }

            if (forceNotify || internetchanged)
            {
                InternetChangedEvent?.Invoke(InternetStatus);
            }
        }

        /// <summary>
        /// Fills SplashScreenImageUrls once per list. It does nothing while the list already has
        /// entries, and ResetUrls empties the list when the splash screen is shown again.
        /// </summary>
        private void collectSplashscreenImages(bool forceLoad = false)
        {
            if (SplashScreenImageUrls == null || !SplashScreenImageUrls.Any())
            {
                // The first query depends on whether credentials are stored on the device.
                SplashScreenImageUrls = _movieRepository.GetAllMatchingSplashscreenImages(_userController.DeviceHasStoredUserCredentials);
                if (SplashScreenImageUrls.Any())
                {
                    // Fewer than 8 matches fall back to the broader query with false. For example,
                    // 5 matching images are replaced by the unfiltered set.
                    if (SplashScreenImageUrls.Count() < 8)
                    {
                        SplashScreenImageUrls = _movieRepository.GetAllMatchingSplashscreenImages(false);
                    }
                    UIThreadDispatcher.Invoke(() =>
                    {
                        ShowSplashScreenImagesEvent?.Invoke(SplashScreenImageUrls);
                    });
                }
                else if (forceLoad)
                {
                    //First time usage of new country
                    SplashScreenImageUrls = _movieRepository.GetAllMatchingSplashscreenImages(false);
                    // With no images at all, eight copies of the default poster are used, so the
                    // splash screen always receives eight entries.
                    if (!SplashScreenImageUrls.Any())
                    {
                        SplashScreenImageUrls = new List<string>() { GeneralConstants.DefaultPosterImageLocation, GeneralConstants.DefaultPosterImageLocation, GeneralConstants.DefaultPosterImageLocation, GeneralConstants.DefaultPosterImageLocation, GeneralConstants.DefaultPosterImageLocation, GeneralConstants.DefaultPosterImageLocation, GeneralConstants.DefaultPosterImageLocation, GeneralConstants.DefaultPosterImageLocation };
                    }
                    UIThreadDispatcher.Invoke(() =>
                    {
                        ShowSplashScreenImagesEvent?.Invoke(SplashScreenImageUrls);
                    });
                }
            }
        }

        /// <summary>
        /// Shows a blocking update popup when the server's "forced_update" version is higher than
        /// the installed one. It has no await, so it runs to the end before allBasicDataCollected
        /// goes on.
        /// </summary>
        private async void checkForcedUpdate()
        {
            string onlineVersion = GetSystemValue("forced_update");

            BzLogging.Log("Online version: " + onlineVersion, "FORCED UPDATE");
            string offlineVersion = DeviceInformation.Version();
            BzLogging.Log("Offline version: " + offlineVersion, "FORCED UPDATE");

            // No server version means no check.
            if (!string.IsNullOrEmpty(onlineVersion))
            {
                try
                {
                    if (string.IsNullOrEmpty(offlineVersion))
                    {
                        offlineVersion = "1.0";
                    }
                    // Version.Parse needs at least a major and a minor part, so a bare number gets
                    // ".0". For example, "5" becomes "5.0", and then "4.2.1" is less than "5.0".
                    if (!offlineVersion.Contains("."))
                    {
                        offlineVersion += ".0";
                    }
                    if (!onlineVersion.Contains("."))
                    {
                        onlineVersion += ".0";
                    }

                    BzLogging.Log("Online version - corrected: " + onlineVersion, "FORCED UPDATE");
                    BzLogging.Log("Offline version - corrected: " + offlineVersion, "FORCED UPDATE");

                    Version offlineVersionCharacter = Version.Parse(offlineVersion);
                    Version onlineVersionCharacter = Version.Parse(onlineVersion);
                    // The popup is built only when a full-popup handler is subscribed.
                    if (offlineVersionCharacter < onlineVersionCharacter && ShowFullPopupEvent != null)
                    {
                        MessagePopupContentVO MessageObject = new MessagePopupContentVO(
                            GetCopy("FORCED_UPDATE_TITLE"),
                            GetCopy("FORCED_UPDATE_BUTTON"),
                            false,
                            "a",
                            GetCopy("FORCED_UPDATE_CONTENT")
                        );

                        UIThreadDispatcher.Invoke(() =>
                        {
                            ShowFullPopupEvent(PopupTypeEnum.SINGLE_BUTTON, MessageObject, navigateToUpdateUrl);
                        });
                    }
                }
                catch (Exception e)
                {
                    // A version string that Version.Parse cannot read ends up here and shows no
                    // popup.
                    BzLogging.SendException(e, "");
                }
            }
        }

        /// <summary>
        /// Turns a stored Unix timestamp into a DateTime. A missing or empty value gives
        /// DateTime.MinValue, so every "older than N minutes" check treats it as stale.
        /// </summary>
        private DateTime lastTimeUpdated(string key)
        {
            string savedTime = GetSystemValue(key);
            if (!string.IsNullOrEmpty(savedTime))
            {
                // int.Parse throws for a stored value that is not a whole number.
                return DateTimeExtension.GetDateTimeForUnixTimestamp(DateTime.Now, int.Parse(savedTime));
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Runs on every Database access. It reconciles the file with the doubled extension
        /// ("Mitemex_040.pelmeto.pelmeto") with the regular database file and decides whether
        /// the login screen must be shown again.
        /// </summary>
        private void checkWrongDbExists()
        {
            // The misnamed file is the normal path with one more ".pelmeto".
            string databaseName = "Mitemex_040.pelmeto";
            string normalDbPath = this.FileHelper.ConstructPath(databaseName, "Mitemex");
            string wrongDbPath = normalDbPath + ".pelmeto";

            if (!File.Exists(wrongDbPath))
            {
                // App already configured properly, do nothing
                this.shouldShowLoginScreen = false;
                return;
            }

            // When both files exist, each is judged by whether its stored country is Belgium and
            // its language is Dutch.
            if (File.Exists(normalDbPath))
            {
                bool countryAndLanguageMatched;
                bool countryAndLanguageMatchedWrongUser;

                // Both connections open read-write with create flags, so a file without the system
                // table makes the query fail rather than the open.
                SQLiteConnectionWithLock wrongDbConnection = new SQLiteConnectionWithLock(
                    new SQLiteConnectionString(wrongDbPath, SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex, true));
                SQLiteConnectionWithLock normalDbConnection = new SQLiteConnectionWithLock(
                    new SQLiteConnectionString(normalDbPath, SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex, true));

                // These SystemItem instances only supply the table name, key column and key used
                // in the queries.
                SystemItem countryItem = new SystemItem("AppCountry");
                SystemItem languageItem = new SystemItem("AppLanguage");
                lock (wrongDbConnection)
                {
                    try
                    {
                        SystemItem wrongCountry = wrongDbConnection.Query<SystemItem>("SELECT * FROM " + countryItem.tblName + " WHERE " + countryItem.KeyName + " = ?", countryItem.Key).ToList<SystemItem>().FirstOrDefault();
                        SystemItem wrongLanguage = wrongDbConnection.Query<SystemItem>("SELECT * FROM " + languageItem.tblName + " WHERE " + languageItem.KeyName + " = ?", languageItem.Key).ToList<SystemItem>().FirstOrDefault();
                        // A missing row counts as not matched.
                        countryAndLanguageMatchedWrongUser = wrongCountry != null && wrongLanguage != null && (CountryEnum)System.Enum.Parse(typeof(CountryEnum), wrongCountry.Value) == CountryEnum.BELGIUM && (LanguageEnum)System.Enum.Parse(typeof(LanguageEnum), wrongLanguage.Value) == LanguageEnum.DUTCH;
                    }
                    catch
                    {
                        // A failed read, including an unparsable value, counts as matched.
                        countryAndLanguageMatchedWrongUser = true;
                    }
                }

                lock (normalDbConnection)
                {
                    try
                    {
                        SystemItem correctCountry = normalDbConnection.Query<SystemItem>("SELECT * FROM " + countryItem.tblName + " WHERE " + countryItem.KeyName + " = ?", countryItem.Key).ToList<SystemItem>().FirstOrDefault();
                        SystemItem correctLanguage = normalDbConnection.Query<SystemItem>("SELECT * FROM " + languageItem.tblName + " WHERE " + languageItem.KeyName + " = ?", languageItem.Key).ToList<SystemItem>().FirstOrDefault();
                        // The same test is made on the normal file; a failed read again counts as
                        // matched.
                        countryAndLanguageMatched = correctCountry != null && correctLanguage != null && (CountryEnum)System.Enum.Parse(typeof(CountryEnum), correctCountry.Value) == CountryEnum.BELGIUM && (LanguageEnum)System.Enum.Parse(typeof(LanguageEnum), correctLanguage.Value) == LanguageEnum.DUTCH;
                    }
                    catch
                    {
                        countryAndLanguageMatched = true;
                    }
                }

                // Outcomes: if both match, the normal file is kept. If only the normal file
                // matches, the other file replaces it and the login screen is asked for. If the
                // normal file does not match, the other file is deleted and the login screen is
                // asked for.
                if (countryAndLanguageMatched)
                {
                    if (countryAndLanguageMatchedWrongUser)
                    {
                        // Keep the current database
                        File.Delete(wrongDbPath);

                        // Don't show login
                        this.shouldShowLoginScreen = false;
                    }
                    else
                    {
                        // Replace the current database with the other one
                        File.Delete(normalDbPath);
                        // The normal file was deleted just before, so File.Copy does not meet an
                        // existing target.
                        File.Copy(wrongDbPath, normalDbPath);
                        File.Delete(wrongDbPath);

                        // Show login again
                        this.shouldShowLoginScreen = true;
                    }
                }
                else
                {
                    // Remove the useless DB
                    File.Delete(wrongDbPath);

                    // Show login again
                    this.shouldShowLoginScreen = true;
                }
            }
            else
            {
                // Take over the other DB since there is no current one
                File.Copy(wrongDbPath, normalDbPath);
                File.Delete(wrongDbPath);

                // Don't show login
                this.shouldShowLoginScreen = false;
            }
        }

        /// <summary>
        /// Balances nested loading requests: IsLoading gets true while more SetLoading(true) calls
        /// than SetLoading(false) calls have been made. For example, true, true, false leaves a
        /// count of 1, so it reports true.
        /// </summary>
        public static void SetLoading(bool isLoading)
        {
            if (isLoading)
            {
                loadingCount++;
            }
            else
            {
                loadingCount--;
            }

            IsLoading?.Invoke(loadingCount > 0);
        }

        public void InvokeAppRestart()
        {
            AppRestartEvent?.Invoke();
        }

        public void ForceRestartApp()
        {
            ForceAppRestartEvent?.Invoke();
        }

        /// <summary>
        /// Reads go straight to the repository; nothing is cached here.
        /// </summary>
        public override string GetSystemValue(string key)
        {
            return _generalRepository.GetSystemValue(key);
        }
        public override void SaveSystemValue(string key, string value)
        {
            _generalRepository.InsertOrUpdateSystemItem(key, value);
        }
        /// <summary>
        /// Looks up copy text by key, caching each non-empty result until the cache is cleared by
        /// the Language setter or ResetUrls. Empty or null results are not cached, so they are
        /// fetched again on every call.
        /// </summary>
        public override string GetCopy(string key)
        {
            // Callers run on both pool and UI threads, so the shared dictionary is locked.
            lock (_copyDictionary)
            {
                string returnString = key;
                if (_copyDictionary.ContainsKey(key))
                {
                    _copyDictionary.TryGetValue(key, out returnString);
                }
                else
                {
                    returnString = _copyRepository.GetCopy(key);
                    if (!string.IsNullOrEmpty(returnString))
                    {
                        _copyDictionary.Add(key, returnString);
                    }
                }
                return returnString;
            }
        }

        /// <summary>
        /// tabBarIndex is a position in the five-entry list from collectTabBarItems. The change
        /// runs on the UI thread.
        /// </summary>
        public void UpdateTabBarBadgeNr(int tabBarIndex, int badgeNr)
        {
            UIThreadDispatcher.Invoke(() =>
            {
                // The list is built here if the tab bar is not there yet (the refresh at start), so
                // the tab bar shows the number once it is built.
                TabBarButtonList[tabBarIndex].BadgeNr = badgeNr;
                // The cached field is read here because the line above has just filled it through
                // the property.
                if (TabBarBadgeUpdatedEvent != null)
                {
                    TabBarBadgeUpdatedEvent(_tabBarButtonList[tabBarIndex]);
                }
            });
        }
        /// <summary>
        /// Counts the popup before it is shown, even when no handler is subscribed. A big request
        /// falls back to the small popup when no full-popup handler exists.
        /// </summary>
        public void DisplayPopup(PopupTypeEnum type, BasePopupContentVO popupContent, Action<BasePopupContentVO> callAction, bool isBig = true)
        {
            _popupCount++;
            UIThreadDispatcher.Invoke(() =>
            {
                if (isBig && ShowFullPopupEvent != null)
                {
                    ShowFullPopupEvent(type, popupContent, callAction);
                }
                else if (ShowSmallPopupEvent != null)
                {
                    ShowSmallPopupEvent(type, popupContent, callAction);
                }
            });
        }
        /// <summary>
        /// The count never goes below 0, so extra closes are harmless. The close event is raised on
        /// every call.
        /// </summary>
        public void ClosePopup()
        {
            if (_popupCount > 0)
            {
                _popupCount--;
            }
            UIThreadDispatcher.Invoke(() =>
            {
                ClosePopupEvent?.Invoke(this,EventArgs.Empty);
            });
        }
        /// <summary>
        /// Lowers the popup count like ClosePopup, but raises SettingPopupEvent instead.
        /// </summary>
        public void SettingPopup()
        {
            if (_popupCount > 0)
            {
                _popupCount--;
            }
            UIThreadDispatcher.Invoke(() =>
            {
                SettingPopupEvent?.Invoke(this, EventArgs.Empty);
            });
        }

        public void AskCameraPermissions()
        {
            CameraPermissionEvent?.Invoke(this,EventArgs.Empty);
        }

        public void CameraPermissionsDenied()
        {
            CameraPermissionDeniedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void CameraPermissionsCheckReset()
        {
            CameraPermissionsCheckResetEvent?.Invoke(this, EventArgs.Empty);
        }

        public void AskLocationPermissions()
        {
            LocationPermissionEvent?.Invoke(this, EventArgs.Empty);
        }

        public void LocationPermissionsDenied()
        {
            LocationPermissionDeniedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Its signature matches Action&lt;BasePopupContentVO&gt;, so it can be passed as a popup's
        /// response action; the content is not used.
        /// </summary>
        public void SimpleClosePopup(BasePopupContentVO popup)
        {
            this.ClosePopup();
            SimpleClosePopupEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs when a faulted task that nobody awaited is collected.
        /// </summary>
        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            BzLogging.Log("TaskScheduler error: " + e?.Exception?.Message, "DEBUG");
            // Marking the exception observed stops the runtime from escalating it.
            e.SetObserved();
        }
        /// <summary>
        /// Shows a page's tutorial (its tblTutorial rows, page 0) until it is dismissed:
        /// processTutorialAction, the overlay's done action, adds the page to "tutorialsViewed". A
        /// page without rows shows nothing.
        /// </summary>
        public void ShowTutorial(TutorialPageEnum tutEnum)
        {
            // A page is skipped when its hash code is one of the ';'-separated entries in
            // "tutorialsViewed".
            string tutsViewed = GetSystemValue("tutorialsViewed");
            if (!string.IsNullOrEmpty(tutsViewed) && tutsViewed.Split(';').Contains(tutEnum.GetHashCode().ToString()))
            {
                return;
            }
            TutorialVO tutorial = new TutorialRepository().GetTutorial(tutEnum, 0);
            if (tutorial.Items.Any())
            {
                UIThreadDispatcher.Invoke(() =>
                {
                    ShowTutorialEvent?.Invoke(tutorial, processTutorialAction);
                });
            }
        }

        //Continuous data
        public void StartContinuousDataCollection()
        {
            // Restarts the three periodic collectors with fixed intervals. ResetUrls stops them
            // before every resync and restarts them only when a connection exists.
            _continuousController.StartCollectTicketsMatrix(900000d);
            _continuousController.StartNotificationCollection(600000d);
            _continuousController.StartAlertCollection(300000d);
        }

        public void StopContinuousDataCollection()
        {
            _continuousController.StopCollectTicketsMatrix();
            _continuousController.StopNotificationCollection();
            _continuousController.StopAlertCollection();
        }

        /// <summary>
        /// Rebuilds the service layer on the current BaseUrl and restores the stored-credential
        /// session, without resyncing data or touching IsSynced.
        /// </summary>
        public void ResetUrlsAfter406()
        {
            string url = string.Empty;
            url = this.BaseUrl;

            _mitemexServiceAccess.ResetService(url);

            if (this._userController.DeviceHasStoredUserCredentials)
            {
                this._userController.LoginOnlyCredentialsServices();
            }
        }

        /// <summary>
        /// Restarts the whole sync. It clears caches and IsSynced, rebuilds the service for the
        /// current country, arms the 20-second timeout, sets the report target, signs in when
        /// credentials are stored and then starts the calls. Being async void, it returns to its
        /// caller at the first await.
        /// </summary>
        public async void ResetUrls(bool forceCollectData = true, bool forceOpenXCall = true, bool redisplaySplashscreen = false, bool loadWikitude = false)
        {
            // Requires the tab list to have been built; it is emptied and set to null so that the
            // next read rebuilds it with new copy.
            if (redisplaySplashscreen)
            {
                _tabBarButtonList.Clear();
                _tabBarButtonList = null;
                UIThreadDispatcher.Invoke(() =>
                {
                    ForceShowSplashScreen?.Invoke(this, EventArgs.Empty);
                });
            }
            // Copy and IsSynced are reset before any call starts, so that old texts and an old
            // sync state do not leak into the new run.
            _copyDictionary.Clear();
            IsSynced = false;
            // Get Baseurl
            string url = string.Empty;
            url = this.BaseUrl;

            _mitemexServiceAccess.ResetService(url);
            SetConstants();

            // Reset before the timer and calls start, so that reports from this run count from 0.
            _callsSucceeded = 0;
            if (this.AnalyticsManager != null)
            {
                this.AnalyticsManager.AnalyticsCode = this.AnalyticsCode;
            }
            if (redisplaySplashscreen)//For safety, setting it to a new empty List
            {
                SplashScreenImageUrls = new List<string>();
            }
            // Without forced data collection, the splash images are shown from what is already
            // stored instead of waiting for getAllMovies.
            if (!forceCollectData)
            {
                collectSplashscreenImages();
            }

            StopContinuousDataCollection();

            // An older timer is stopped so that it cannot end this sync early.
            if (_serviceTimer != null)
            {
                _serviceTimer.Stop();
            }
            // 20000 ms: the time after which serviceTimeoutTimerElapsed completes the sync
            // regardless of missing reports.
            _serviceTimer = new Timer(20000);
            _serviceTimer.Elapsed += serviceTimeoutTimerElapsed;
            _serviceTimer.Start();
            if (_userController.DeviceHasStoredUserCredentials)
            {
                // take into account that there will be an extra call performed
                GeneralConstants.FullSyncCallsSucceededAmount = 7;
                // A device with stored credentials skips the first-run flow from now on.
                if (ShowInitFlow)
                {
                    SaveSystemValue("SkipLogin", "1");
                }
                // The session headers a user API sign-in stored are restored first.
                _userController.LoginOnlyCredentialsServices();
                // The login is awaited before collectAllBasicData, so the data calls start only
                // once it has finished. An OperationCanceledException is only logged.
                await Task.Run(() =>
                {
                    try
                    {
                        _userController.Login();
                    }
                    catch (OperationCanceledException ex)
                    {
                        BzLogging.Log(nameof(ResetUrls), ex.Message);
                    }
                });
            }
            else
            {
                GeneralConstants.FullSyncCallsSucceededAmount = 6;
            }
            // When offline, no calls run: the count is set one below the target and a single
            // report completes the sync on stored data, and the continuous collectors stay
            // stopped.
            if (InternetStatus)
            {
                collectAllBasicData(forceCollectData, forceOpenXCall, redisplaySplashscreen, loadWikitude);
                StartContinuousDataCollection();
            }
            else
            {
                _callsSucceeded = GeneralConstants.FullSyncCallsSucceededAmount - 1;
                try
                {
                    BzLogging.Log("allBasicDataCollected - ResetUrls > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                }
                catch { }
                allBasicDataCollected();
            }
        }
        /// <summary>
        /// Builds the global file, image, poster and video prefixes from the server URL and a site
        /// name chosen by country and language. An unlisted country leaves both parts empty.
        /// </summary>
        private void SetConstants()
        {
            string assetsUrl = string.Empty;
            // Every listed country uses the same server URL.
            switch (Country)
            {
                case CountryEnum.BELGIUM:
                    assetsUrl = GeneralConstants.ServerUrl;
                    break;
                case CountryEnum.FRANCE:
                    assetsUrl = GeneralConstants.ServerUrl;
                    break;
                case CountryEnum.LUXEMBOURG:
                    assetsUrl = GeneralConstants.ServerUrl;
                    break;
                case CountryEnum.NETHERLANDS:
                    assetsUrl = GeneralConstants.ServerUrl;
                    break;
                case CountryEnum.SPAIN:
                    assetsUrl = GeneralConstants.ServerUrl;
                    break;
                case CountryEnum.SWITZERLAND:
                    assetsUrl = GeneralConstants.ServerUrl;
                    break;
            }
            string siteUrl = "";
            // Belgium and Luxembourg pick their site by language: Dutch or English picks the first
            // site, and any other language picks the French one.
            switch (Country)
            {
                case CountryEnum.BELGIUM:
                    if (Language == LanguageEnum.DUTCH)
                    {
                        siteUrl = "be-nl.cinema.example";
                    }
                    else
                    {
                        siteUrl = "be-fr.cinema.example";
                    }
                    break;
                case CountryEnum.FRANCE:
                    siteUrl = "fr.cinema.example";
                    break;
                case CountryEnum.NETHERLANDS:
                    siteUrl = "nl.cinema.example";
                    break;
                case CountryEnum.SPAIN:
                    siteUrl = "es.cinema.example";
                    break;
                case CountryEnum.SWITZERLAND:
                    siteUrl = "ch.cinema.example";
                    break;
                case CountryEnum.LUXEMBOURG:
                    if (Language == LanguageEnum.ENGLISH)
                    {
                        siteUrl = "lu-en.cinema.example";
                    }
                    else
                    {
                        siteUrl = "lu-fr.cinema.example";
                    }
                    break;
            }

            // For example, France gives ServerUrl + "sites/" + its site + "/files/". ImagesPrefix
            // and PosterImagePrefix add the 1200- and 400-width style folders to that.
            GeneralConstants.FilesPrefix = assetsUrl + "sites/" + siteUrl + "/files/";
            GeneralConstants.ImagesPrefix = assetsUrl + "sites/" + siteUrl + "/files/" + "styles/services_width_1200/public";
            GeneralConstants.PosterImagePrefix = assetsUrl + "sites/" + siteUrl + "/files/" + "styles/services_width_400/public";
            GeneralConstants.VideoPrefix = assetsUrl + "sites/" + siteUrl + "/files/";
        }

        /// <summary>
        /// During a sync, a finished login counts as the extra report that the target of 7 expects.
        /// After the sync it does nothing.
        /// </summary>
        public void UserLoggedIn()
        {
            if (!IsSynced)
            {
                try
                {
                    BzLogging.Log("allBasicDataCollected - UserLoggedIn > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                }
                catch { }
                allBasicDataCollected();
            }
        }

        /// <summary>
        /// Counts as the extra sync report like UserLoggedIn, for a login attempt that ended logged
        /// out.
        /// </summary>
        public void UserLoggedOut()
        {
            if (!IsSynced)
            {
                try
                {
                    BzLogging.Log("allBasicDataCollected - UserLoggedOut > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
                }
                catch { }
                allBasicDataCollected();
            }
        }

        /// <summary>
        /// Stores the selection that the tickets tab prefills, then asks the UI to switch to that
        /// tab.
        /// </summary>
        public void GoToTickets(string movieId, string hourId, string date, string theaterId)
        {
            this.TicketPrefilledObject = new TicketPrefilledVO()
            {
                TheaterId = theaterId,
                dateId = date,
                MovieId = movieId,
                fullSelectedHourId = hourId
            };
            this.NavigateToTabEvent?.Invoke((int)TabBarIndexEnum.TICKETS);
        }

        public void GoToTickets(string movieId)
        {
            this.TicketPrefilledObject = new TicketPrefilledVO()
            {
                MovieId = movieId,
            };
            this.NavigateToTabEvent?.Invoke((int)TabBarIndexEnum.TICKETS);
        }

        public void GoToTicketsUsingTheater(string theaterId)
        {
            this.TicketPrefilledObject = new TicketPrefilledVO()
            {
                TheaterId = theaterId,
            };
            this.NavigateToTabEvent?.Invoke((int)TabBarIndexEnum.TICKETS);
        }

        public void GoToTickets()
        {
            // Clearing the prefill makes HasPrefilledTicketObject false, so the tickets tab opens
            // without a selection.
            this.TicketPrefilledObject = null;
            this.NavigateToTabEvent?.Invoke((int)TabBarIndexEnum.TICKETS);
        }

        /// <summary>
        /// Entering sets the flag before the popup request, so DisplayNoInternetPopup passes false.
        /// Leaving while offline closes the popup that the tab opened.
        /// </summary>
        public void OnInternetCheckTab(bool entered)
        {
            if (entered)
            {
                _onInternetCheckTab = entered;
                this.DisplayNoInternetPopup();
            }
            else if (!entered && _onInternetCheckTab && !this.InternetStatus)
            {
                this.ClosePopup();
            }
            _onInternetCheckTab = entered;
        }

        public void SetProjectConfiguration(ProjectConfigurationEnum configuration)
        {
            ProjectConfiguration = configuration;
        }

        /// <summary>
        /// Sets up the singleton once. It creates platform helpers and analytics, and only if the
        /// base initialisation succeeds it creates the repositories and controllers, saves device
        /// values and starts the first sync.
        /// </summary>
        public void InitializeApp()
        {
            // Cache calendars. Avoids "invalid date" issue that stops app
            ThaiBuddhistCalendar cacheCalendar = new ThaiBuddhistCalendar();
            // The calendars are constructed for their side effect only; the objects are not used.
            PersianCalendar cacheCalendar2 = new PersianCalendar();

            DeviceInformation deviceInformation = new DeviceInformation();
            DispatchAdapter dispatchAdapter = new DispatchAdapter();
            this.BarcodeGenerator = new BarcodeGenerator();
            this.OpenXUrl = string.Empty;
            this.AnalyticsManager = new AnalyticsManagerImpl();
            this.AnalyticsManager.Initialize();
            // The repositories below are created only when the base initialisation returns true;
            // otherwise GetSystemValue and GetCopy have no repository to use.
            if (this.InitializeApp(deviceInformation, dispatchAdapter, new AccountManager(), new FileHelper()))
            {
                this._copyRepository = new CopyRepository();
                this._generalRepository = new GeneralRepository();
                this._peopleRespository = new PeopleRepository();
                this._theaterRepository = new TheaterRepository();
                this._popupController = new PopupController();
                this._movieRepository = new MovieRepository();
                this.imageController = new BasePelmetoImageController(this.FileHelper, new PelmetoImageService());
                try
                {
                    // A failure here leaves _openXController null and the app continues;
                    // collectAllBasicData then skips the OpenX call as when it is not asked for.
                    _openXController = new OpenXController(new OpenXWebviewManager(Android.App.Application.Context));
                }
                catch (Exception ex)
                {
                    BzLogging.Log("OpenX", ex.Message);
                }

                // The service access has to be set before ResetUrls, which calls ResetService on
                // it.
                this._mitemexServiceAccess = MitemexServiceAccess.Instance;

                SaveSystemValue("PhoneId", PhoneID);
                SaveSystemValue("AppVersion", DeviceInformation.Version());

                // First sync: terms are used from cache when fresh, the OpenX call is made, the
                // splash screen is not redisplayed, and the marker dataset is downloaded.
                this.ResetUrls(false, true, false, true);
            }
        }

        public void UserCreationCompleted()
        {
            // Closes the account popup first, then marks the first-run flow as done before the
            // deferred post-login action runs.
            ClosePopup();
            SaveSystemValue("SkipLogin", "1");
            _popupController.InvokeMethodAfterLogin();
            UserCreationCompleteEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Logout()
        {
            UserController.Instance.Logout(true);
        }
        /// <summary>
        /// Parses the argument as a CountryEnum name or number. When it differs from the current
        /// country, it sets that country's default language, which also clears the copy cache, and
        /// returns true. Country itself is left unchanged here.
        /// </summary>
        public bool MustChangeLanguageAndCountry(string langToBe)
        {
            CountryEnum newCountry = (CountryEnum)System.Enum.Parse(typeof(CountryEnum), langToBe);
            if (newCountry != this.Country)
            {
                // Change language
                switch (newCountry)
                {
                    case CountryEnum.BELGIUM:
                        this.Language = LanguageEnum.DUTCH;
                        break;
                    case CountryEnum.FRANCE:
                        this.Language = LanguageEnum.FRENCH;
                        break;
                    case CountryEnum.NETHERLANDS:
                        this.Language = LanguageEnum.DUTCH;
                        break;
                    case CountryEnum.SPAIN:
                        this.Language = LanguageEnum.SPANISH;
                        break;
                    case CountryEnum.SWITZERLAND:
                        this.Language = LanguageEnum.GERMAN;
                        break;
                    case CountryEnum.LUXEMBOURG:
                        this.Language = LanguageEnum.FRENCH;
                        break;
                }
                return true;
            }
            return false;
        }

        public void ProcessOpenAppFromOtherApp(string scheme, bool atStartup = false)
        {
            // The flag is also cleared on a call that is not at startup.
            _appOpenedFromOtherApp = atStartup;
            if(!atStartup)
            {
                UIThreadDispatcher.Invoke(() =>
                {
                    AppOpenedFromOtherAppEvent?.Invoke(scheme);
                });
            }
            else
            {
                // At startup the URL is handed straight to ticket handling, and the tickets page
                // is opened after the sync through the flag.
                TicketsController.ProcessUrlChange(scheme, null);
            }
        }

        /// <summary>
        /// Copies the namespace system items into a new dictionary; Dictionary.Add throws if two
        /// items share a key.
        /// </summary>
        public Dictionary<string, string> GetAllPossibleNamespaces()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            var systemItems = _generalRepository.GetAllNamespaceSystemItems();
            foreach (var item in systemItems)
            {
                result.Add(item.Key, item.Value);
            }
            return result;
        }

        /// <summary>
        /// Passes whether the user is off a connection-dependent tab; PopupController decides what
        /// that changes.
        /// </summary>
        public bool DisplayNoInternetPopup()
        {
            return _popupController.DisplayNoInternetPopup(!_onInternetCheckTab);
        }
        public void DisplaySoldoutHourPopup()
        {
            _popupController.DisplaySoldoutHourPopup(true);
        }
        /// <summary>
        /// title is always looked up as a copy key. content is looked up too, unless customContent
        /// says it is literal text.
        /// </summary>
        public void DisplayErrorPopup(string title, string content, bool showSettings = false, bool customContent = false, bool showEverywhere = false)
        {
            _popupController.DisplayErrorPopup(GetCopy(title), customContent ? content : GetCopy(content), showSettings, showEverywhere);
        }
        public void DisplayPopupWatchedMovie(object movie)
        {
            _popupController.DisplayPopupWatchedMovie(movie);
        }
        public void DisplayPopupFavoriteMovie(object movie)
        {
            _popupController.DisplayPopupFavoriteMovie(movie);
        }
        public void DisplayPopupLikeActorDirector(BaseActorDirectorVO person, int type)
        {
            _popupController.DisplayPopupLikeActorDirector(person, type);
        }
        public void DisplayPopupLikeGenre(GenreVO genre)
        {
            _popupController.DisplayPopupLikeGenre(genre);
        }
        public void DisplayPopupRateMovie(MovieCollectionVO movie)
        {
            _popupController.DisplayPopupRateMovie(movie);
        }
        public void DisplayUpsellTicketPopup(IList<UpsellTicketCollectionVO> tickets, Action<BasePopupContentVO> callAction)
        {
            _popupController.DisplayUpsellTicketPopup(tickets, callAction);
        }
        public void ShowLoginPopup(Action methodToInvokeAfterLogin = null)
        {
            _popupController.ShowLoginPopup(methodToInvokeAfterLogin);
        }
        public void DisplayChangeTheater(TheaterVO theater)
        {
            _popupController.DisplayChangeTheater(theater);
        }
        public void SelectAlternativeTicket(UpsellTicketCollectionVO alternative)
        {
            _popupController.SelectAlternativeTicket(alternative);
        }
        /// <summary>
        /// PopupController supplies the content through the callback, and this method shows it on
        /// the UI thread with the two actions.
        /// </summary>
        public void DisplayNotFavoriteTheaterTicketPopup(string theaterId, string title, Action useDefaultTheater, Action continueAction)
        {
            _popupController.DisplayNotFavoriteTheaterTicketPopup(theaterId, title, (type, content) =>
            {
                UIThreadDispatcher.Invoke(() =>
                {
                    // Not counted as a popup: the fragment closes itself by its tag, never through
                    // ClosePopup, so a count raised here would stay and eat the next back.
                    if (this.ShowTheaterTicketPopupEvent != null)
                    {
                        this.ShowTheaterTicketPopupEvent(PopupTypeEnum.OTHER_THEATER_TICKET, content, useDefaultTheater, continueAction);
                    }
                });
            });
        }
        public void UpdateFavoriteTheaterFromNotPersonalComplex(string theaterId)
        {
            this._popupController.UpdateFavoriteTheaterFromNotPersonalComplex(theaterId);
        }
        /// <summary>
        /// Called during the sync before IsSynced is set. When PopupController calls back, the rate
        /// popup is counted and shown on the UI thread.
        /// </summary>
        public void CheckRateThisApp()
        {
            _popupController.CheckRateThisApp((param) =>
            {
                UIThreadDispatcher.Invoke(() =>
                {
                    if (ShowFullPopupEvent != null)
                    {
                        _popupCount++;
                        ShowFullPopupEvent(PopupTypeEnum.VOTE_APP, param, navigateToUpdateUrl);
                    }
                });
            });
        }
        public void DisplayTicketOrderedSuccessLoginPopup(Action<BasePopupContentVO> responseAction)
        {
            _popupController.DisplayTicketOrderedSuccessLoginPopup(responseAction);
        }
        /// <summary>
        /// Shows the OpenX ad and reports the OpenX call to the sync count.
        /// </summary>
        public void DisplayOpenXPopup(IOpenXWebview webView, string imageUrl, string clickUrl)
        {
            OpenXContentVO = new OpenXPopupContentVO(webView, imageUrl, clickUrl, this, _openXController);
            UIThreadDispatcher.Invoke(() =>
            {
                ShowOpenXPopupEvent?.Invoke(OpenXContentVO);
            });
            // The flag is set after the show request has been queued on the UI thread.
            ShowOpenXAdd = true;
            try
            {
            BzLogging.Log("allBasicDataCollected - DisplayOpenXPopup > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
            }
            catch { }
            allBasicDataCollected();
        }
        /// <summary>
        /// Clears any ad content and reports the OpenX call to the sync count, so a missing ad does
        /// not hold up start-up.
        /// </summary>
        public void NoOpenXPopup()
        {
            OpenXContentVO = null;
            ShowOpenXAdd = false;
            try
            {
            BzLogging.Log("allBasicDataCollected - NoOpenXPopup > " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff"), "DEBUG");
            }
            catch (Exception)
            {
            }
            allBasicDataCollected();
        }

        /// <summary>
        /// Dismisses an alert for the rest of the session: its id is remembered so ProcessAlerts
        /// skips it, and the alert list is shown again without it. ProcessAlerts must have run past
        /// its early returns first, because it creates both lists.
        /// </summary>
        public void CloseAlert(BaseAlertVO alert)
        {
            // A second close of the same alert returns here without raising the event again.
            if (_alertsDisplayed.Contains(alert.Alertid))
            {
                return;
            }
            _alertsDisplayed.Add(alert.Alertid);
            // The visible list is locked because ProcessAlerts rebuilds it from a pool thread.
            lock (VisibleAlerts)
            {
                if (VisibleAlerts.Any(x => x.Alertid == alert.Alertid))
                {
                    VisibleAlerts.Remove(VisibleAlerts.First(x => x.Alertid == alert.Alertid));
                }

                UIThreadDispatcher.Invoke(() =>
                {
                    AlertsReceivedEvent?.Invoke(VisibleAlerts);
                });
            }
        }

        /// <summary>
        /// Shows the current alert list again, for example once the UI is ready; the list may still
        /// be null.
        /// </summary>
        public void GetAlertsAfterAppStart()
        {
            try
            {
                UIThreadDispatcher.Invoke(() =>
                {
                    AlertsReceivedEvent?.Invoke(VisibleAlerts);
                });
            }
            catch (Exception ex)
            {
                BzLogging.Log(ex.Message, "DEBUG");
            }
        }

        /// <summary>
        /// Fetches alerts on a pool thread only when online. The try covers starting the task, not
        /// exceptions thrown inside it.
        /// </summary>
        public void UpdateAlerts()
        {
            try
            {
                if (InternetStatus)
                {
                    Task.Run(() =>
                    {
                        string alerts = _mitemexServiceAccess.GetAlerts().Result;
                        ProcessAlerts(alerts);
                    });
                }               
            }
            catch (Exception ex)
            {
                BzLogging.Log(ex.Message, "DEBUG");
            }
        }

        /// <summary>
        /// Rebuilds VisibleAlerts from the alert JSON. It keeps only alerts for the favourite
        /// theater that the user has not closed, and raises the event only when at least one
        /// remains.
        /// </summary>
        public void ProcessAlerts(string json)
        {
            var alerts = AlertFactory.FormatAlert(json);

            if (alerts == null || !alerts.Any())
            {
                return;
            }

            // Without a favourite theater (null or "-1"), no alerts are shown and the current list
            // is left as it is.
            if (UserController.Instance.FavoriteMovieTheaterShortcut == null || (UserController.Instance.FavoriteMovieTheaterShortcut != null && UserController.Instance.FavoriteMovieTheaterShortcut == "-1"))
            {
                return;
            }

            if (_alertsDisplayed == null)
            {
                _alertsDisplayed = new List<long>();
            }
            BzLogging.Log("Displayed alerts: " + string.Join(", ", _alertsDisplayed.ToArray()), "DEBUG");
            if (VisibleAlerts == null)
            {
                VisibleAlerts = new List<BaseAlertVO>();
            }
            lock (VisibleAlerts)
            {
                // The list is rebuilt in place, so everyone holding it keeps the same reference.
                VisibleAlerts.Clear();
                // For example, if three alerts match the favourite theater and one of them was
                // closed, the other two become visible.
                foreach (var alert in alerts.Where(alert => (alert.TheaterId == UserController.Instance.FavoriteMovieTheaterShortcut)))
                {
                    if (!_alertsDisplayed.Contains(alert.Alertid))
                    {
                        VisibleAlerts.Add(alert);
                    }
                }

                // When every matching alert was closed, the list is left empty and no event is
                // raised.
                if (VisibleAlerts != null && VisibleAlerts.Any())
                {
                    try
                    {
                        UIThreadDispatcher.Invoke(() =>
                        {
                            AlertsReceivedEvent?.Invoke(VisibleAlerts);
                        });
                    }
                    catch (Exception ex)
                    {
                        BzLogging.Log(ex.Message, "DEBUG");
                    }
                }
            }
        }

        /// <summary>
        /// True when at least one stored theater has in-theater alerts enabled.
        /// </summary>
        public bool IsPossibleToReportProblem
        {
            get
            {
                return Theaters.Any(x => x.InTheaterAlertEnabled);
            }
        }

        /// <summary>
        /// Builds and caches the five tab entries in fixed order, with labels taken from copy in
        /// upper case. The last slot always opens MYMITEMEX; only its label key and icon differ
        /// between tablet and phone.
        /// </summary>
        private IList<TabBarButtonVO> collectTabBarItems()
        {
            _tabBarButtonList = new List<TabBarButtonVO>()
            {
                new TabBarButtonVO(GetCopy("TABBAR_7").ToUpper(), EnumExtension.GetInt(TabBarIndexEnum.FILMSEVENTS), "d"),
                new TabBarButtonVO(GetCopy("TABBAR_6").ToUpper(), EnumExtension.GetInt(TabBarIndexEnum.SCAN), "E"),
                new TabBarButtonVO(GetCopy("TABBAR_3").ToUpper(), EnumExtension.GetInt(TabBarIndexEnum.TICKETS), "x"),
                new TabBarButtonVO(GetCopy("TABBAR_4").ToUpper(), EnumExtension.GetInt(TabBarIndexEnum.CINEMA), "f")
            };
            bool isTablet = false;
            isTablet = Pelmeto.Utils.Constants_Android.IsTablet;
            if (isTablet)
            {
                _tabBarButtonList.Add(new TabBarButtonVO(GetCopy("TABBAR_5").ToUpper(), EnumExtension.GetInt(TabBarIndexEnum.MYMITEMEX), "h"));
            }
            else
            {
                _tabBarButtonList.Add(new TabBarButtonVO(GetCopy("TABBAR_MORE").ToUpper(), EnumExtension.GetInt(TabBarIndexEnum.MYMITEMEX), "F"));
            }
            return _tabBarButtonList;
        }

        public delegate void AlertsReceivedDelegate(IEnumerable<BaseAlertVO> alerts);
        public delegate void AppOpenedFromOtherAppDelegate(string url);
        public delegate void AppRestartDelegate();
        public delegate void CopyUpdatedDelegate();
        public delegate void ForceAppRestartDelegate();
        public delegate void InternetChangedDelegate(bool internetStatus);
        public delegate void NavigateToTabDelegate(int tabNr);
        public delegate void ShowOpenXPopupDelegate(OpenXPopupContentVO content);
        /// <summary>
        /// responseAction is what the popup calls with its content when the user responds.
        /// </summary>
        public delegate void ShowPopupDelegate(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction);
        public delegate void ShowSplashScreenImagesDelegate(IEnumerable<string> images);
        public delegate void ShowTheaterTicketPopupDelegate(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action changeAction, Action continueAction);
        public delegate void TabBarBadgeUpdatedDelegate(TabBarButtonVO tabBarButtonVo);
        /// <summary>
        /// The action is the done callback, processTutorialAction when shown through ShowTutorial,
        /// and null when hiding.
        /// </summary>
        public delegate void TutorialDelegate(TutorialVO tutorial, Action<TutorialVO> action);
        /// <summary>
        /// The flag is false only when the server sent no markers; download failures still pass
        /// true and set WikitudeSynced to FAILURE.
        /// </summary>
        public delegate void WikitudeDownloadedDelegate(bool succes);
    }
}
