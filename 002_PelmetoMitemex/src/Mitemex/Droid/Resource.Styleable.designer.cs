#pragma warning disable 1591

namespace Mitemex.Droid
{
public partial class Resource {
  public partial class Styleable {
    
    // aapt resource value: { 0x7F030034,0x7F030035,0x7F030036,0x7F0300AE,0x7F0300AF,0x7F0300B0,0x7F0300B1,0x7F0300B2,0x7F0300B3,0x7F0300C2,0x7F0300C8,0x7F0300C9,0x7F0300D4,0x7F030105,0x7F03010A,0x7F03010F,0x7F030110,0x7F030113,0x7F03011F,0x7F030129,0x7F03015B,0x7F030168,0x7F03017D,0x7F030181,0x7F030182,0x7F0301D2,0x7F0301D5,0x7F03021C,0x7F030227 }
    public static int[] ActionBar;
    
    // aapt resource value: { 0x10100B3 }
    public static int[] ActionBarLayout;
    
    // aapt resource value: { 0x101013F }
    public static int[] ActionMenuItemView;
    
    // aapt resource value: { 0xFFFFFFFF }
    public static int[] ActionMenuView;
    
    // aapt resource value: { 0x7F030034,0x7F030035,0x7F03008C,0x7F030105,0x7F0301D5,0x7F030227 }
    public static int[] ActionMode;
    
    // aapt resource value: { 0x7F0300D9,0x7F030120 }
    public static int[] ActivityChooserView;
    
    // aapt resource value: { 0x10100F2,0x7F030055,0x7F030056,0x7F030151,0x7F030152,0x7F030165,0x7F0301B9,0x7F0301BA }
    public static int[] AlertDialog;
    
    // aapt resource value: { 0x101011C,0x1010194,0x1010195,0x1010196,0x101030C,0x101030D }
    public static int[] AnimatedStateListDrawableCompat;
    
    // aapt resource value: { 0x10100D0,0x1010199 }
    public static int[] AnimatedStateListDrawableItem;
    
    // aapt resource value: { 0x1010199,0x1010449,0x101044A,0x101044B }
    public static int[] AnimatedStateListDrawableTransition;
    
    // aapt resource value: { 0x10100D4,0x101048F,0x1010540,0x7F0300D4,0x7F0300DA,0x7F03014C }
    public static int[] AppBarLayout;
    
    // aapt resource value: { 0x7F0301C8,0x7F0301C9,0x7F0301CA,0x7F0301CB }
    public static int[] AppBarLayoutStates;
    
    // aapt resource value: { 0x7F030149,0x7F03014A }
    public static int[] AppBarLayout_Layout;
    
    // aapt resource value: { 0x1010119,0x7F0301C5,0x7F03021A,0x7F03021B }
    public static int[] AppCompatImageView;
    
    // aapt resource value: { 0x1010142,0x7F030217,0x7F030218,0x7F030219 }
    public static int[] AppCompatSeekBar;
    
    // aapt resource value: { 0x1010034,0x101016D,0x101016E,0x101016F,0x1010170,0x1010392,0x1010393 }
    public static int[] AppCompatTextHelper;
    
    // aapt resource value: { 0x1010034,0x7F03002F,0x7F030030,0x7F030031,0x7F030032,0x7F030033,0x7F0300EE,0x7F0300F1,0x7F030131,0x7F03014D,0x7F0301F5 }
    public static int[] AppCompatTextView;
    
    // aapt resource value: { 0x1010057,0x10100AE,0x7F030001,0x7F030002,0x7F030003,0x7F030004,0x7F030005,0x7F030006,0x7F030007,0x7F030008,0x7F030009,0x7F03000A,0x7F03000B,0x7F03000C,0x7F03000D,0x7F03000F,0x7F030010,0x7F030011,0x7F030012,0x7F030013,0x7F030014,0x7F030015,0x7F030016,0x7F030017,0x7F030018,0x7F030019,0x7F03001A,0x7F03001B,0x7F03001C,0x7F03001D,0x7F03001E,0x7F03001F,0x7F030022,0x7F030023,0x7F030024,0x7F030025,0x7F030026,0x7F03002E,0x7F030041,0x7F03004F,0x7F030050,0x7F030051,0x7F030052,0x7F030053,0x7F030058,0x7F030059,0x7F03006B,0x7F030070,0x7F030092,0x7F030093,0x7F030094,0x7F030095,0x7F030096,0x7F030097,0x7F030098,0x7F030099,0x7F03009A,0x7F03009D,0x7F0300BA,0x7F0300C5,0x7F0300C6,0x7F0300C7,0x7F0300CA,0x7F0300CC,0x7F0300CF,0x7F0300D0,0x7F0300D1,0x7F0300D2,0x7F0300D3,0x7F03010F,0x7F03011E,0x7F03014F,0x7F030150,0x7F030153,0x7F030154,0x7F030155,0x7F030156,0x7F030157,0x7F030158,0x7F030159,0x7F030173,0x7F030174,0x7F030175,0x7F03017C,0x7F03017E,0x7F030196,0x7F030198,0x7F030199,0x7F03019A,0x7F0301AF,0x7F0301B0,0x7F0301B1,0x7F0301B2,0x7F0301C2,0x7F0301C3,0x7F0301D9,0x7F030200,0x7F030201,0x7F030202,0x7F030203,0x7F030205,0x7F030206,0x7F030207,0x7F030208,0x7F03020C,0x7F03020D,0x7F030229,0x7F03022A,0x7F03022B,0x7F03022C,0x7F03023F,0x7F030245,0x7F030246,0x7F030247,0x7F030248,0x7F030249,0x7F03024A,0x7F03024B,0x7F03024C,0x7F03024D,0x7F03024E }
    public static int[] AppCompatTheme;
    
    // aapt resource value: { 0x7F030037,0x7F0300E2,0x7F0300E3,0x7F0300E4,0x7F0300E5,0x7F03010B }
    public static int[] BottomAppBar;
    
    // aapt resource value: { 0x7F0300D4,0x7F030123,0x7F030125,0x7F030127,0x7F030128,0x7F03012C,0x7F03012D,0x7F03012E,0x7F030130,0x7F030164 }
    public static int[] BottomNavigationView;
    
    // aapt resource value: { 0x7F03003B,0x7F03003C,0x7F03003E,0x7F03003F }
    public static int[] BottomSheetBehavior_Layout;
    
    // aapt resource value: { 0x7F030028 }
    public static int[] ButtonBarLayout;
    
    // aapt resource value: { 0x101013F,0x1010140,0x7F030063,0x7F030064,0x7F030065,0x7F030066,0x7F030067,0x7F030068,0x7F0300B4,0x7F0300B5,0x7F0300B6,0x7F0300B7,0x7F0300B8 }
    public static int[] CardView;
    
    // aapt resource value: { 0x1010034,0x10100AB,0x101011F,0x101014F,0x10101E5,0x7F03006D,0x7F03006E,0x7F03006F,0x7F030071,0x7F030072,0x7F030073,0x7F030075,0x7F030076,0x7F030077,0x7F030078,0x7F030079,0x7F03007A,0x7F03007F,0x7F030080,0x7F030081,0x7F030085,0x7F030086,0x7F030087,0x7F030088,0x7F030089,0x7F03008A,0x7F03008B,0x7F030109,0x7F030114,0x7F030118,0x7F03019C,0x7F0301B7,0x7F03020E,0x7F030211 }
    public static int[] Chip;
    
    // aapt resource value: { 0x7F03006C,0x7F03007B,0x7F03007C,0x7F03007D,0x7F0301BB,0x7F0301BC }
    public static int[] ChipGroup;
    
    // aapt resource value: { 0x7F030000,0x7F03006A,0x7F0300ED,0x7F030172,0x7F030197,0x7F0301BF,0x7F0301CE,0x7F0301CF }
    public static int[] CirclePageIndicator;
    
    // aapt resource value: { 0x7F03008F,0x7F030090,0x7F0300B9,0x7F0300DB,0x7F0300DC,0x7F0300DD,0x7F0300DE,0x7F0300DF,0x7F0300E0,0x7F0300E1,0x7F0301AA,0x7F0301AC,0x7F0301CD,0x7F03021C,0x7F03021D,0x7F030228 }
    public static int[] CollapsingToolbarLayout;
    
    // aapt resource value: { 0x7F03013B,0x7F03013C }
    public static int[] CollapsingToolbarLayout_Layout;
    
    // aapt resource value: { 0x10101A5,0x101031F,0x7F030029 }
    public static int[] ColorStateListItem;
    
    // aapt resource value: { 0x1010107,0x7F03005A,0x7F03005B }
    public static int[] CompoundButton;
    
    // aapt resource value: { 0x7F0300A0,0x7F0300A2,0x7F0300A3,0x7F0300A7,0x7F0300A8,0x7F0300AA }
    public static int[] com_facebook_like_view;
    
    // aapt resource value: { 0x7F0300A1,0x7F0300A5,0x7F0300A6,0x7F0300AB }
    public static int[] com_facebook_login_view;
    
    // aapt resource value: { 0x7F0300A4,0x7F0300A9 }
    public static int[] com_facebook_profile_picture_view;
    
    // aapt resource value: { 0x7F03012F,0x7F0301CC }
    public static int[] CoordinatorLayout;
    
    // aapt resource value: { 0x10100B3,0x7F030138,0x7F030139,0x7F03013A,0x7F030140,0x7F030143,0x7F030144 }
    public static int[] CoordinatorLayout_Layout;
    
    // aapt resource value: { 0x7F030044,0x7F030045 }
    public static int[] DesignTheme;
    
    // aapt resource value: { 0x7F03002C,0x7F03002D,0x7F030039,0x7F030091,0x7F0300CD,0x7F030102,0x7F0301C1,0x7F030213 }
    public static int[] DrawerArrowToggle;
    
    // aapt resource value: { 0x7F030037,0x7F030038,0x7F030040,0x7F0300D4,0x7F0300E6,0x7F0300E7,0x7F030109,0x7F030112,0x7F030162,0x7F030180,0x7F03019C,0x7F0301B7,0x7F03023B }
    public static int[] FloatingActionButton;
    
    // aapt resource value: { 0x7F03003A }
    public static int[] FloatingActionButton_Behavior_Layout;
    
    // aapt resource value: { 0x7F0300C3,0x7F030111,0x7F03012A,0x7F03014E,0x7F03016C,0x7F03023E }
    public static int[] FlowLayout;
    
    // aapt resource value: 0
    public const int FlowLayout_mfl_debug_draw = 0;
    
    // aapt resource value: 1
    public const int FlowLayout_mfl_horizontal_spacing = 1;
    
    // aapt resource value: 4
    public const int FlowLayout_android_orientation = 4;
    
    // aapt resource value: 5
    public const int FlowLayout_mfl_vertical_spacing = 5;
    
    // aapt resource value: { 0x7F030142,0x7F030145,0x7F03014B }
    public static int[] FlowLayout_LayoutParams;
    
    // aapt resource value: { 0x7F0300F2,0x7F0300F3,0x7F0300F4,0x7F0300F5,0x7F0300F6,0x7F0300F7 }
    public static int[] FontFamily;
    
    // aapt resource value: { 0x1010532,0x1010533,0x101053F,0x101056F,0x1010570,0x7F0300F0,0x7F0300F8,0x7F0300F9,0x7F0300FA,0x7F030232 }
    public static int[] FontFamilyFont;
    
    // aapt resource value: { 0x1010109,0x1010200,0x7F030101 }
    public static int[] ForegroundLinearLayout;
    
    // aapt resource value: { 0x101019D,0x101019E,0x10101A1,0x10101A2,0x10101A3,0x10101A4,0x1010201,0x101020B,0x1010510,0x1010511,0x1010512,0x1010513 }
    public static int[] GradientColor;
    
    // aapt resource value: { 0x10101A5,0x1010514 }
    public static int[] GradientColorItem;
    
    // aapt resource value: { 0x7F030027,0x7F03009E,0x7F03009F,0x7F03016B,0x7F03019D,0x7F03019E,0x7F03023C }
    public static int[] GridLayout;
    
    // aapt resource value: { 0x10100F4,0x10100F5,0x10100F6,0x10100F7,0x10100F8,0x10100F9,0x10100FA,0x7F03013D,0x7F03013E,0x7F03013F,0x7F030141,0x7F030146,0x7F030147,0x7F030148 }
    public static int[] GridLayout_Layout;
    
    // aapt resource value: { 0x10100AF,0x10100C4,0x1010126,0x1010127,0x1010128,0x7F0300C9,0x7F0300CB,0x7F030163,0x7F0301B6 }
    public static int[] LinearLayoutCompat;
    
    // aapt resource value: { 0x10100B3,0x10100F4,0x10100F5,0x1010181 }
    public static int[] LinearLayoutCompat_Layout;
    
    // aapt resource value: { 0x10102AC,0x10102AD }
    public static int[] ListPopupWindow;
    
    // aapt resource value: { 0x7F030083,0x7F03011C,0x7F03011D }
    public static int[] LoadingImageView;
    
    // aapt resource value: { 0x7F03002B,0x7F03005C,0x7F03005D,0x7F03005E,0x7F03005F,0x7F030060,0x7F030061,0x7F030062,0x7F030132,0x7F030133,0x7F030134,0x7F030135,0x7F03015A,0x7F03015D,0x7F030233,0x7F030234,0x7F030235,0x7F030236,0x7F030237,0x7F030238,0x7F030239,0x7F03023A,0x7F03023D,0x7F03024F }
    public static int[] MapAttrs;
    
    // aapt resource value: { 0x10101B7,0x10101B8,0x10101B9,0x10101BA,0x7F030037,0x7F030038,0x7F0300BC,0x7F030113,0x7F030115,0x7F030116,0x7F030117,0x7F030119,0x7F03011A,0x7F03019C,0x7F0301CE,0x7F0301CF }
    public static int[] MaterialButton;
    
    // aapt resource value: { 0x7F0301CE,0x7F0301CF }
    public static int[] MaterialCardView;
    
    // aapt resource value: { 0x7F030044,0x7F030045,0x7F030074,0x7F03007E,0x7F030082,0x7F030092,0x7F030093,0x7F030099,0x7F03009A,0x7F03009C,0x7F0300D3,0x7F0300EF,0x7F03015E,0x7F03015F,0x7F030169,0x7F0301AB,0x7F0301BD,0x7F0301F1,0x7F0301F6,0x7F0301F7,0x7F0301F8,0x7F0301F9,0x7F0301FA,0x7F0301FB,0x7F0301FC,0x7F0301FD,0x7F0301FE,0x7F0301FF,0x7F030204,0x7F030209,0x7F03020A,0x7F03020F }
    public static int[] MaterialComponentsTheme;
    
    // aapt resource value: { 0x101000E,0x10100D0,0x1010194,0x10101DE,0x10101DF,0x10101E0 }
    public static int[] MenuGroup;
    
    // aapt resource value: { 0x1010002,0x101000E,0x10100D0,0x1010106,0x1010194,0x10101DE,0x10101DF,0x10101E1,0x10101E2,0x10101E3,0x10101E4,0x10101E5,0x101026F,0x7F03000E,0x7F030020,0x7F030021,0x7F03002A,0x7F0300AD,0x7F030119,0x7F03011A,0x7F03016A,0x7F0301B5,0x7F03022D }
    public static int[] MenuItem;
    
    // aapt resource value: { 0x10100AE,0x101012C,0x101012D,0x101012E,0x101012F,0x1010130,0x1010131,0x7F03017F,0x7F0301D0 }
    public static int[] MenuView;
    
    // aapt resource value: { 0x10100D4,0x10100DD,0x101011F,0x7F0300D4,0x7F030104,0x7F030123,0x7F030124,0x7F030126,0x7F030128,0x7F03012B,0x7F03012E,0x7F030164 }
    public static int[] NavigationView;
    
    // aapt resource value: { 0x7F030183,0x7F030184,0x7F030185,0x7F030186,0x7F030187,0x7F030188,0x7F030189,0x7F03018A,0x7F03018B,0x7F03018C,0x7F03018D,0x7F03018E,0x7F03018F,0x7F030190,0x7F030191,0x7F030192,0x7F030193 }
    public static int[] PagerSlidingTabStrip;
    
    // aapt resource value: { 0x7F030176 }
    public static int[] ParallaxImageView;
    
    // aapt resource value: 0
    public const int ParallaxImageView_parallaxRatio = 0;
    
    // aapt resource value: { 0x1010176,0x10102C9,0x7F03016D }
    public static int[] PopupWindow;
    
    // aapt resource value: { 0x7F0301C7 }
    public static int[] PopupWindowBackgroundState;
    
    // aapt resource value: { 0x7F03016E,0x7F030171 }
    public static int[] RecycleListView;
    
    // aapt resource value: { 0x10100C4,0x10100F1,0x7F0300E8,0x7F0300E9,0x7F0300EA,0x7F0300EB,0x7F0300EC,0x7F030137,0x7F03019B,0x7F0301C0,0x7F0301C6 }
    public static int[] RecyclerView;
    
    // aapt resource value: { 0x7F03019F,0x7F0301A0,0x7F0301A1,0x7F0301A2,0x7F0301A3,0x7F0301A4,0x7F0301A5,0x7F0301A6,0x7F0301A7,0x7F0301A8 }
    public static int[] RippleView;
    
    // aapt resource value: 0
    public const int RippleView_rv_alpha = 0;
    
    // aapt resource value: 1
    public const int RippleView_rv_centered = 1;
    
    // aapt resource value: 2
    public const int RippleView_rv_color = 2;
    
    // aapt resource value: 3
    public const int RippleView_rv_framerate = 3;
    
    // aapt resource value: 4
    public const int RippleView_rv_hasToZoom = 4;
    
    // aapt resource value: 5
    public const int RippleView_rv_rippleDuration = 5;
    
    // aapt resource value: 6
    public const int RippleView_rv_ripplePadding = 6;
    
    // aapt resource value: 7
    public const int RippleView_rv_type = 7;
    
    // aapt resource value: 8
    public const int RippleView_rv_zoomDuration = 8;
    
    // aapt resource value: 9
    public const int RippleView_rv_zoomScale = 9;
    
    // aapt resource value: { 0x7F0300BD }
    public static int[] RoundedImageView;
    
    // aapt resource value: { 0x7F030121 }
    public static int[] ScrimInsetsFrameLayout;
    
    // aapt resource value: { 0x7F03003D }
    public static int[] ScrollingViewBehavior_Layout;
    
    // aapt resource value: { 0x10100DA,0x101011F,0x1010220,0x1010264,0x7F030085,0x7F0300AC,0x7F0300C4,0x7F030103,0x7F03011B,0x7F030136,0x7F030194,0x7F030195,0x7F0301AD,0x7F0301AE,0x7F0301D1,0x7F0301D6,0x7F030240 }
    public static int[] SearchView;
    
    // aapt resource value: { 0x7F030057,0x7F03009B,0x7F0301A9 }
    public static int[] SignInButton;
    
    // aapt resource value: { 0x7F0301BD,0x7F0301BE }
    public static int[] Snackbar;
    
    // aapt resource value: { 0x101011F,0x7F0300D4,0x7F030160 }
    public static int[] SnackbarLayout;
    
    // aapt resource value: { 0x10100B2,0x1010176,0x101017B,0x1010262,0x7F03017D }
    public static int[] Spinner;
    
    // aapt resource value: { 0x101011C,0x1010194,0x1010195,0x1010196,0x101030C,0x101030D }
    public static int[] StateListDrawable;
    
    // aapt resource value: { 0x1010199 }
    public static int[] StateListDrawableItem;
    
    // aapt resource value: { 0x1010124,0x1010125,0x1010142,0x7F0301B8,0x7F0301C4,0x7F0301D7,0x7F0301D8,0x7F0301DA,0x7F030214,0x7F030215,0x7F030216,0x7F03022F,0x7F030230,0x7F030231 }
    public static int[] SwitchCompat;
    
    // aapt resource value: { 0x1010002,0x10100F2,0x101014F }
    public static int[] TabItem;
    
    // aapt resource value: { 0x7F0301DB,0x7F0301DC,0x7F0301DD,0x7F0301DE,0x7F0301DF,0x7F0301E0,0x7F0301E1,0x7F0301E2,0x7F0301E3,0x7F0301E4,0x7F0301E5,0x7F0301E6,0x7F0301E7,0x7F0301E8,0x7F0301E9,0x7F0301EA,0x7F0301EB,0x7F0301EC,0x7F0301ED,0x7F0301EE,0x7F0301EF,0x7F0301F0,0x7F0301F2,0x7F0301F3,0x7F0301F4 }
    public static int[] TabLayout;
    
    // aapt resource value: { 0x1010095,0x1010096,0x1010097,0x1010098,0x101009A,0x101009B,0x1010161,0x1010162,0x1010163,0x1010164,0x10103AC,0x7F0300F1,0x7F0301F5 }
    public static int[] TextAppearance;
    
    // aapt resource value: { 0x101009A,0x1010150,0x7F030046,0x7F030047,0x7F030048,0x7F030049,0x7F03004A,0x7F03004B,0x7F03004C,0x7F03004D,0x7F03004E,0x7F0300BE,0x7F0300BF,0x7F0300C0,0x7F0300C1,0x7F0300D7,0x7F0300D8,0x7F030106,0x7F030107,0x7F030108,0x7F03010C,0x7F03010D,0x7F03010E,0x7F030177,0x7F030178,0x7F030179,0x7F03017A,0x7F03017B }
    public static int[] TextInputLayout;
    
    // aapt resource value: { 0x1010034,0x7F0300D5,0x7F0300D6 }
    public static int[] ThemeEnforcement;
    
    // aapt resource value: { 0x7F030084,0x7F0300FB,0x7F0300FC,0x7F0300FD,0x7F0300FE,0x7F0300FF,0x7F030100,0x7F0301B3,0x7F0301B4,0x7F03020B,0x7F030210,0x7F030224,0x7F03022E }
    public static int[] TitlePageIndicator;
    
    // aapt resource value: { 0x10100AF,0x1010140,0x7F030054,0x7F03008D,0x7F03008E,0x7F0300AE,0x7F0300AF,0x7F0300B0,0x7F0300B1,0x7F0300B2,0x7F0300B3,0x7F03015B,0x7F03015C,0x7F030161,0x7F030166,0x7F030167,0x7F03017D,0x7F0301D2,0x7F0301D3,0x7F0301D4,0x7F03021C,0x7F03021E,0x7F03021F,0x7F030220,0x7F030221,0x7F030222,0x7F030223,0x7F030225,0x7F030226 }
    public static int[] Toolbar;
    
    // aapt resource value: { 0x1010000,0x10100DA,0x7F03016F,0x7F030170,0x7F030212 }
    public static int[] View;
    
    // aapt resource value: { 0x10100D4,0x7F030037,0x7F030038 }
    public static int[] ViewBackgroundHelper;
    
    // aapt resource value: { 0x7F030241,0x7F030242,0x7F030243,0x7F030244 }
    public static int[] ViewPagerIndicator;
    
    // aapt resource value: { 0x10100D0,0x10100F2,0x10100F3 }
    public static int[] ViewStubCompat;
    
    static Styleable() {
        ActionBar = new int[] {
            2130903092,
            2130903093,
            2130903094,
            2130903214,
            2130903215,
            2130903216,
            2130903217,
            2130903218,
            2130903219,
            2130903234,
            2130903240,
            2130903241,
            2130903252,
            2130903301,
            2130903306,
            2130903311,
            2130903312,
            2130903315,
            2130903327,
            2130903337,
            2130903387,
            2130903400,
            2130903421,
            2130903425,
            2130903426,
            2130903506,
            2130903509,
            2130903580,
            2130903591};
        ActionBarLayout = new int[] {
            16842931};
        ActionMenuItemView = new int[] {
            16843071};
        ActionMenuView = new int[] {
            -1};
        ActionMode = new int[] {
            2130903092,
            2130903093,
            2130903180,
            2130903301,
            2130903509,
            2130903591};
        ActivityChooserView = new int[] {
            2130903257,
            2130903328};
        AlertDialog = new int[] {
            16842994,
            2130903125,
            2130903126,
            2130903377,
            2130903378,
            2130903397,
            2130903481,
            2130903482};
        AnimatedStateListDrawableCompat = new int[] {
            16843036,
            16843156,
            16843157,
            16843158,
            16843532,
            16843533};
        AnimatedStateListDrawableItem = new int[] {
            16842960,
            16843161};
        AnimatedStateListDrawableTransition = new int[] {
            16843161,
            16843849,
            16843850,
            16843851};
        AppBarLayout = new int[] {
            16842964,
            16843919,
            16844096,
            2130903252,
            2130903258,
            2130903372};
        AppBarLayoutStates = new int[] {
            2130903496,
            2130903497,
            2130903498,
            2130903499};
        AppBarLayout_Layout = new int[] {
            2130903369,
            2130903370};
        AppCompatImageView = new int[] {
            16843033,
            2130903493,
            2130903578,
            2130903579};
        AppCompatSeekBar = new int[] {
            16843074,
            2130903575,
            2130903576,
            2130903577};
        AppCompatTextHelper = new int[] {
            16842804,
            16843117,
            16843118,
            16843119,
            16843120,
            16843666,
            16843667};
        AppCompatTextView = new int[] {
            16842804,
            2130903087,
            2130903088,
            2130903089,
            2130903090,
            2130903091,
            2130903278,
            2130903281,
            2130903345,
            2130903373,
            2130903541};
        AppCompatTheme = new int[] {
            16842839,
            16842926,
            2130903041,
            2130903042,
            2130903043,
            2130903044,
            2130903045,
            2130903046,
            2130903047,
            2130903048,
            2130903049,
            2130903050,
            2130903051,
            2130903052,
            2130903053,
            2130903055,
            2130903056,
            2130903057,
            2130903058,
            2130903059,
            2130903060,
            2130903061,
            2130903062,
            2130903063,
            2130903064,
            2130903065,
            2130903066,
            2130903067,
            2130903068,
            2130903069,
            2130903070,
            2130903071,
            2130903074,
            2130903075,
            2130903076,
            2130903077,
            2130903078,
            2130903086,
            2130903105,
            2130903119,
            2130903120,
            2130903121,
            2130903122,
            2130903123,
            2130903128,
            2130903129,
            2130903147,
            2130903152,
            2130903186,
            2130903187,
            2130903188,
            2130903189,
            2130903190,
            2130903191,
            2130903192,
            2130903193,
            2130903194,
            2130903197,
            2130903226,
            2130903237,
            2130903238,
            2130903239,
            2130903242,
            2130903244,
            2130903247,
            2130903248,
            2130903249,
            2130903250,
            2130903251,
            2130903311,
            2130903326,
            2130903375,
            2130903376,
            2130903379,
            2130903380,
            2130903381,
            2130903382,
            2130903383,
            2130903384,
            2130903385,
            2130903411,
            2130903412,
            2130903413,
            2130903420,
            2130903422,
            2130903446,
            2130903448,
            2130903449,
            2130903450,
            2130903471,
            2130903472,
            2130903473,
            2130903474,
            2130903490,
            2130903491,
            2130903513,
            2130903552,
            2130903553,
            2130903554,
            2130903555,
            2130903557,
            2130903558,
            2130903559,
            2130903560,
            2130903564,
            2130903565,
            2130903593,
            2130903594,
            2130903595,
            2130903596,
            2130903615,
            2130903621,
            2130903622,
            2130903623,
            2130903624,
            2130903625,
            2130903626,
            2130903627,
            2130903628,
            2130903629,
            2130903630};
        BottomAppBar = new int[] {
            2130903095,
            2130903266,
            2130903267,
            2130903268,
            2130903269,
            2130903307};
        BottomNavigationView = new int[] {
            2130903252,
            2130903331,
            2130903333,
            2130903335,
            2130903336,
            2130903340,
            2130903341,
            2130903342,
            2130903344,
            2130903396};
        BottomSheetBehavior_Layout = new int[] {
            2130903099,
            2130903100,
            2130903102,
            2130903103};
        ButtonBarLayout = new int[] {
            2130903080};
        CardView = new int[] {
            16843071,
            16843072,
            2130903139,
            2130903140,
            2130903141,
            2130903142,
            2130903143,
            2130903144,
            2130903220,
            2130903221,
            2130903222,
            2130903223,
            2130903224};
        Chip = new int[] {
            16842804,
            16842923,
            16843039,
            16843087,
            16843237,
            2130903149,
            2130903150,
            2130903151,
            2130903153,
            2130903154,
            2130903155,
            2130903157,
            2130903158,
            2130903159,
            2130903160,
            2130903161,
            2130903162,
            2130903167,
            2130903168,
            2130903169,
            2130903173,
            2130903174,
            2130903175,
            2130903176,
            2130903177,
            2130903178,
            2130903179,
            2130903305,
            2130903316,
            2130903320,
            2130903452,
            2130903479,
            2130903566,
            2130903569};
        ChipGroup = new int[] {
            2130903148,
            2130903163,
            2130903164,
            2130903165,
            2130903483,
            2130903484};
        CirclePageIndicator = new int[] {
            2130903040,
            2130903146,
            2130903277,
            2130903410,
            2130903447,
            2130903487,
            2130903502,
            2130903503};
        CollapsingToolbarLayout = new int[] {
            2130903183,
            2130903184,
            2130903225,
            2130903259,
            2130903260,
            2130903261,
            2130903262,
            2130903263,
            2130903264,
            2130903265,
            2130903466,
            2130903468,
            2130903501,
            2130903580,
            2130903581,
            2130903592};
        CollapsingToolbarLayout_Layout = new int[] {
            2130903355,
            2130903356};
        ColorStateListItem = new int[] {
            16843173,
            16843551,
            2130903081};
        CompoundButton = new int[] {
            16843015,
            2130903130,
            2130903131};
        com_facebook_like_view = new int[] {
            2130903200,
            2130903202,
            2130903203,
            2130903207,
            2130903208,
            2130903210};
        com_facebook_login_view = new int[] {
            2130903201,
            2130903205,
            2130903206,
            2130903211};
        com_facebook_profile_picture_view = new int[] {
            2130903204,
            2130903209};
        CoordinatorLayout = new int[] {
            2130903343,
            2130903500};
        CoordinatorLayout_Layout = new int[] {
            16842931,
            2130903352,
            2130903353,
            2130903354,
            2130903360,
            2130903363,
            2130903364};
        DesignTheme = new int[] {
            2130903108,
            2130903109};
        DrawerArrowToggle = new int[] {
            2130903084,
            2130903085,
            2130903097,
            2130903185,
            2130903245,
            2130903298,
            2130903489,
            2130903571};
        FloatingActionButton = new int[] {
            2130903095,
            2130903096,
            2130903104,
            2130903252,
            2130903270,
            2130903271,
            2130903305,
            2130903314,
            2130903394,
            2130903424,
            2130903452,
            2130903479,
            2130903611};
        FloatingActionButton_Behavior_Layout = new int[] {
            2130903098};
        FlowLayout = new int[] {
            2130903235,
            2130903313,
            2130903338,
            2130903374,
            2130903404,
            2130903614};
        FlowLayout_LayoutParams = new int[] {
            2130903362,
            2130903365,
            2130903371};
        FontFamily = new int[] {
            2130903282,
            2130903283,
            2130903284,
            2130903285,
            2130903286,
            2130903287};
        FontFamilyFont = new int[] {
            16844082,
            16844083,
            16844095,
            16844143,
            16844144,
            2130903280,
            2130903288,
            2130903289,
            2130903290,
            2130903602};
        ForegroundLinearLayout = new int[] {
            16843017,
            16843264,
            2130903297};
        GradientColor = new int[] {
            16843165,
            16843166,
            16843169,
            16843170,
            16843171,
            16843172,
            16843265,
            16843275,
            16844048,
            16844049,
            16844050,
            16844051};
        GradientColorItem = new int[] {
            16843173,
            16844052};
        GridLayout = new int[] {
            2130903079,
            2130903198,
            2130903199,
            2130903403,
            2130903453,
            2130903454,
            2130903612};
        GridLayout_Layout = new int[] {
            16842996,
            16842997,
            16842998,
            16842999,
            16843000,
            16843001,
            16843002,
            2130903357,
            2130903358,
            2130903359,
            2130903361,
            2130903366,
            2130903367,
            2130903368};
        LinearLayoutCompat = new int[] {
            16842927,
            16842948,
            16843046,
            16843047,
            16843048,
            2130903241,
            2130903243,
            2130903395,
            2130903478};
        LinearLayoutCompat_Layout = new int[] {
            16842931,
            16842996,
            16842997,
            16843137};
        ListPopupWindow = new int[] {
            16843436,
            16843437};
        LoadingImageView = new int[] {
            2130903171,
            2130903324,
            2130903325};
        MapAttrs = new int[] {
            2130903083,
            2130903132,
            2130903133,
            2130903134,
            2130903135,
            2130903136,
            2130903137,
            2130903138,
            2130903346,
            2130903347,
            2130903348,
            2130903349,
            2130903386,
            2130903389,
            2130903603,
            2130903604,
            2130903605,
            2130903606,
            2130903607,
            2130903608,
            2130903609,
            2130903610,
            2130903613,
            2130903631};
        MaterialButton = new int[] {
            16843191,
            16843192,
            16843193,
            16843194,
            2130903095,
            2130903096,
            2130903228,
            2130903315,
            2130903317,
            2130903318,
            2130903319,
            2130903321,
            2130903322,
            2130903452,
            2130903502,
            2130903503};
        MaterialCardView = new int[] {
            2130903502,
            2130903503};
        MaterialComponentsTheme = new int[] {
            2130903108,
            2130903109,
            2130903156,
            2130903166,
            2130903170,
            2130903186,
            2130903187,
            2130903193,
            2130903194,
            2130903196,
            2130903251,
            2130903279,
            2130903390,
            2130903391,
            2130903401,
            2130903467,
            2130903485,
            2130903537,
            2130903542,
            2130903543,
            2130903544,
            2130903545,
            2130903546,
            2130903547,
            2130903548,
            2130903549,
            2130903550,
            2130903551,
            2130903556,
            2130903561,
            2130903562,
            2130903567};
        MenuGroup = new int[] {
            16842766,
            16842960,
            16843156,
            16843230,
            16843231,
            16843232};
        MenuItem = new int[] {
            16842754,
            16842766,
            16842960,
            16843014,
            16843156,
            16843230,
            16843231,
            16843233,
            16843234,
            16843235,
            16843236,
            16843237,
            16843375,
            2130903054,
            2130903072,
            2130903073,
            2130903082,
            2130903213,
            2130903321,
            2130903322,
            2130903402,
            2130903477,
            2130903597};
        MenuView = new int[] {
            16842926,
            16843052,
            16843053,
            16843054,
            16843055,
            16843056,
            16843057,
            2130903423,
            2130903504};
        NavigationView = new int[] {
            16842964,
            16842973,
            16843039,
            2130903252,
            2130903300,
            2130903331,
            2130903332,
            2130903334,
            2130903336,
            2130903339,
            2130903342,
            2130903396};
        PagerSlidingTabStrip = new int[] {
            2130903427,
            2130903428,
            2130903429,
            2130903430,
            2130903431,
            2130903432,
            2130903433,
            2130903434,
            2130903435,
            2130903436,
            2130903437,
            2130903438,
            2130903439,
            2130903440,
            2130903441,
            2130903442,
            2130903443};
        ParallaxImageView = new int[] {
            2130903414};
        PopupWindow = new int[] {
            16843126,
            16843465,
            2130903405};
        PopupWindowBackgroundState = new int[] {
            2130903495};
        RecycleListView = new int[] {
            2130903406,
            2130903409};
        RecyclerView = new int[] {
            16842948,
            16842993,
            2130903272,
            2130903273,
            2130903274,
            2130903275,
            2130903276,
            2130903351,
            2130903451,
            2130903488,
            2130903494};
        RippleView = new int[] {
            2130903455,
            2130903456,
            2130903457,
            2130903458,
            2130903459,
            2130903460,
            2130903461,
            2130903462,
            2130903463,
            2130903464};
        RoundedImageView = new int[] {
            2130903229};
        ScrimInsetsFrameLayout = new int[] {
            2130903329};
        ScrollingViewBehavior_Layout = new int[] {
            2130903101};
        SearchView = new int[] {
            16842970,
            16843039,
            16843296,
            16843364,
            2130903173,
            2130903212,
            2130903236,
            2130903299,
            2130903323,
            2130903350,
            2130903444,
            2130903445,
            2130903469,
            2130903470,
            2130903505,
            2130903510,
            2130903616};
        SignInButton = new int[] {
            2130903127,
            2130903195,
            2130903465};
        Snackbar = new int[] {
            2130903485,
            2130903486};
        SnackbarLayout = new int[] {
            16843039,
            2130903252,
            2130903392};
        Spinner = new int[] {
            16842930,
            16843126,
            16843131,
            16843362,
            2130903421};
        StateListDrawable = new int[] {
            16843036,
            16843156,
            16843157,
            16843158,
            16843532,
            16843533};
        StateListDrawableItem = new int[] {
            16843161};
        SwitchCompat = new int[] {
            16843044,
            16843045,
            16843074,
            2130903480,
            2130903492,
            2130903511,
            2130903512,
            2130903514,
            2130903572,
            2130903573,
            2130903574,
            2130903599,
            2130903600,
            2130903601};
        TabItem = new int[] {
            16842754,
            16842994,
            16843087};
        TabLayout = new int[] {
            2130903515,
            2130903516,
            2130903517,
            2130903518,
            2130903519,
            2130903520,
            2130903521,
            2130903522,
            2130903523,
            2130903524,
            2130903525,
            2130903526,
            2130903527,
            2130903528,
            2130903529,
            2130903530,
            2130903531,
            2130903532,
            2130903533,
            2130903534,
            2130903535,
            2130903536,
            2130903538,
            2130903539,
            2130903540};
        TextAppearance = new int[] {
            16842901,
            16842902,
            16842903,
            16842904,
            16842906,
            16842907,
            16843105,
            16843106,
            16843107,
            16843108,
            16843692,
            2130903281,
            2130903541};
        TextInputLayout = new int[] {
            16842906,
            16843088,
            2130903110,
            2130903111,
            2130903112,
            2130903113,
            2130903114,
            2130903115,
            2130903116,
            2130903117,
            2130903118,
            2130903230,
            2130903231,
            2130903232,
            2130903233,
            2130903255,
            2130903256,
            2130903302,
            2130903303,
            2130903304,
            2130903308,
            2130903309,
            2130903310,
            2130903415,
            2130903416,
            2130903417,
            2130903418,
            2130903419};
        ThemeEnforcement = new int[] {
            16842804,
            2130903253,
            2130903254};
        TitlePageIndicator = new int[] {
            2130903172,
            2130903291,
            2130903292,
            2130903293,
            2130903294,
            2130903295,
            2130903296,
            2130903475,
            2130903476,
            2130903563,
            2130903568,
            2130903588,
            2130903598};
        Toolbar = new int[] {
            16842927,
            16843072,
            2130903124,
            2130903181,
            2130903182,
            2130903214,
            2130903215,
            2130903216,
            2130903217,
            2130903218,
            2130903219,
            2130903387,
            2130903388,
            2130903393,
            2130903398,
            2130903399,
            2130903421,
            2130903506,
            2130903507,
            2130903508,
            2130903580,
            2130903582,
            2130903583,
            2130903584,
            2130903585,
            2130903586,
            2130903587,
            2130903589,
            2130903590};
        View = new int[] {
            16842752,
            16842970,
            2130903407,
            2130903408,
            2130903570};
        ViewBackgroundHelper = new int[] {
            16842964,
            2130903095,
            2130903096};
        ViewPagerIndicator = new int[] {
            2130903617,
            2130903618,
            2130903619,
            2130903620};
        ViewStubCompat = new int[] {
            16842960,
            16842994,
            16842995};
        Android.Runtime.ResourceIdManager.UpdateIdValues();
    }
    
    private Styleable() {
    }
  }
  
  public class Xml {
    // aapt resource value: 0x7f110000
    public const int network_security_config = 2131820544;
    
    static Xml() {
        Android.Runtime.ResourceIdManager.UpdateIdValues();
    }
    
    private Xml() {
    }
  }
}
}
#pragma warning restore 1591
