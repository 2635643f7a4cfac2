/*
 * Collects app-wide Android settings in one static class: compile-time flags, font asset paths and
 * sizes, intent keys, image tags, placeholder paths and colours. A second group is mutable public
 * static state, such as screen size, the tablet flag, typefaces and effect switches, which starts
 * at defaults and can be overwritten by any code. Because const members are compiled into calling
 * code, changing one needs the callers rebuilt, while static fields are read live.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.OS;

namespace Pelmeto.Utils
{
    public static class Constants_Android
    {
        // General init
        #region General
        public const bool SHOWINIT = true;
        #endregion

        // Logging Options
        #region Logging Options
        public const bool SHOWIMAGELOADEDLOGS = false;
        #endregion

        // Login Options
        #region Login Options
        public const bool SHOWLOGINOVERLAY = true;
        #endregion

        // Api Keys
        #region Api Keys
        public const string API_KEY_GOOGLE = "notset";
        public const string FACEBOOK_ID = "YOUR_FACEBOOK_APP_ID";
        /// <summary>
        /// Private, so only this class can read it; its value is one comma-separated string of
        /// permission names.
        /// </summary>
        private const string ExtendedPermissions = "user_about_me,read_stream,publish_stream";
        #endregion

        // Orientation support
        #region Orientation Support
        /// <summary>
        /// Change this to allow different orientations of the app
        /// </summary>
        public static ScreenOrientation MY_ORIENTATION;

        #endregion

        // Fonts
        #region Fonts
        public const string APP_FONT_REGULAR = "fonts/SF-UI-Text-Regular.otf";
        /// <summary>
        /// Font entries are relative paths under a fonts folder, not loaded typefaces; the Typeface
        /// fields further down start null.
        /// </summary>
        public const string APP_FONT_MEDIUM = "fonts/SF-UI-Text-Medium.otf";
        public const string APP_FONT_BOLD = "fonts/SF-UI-Text-Bold.otf";
        public const string APP_FONT_LIGHT = "fonts/SF-UI-Text-Light.otf";
        public const string APP_FONT_MITEMEX_CUSTOM = "fonts/mitemex.ttf";
        public const string APP_FONT_HEAVY = "fonts/SF-UI-Text-Heavy.otf";
        public const string APP_FONT_MITEMEX_DEMI = "fonts/MyriadPro-BoldCond.otf";
        public const string APP_FONT_MITEMEX_THIN = "fonts/SF-UI-Display-Thin.otf";




        /// <summary>
        /// Font sizes are plain integers with no unit given here; callers decide how to apply them.
        /// </summary>
        public const int TABBAR_FONT = 28;

        public const int IMAGE_FONT_BIG_TUTORIAL = 52;

        public const int IMAGE_FONT_MEDIUM_TUTORIAL = 35;

        public const int IMAGE_FONT_SMALL_TUTORIAL = 20;
        #endregion

        #region App Info
        public const string APP_NAME = "Mitemex";
        #endregion

        #region Poster

        /// <summary>
        /// Single ratio for poster sizing; a side of 200 multiplied by it gives 304.
        /// </summary>
        public const float POSTER_WIDHT_HEIGHT_RATIO = 1.52f;
        #endregion

        #region Intents

        /// <summary>
        /// Each intent key's value equals its own name, so the keys stay distinct from one another.
        /// </summary>
        public const string INTENT_MOVIEDETAIL_ID = "INTENT_MOVIEDETAIL_ID";
        public const string INTENT_VIDEOIMAGE = "INTENT_VIDEOIMAGE";
        public const string INTENT_FULLSCREEN_URL = "INTENT_FULLSCREEN_URL";
        #endregion

        #region Picasso Utilities

        /// <summary>
        /// Screen dimensions start at 0, so any code reading them before they are assigned sizes
        /// against zero.
        /// </summary>
        public static int SCREEN_WIDTH = 0;
        public static int SCREEN_HEIGHT = 0;
        public static ScreenSize ScreenSize = ScreenSize.NORMAL;
        public static string BACKGROUND_SNAPSHOT_URL = "snapshot"; 
        public static bool IsTablet = false;
        public static int TABBAR_HEIGHT = 0;
        /// <summary>
        /// Image folder paths are relative and end with a slash, so a file name can be appended
        /// directly; FOLDER_BLUR is FOLDER_IMAGES plus FOLDERNAME_BLUR.
        /// </summary>
        public const string FOLDER_IMAGES = "Mitemex/Images/";
        public const string FOLDER_BLUR = "Mitemex/Images/blur/";
        public const string FOLDERNAME_BLUR = "blur";
        public const string FOLDER_GENERAL = "Mitemex/Images/general/";

        public const bool PICASSO_INDICATORS_ENABLED = false; // Only for testing, needs to be false for release

        /// <summary>
        /// Unlike the const flags, these two can be switched off at runtime.
        /// </summary>
        public static bool CAN_PARALLAX = true;
        public static bool CAN_BLUR = true;

        #endregion

        #region Picasso Tags
        /// <summary>
        /// Tag values match their names, keeping each image-request group distinct.
        /// </summary>
        public const string PTAG_MOVIEDETAIL = "PTAG_MOVIEDETAIL";
        public const string PTAG_FULLSCREENIMAGE = "PTAG_FULLSCREENIMAGE";
        public const string PTAG_IMAGES = "PTAG_IMAGES";
        public const string PTAG_GENRE_CELL = "PTAG_GENRE_CELL";
        public const string PTAG_DIRECTORACTOR = "PTAG_DIRECTORACTOR";
        public const string PTAG_MYMITEMEX = "PTAG_MYMITEMEX";
        public const string PTAG_MYNOTIFICATIONS = "PTAG_MYNOTIFICATIONS";
        #endregion

        #region Placeholders
        // Placeholder
        public const string LoadingPlaceholderPath = "Images/placeholder.jpg";

        // Error
        public const string ErrorPlaceholderPath = "Images/error.jpg";
        #endregion

        // Fonts
        #region Fonts
        public static Typeface TYPEFACE_MITEMEX = null;
        /// <summary>
        /// All typefaces start null and stay so until code assigns them, so users must handle the
        /// unassigned case.
        /// </summary>
        public static Typeface TYPEFACE_MEDIUM = null;
        public static Typeface TYPEFACE_BOLD = null;
        public static Typeface TYPEFACE_LIGHT = null;
        public static Typeface TYPEFACE_HEAVY = null;
        public static Typeface TYPEFACE_MITEMEX_DEMI = null;
        public static Typeface TYPEFACE_MITEMEX_THIN = null;

        /// <summary>
        /// Colours are static readonly rather than const because Color values are built by a call,
        /// which runs once when the class is initialized.
        /// </summary>
        public static readonly Color MITEMEX_BLUE_SELECTED = Color.Rgb(53, 134, 201);
        public static readonly Color MITEMEX_BLUE = Color.Rgb(4, 18, 28);
        public static readonly Color MITEMEX_YELLOW = Color.Rgb(247, 185, 38);
        public static readonly Color MITEMEX_RED = Color.Rgb(255, 0, 0);
        public static readonly Color MITEMEX_WHITE = Color.Rgb(255, 255, 255);
        /// <summary>
        /// Same colour as MITEMEX_BLUE with alpha 216 of 255, which is about 85% opaque.
        /// </summary>
        public static readonly Color MITEMEX_BLUE_TRANSPARENT = Color.Argb(216, 4, 18, 28);
        public static readonly Color MITEMEX_GRAY_DARK = Color.Rgb(190, 190, 190);
        public static readonly Color MITEMEX_GRAY_LIGHT = Color.Rgb(239, 239, 239);
        public static readonly Color MITEMEX_BLUE_DARK_EVENT = Color.Rgb(17, 51, 78);
        public static readonly Color MITEMEX_BLUE_DARK_CARD = Color.Rgb(16, 41, 69);
        #endregion

        #region HOCKEY APP

        /// <summary>
        /// Ends with a dash and space so a message appended after it reads as one line.
        /// </summary>
        public const string HOCKEY_NULLREFERENCE = "HOCKEY_NULLREFERENCE warning - "; 
        #endregion

    }
}
