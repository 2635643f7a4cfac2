#pragma warning disable 1591

namespace Mitemex.Droid {
	public partial class Resource {

		public partial class Id {

			public const int action0 = 2131230728;

			public const int actions = 2131230747;

			public const int actionText = 2131230729;

			public const int action_bar = 2131230730;

			public const int action_bar_activity_content = 2131230731;

			public const int action_bar_container = 2131230732;

			public const int action_bar_root = 2131230733;

			public const int action_bar_spinner = 2131230734;

			public const int action_bar_subtitle = 2131230735;

			public const int action_bar_title = 2131230736;

			public const int action_container = 2131230737;

			public const int action_context_bar = 2131230738;

			public const int action_divider = 2131230739;

			public const int action_image = 2131230740;

			public const int action_menu_divider = 2131230741;

			public const int action_menu_presenter = 2131230742;

			public const int action_mode_bar = 2131230743;

			public const int action_mode_bar_stub = 2131230744;

			public const int action_mode_close_button = 2131230745;

			public const int action_text = 2131230746;

			public const int activity_chooser_view_content = 2131230748;

			public const int activity_container = 2131230749;

			public const int activity_detailContainer = 2131230750;

			public const int activity_genre_detail_container = 2131230751;

			public const int actorDirector_Background = 2131230752;

			public const int add = 2131230753;

			public const int additionalInfo_container = 2131230754;

			public const int adjust_height = 2131230755;

			public const int adjust_width = 2131230756;

			public const int alertTitle = 2131230757;

			public const int alert_icon = 2131230758;

			public const int alert_list = 2131230759;

			public const int alert_text = 2131230760;

			public const int alignBounds = 2131230761;

			public const int alignMargins = 2131230762;

			public const int all = 2131230763;

			public const int ALT = 2131230720;

			public const int always = 2131230764;

			public const int async = 2131230765;

			public const int auto = 2131230766;

			public const int automatic = 2131230767;

			public const int background = 2131230768;

			public const int backgroundImage = 2131230769;

			public const int barcodeContainer = 2131230772;

			public const int barcodeImage = 2131230773;

			public const int barcodeText = 2131230774;

			public const int bar_movieDetail_buttom = 2131230770;

			public const int bar_noInternet = 2131230771;

			public const int baseRecyclerView = 2131230775;

			public const int pelmetoGif = 2131230776;

			public const int bb_bottom_bar_shadow = 2131230777;

			public const int beginning = 2131230778;

			public const int blocking = 2131230779;

			public const int blurredImage = 2131230780;

			public const int bold = 2131230781;

			public const int bottom = 2131230782;

			public const int box_count = 2131230783;

			public const int browser_actions_header_text = 2131230784;

			public const int browser_actions_menu_items = 2131230787;

			public const int browser_actions_menu_item_icon = 2131230785;

			public const int browser_actions_menu_item_text = 2131230786;

			public const int browser_actions_menu_view = 2131230788;

			public const int button = 2131230789;

			public const int buttonPanel = 2131230790;

			public const int button_add_response = 2131230791;

			public const int button_attachment = 2131230792;

			public const int button_chooseMyMitemex = 2131230793;

			public const int button_close = 2131230794;

			public const int button_login = 2131230795;

			public const int button_refresh = 2131230796;

			public const int button_send = 2131230797;

			public const int button_setAsFavorite = 2131230798;

			public const int button_update = 2131230799;

			public const int buy_tickets = 2131230800;

			public const int by_ticket_title = 2131230801;

			public const int cancel = 2131230802;

			public const int cancelIcon = 2131230803;

			public const int cancel_action = 2131230804;

			public const int cancel_button = 2131230805;

			public const int cardcontent_container = 2131230809;

			public const int cardheader_container = 2131230810;

			public const int cardImage = 2131230806;

			public const int cardinfo_container = 2131230811;

			public const int cardTitle = 2131230807;

			public const int card_container = 2131230808;

			public const int carousel_card_dropdown_container = 2131230812;

			public const int carousel_card_image = 2131230813;

			public const int carousel_card_ticket_container = 2131230814;

			public const int carousel_card_title = 2131230815;

			public const int carousel_container = 2131230816;

			public const int carousel_navigation = 2131230817;

			public const int carousel_navigationInclude = 2131230818;

			public const int carousel_navigation_next = 2131230819;

			public const int carousel_navigation_previous = 2131230820;

			public const int cell_buyTickets = 2131230821;

			public const int cell_container = 2131230822;

			public const int cell_content = 2131230823;

			public const int cell_deeplinking = 2131230824;

			public const int cell_image = 2131230825;

			public const int cell_image_container = 2131230826;

			public const int cell_overlay = 2131230827;

			public const int cell_parallaxBG = 2131230828;

			public const int cell_text = 2131230829;

			public const int cell_time = 2131230830;

			public const int cell_title = 2131230831;

			public const int cell_title_container = 2131230832;

			public const int center = 2131230833;

			public const int centerAnchor = 2131230834;

			public const int center_horizontal = 2131230835;

			public const int center_vertical = 2131230836;

			public const int checkbox = 2131230837;

			public const int chosen_item = 2131230838;

			public const int chosen_item1 = 2131230839;

			public const int chosen_item2 = 2131230840;

			public const int chosen_items_container = 2131230842;

			public const int chosen_item_icon = 2131230841;

			public const int chronometer = 2131230843;

			public const int cinema_container = 2131230844;

			public const int clickListener = 2131230845;

			public const int clip_horizontal = 2131230846;

			public const int clip_vertical = 2131230847;

			public const int codeScannerView = 2131230848;

			public const int collapseActionView = 2131230849;

			public const int com_facebook_body_frame = 2131230850;

			public const int com_facebook_button_xout = 2131230851;

			public const int com_facebook_device_auth_instructions = 2131230852;

			public const int com_facebook_fragment_container = 2131230853;

			public const int com_facebook_login_fragment_progress_bar = 2131230854;

			public const int com_facebook_smart_instructions_0 = 2131230855;

			public const int com_facebook_smart_instructions_or = 2131230856;

			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131230857;

			public const int com_facebook_tooltip_bubble_view_text_body = 2131230858;

			public const int com_facebook_tooltip_bubble_view_top_pointer = 2131230859;

			public const int confirmation_code = 2131230866;

			public const int confirmCancel = 2131230860;

			public const int confirmContainer = 2131230861;

			public const int confirmContentBig = 2131230862;

			public const int confirmContentSmall = 2131230863;

			public const int confirmIcon = 2131230864;

			public const int confirm_next_button = 2131230865;

			public const int container = 2131230867;

			public const int content = 2131230868;

			public const int contentFrame = 2131230869;

			public const int contentPanel = 2131230870;

			public const int coordinator = 2131230871;

			public const int coordinatorLayout = 2131230872;

			public const int cornerRadiusOverlay = 2131230873;

			public const int countryTheaterSelection = 2131230874;

			public const int countryTheaterSelectionContainer = 2131230875;

			public const int country_next_button = 2131230876;

			public const int country_spinner = 2131230877;

			public const int CTRL = 2131230721;

			public const int custom = 2131230878;

			public const int customPanel = 2131230879;

			public const int dark = 2131230880;

			public const int decor_content_parent = 2131230881;

			public const int default_activity_button = 2131230882;

			public const int design_bottom_sheet = 2131230883;

			public const int design_menu_item_action_area = 2131230884;

			public const int design_menu_item_action_area_stub = 2131230885;

			public const int design_menu_item_text = 2131230886;

			public const int design_navigation_view = 2131230887;

			public const int dialogcell_text = 2131230888;

			public const int dialogcell_textContainer = 2131230889;

			public const int disableHome = 2131230890;

			public const int display_always = 2131230891;

			public const int doubleRipple = 2131230892;

			public const int dropdownContainer1 = 2131230894;

			public const int dropdownContainer2 = 2131230895;

			public const int dropdownContainers = 2131230896;

			public const int dropDownIcon = 2131230893;

			public const int dropdown_arrow = 2131230897;

			public const int dropdown_item_container = 2131230898;

			public const int dropdown_item_icon = 2131230899;

			public const int dropdown_item_text = 2131230900;

			public const int editText_problem_report_email = 2131230901;

			public const int editText_problem_report_first_name = 2131230902;

			public const int editText_problem_report_phone_number = 2131230903;

			public const int editText_problem_report_place = 2131230904;

			public const int editText_problem_report_problem = 2131230905;

			public const int editText_problem_report_surname = 2131230906;

			public const int editText_problem_report_theater = 2131230907;

			public const int edit_query = 2131230908;

			public const int emptyView = 2131230909;

			public const int empty_message = 2131230910;

			public const int end = 2131230911;

			public const int end_padder = 2131230912;

			public const int enterAlways = 2131230913;

			public const int enterAlwaysCollapsed = 2131230914;

			public const int errorMessage = 2131230915;

			public const int errorView = 2131230916;

			public const int eventBackground = 2131230917;

			public const int eventTitle = 2131230918;

			public const int event_background = 2131230919;

			public const int event_movie_title = 2131230920;

			public const int exitUntilCollapsed = 2131230921;

			public const int expanded_menu = 2131230923;

			public const int expand_activities_button = 2131230922;

			public const int FB_login_button = 2131230722;

			public const int FB_register_button = 2131230723;

			public const int fill = 2131230924;

			public const int filled = 2131230927;

			public const int fill_horizontal = 2131230925;

			public const int fill_vertical = 2131230926;

			public const int firstname = 2131230928;

			public const int @fixed = 2131230929;

			public const int flowLayout = 2131230930;

			public const int forever = 2131230931;

			public const int forgotPass = 2131230932;

			public const int forgotPassword = 2131230933;

			public const int form_input = 2131230934;

			public const int form_input_label = 2131230935;

			public const int fragmentContainer = 2131230936;

			public const int fragmentContent_container = 2131230937;

			public const int fragment_background = 2131230938;

			public const int fragment_container = 2131230939;

			public const int fragment_emptyView = 2131230940;

			public const int fragment_list = 2131230941;

			public const int fullscreenloader = 2131230943;

			public const int fullScreenPager = 2131230942;

			public const int FUNCTION = 2131230724;

			public const int further_button = 2131230944;

			public const int genre_container = 2131230945;

			public const int genre_image = 2131230946;

			public const int genre_image_gradient = 2131230947;

			public const int genre_title = 2131230948;

			public const int ghost_view = 2131230949;

			public const int gridview = 2131230950;

			public const int group_divider = 2131230951;

			public const int hall_detail_cell_images = 2131230952;

			public const int hall_detail_cell_images_title = 2131230953;

			public const int hall_number = 2131230954;

			public const int hall_number_title = 2131230955;

			public const int hall_places = 2131230956;

			public const int hall_places_title = 2131230957;

			public const int hall_screensize = 2131230958;

			public const int hall_screensize_title = 2131230959;

			public const int hall_util_places = 2131230960;

			public const int hall_util_places_title = 2131230961;

			public const int headerContainer = 2131230962;

			public const int headerImage = 2131230963;

			public const int header_container = 2131230964;

			public const int home = 2131230965;

			public const int homeAsUp = 2131230966;

			public const int horizontal = 2131230967;

			public const int hybrid = 2131230968;

			public const int icon = 2131230969;

			public const int iconContainer = 2131230970;

			public const int icon_genre = 2131230971;

			public const int icon_group = 2131230972;

			public const int icon_only = 2131230973;

			public const int icon_score = 2131230974;

			public const int icon_ticket = 2131230975;

			public const int ifRoom = 2131230976;

			public const int image = 2131230977;

			public const int imageContainer = 2131230978;

			public const int image_container = 2131230979;

			public const int image_fullscreen = 2131230980;

			public const int img_background = 2131230981;

			public const int img_background_blur = 2131230982;

			public const int img_background_dark = 2131230983;

			public const int img_background_gradient = 2131230984;

			public const int img_background_thumb = 2131230985;

			public const int img_count = 2131230986;

			public const int img_event_love = 2131230987;

			public const int img_event_seen = 2131230988;

			public const int img_like = 2131230989;

			public const int img_lock = 2131230990;

			public const int img_movie_love = 2131230991;

			public const int img_movie_seen = 2131230992;

			public const int img_overlay = 2131230993;

			public const int include_loginLogout = 2131230994;

			public const int include_seperator = 2131230995;

			public const int info = 2131230996;

			public const int infoLabel = 2131230997;

			public const int infoValue = 2131230998;

			public const int info_container = 2131230999;

			public const int info_genre = 2131231000;

			public const int info_score = 2131231001;

			public const int info_text = 2131231002;

			public const int inline = 2131231003;

			public const int innerScrollViewContainer = 2131231004;

			public const int innerScrollView_container = 2131231005;

			public const int input = 2131231006;

			public const int input_container = 2131231007;

			public const int input_email = 2131231008;

			public const int input_message = 2131231009;

			public const int input_name = 2131231010;

			public const int input_password = 2131231011;

			public const int input_subject = 2131231012;

			public const int italic = 2131231013;

			public const int item_touch_helper_previous_elevation = 2131231014;

			public const int labeled = 2131231022;

			public const int label_author = 2131231015;

			public const int label_date = 2131231016;

			public const int label_last_updated = 2131231017;

			public const int label_message = 2131231018;

			public const int label_text = 2131231019;

			public const int label_title = 2131231020;

			public const int label_version = 2131231021;

			public const int large = 2131231023;

			public const int largeLabel = 2131231024;

			public const int left = 2131231025;

			public const int light = 2131231026;

			public const int line1 = 2131231027;

			public const int line3 = 2131231028;

			public const int list = 2131231029;

			public const int listcontainer = 2131231034;

			public const int listMode = 2131231030;

			public const int list_attachments = 2131231031;

			public const int list_feedback_messages = 2131231032;

			public const int list_item = 2131231033;

			public const int loader = 2131231035;

			public const int loaderPosterImage = 2131231036;

			public const int loader_fullscreen = 2131231037;

			public const int loader_loginbar = 2131231038;

			public const int loadingContent = 2131231039;

			public const int loadingText = 2131231040;

			public const int loadingView = 2131231041;

			public const int loadingViewNew = 2131231042;

			public const int login = 2131231043;

			public const int loginContainer = 2131231044;

			public const int loginCreateAccount = 2131231045;

			public const int loginIcon = 2131231046;

			public const int loginLoader = 2131231047;

			public const int loginLogoutbar = 2131231049;

			public const int loginLogoutBar_loaderNameContainer = 2131231048;

			public const int loginSkip = 2131231050;

			public const int loginTitle = 2131231051;

			public const int login_button = 2131231052;

			public const int login_container = 2131231053;

			public const int login_email_editText = 2131231054;

			public const int login_next_button = 2131231055;

			public const int love = 2131231056;

			public const int mainContent = 2131231057;

			public const int mainView = 2131231058;

			public const int masked = 2131231059;

			public const int media_actions = 2131231060;

			public const int message = 2131231061;

			public const int messenger_send_button = 2131231062;

			public const int META = 2131230725;

			public const int middle = 2131231063;

			public const int mini = 2131231064;

			public const int movieDetail_horzontalScrollView = 2131231065;

			public const int movieDetail_horzontalScrollView_actors = 2131231066;

			public const int movieDetail_horzontalScrollView_directors = 2131231067;

			public const int moviedetail_reviews = 2131231074;

			public const int movieDetail_shortContent = 2131231068;

			public const int moviePosterInclude = 2131231069;

			public const int movie_addressline2 = 2131231070;

			public const int movie_headerTitle = 2131231071;

			public const int movie_subtitle = 2131231072;

			public const int movie_title = 2131231073;

			public const int mtrl_child_content_container = 2131231075;

			public const int mtrl_internal_children_alpha_tag = 2131231076;

			public const int multiply = 2131231077;

			public const int myMitemexSubTitle = 2131231078;

			public const int myMitemexTitle = 2131231079;

			public const int myMitemex_functions = 2131231080;

			public const int myMitemex_funtion_text = 2131231081;

			public const int myProfile_loginName = 2131231082;

			public const int myviewpager = 2131231083;

			public const int mywebview = 2131231084;

			public const int name = 2131231085;

			public const int navigation_header_container = 2131231086;

			public const int never = 2131231087;

			public const int never_display = 2131231088;

			public const int noBarcodeText = 2131231089;

			public const int noCardsMessage = 2131231090;

			public const int noDataLoader = 2131231091;

			public const int noInternetBar_include = 2131231092;

			public const int none = 2131231093;

			public const int normal = 2131231094;

			public const int notification_background = 2131231096;

			public const int notification_main_column = 2131231097;

			public const int notification_main_column_container = 2131231098;

			public const int notInternetBarText = 2131231095;

			public const int openXWebViewContainer = 2131231099;

			public const int open_graph = 2131231100;

			public const int outline = 2131231101;

			public const int overlay_buttonContainer = 2131231102;

			public const int overlay_button_cancel = 2131231103;

			public const int overlay_button_ok = 2131231104;

			public const int overlay_button_setting = 2131231105;

			public const int overlay_cancel = 2131231106;

			public const int overlay_close = 2131231107;

			public const int overlay_content = 2131231108;

			public const int overlay_icon = 2131231109;

			public const int overlay_image = 2131231110;

			public const int overlay_movie_content = 2131231111;

			public const int overlay_movie_title = 2131231112;

			public const int overlay_textcontainer = 2131231113;

			public const int overlay_title = 2131231114;

			public const int page = 2131231115;

			public const int pager = 2131231116;

			public const int pagerIndicator_mycards = 2131231118;

			public const int pagerIndicator_Review = 2131231117;

			public const int pagerIndicator_tickets = 2131231119;

			public const int parallax = 2131231120;

			public const int parentPanel = 2131231121;

			public const int parent_matrix = 2131231122;

			public const int picker = 2131231123;

			public const int pickerdate = 2131231124;

			public const int pin = 2131231125;

			public const int playButton = 2131231126;

			public const int playButton_container = 2131231127;

			public const int popup_container = 2131231128;

			public const int posterContainer = 2131231129;

			public const int posterImage = 2131231130;

			public const int pricesSeperator = 2131231133;

			public const int price_description = 2131231131;

			public const int price_text = 2131231132;

			public const int problem_report_send_button = 2131231134;

			public const int progress = 2131231135;

			public const int progressLoader = 2131231136;

			public const int progress_bar = 2131231137;

			public const int progress_circular = 2131231138;

			public const int progress_horizontal = 2131231139;

			public const int progress_text = 2131231140;

			public const int psts_tab_title = 2131231141;

			public const int question = 2131231142;

			public const int radio = 2131231143;

			public const int rectangle = 2131231144;

			public const int recyclerContainer = 2131231145;

			public const int register = 2131231146;

			public const int registerCancel = 2131231147;

			public const int registerContainer = 2131231148;

			public const int registerContent = 2131231149;

			public const int registerExistingAccount = 2131231150;

			public const int registerIcon = 2131231151;

			public const int registerLoader = 2131231152;

			public const int register_email_editText = 2131231153;

			public const int register_next_button = 2131231154;

			public const int reviewPager = 2131231155;

			public const int reviewTitle = 2131231156;

			public const int review_image = 2131231157;

			public const int review_text = 2131231158;

			public const int review_title = 2131231159;

			public const int right = 2131231160;

			public const int rightActionContainer = 2131231161;

			public const int right_icon = 2131231162;

			public const int right_side = 2131231163;

			public const int room = 2131231164;

			public const int roomNr = 2131231165;

			public const int satellite = 2131231166;

			public const int save_image_matrix = 2131231167;

			public const int save_non_transition_alpha = 2131231168;

			public const int save_scale_type = 2131231169;

			public const int scanningIcon = 2131231170;

			public const int score_container = 2131231171;

			public const int screen = 2131231172;

			public const int screenshot = 2131231173;

			public const int scroll = 2131231175;

			public const int scrollable = 2131231179;

			public const int scrollIndicatorDown = 2131231176;

			public const int scrollIndicatorUp = 2131231177;

			public const int scrollView = 2131231178;

			public const int scrollview = 2131231180;

			public const int scrollview_movieDetail = 2131231181;

			public const int scrolView = 2131231174;

			public const int searchBarButtonInclude = 2131231182;

			public const int searchBarInclude = 2131231183;

			public const int searchButton = 2131231184;

			public const int searchEmptyContent = 2131231185;

			public const int searchEmptyHolder = 2131231186;

			public const int searchEmptyTitle = 2131231187;

			public const int searchField = 2131231188;

			public const int search_badge = 2131231189;

			public const int search_bar = 2131231190;

			public const int search_button = 2131231191;

			public const int search_close_btn = 2131231192;

			public const int search_edit_frame = 2131231193;

			public const int search_go_btn = 2131231194;

			public const int search_mag_icon = 2131231195;

			public const int search_plate = 2131231196;

			public const int search_src_text = 2131231197;

			public const int search_suggestions = 2131231199;

			public const int search_suggestion_list = 2131231198;

			public const int search_voice_btn = 2131231200;

			public const int selected = 2131231202;

			public const int selectionLoader = 2131231203;

			public const int select_dialog_listview = 2131231201;

			public const int seperator = 2131231204;

			public const int seperator1 = 2131231205;

			public const int seperator2 = 2131231206;

			public const int seperator3 = 2131231207;

			public const int seperatorImageSlider = 2131231208;

			public const int seperator_search_suggestions = 2131231209;

			public const int seperator_text = 2131231210;

			public const int settingsgroup_container = 2131231218;

			public const int settingsgroup_content = 2131231219;

			public const int settingsgroup_innercontainer = 2131231220;

			public const int settingsgroup_title = 2131231221;

			public const int settings_container = 2131231214;

			public const int settings_content = 2131231215;

			public const int settings_subtitle = 2131231216;

			public const int settings_title = 2131231217;

			public const int setting_bool = 2131231211;

			public const int setting_text = 2131231212;

			public const int setting_title = 2131231213;

			public const int SHIFT = 2131230726;

			public const int shortcut = 2131231222;

			public const int showCustom = 2131231223;

			public const int showHome = 2131231224;

			public const int showTitle = 2131231225;

			public const int simpleListInclude = 2131231226;

			public const int simpleRipple = 2131231227;

			public const int small = 2131231228;

			public const int smallLabel = 2131231229;

			public const int snackbar_action = 2131231230;

			public const int snackbar_text = 2131231231;

			public const int snap = 2131231232;

			public const int snapMargins = 2131231233;

			public const int space = 2131231234;

			public const int spacer = 2131231235;

			public const int spinner_placeholder = 2131231236;

			public const int splashAnimationContainer = 2131231237;

			public const int splash_logo = 2131231238;

			public const int split_action_bar = 2131231239;

			public const int src_atop = 2131231240;

			public const int src_in = 2131231241;

			public const int src_over = 2131231242;

			public const int standard = 2131231243;

			public const int start = 2131231245;

			public const int star_container = 2131231244;

			public const int status_bar_latest_event_content = 2131231246;

			public const int stretch = 2131231247;

			public const int submenuarrow = 2131231248;

			public const int submit_area = 2131231249;

			public const int subtitle = 2131231250;

			public const int swipeRefreshLayout = 2131231251;

			public const int SYM = 2131230727;

			public const int tab1 = 2131231252;

			public const int tab1_myMitemex = 2131231253;

			public const int tab2 = 2131231254;

			public const int tab2_myMitemex = 2131231255;

			public const int tab3 = 2131231256;

			public const int tab4 = 2131231257;

			public const int tab5 = 2131231258;

			public const int tabbar_item_badge = 2131231261;

			public const int tabbar_item_image = 2131231262;

			public const int tabbar_item_text = 2131231263;

			public const int tabbar_mitemexBar = 2131231264;

			public const int tabbar_tabContainer = 2131231265;

			public const int tabhost_innerContainer = 2131231266;

			public const int tabhost_seperator = 2131231267;

			public const int tabMode = 2131231259;

			public const int tabs = 2131231268;

			public const int tabsBar = 2131231269;

			public const int tab_item_container = 2131231260;

			public const int tag_transition_group = 2131231270;

			public const int tag_unhandled_key_event_manager = 2131231271;

			public const int tag_unhandled_key_listeners = 2131231272;

			public const int terrain = 2131231273;

			public const int text = 2131231274;

			public const int text2 = 2131231275;

			public const int textinputLayout = 2131231283;

			public const int textinput_counter = 2131231284;

			public const int textinput_error = 2131231285;

			public const int textinput_helper_text = 2131231286;

			public const int textSpacerNoButtons = 2131231276;

			public const int textSpacerNoTitle = 2131231277;

			public const int textStart = 2131231278;

			public const int text_headline = 2131231279;

			public const int text_input_password_toggle = 2131231280;

			public const int text_mitemex_icon = 2131231281;

			public const int text_search_suggestion = 2131231282;

			public const int theaterPosterInclude = 2131231287;

			public const int theater_detail_hall_information_container = 2131231288;

			public const int theater_detail_hall_information_list = 2131231289;

			public const int theater_detail_hall_information_title = 2131231290;

			public const int theater_detail_location_container = 2131231291;

			public const int theater_detail_location_description = 2131231292;

			public const int theater_detail_location_map_image = 2131231293;

			public const int theater_detail_location_title = 2131231294;

			public const int theater_detail_prices_container = 2131231295;

			public const int theater_detail_prices_lines = 2131231296;

			public const int theater_detail_prices_title = 2131231297;

			public const int theater_detail_program_button = 2131231298;

			public const int theater_detail_program_text = 2131231299;

			public const int ticketcard = 2131231304;

			public const int ticketcard_innercontainer = 2131231305;

			public const int ticketContainer = 2131231300;

			public const int ticketContainerTickets = 2131231301;

			public const int ticketsContainer = 2131231306;

			public const int ticketsView = 2131231307;

			public const int ticket_card_header_image = 2131231302;

			public const int ticket_tag = 2131231303;

			public const int time = 2131231308;

			public const int title = 2131231309;

			public const int titlebar = 2131231317;

			public const int titleBarLoader = 2131231310;

			public const int titlebar_include = 2131231318;

			public const int titleContainer = 2131231311;

			public const int titleDividerNoCustom = 2131231312;

			public const int title_bar = 2131231313;

			public const int title_container_titles = 2131231314;

			public const int title_image_container = 2131231315;

			public const int title_template = 2131231316;

			public const int toLogin = 2131231319;

			public const int toolbar = 2131231320;

			public const int toolbarMovieInclude = 2131231321;

			public const int top = 2131231322;

			public const int topbar = 2131231324;

			public const int topbar_email = 2131231325;

			public const int topbar_include = 2131231326;

			public const int topbar_next = 2131231327;

			public const int topbar_previous = 2131231328;

			public const int topbar_text = 2131231329;

			public const int topPanel = 2131231323;

			public const int touchZone = 2131231330;

			public const int touch_outside = 2131231331;

			public const int transition_current_scene = 2131231332;

			public const int transition_layout_save = 2131231333;

			public const int transition_position = 2131231334;

			public const int transition_scene_layoutid_cache = 2131231335;

			public const int transition_transform = 2131231336;

			public const int triangle = 2131231337;

			public const int tutorial_background = 2131231338;

			public const int tutorial_complete_button = 2131231339;

			public const int tutorial_done_text = 2131231340;

			public const int tutorial_image_left = 2131231341;

			public const int tutorial_image_right = 2131231342;

			public const int tutorial_items_list = 2131231347;

			public const int tutorial_item_background = 2131231343;

			public const int tutorial_item_description = 2131231344;

			public const int tutorial_item_logo = 2131231345;

			public const int tutorial_item_title = 2131231346;

			public const int tutorial_overlay_base = 2131231348;

			public const int tutorial_scrollview = 2131231349;

			public const int txtDescription = 2131231350;

			public const int txtTitle = 2131231351;

			public const int underline = 2131231352;

			public const int uniform = 2131231353;

			public const int unknown = 2131231354;

			public const int unlabeled = 2131231355;

			public const int up = 2131231356;

			public const int upsellImage_Background = 2131231357;

			public const int useLogo = 2131231358;

			public const int vertical = 2131231359;

			public const int viewstub_tutorial = 2131231367;

			public const int viewstub_view_overlay_base = 2131231368;

			public const int view_button_oval = 2131231360;

			public const int view_click_interceptor = 2131231361;

			public const int view_container = 2131231362;

			public const int view_header = 2131231363;

			public const int view_offset_helper = 2131231364;

			public const int view_overlay_base = 2131231365;

			public const int view_theaterDetail_hall = 2131231366;

			public const int visible = 2131231369;

			public const int webview = 2131231371;

			public const int web_update_details = 2131231370;

			public const int wide = 2131231372;

			public const int withText = 2131231373;

			public const int wrapper_attachments = 2131231375;

			public const int wrapper_feedback = 2131231376;

			public const int wrapper_feedback_scroll = 2131231377;

			public const int wrapper_messages = 2131231378;

			public const int wrapper_messages_buttons = 2131231379;

			public const int wrap_content = 2131231374;

			public const int activity_mykinapolis_my_cards_tutorial_overlay = 2131231380;

			public const int activity_mymitemex_my_cards_top_bar = 2131231381;

			public const int activity_popup_fragment_id = 2131231382;

			public const int additionalInfoLoader = 2131231383;

			public const int aNotMyFavoriteTheater_Overlay_ButtonChooseMyMitemex = 2131231384;

			public const int aNotMyFavoriteTheater_Overlay_ButtonFurther = 2131231385;

			public const int aNotMyFavoriteTheater_Overlay_ButtonSetAsFavorite = 2131231386;

			public const int aNotMyFavoriteTheater_Overlay_Description = 2131231387;

			public const int aNotMyFavoriteTheater_Overlay_Icon = 2131231388;

			public const int aNotMyFavoriteTheater_Overlay_Title = 2131231389;

			public const int background_image = 2131231390;

			public const int BackgroundImage = 2131231391;

			public const int BackgroundImageBlur = 2131231392;

			public const int BackgroundImageThumb = 2131231393;

			public const int BadgeCount = 2131231394;

			public const int btn_facebook_login = 2131231395;

			public const int Btn_Play = 2131231396;

			public const int btnMyMitemexProfile = 2131231397;

			public const int BuyTickets = 2131231398;

			public const int card_seperator_second = 2131231399;

			public const int cast_rvItems = 2131231400;

			public const int Cell_Alert_Button = 2131231401;

			public const int Cell_Alert_Icon = 2131231402;

			public const int Cell_Alert_Text = 2131231403;

			public const int Cell_Collection = 2131231404;

			public const int Cell_FirstName = 2131231405;

			public const int Cell_Loader = 2131231406;

			public const int Cell_More_Tag_Lock = 2131231407;

			public const int Cell_More_TagCounter = 2131231408;

			public const int Cell_More_Title = 2131231409;

			public const int Cell_ParallaxBG = 2131231410;

			public const int Cell_Search_Suggestion_Text = 2131231411;

			public const int Cell_Seperator = 2131231412;

			public const int Cell_Tag_Love = 2131231413;

			public const int cell_tap_love_img_button = 2131231414;

			public const int cell_tap_wanttosee_img_button = 2131231415;

			public const int cell_theaterdetail_hall_information_line_available_seats = 2131231416;

			public const int cell_theaterdetail_hall_information_line_disabled_seats = 2131231417;

			public const int cell_theaterdetail_hall_information_line_screen = 2131231418;

			public const int cell_theaterdetail_hall_information_line_screen_dimension = 2131231419;

			public const int cell_theaterdetail_hall_information_line_utility_icons = 2131231420;

			public const int cell_theaterdetail_pricing_line_detail = 2131231421;

			public const int cell_theaterdetail_pricing_line_price = 2131231422;

			public const int Cell_Title = 2131231423;

			public const int CellBackground = 2131231424;

			public const int CellContent = 2131231425;

			public const int CellImage = 2131231426;

			public const int CellOverlay = 2131231427;

			public const int CellTime = 2131231428;

			public const int CellTitle = 2131231429;

			public const int clickInterceptor = 2131231430;

			public const int code_scanner = 2131231431;

			public const int confirmBigContent = 2131231432;

			public const int confirmNextButton = 2131231433;

			public const int confirmSkip = 2131231434;

			public const int confirmSmallContent = 2131231435;

			public const int content_container = 2131231436;

			public const int content_frame = 2131231437;

			public const int content_login = 2131231438;

			public const int contentSplashScreen = 2131231439;

			public const int context_title = 2131231440;

			public const int copyright_symbol = 2131231441;

			public const int countryNextButton = 2131231442;

			public const int countrySelection = 2131231443;

			public const int DarkGradient = 2131231444;

			public const int DarkOverlay = 2131231445;

			public const int default2 = 2131231446;

			public const int detail_content = 2131231447;

			public const int DetailScreen_Movie_Poster = 2131231448;

			public const int DetailScreen_PosterMovie_Separator = 2131231449;

			public const int dialogCellText = 2131231450;

			public const int dialogCellTextContainer = 2131231451;

			public const int DialogContainerTitle = 2131231452;

			public const int dropdown_container_1 = 2131231453;

			public const int dropdown_container_2 = 2131231454;

			public const int Dropdown_DateTime_Spinner = 2131231455;

			public const int Dropdown_Icon = 2131231456;

			public const int dropdown_item_label = 2131231457;

			public const int Dropdown_Item_Text = 2131231458;

			public const int Dropdown_pickerArrow = 2131231459;

			public const int Dropdown_PlaceHolder = 2131231460;

			public const int Dropdown_Text1 = 2131231461;

			public const int Dropdown_Text2 = 2131231462;

			public const int Dropdown_UnderLine = 2131231463;

			public const int dropdownItemSeperatorText = 2131231464;

			public const int dropdownListItemTitle = 2131231465;

			public const int dropdownPicker = 2131231466;

			public const int editText_furtherIcon_login = 2131231467;

			public const int editText_input_login = 2131231468;

			public const int editText_inputlayout_login = 2131231469;

			public const int editText_loader_login = 2131231470;

			public const int edt_input = 2131231471;

			public const int EmptyView = 2131231472;

			public const int event_title = 2131231473;

			public const int FBLoginButton = 2131231474;

			public const int FBRegisterButton = 2131231475;

			public const int final_view_titles_container = 2131231476;

			public const int flowLayout1 = 2131231477;

			public const int Fragment_Container = 2131231478;

			public const int fragment_detail_comingsoon_title_bar_loader = 2131231479;

			public const int fragment_list_replaceable_id = 2131231480;

			public const int fragment_moviedetail_tablet_seperator = 2131231481;

			public const int fragment_myinfo_login = 2131231482;

			public const int fragment_theater_detail_button = 2131231483;

			public const int fragment_theater_detail_hall_information_container = 2131231484;

			public const int fragment_theater_detail_header_address_line2 = 2131231485;

			public const int fragment_theater_detail_innerscrollview_container = 2131231486;

			public const int fragment_theater_detail_location_container = 2131231487;

			public const int fragment_theater_detail_prices_container = 2131231488;

			public const int fragment_theater_detail_prices_lines = 2131231489;

			public const int fragment_theater_detail_program_text = 2131231490;

			public const int fragment_theatre_detail_prices_title = 2131231491;

			public const int Fragment_TicketCard_Background = 2131231492;

			public const int Fragment_TicketCard_Content_Container = 2131231493;

			public const int Fragment_TicketCard_InnerContainer = 2131231494;

			public const int Fragment_TicketCard_MovieCardInfo = 2131231495;

			public const int Fragment_TicketCard_MovieHeader = 2131231496;

			public const int Fragment_TicketCard_NoBarcodeText = 2131231497;

			public const int Fragment_TicketCard_PosterImage = 2131231498;

			public const int Fragment_TicketList_Loader = 2131231499;

			public const int Fragment_Tickets_List_Background = 2131231500;

			public const int Fragment_TicketsList_Dropdown_Container1 = 2131231501;

			public const int Fragment_TicketsList_Dropdown_Container2 = 2131231502;

			public const int FragmentTicketList_EmptyList_Container = 2131231503;

			public const int FragmentTicketList_RecyclerView = 2131231504;

			public const int FullscreenPager = 2131231505;

			public const int fullscreenvideo_emptyview = 2131231506;

			public const int fullscreenvideo_webview = 2131231507;

			public const int FullScreenView_EmptyView = 2131231508;

			public const int FullScreenView_Image = 2131231509;

			public const int FullScreenView_Loader = 2131231510;

			public const int FunctionName = 2131231511;

			public const int GenreContainer = 2131231512;

			public const int Genres_Title = 2131231513;

			public const int GridView_ImageView = 2131231514;

			public const int Header_Container = 2131231515;

			public const int header_image = 2131231516;

			public const int header_seperator = 2131231517;

			public const int HorizontalScrollView_Images = 2131231518;

			public const int ImageDarkGradient = 2131231519;

			public const int imagesRecyclerView = 2131231520;

			public const int Img_Deeplink = 2131231521;

			public const int Img_Like = 2131231522;

			public const int Img_Love = 2131231523;

			public const int Img_Movie = 2131231524;

			public const int img_search_content = 2131231525;

			public const int Img_WantToSee = 2131231526;

			public const int imgBackground = 2131231527;

			public const int imgBarcode = 2131231528;

			public const int imgGenre = 2131231529;

			public const int imgMovieHeaderImage = 2131231530;

			public const int imgPosterImage = 2131231531;

			public const int indicator = 2131231532;

			public const int info_line_data = 2131231533;

			public const int info_line_label = 2131231534;

			public const int InfoContainer = 2131231535;

			public const int infographic = 2131231536;

			public const int inputContainer = 2131231537;

			public const int inputContainer_singleInput_login = 2131231538;

			public const int itemText = 2131231539;

			public const int iv_overlay_image = 2131231540;

			public const int Layout_Film_Event_ListItem_ImageView_Separator = 2131231541;

			public const int Layout_More_TextView_Titlebar = 2131231542;

			public const int Layout_NotMyFavoriteTheater = 2131231543;

			public const int layout_webview_fragment = 2131231544;

			public const int left_button_imageview = 2131231545;

			public const int List_Items = 2131231546;

			public const int ll_overlay_image_button_container = 2131231547;

			public const int Loader = 2131231548;

			public const int loading_text = 2131231549;

			public const int loading_view = 2131231550;

			public const int LockIcon = 2131231551;

			public const int loginButton_facebook_login = 2131231552;

			public const int loginEmail = 2131231553;

			public const int loginNewAccount = 2131231554;

			public const int loginNextButton = 2131231555;

			public const int lytCardInfoContainer = 2131231556;

			public const int lytMyMitemexContainer = 2131231557;

			public const int main_content = 2131231558;

			public const int message_login = 2131231559;

			public const int mInboxItem = 2131231560;

			public const int movie_poster_image = 2131231561;

			public const int movie_poster_title_bubble = 2131231562;

			public const int movieCardHeader = 2131231563;

			public const int movieDetail_genre_icon = 2131231564;

			public const int movieDetail_genre_text = 2131231565;

			public const int MovieDetail_Header_BackgroundBlur = 2131231566;

			public const int movieDetail_moviePoster = 2131231567;

			public const int movieDetail_ticket_dropdown_container1 = 2131231568;

			public const int movieDetail_ticket_dropdown_container2 = 2131231569;

			public const int movieDetail_tickets_background = 2131231570;

			public const int movieDetail_tickets_text = 2131231571;

			public const int movieDetail_tickets_touchzone = 2131231572;

			public const int movieDetailAdditionalInfo_Container = 2131231573;

			public const int movieDetailAdditionalInfo_image = 2131231574;

			public const int movieDetailAdditionalInfo_text = 2131231575;

			public const int movieDetailAdditionalInfo_Title = 2131231576;

			public const int movieDetailContent = 2131231577;

			public const int movieDetailInfo_icon = 2131231578;

			public const int movieDetailInfo_text = 2131231579;

			public const int movieDetailReviews_image = 2131231580;

			public const int movieDetailReviews_pageIndicator = 2131231581;

			public const int movieDetailReviews_subtitle = 2131231582;

			public const int movieDetailReviews_text = 2131231583;

			public const int movieDetailReviews_title = 2131231584;

			public const int movieDetailReviews_viewPager = 2131231585;

			public const int movieDetailScore_icon = 2131231586;

			public const int movieDetailScore_text = 2131231587;

			public const int movieDetailTitle = 2131231588;

			public const int MovieSubtitle = 2131231589;

			public const int MovieTitle = 2131231590;

			public const int movieTitle = 2131231591;

			public const int mSettingsItem = 2131231592;

			public const int MyKinepoilis_Content_Layout = 2131231593;

			public const int MyMitemex_Bar_Icon = 2131231594;

			public const int MyMitemex_Bar_Text = 2131231595;

			public const int MyMitemex_TitleBar = 2131231596;

			public const int MyMitemexLoginLogoutBar = 2131231597;

			public const int MyNotifications_Background_Top = 2131231598;

			public const int MyNotifications_BottomBar_ButtonDelete = 2131231599;

			public const int MyNotifications_BottomBar_ButtonSettings = 2131231600;

			public const int MyNotifications_List = 2131231601;

			public const int MyNotifications_NoNotifications_TextView = 2131231602;

			public const int MyNotifications_SwipeRefresh = 2131231603;

			public const int MyProfile_EmailInformation_UserInformationText = 2131231604;

			public const int MyProfile_MyProfileOptions_Container = 2131231605;

			public const int MyProfile_ProfileOptions_EmailInformation_EmailText = 2131231606;

			public const int MyProgressBar = 2131231607;

			public const int Next = 2131231608;

			public const int no_internet_bar = 2131231609;

			public const int nocards_tv = 2131231610;

			public const int noData_Loader = 2131231611;

			public const int noData_Text = 2131231612;

			public const int NoInternetBar = 2131231613;

			public const int overlay_base = 2131231614;

			public const int Overlay_Button_CANCEL = 2131231615;

			public const int Overlay_Button_OK = 2131231616;

			public const int Overlay_Button_UPDATE = 2131231617;

			public const int overlay_button_upsell_altenative = 2131231618;

			public const int overlay_button_upsell_right = 2131231619;

			public const int overlay_container = 2131231620;

			public const int Overlay_Content = 2131231621;

			public const int Overlay_Content_Detail = 2131231622;

			public const int Overlay_Icon = 2131231623;

			public const int Overlay_Stub = 2131231624;

			public const int overlay_stub = 2131231625;

			public const int Overlay_Title = 2131231626;

			public const int OverlayRating_Title = 2131231627;

			public const int OverlayRating_top_image = 2131231628;

			public const int pb_progressBarCharging = 2131231629;

			public const int play_icon_termsnconditions = 2131231630;

			public const int PlayButtonContainer = 2131231631;

			public const int Previous = 2131231632;

			public const int Progress_Bar = 2131231633;

			public const int progress_loader = 2131231634;

			public const int progress_wheel = 2131231635;

			public const int progressbar_loading = 2131231636;

			public const int readyButton = 2131231637;

			public const int RefreshLayout = 2131231638;

			public const int registerEmail = 2131231639;

			public const int registerNewAccount = 2131231640;

			public const int registerNextButton = 2131231641;

			public const int registerSkip = 2131231642;

			public const int relativeLayout_TabsBar = 2131231643;

			public const int RelativeLayout_Topbar = 2131231644;

			public const int Report_Problem_EditText_Email = 2131231645;

			public const int Report_Problem_EditText_FirstName = 2131231646;

			public const int Report_Problem_EditText_PhoneNumber = 2131231647;

			public const int Report_Problem_EditText_Place = 2131231648;

			public const int Report_Problem_EditText_Problem = 2131231649;

			public const int Report_Problem_EditText_Surname = 2131231650;

			public const int Report_Problem_EditText_Theater = 2131231651;

			public const int Report_Problem_TextView_Send = 2131231652;

			public const int right_button_imageview = 2131231653;

			public const int rlBackground = 2131231654;

			public const int rlImageContainer = 2131231655;

			public const int rowTextView = 2131231656;

			public const int scanning_icon = 2131231657;

			public const int ScoreContainer = 2131231658;

			public const int scrollProfile = 2131231659;

			public const int ScrollView = 2131231660;

			public const int Scrollview = 2131231661;

			public const int searchbar_emptycontent = 2131231662;

			public const int searchbar_emptyholder = 2131231663;

			public const int searchbar_emptytitle = 2131231664;

			public const int searchBarButton = 2131231665;

			public const int Seperator = 2131231666;

			public const int seperator_aboveBarcode = 2131231667;

			public const int seperator_firstBarcode = 2131231668;

			public const int settings_item_cell_clicklistener = 2131231669;

			public const int settings_item_cell_title = 2131231670;

			public const int settings_item_cell_toggle = 2131231671;

			public const int settings_item_cell_value = 2131231672;

			public const int settings_item_text_cell_value = 2131231673;

			public const int SettingsContainer = 2131231674;

			public const int SplashScreen_AnimationContainer = 2131231675;

			public const int SplashScreen_BlurredBackground = 2131231676;

			public const int SplashScreen_PelmetoIcon = 2131231677;

			public const int SplashScreen_ScreenshotView = 2131231678;

			public const int subTitle_txt = 2131231679;

			public const int swiperefresh = 2131231680;

			public const int SwipeRefreshLayoutbase_List = 2131231681;

			public const int tab_navigation = 2131231682;

			public const int Tabbar_TabContainer = 2131231683;

			public const int Tabbar_TabImage = 2131231684;

			public const int Tabbar_TabText = 2131231685;

			public const int Tabbar_Tag = 2131231686;

			public const int tabbarv2 = 2131231687;

			public const int TagCount = 2131231688;

			public const int TagLock = 2131231689;

			public const int textCalendarFilterDropDownArrow = 2131231690;

			public const int textview_alreadyRegistered_login = 2131231691;

			public const int textview_goToLogin_login = 2131231692;

			public const int textview_goToRegister_login = 2131231693;

			public const int textview_internetbar_text = 2131231694;

			public const int TheaterRow_Information_HallNumber = 2131231695;

			public const int TheaterRow_Information_Images = 2131231696;

			public const int TheaterRow_Information_Places = 2131231697;

			public const int TheaterRow_Information_Screensizes = 2131231698;

			public const int TheaterRow_Information_UtilityPlaces = 2131231699;

			public const int theaterSelectionContainer = 2131231700;

			public const int theatreSelectorIcon = 2131231701;

			public const int ticket_container = 2131231702;

			public const int TicketCinemaContainer = 2131231703;

			public const int ticketdetail_top_tv = 2131231704;

			public const int tickets_container = 2131231705;

			public const int Tickets_Content_Layout = 2131231706;

			public const int tickets_room_number = 2131231707;

			public const int tickets_room_room = 2131231708;

			public const int Tickets_TitleBar = 2131231709;

			public const int tickets_view = 2131231710;

			public const int TicketsContainer = 2131231711;

			public const int title_Container = 2131231712;

			public const int title_login = 2131231713;

			public const int title_text = 2131231714;

			public const int title_txt = 2131231715;

			public const int TitleBar = 2131231716;

			public const int titlebar_instance = 2131231717;

			public const int titlebar_instance_title = 2131231718;

			public const int titlebar_text = 2131231719;

			public const int TitleBar_Title = 2131231720;

			public const int TitleBarLoader = 2131231721;

			public const int titlebarLoader = 2131231722;

			public const int titles_image = 2131231723;

			public const int toolbar_no_back = 2131231724;

			public const int Topbar_icon = 2131231725;

			public const int TopBar_Title = 2131231726;

			public const int Topbar_Title = 2131231727;

			public const int Topbar_UserName = 2131231728;

			public const int topbartext = 2131231729;

			public const int TopTitle = 2131231730;

			public const int Tutorial_Overlay_Stub = 2131231731;

			public const int tutorialDescriptionText = 2131231732;

			public const int tutorialIconText = 2131231733;

			public const int tutorialLayout = 2131231734;

			public const int tutorialOverlayContainer = 2131231735;

			public const int tutorialScrollView = 2131231736;

			public const int tutorialTitleText = 2131231737;

			public const int TV_MOVIEDETAIL_PLAY = 2131231738;

			public const int tv_overlay_close = 2131231739;

			public const int tv_overlay_image_cancel = 2131231740;

			public const int tv_overlay_image_content = 2131231741;

			public const int tv_overlay_image_icon = 2131231742;

			public const int tv_overlay_image_movietitle = 2131231743;

			public const int tv_overlay_image_notagain = 2131231744;

			public const int tv_overlay_image_ok = 2131231745;

			public const int tv_overlay_image_title = 2131231746;

			public const int txt_floatingmessage = 2131231747;

			public const int txt_name = 2131231748;

			public const int txt_name_origin = 2131231749;

			public const int txtBarcode = 2131231750;

			public const int txtCardTitle = 2131231751;

			public const int txtMyMitemexSubTitle = 2131231752;

			public const int txtMyMitemexTitle = 2131231753;

			public const int txtNoBarcodeYet = 2131231754;

			public const int txtPlaceHolder = 2131231755;

			public const int upsell_overlay_image = 2131231756;

			public const int upsell_progressbar = 2131231757;

			public const int upsell_recyclerview = 2131231758;

			public const int upsell_textview_container = 2131231759;

			public const int URL = 2131231760;

			public const int vDialogContainer = 2131231761;

			public const int View_Actors = 2131231762;

			public const int View_AdditionalInfo = 2131231763;

			public const int view_Bar_NoInternetBar = 2131231764;

			public const int View_BottomBar = 2131231765;

			public const int View_Directors = 2131231766;

			public const int view_moviedetail_movieposter = 2131231767;

			public const int View_Overlay_InApp = 2131231768;

			public const int View_Overlay_Login_LoginContainer = 2131231769;

			public const int View_Overlay_OpenX_BackgroundImage = 2131231770;

			public const int View_Overlay_OpenX_DidyouknowContainer = 2131231771;

			public const int View_Overlay_OpenX_OpenXContainer = 2131231772;

			public const int View_Overlay_Rating_starContainer = 2131231773;

			public const int view_pager = 2131231774;

			public const int View_Reviews = 2131231775;

			public const int view_SearchBar = 2131231776;

			public const int view_SearchBar_Button = 2131231777;

			public const int View_SearchBar_Cancel_Button = 2131231778;

			public const int View_SearchBar_Cancel_Icon = 2131231779;

			public const int View_SearchBar_EditText = 2131231780;

			public const int View_Seperator = 2131231781;

			public const int view_seperator_movie = 2131231782;

			public const int View_Shortcontent = 2131231783;

			public const int view_Tabbar_item_1 = 2131231784;

			public const int view_Tabbar_item_2 = 2131231785;

			public const int view_Tabbar_item_3 = 2131231786;

			public const int view_Tabbar_item_4 = 2131231787;

			public const int view_Tabbar_item_5 = 2131231788;

			public const int view_theater_detail_hall_container = 2131231789;

			public const int view_theater_detail_hall_list = 2131231790;

			public const int view_theater_detail_hall_title = 2131231791;

			public const int view_theater_detail_location_container = 2131231792;

			public const int view_theater_detail_location_directions = 2131231793;

			public const int view_theater_detail_location_map_container = 2131231794;

			public const int view_theater_detail_location_title = 2131231795;

			public const int View_Tickets = 2131231796;

			public const int view_TitleBar = 2131231797;

			public const int view_Toolbar_CustomToolbar = 2131231798;

			public const int view_tutorial_overlay = 2131231799;

			public const int viewLogin_forgotPassword = 2131231800;

			public const int viewLogin_register = 2131231801;

			public const int viewLogin_title = 2131231802;

			public const int ViewMessageRecruitmentListView = 2131231803;

			public const int viewpager = 2131231804;

			public const int Webview = 2131231805;
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public partial class Integer {

			public const int abc_config_activityDefaultDur = 2131296256;

			public const int abc_config_activityShortDur = 2131296257;

			public const int app_bar_elevation_anim_duration = 2131296258;

			public const int bottom_sheet_slide_duration = 2131296259;

			public const int cancel_button_image_alpha = 2131296260;

			public const int config_tooltipAnimTime = 2131296261;

			public const int default_circle_indicator_orientation = 2131296262;

			public const int default_title_indicator_footer_indicator_style = 2131296263;

			public const int design_snackbar_text_max_lines = 2131296264;

			public const int design_tab_indicator_anim_duration_ms = 2131296265;

			public const int font_title_large = 2131296266;

			public const int font_title_medium = 2131296267;

			public const int font_title_small = 2131296268;

			public const int font_title_special_icon = 2131296269;

			public const int google_play_services_version = 2131296270;

			public const int grid_items_movie = 2131296271;

			public const int grid_items_movie_notToAnimate = 2131296272;

			public const int hide_password_duration = 2131296273;

			public const int mtrl_btn_anim_delay_ms = 2131296274;

			public const int mtrl_btn_anim_duration_ms = 2131296275;

			public const int mtrl_chip_anim_duration = 2131296276;

			public const int mtrl_tab_indicator_anim_duration_ms = 2131296277;

			public const int overlay_icon_weight = 2131296278;

			public const int overlay_image_weight = 2131296279;

			public const int screenSize = 2131296280;

			public const int screen_weight = 2131296281;

			public const int show_password_duration = 2131296282;

			public const int status_bar_notification_info_maxnum = 2131296283;

			public const int big_desc_text_size = 2131296284;

			public const int items_not_animate = 2131296285;

			public const int medium_desc_text_size = 2131296286;

			public const int movieColumnNumber = 2131296287;

			public const int normal_desc_text_size = 2131296288;

			public const int numberOfColumns = 2131296289;

			public const int ticket_titles_icon_size = 2131296290;
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
		}

		public partial class Interpolator {

			public const int mtrl_fast_out_linear_in = 2131361792;

			public const int mtrl_fast_out_slow_in = 2131361793;

			public const int mtrl_linear = 2131361794;

			public const int mtrl_linear_out_slow_in = 2131361795;
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Interpolator()
			{
			}
		}
	}
}
#pragma warning restore 1591
