namespace Pelmeto.Mitemex.Utils.Constants
{
    /// <summary>
    /// Server addresses, account store keys, sync amounts and analytics keys.
    /// </summary>
    public static class GeneralConstants
    {
        /// <summary>
        /// The one server setting: the cinema API, the identity server and the OpenX check all
        /// live there. MITEMEX_SERVER_URL overrides the default.
        /// </summary>
        public static readonly string ServerUrl = System.Environment.GetEnvironmentVariable("MITEMEX_SERVER_URL") ?? "http://localhost:5080/";
        public static readonly string BaseUrl = ServerUrl + "nl/";
        public static readonly string IDServerBaseUrl = ServerUrl;
        public static readonly string OpenXBaseUrl = ServerUrl + "openx/";

        public const string AuthClient = "mitemex_app";
        public const string AuthPassword = "mitemex_app_secret";

        public const string EmailInAccountStore = "Email";
        public const string PasswordInAccountStore = "Password";
        public const string FBInAccountStore = "FacebookToken";
        public const string CookieInAccountStore = "Cookie";
        public const string XCSRFTokenInAccountStore = "XCSRFToken";
        public const string IDServerAccessToken = "IDServerAccessToken";
        public const string IDServerRefreshToken = "IDServerRefreshToken";
        public const string IDServerExpire = "IDServerExpire";

        public static readonly string[] FACEBOOK_PERMISSIONS = { "public_profile", "email" };

        /// <summary>
        /// Set from the system settings after each sync.
        /// </summary>
        public static string FilesPrefix = "";
        public static string ImagesPrefix = "";
        public static string PosterImagePrefix = "";
        public static string VideoPrefix = "";
        public const string DefaultPosterImageLocation = "default_poster.png";

        /// <summary>
        /// Sync calls to wait for before the app starts; 7 when a login is part of the sync.
        /// </summary>
        public static int FullSyncCallsSucceededAmount = 6;
        public const int MinutesMovieDetail = 30;
        public const int MinutesTheaterDetail = 60;
        public const int MinutesTerms = 60;

        /// <summary>
        /// Distances in kilometres.
        /// </summary>
        public const double MAX_DISTANCE = 50;
        public const double VUFORIA_SCAN_THEATER_DISTANCE = 5;

        public static string WIKITUDE_DATASET_NAME = "";
        public const string WIKITUDE_DATASET_PATH_FULL = "Mitemex/Wikitude";

        public const string GOOGLE_TAGMANAGER_ACTION_KEY_SCREENVIEW = "screen_view";
        public const string GOOGLE_TAGMANAGER_ACTION_KEY_BUTTONCLICK = "button_click";
        public const string GOOGLE_TAGMANAGER_ACTION_KEY_POSTER_SCAN = "poster_scan";
        public const string GOOGLE_TAGMANAGER_CONSTANT_KEY_COUNTRY = "country";
        public const string GOOGLE_TAGMANAGER_CONSTANT_KEY_MOVIE_ID = "movie_id";
        public const string GOOGLE_TAGMANAGER_CONSTANT_KEY_MOVIE_NAME = "movie_name";
        public const string GOOGLE_TAGMANAGER_CONSTANT_KEY_SCREENNAME = "screen_name";
        public const string GOOGLE_TAGMANAGER_CONSTANT_KEY_USERID = "user_id";
    }
}
