#pragma warning disable 1591

namespace Mitemex.Droid {
	
	
	/// <summary>
	///  Automatically generated class. Do not edit.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.2.4.160")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f010000
			public const int abc_fade_in = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int abc_fade_out = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int abc_slide_in_bottom = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int animation_alpha_fadein = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int animation_alpha_fadeout = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int animation_page_star_pulse = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int rv_ripple_effectbackground = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int rv_zoom = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int Scale_Down = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int Scale_Up = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int shakeError = 2130771978;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f030004
			public const int actionBarSize = 2130903044;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Boolean {
			
			// aapt resource value: 0x7f040000
			public const int isTablet = 2130968576;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f050000
			public const int background_grey = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int bgLightGray = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int GreyTextTransparent = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int rippelColor = 2131034115;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f060000
			public const int BottomBarHeight = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int cardview_habit_image_size = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int custom1 = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int little_image_height = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int little_image_width = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int LogoImageView = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int margin_top_overlay_small = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int movieDetail_reviews_image_height = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int movieDetail_reviews_image_width = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int OpenbarcodeTitleHeight = 2131099657;
			
			// aapt resource value: 0x7f06000a
			public const int parallax_height = 2131099658;
			
			// aapt resource value: 0x7f06000b
			public const int posterMargin = 2131099659;
			
			// aapt resource value: 0x7f06000c
			public const int recyclerview_item_event_ticket_image_height = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int recyclerview_item_event_ticket_image_width = 2131099661;
			
			// aapt resource value: 0x7f06000e
			public const int recyclerview_item_the_cinemas_height = 2131099662;
			
			// aapt resource value: 0x7f06000f
			public const int shortContentTextSize = 2131099663;
			
			// aapt resource value: 0x7f060010
			public const int ticket_card_barcode_height = 2131099664;
			
			// aapt resource value: 0x7f060011
			public const int titlebar_height = 2131099665;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f070000
			public const int animation_loader = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int bg_gold = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int bg_gold_ripple = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int bg_selection_button = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int bg_selection_button_selected = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int card_list_item_decorator = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int divider_list = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int icon_avatar_inverted = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int icon_CS_Wheelchair = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int icon_mymitemex_profileimage = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int movieDetail_tickets_time_default = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int movieDetail_tickets_time_select = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public const int new_register_view_error = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int OVERLAY_ButtonBackground_ContactPermision = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int resource_list_divider = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int score_imdb_thin = 2131165199;
			
			// aapt resource value: 0x7f070010
			public const int score_mitemex_thin = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int shapewithborder_white = 2131165201;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7f120000
			public const int ic_mitemex = 2131886080;
			
			// aapt resource value: 0x7f120001
			public const int imdb = 2131886081;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
	}
}
#pragma warning restore 1591
