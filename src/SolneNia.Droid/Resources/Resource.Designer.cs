#pragma warning disable 1591

namespace SolneNia.Droid {
	
	
	/// <summary>
	///  Wrapper class for all resources defined in this project. This can be used to access
	///                     resources in both this project and any referenced Android library projects. This
	///                     class will be internal if it is unused, otherwise it will be public. To keep your
	///                     code forwards compatible you should access resources defined here using this class
	///                     (e.g. Resource.Layout.Main) rather than through the Android.Resource class.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::BugSense.Xamarin.Resource.String.ApplicationName = global::SolneNia.Droid.Resource.String.ApplicationName;
			global::BugSense.Xamarin.Resource.String.Hello = global::SolneNia.Droid.Resource.String.Hello;
			global::ByteSmith.WindowsAzure.Messaging.Resource.String.library_name = global::SolneNia.Droid.Resource.String.library_name;
			global::Gcm.Client.Resource.String.library_name = global::SolneNia.Droid.Resource.String.library_name;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Animation {
			
			// aapt resource value: 0x7f040000
			public const int dotanimation = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int NoAnimation = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int SplashRotate = 2130968578;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Attribute {
			
			// aapt resource value: 0x7f01000c
			public const int confirm_logout = 2130771980;
			
			// aapt resource value: 0x7f010012
			public const int customFont = 2130771986;
			
			// aapt resource value: 0x7f010006
			public const int done_button_background = 2130771974;
			
			// aapt resource value: 0x7f010004
			public const int done_button_text = 2130771972;
			
			// aapt resource value: 0x7f010001
			public const int extra_fields = 2130771969;
			
			// aapt resource value: 0x7f01000d
			public const int fetch_user_info = 2130771981;
			
			// aapt resource value: 0x7f010011
			public const int is_cropped = 2130771985;
			
			// aapt resource value: 0x7f01000e
			public const int login_text = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int logout_text = 2130771983;
			
			// aapt resource value: 0x7f010007
			public const int multi_select = 2130771975;
			
			// aapt resource value: 0x7f010010
			public const int preset_size = 2130771984;
			
			// aapt resource value: 0x7f010008
			public const int radius_in_meters = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int results_limit = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int search_text = 2130771978;
			
			// aapt resource value: 0x7f010000
			public const int show_pictures = 2130771968;
			
			// aapt resource value: 0x7f01000b
			public const int show_search_box = 2130771979;
			
			// aapt resource value: 0x7f010002
			public const int show_title_bar = 2130771970;
			
			// aapt resource value: 0x7f010005
			public const int title_bar_background = 2130771973;
			
			// aapt resource value: 0x7f010003
			public const int title_text = 2130771971;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Color {
			
			// aapt resource value: 0x7f080002
			public const int com_facebook_blue = 2131230722;
			
			// aapt resource value: 0x7f080006
			public const int com_facebook_loginview_text_color = 2131230726;
			
			// aapt resource value: 0x7f080000
			public const int com_facebook_picker_search_bar_background = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int com_facebook_picker_search_bar_text = 2131230721;
			
			// aapt resource value: 0x7f080004
			public const int com_facebook_usersettingsfragment_connected_shadow_color = 2131230724;
			
			// aapt resource value: 0x7f080003
			public const int com_facebook_usersettingsfragment_connected_text_color = 2131230723;
			
			// aapt resource value: 0x7f080005
			public const int com_facebook_usersettingsfragment_not_connected_text_color = 2131230725;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Dimension {
			
			// aapt resource value: 0x7f070008
			public const int com_facebook_loginview_compound_drawable_padding = 2131165192;
			
			// aapt resource value: 0x7f070007
			public const int com_facebook_loginview_padding_bottom = 2131165191;
			
			// aapt resource value: 0x7f070004
			public const int com_facebook_loginview_padding_left = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int com_facebook_loginview_padding_right = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int com_facebook_loginview_padding_top = 2131165190;
			
			// aapt resource value: 0x7f070009
			public const int com_facebook_loginview_text_size = 2131165193;
			
			// aapt resource value: 0x7f070001
			public const int com_facebook_picker_divider_width = 2131165185;
			
			// aapt resource value: 0x7f070000
			public const int com_facebook_picker_place_image_size = 2131165184;
			
			// aapt resource value: 0x7f07000c
			public const int com_facebook_profilepictureview_preset_size_large = 2131165196;
			
			// aapt resource value: 0x7f07000b
			public const int com_facebook_profilepictureview_preset_size_normal = 2131165195;
			
			// aapt resource value: 0x7f07000a
			public const int com_facebook_profilepictureview_preset_size_small = 2131165194;
			
			// aapt resource value: 0x7f07000d
			public const int com_facebook_tooltip_horizontal_padding = 2131165197;
			
			// aapt resource value: 0x7f070003
			public const int com_facebook_usersettingsfragment_profile_picture_height = 2131165187;
			
			// aapt resource value: 0x7f070002
			public const int com_facebook_usersettingsfragment_profile_picture_width = 2131165186;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int arrow = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int baselocation = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int bgsmall = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int bigimagemasking = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int bigimagemaskingwhite = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int blueCircle = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int border = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int bottomborder = 2130837511;
			
			// aapt resource value: 0x7f020083
			public const int call = 2130837635;
			
			// aapt resource value: 0x7f020008
			public const int callout = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int circle = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int circleBackground = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int circleBackgroundGray = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int com_facebook_button_blue = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int com_facebook_button_blue_focused = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int com_facebook_button_blue_normal = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int com_facebook_button_blue_pressed = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int com_facebook_button_check = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int com_facebook_button_check_off = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int com_facebook_button_check_on = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int com_facebook_button_grey_focused = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int com_facebook_button_grey_normal = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int com_facebook_button_grey_pressed = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int com_facebook_close = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int com_facebook_inverse_icon = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int com_facebook_list_divider = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int com_facebook_list_section_header_background = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int com_facebook_loginbutton_silver = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int com_facebook_logo = 2130837531;
			
			// aapt resource value: 0x7f020082
			public const int com_facebook_picker_default_separator_color = 2130837634;
			
			// aapt resource value: 0x7f02001c
			public const int com_facebook_picker_item_background = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int com_facebook_picker_list_focused = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int com_facebook_picker_list_longpressed = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int com_facebook_picker_list_pressed = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int com_facebook_picker_list_selector = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int com_facebook_picker_list_selector_background_transition = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int com_facebook_picker_list_selector_disabled = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int com_facebook_picker_magnifier = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int com_facebook_picker_top_button = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int com_facebook_place_default_icon = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int com_facebook_profile_default_icon = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int com_facebook_profile_picture_blank_portrait = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int com_facebook_profile_picture_blank_square = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int com_facebook_tooltip_black_background = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int com_facebook_tooltip_black_bottomnub = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int com_facebook_tooltip_black_topnub = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int com_facebook_tooltip_black_xout = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int com_facebook_tooltip_blue_background = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int com_facebook_tooltip_blue_bottomnub = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int com_facebook_tooltip_blue_topnub = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int com_facebook_tooltip_blue_xout = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int com_facebook_top_background = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int com_facebook_top_button = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int com_facebook_usersettingsfragment_background_gradient = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int default_blue = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int dotted = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int edit_blue = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int edit_green = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int f1 = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int facebook_icon = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int Gmail_Icon = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int Hour_Glass_blue = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int Hourglass_green = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int hzseparator = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int hzseparatorblue = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int ic_action_add_group = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int ic_action_answer = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int ic_action_faves_selected = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int ic_action_good = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int ic_action_help = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int ic_action_important = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int ic_action_important_orange = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int ic_action_info = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int ic_action_labels = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int ic_action_maps_selected = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int ic_action_new_selected = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int ic_action_person = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int ic_action_read = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int ic_action_refresh = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int ic_drawer_dark = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int ic_drawer_light = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int Icon = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int icon_application = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int icon_splash = 2130837585;
			
			// aapt resource value: 0x7f020084
			public const int image_spinner = 2130837636;
			
			// aapt resource value: 0x7f020052
			public const int imagemasking_black = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int imagemaskring = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int imagemaskringwhite = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int inorange = 2130837589;
			
			// aapt resource value: 0x7f020085
			public const int Intro1 = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int Intro2 = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int Intro3 = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int Intro4 = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int Intro5 = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int Intro6 = 2130837642;
			
			// aapt resource value: 0x7f020056
			public const int intro_0 = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int intro_1 = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int intro_2 = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int intro_3 = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int intro_4 = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int intro_new = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int list_divider = 2130837596;
			
			// aapt resource value: 0x7f02008b
			public const int load = 2130837643;
			
			// aapt resource value: 0x7f02005d
			public const int Mail = 2130837597;
			
			// aapt resource value: 0x7f02008c
			public const int mail_read = 2130837644;
			
			// aapt resource value: 0x7f02005e
			public const int message = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int message_notify = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int newanswer = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int newItem = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int newquery = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int newquerybigblue = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int okay_blue = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int okay_green = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int okay_orange = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int Out = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int outorange = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int People = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int plus = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int plus_blue = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int plus_orange = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int quickreply = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int quote = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int red = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int refresh = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int register_button = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int reply = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int reviewed = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int rounded = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int roundshadow = 2130837621;
			
			// aapt resource value: 0x7f02008d
			public const int save = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int saveBtn = 2130837646;
			
			// aapt resource value: 0x7f020076
			public const int saving = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int Search = 2130837623;
			
			// aapt resource value: 0x7f02008f
			public const int send_button = 2130837647;
			
			// aapt resource value: 0x7f020078
			public const int share = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int share_blue = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int share_orange = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int ShareActionProvider = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int shareAll = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int shareEmail = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int shareSMS = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int sms = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int sms_icon = 2130837632;
			
			// aapt resource value: 0x7f020090
			public const int star = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int starred = 2130837649;
			
			// aapt resource value: 0x7f020081
			public const int whatsapp_inc = 2130837633;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Id {
			
			// aapt resource value: 0x7f0600af
			public const int ASLLayout = 2131099823;
			
			// aapt resource value: 0x7f0600e3
			public const int AnswersLabel = 2131099875;
			
			// aapt resource value: 0x7f0600e4
			public const int AppBarTitle = 2131099876;
			
			// aapt resource value: 0x7f0600e5
			public const int AppTitle = 2131099877;
			
			// aapt resource value: 0x7f0600e6
			public const int BtnBack = 2131099878;
			
			// aapt resource value: 0x7f0600b5
			public const int CashablePointsLayout = 2131099829;
			
			// aapt resource value: 0x7f0600e7
			public const int CheckSelectAll = 2131099879;
			
			// aapt resource value: 0x7f0600e8
			public const int ClickAwayButton = 2131099880;
			
			// aapt resource value: 0x7f0600b8
			public const int EditProfileButton = 2131099832;
			
			// aapt resource value: 0x7f0600d6
			public const int EmailLayout = 2131099862;
			
			// aapt resource value: 0x7f0600e9
			public const int EmailSharingLayout = 2131099881;
			
			// aapt resource value: 0x7f0600ea
			public const int FeedbackButton = 2131099882;
			
			// aapt resource value: 0x7f0600eb
			public const int Handle = 2131099883;
			
			// aapt resource value: 0x7f06001b
			public const int HeaderContainerBottom = 2131099675;
			
			// aapt resource value: 0x7f0600bc
			public const int Image = 2131099836;
			
			// aapt resource value: 0x7f0600ec
			public const int ListViewEmailContacts = 2131099884;
			
			// aapt resource value: 0x7f06008e
			public const int LocationContainer = 2131099790;
			
			// aapt resource value: 0x7f0600ed
			public const int NewAnswerContentProperty = 2131099885;
			
			// aapt resource value: 0x7f0600ee
			public const int NewAnswerCountProperty = 2131099886;
			
			// aapt resource value: 0x7f0600ef
			public const int NewAnswerQuestionProperty = 2131099887;
			
			// aapt resource value: 0x7f0600f0
			public const int NewAnswerUserNameProperty = 2131099888;
			
			// aapt resource value: 0x7f0600f1
			public const int NoAnswerData = 2131099889;
			
			// aapt resource value: 0x7f0600f2
			public const int NoAnswerText = 2131099890;
			
			// aapt resource value: 0x7f0600f3
			public const int PointsLabel = 2131099891;
			
			// aapt resource value: 0x7f0600f4
			public const int PointsMessageLabel = 2131099892;
			
			// aapt resource value: 0x7f0600f5
			public const int ProgressLoadAnswer = 2131099893;
			
			// aapt resource value: 0x7f0600f6
			public const int QueriesLabel = 2131099894;
			
			// aapt resource value: 0x7f0600f7
			public const int ReviewTimeProperty = 2131099895;
			
			// aapt resource value: 0x7f0600f8
			public const int ReviewUserImageProperty = 2131099896;
			
			// aapt resource value: 0x7f0600f9
			public const int ScrollView1 = 2131099897;
			
			// aapt resource value: 0x7f0600fa
			public const int ShareBtn = 2131099898;
			
			// aapt resource value: 0x7f0600fb
			public const int SharingMainLayout = 2131099899;
			
			// aapt resource value: 0x7f0600fc
			public const int SmsSharingLayout = 2131099900;
			
			// aapt resource value: 0x7f0600fd
			public const int SplashImageView = 2131099901;
			
			// aapt resource value: 0x7f060011
			public const int TextContent = 2131099665;
			
			// aapt resource value: 0x7f060028
			public const int TextEmptyContent = 2131099688;
			
			// aapt resource value: 0x7f0600bf
			public const int TextNumberOfAnswers = 2131099839;
			
			// aapt resource value: 0x7f0600b1
			public const int TextSeparator = 2131099825;
			
			// aapt resource value: 0x7f06001d
			public const int TextSubContent1 = 2131099677;
			
			// aapt resource value: 0x7f06001f
			public const int TextSubContent2 = 2131099679;
			
			// aapt resource value: 0x7f0600fe
			public const int TextViewNoDeals = 2131099902;
			
			// aapt resource value: 0x7f0600ff
			public const int TwitterShareBtn = 2131099903;
			
			// aapt resource value: 0x7f060025
			public const int UserImage = 2131099685;
			
			// aapt resource value: 0x7f060100
			public const int WelcomeMessageLabel = 2131099904;
			
			// aapt resource value: 0x7f0600d3
			public const int WhatsAppLayout = 2131099859;
			
			// aapt resource value: 0x7f060101
			public const int WhatsAppsSharingLayout = 2131099905;
			
			// aapt resource value: 0x7f060102
			public const int add_answer_button = 2131099906;
			
			// aapt resource value: 0x7f060103
			public const int answerComments = 2131099907;
			
			// aapt resource value: 0x7f060104
			public const int answerComments2 = 2131099908;
			
			// aapt resource value: 0x7f060105
			public const int answerComments3 = 2131099909;
			
			// aapt resource value: 0x7f060106
			public const int answerRelevantButton = 2131099910;
			
			// aapt resource value: 0x7f060026
			public const int askedBy = 2131099686;
			
			// aapt resource value: 0x7f060012
			public const int btnNewQuery = 2131099666;
			
			// aapt resource value: 0x7f060050
			public const int btnSearch = 2131099728;
			
			// aapt resource value: 0x7f0600ab
			public const int btnSend = 2131099819;
			
			// aapt resource value: 0x7f060107
			public const int btnSendNewQuery = 2131099911;
			
			// aapt resource value: 0x7f06000e
			public const int btnShowInstructions = 2131099662;
			
			// aapt resource value: 0x7f060072
			public const int btnStartApp = 2131099762;
			
			// aapt resource value: 0x7f060108
			public const int btn_takeToTour = 2131099912;
			
			// aapt resource value: 0x7f0600e1
			public const int busydottes = 2131099873;
			
			// aapt resource value: 0x7f060054
			public const int buttonEmailOnly = 2131099732;
			
			// aapt resource value: 0x7f060056
			public const int buttonInviteAll = 2131099734;
			
			// aapt resource value: 0x7f06002a
			public const int buttonMyAnswer = 2131099690;
			
			// aapt resource value: 0x7f0600d1
			public const int buttonOkay = 2131099857;
			
			// aapt resource value: 0x7f060109
			public const int buttonReplytoQuery = 2131099913;
			
			// aapt resource value: 0x7f060055
			public const int buttonSMSOnly = 2131099733;
			
			// aapt resource value: 0x7f06010a
			public const int buttonSave = 2131099914;
			
			// aapt resource value: 0x7f060052
			public const int buttonSend = 2131099730;
			
			// aapt resource value: 0x7f060024
			public const int buttonShareFeedback = 2131099684;
			
			// aapt resource value: 0x7f0600d0
			public const int buttonSubmit = 2131099856;
			
			// aapt resource value: 0x7f06008c
			public const int buttonSubmitAnswer = 2131099788;
			
			// aapt resource value: 0x7f060098
			public const int buttonSubmitQuery = 2131099800;
			
			// aapt resource value: 0x7f06010b
			public const int callout = 2131099915;
			
			// aapt resource value: 0x7f0600bd
			public const int calloutContent = 2131099837;
			
			// aapt resource value: 0x7f06010c
			public const int ccBack = 2131099916;
			
			// aapt resource value: 0x7f06010d
			public const int chatImage = 2131099917;
			
			// aapt resource value: 0x7f06010e
			public const int chatText = 2131099918;
			
			// aapt resource value: 0x7f06010f
			public const int chatTime = 2131099919;
			
			// aapt resource value: 0x7f060058
			public const int checkContactSelect = 2131099736;
			
			// aapt resource value: 0x7f06004e
			public const int checkSelectAll = 2131099726;
			
			// aapt resource value: 0x7f060073
			public const int chkHideInstructions = 2131099763;
			
			// aapt resource value: 0x7f060097
			public const int chkShareQueryOnFB = 2131099799;
			
			// aapt resource value: 0x7f060044
			public const int com_facebook_body_frame = 2131099716;
			
			// aapt resource value: 0x7f060046
			public const int com_facebook_button_xout = 2131099718;
			
			// aapt resource value: 0x7f060034
			public const int com_facebook_login_activity_progress_bar = 2131099700;
			
			// aapt resource value: 0x7f060033
			public const int com_facebook_picker_activity_circle = 2131099699;
			
			// aapt resource value: 0x7f060036
			public const int com_facebook_picker_checkbox = 2131099702;
			
			// aapt resource value: 0x7f06003a
			public const int com_facebook_picker_checkbox_stub = 2131099706;
			
			// aapt resource value: 0x7f06003e
			public const int com_facebook_picker_divider = 2131099710;
			
			// aapt resource value: 0x7f06003d
			public const int com_facebook_picker_done_button = 2131099709;
			
			// aapt resource value: 0x7f060037
			public const int com_facebook_picker_image = 2131099703;
			
			// aapt resource value: 0x7f06003b
			public const int com_facebook_picker_list_section_header = 2131099707;
			
			// aapt resource value: 0x7f060032
			public const int com_facebook_picker_list_view = 2131099698;
			
			// aapt resource value: 0x7f060038
			public const int com_facebook_picker_profile_pic_stub = 2131099704;
			
			// aapt resource value: 0x7f060035
			public const int com_facebook_picker_row_activity_circle = 2131099701;
			
			// aapt resource value: 0x7f060043
			public const int com_facebook_picker_search_text = 2131099715;
			
			// aapt resource value: 0x7f060039
			public const int com_facebook_picker_title = 2131099705;
			
			// aapt resource value: 0x7f060040
			public const int com_facebook_picker_title_bar = 2131099712;
			
			// aapt resource value: 0x7f06003f
			public const int com_facebook_picker_title_bar_stub = 2131099711;
			
			// aapt resource value: 0x7f06003c
			public const int com_facebook_picker_top_bar = 2131099708;
			
			// aapt resource value: 0x7f060042
			public const int com_facebook_search_bar_view = 2131099714;
			
			// aapt resource value: 0x7f060048
			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131099720;
			
			// aapt resource value: 0x7f060047
			public const int com_facebook_tooltip_bubble_view_text_body = 2131099719;
			
			// aapt resource value: 0x7f060045
			public const int com_facebook_tooltip_bubble_view_top_pointer = 2131099717;
			
			// aapt resource value: 0x7f06004b
			public const int com_facebook_usersettingsfragment_login_button = 2131099723;
			
			// aapt resource value: 0x7f060049
			public const int com_facebook_usersettingsfragment_logo_image = 2131099721;
			
			// aapt resource value: 0x7f06004a
			public const int com_facebook_usersettingsfragment_profile_name = 2131099722;
			
			// aapt resource value: 0x7f0600c1
			public const int commandLine = 2131099841;
			
			// aapt resource value: 0x7f060110
			public const int containerAnswer = 2131099920;
			
			// aapt resource value: 0x7f060111
			public const int containerLstAswer = 2131099921;
			
			// aapt resource value: 0x7f060079
			public const int content = 2131099769;
			
			// aapt resource value: 0x7f06006d
			public const int content_frame = 2131099757;
			
			// aapt resource value: 0x7f060027
			public const int createdAt = 2131099687;
			
			// aapt resource value: 0x7f060112
			public const int customTypeImage = 2131099922;
			
			// aapt resource value: 0x7f060018
			public const int datacontainer = 2131099672;
			
			// aapt resource value: 0x7f06009b
			public const int datacontainersub = 2131099803;
			
			// aapt resource value: 0x7f060069
			public const int dealCouponCode = 2131099753;
			
			// aapt resource value: 0x7f060068
			public const int dealItemButtonUseDeal = 2131099752;
			
			// aapt resource value: 0x7f06005f
			public const int dealItemLogo = 2131099743;
			
			// aapt resource value: 0x7f060063
			public const int dealsItemCost = 2131099747;
			
			// aapt resource value: 0x7f060066
			public const int dealsItemMinPurchase = 2131099750;
			
			// aapt resource value: 0x7f060062
			public const int dealsItemPointsRequired = 2131099746;
			
			// aapt resource value: 0x7f060067
			public const int dealsItemRemark = 2131099751;
			
			// aapt resource value: 0x7f060061
			public const int dealsItemTextDealName = 2131099745;
			
			// aapt resource value: 0x7f060065
			public const int dealsItemTextExpiryDate = 2131099749;
			
			// aapt resource value: 0x7f060064
			public const int dealsItemTextTerms = 2131099748;
			
			// aapt resource value: 0x7f060113
			public const int deals_item_ButtonConfirmDeal = 2131099923;
			
			// aapt resource value: 0x7f060114
			public const int deals_item_Logo = 2131099924;
			
			// aapt resource value: 0x7f060115
			public const int deals_item_MinPurchaseValue = 2131099925;
			
			// aapt resource value: 0x7f060116
			public const int deals_item_PointsRequired = 2131099926;
			
			// aapt resource value: 0x7f060117
			public const int deals_item_tandC = 2131099927;
			
			// aapt resource value: 0x7f060118
			public const int deals_item_textBusinessName = 2131099928;
			
			// aapt resource value: 0x7f060119
			public const int deals_item_textDealName = 2131099929;
			
			// aapt resource value: 0x7f06011a
			public const int deals_item_textDealsDesc = 2131099930;
			
			// aapt resource value: 0x7f06011b
			public const int deals_item_textExpiryDate = 2131099931;
			
			// aapt resource value: 0x7f06011c
			public const int deals_item_textValue = 2131099932;
			
			// aapt resource value: 0x7f060060
			public const int dealsitemTextBusinessName = 2131099744;
			
			// aapt resource value: 0x7f06005d
			public const int dealslevel2Vt = 2131099741;
			
			// aapt resource value: 0x7f06011d
			public const int discussMoreButton = 2131099933;
			
			// aapt resource value: 0x7f06006c
			public const int drawer_layout = 2131099756;
			
			// aapt resource value: 0x7f06011e
			public const int editText1 = 2131099934;
			
			// aapt resource value: 0x7f0600cc
			public const int editTextAge = 2131099852;
			
			// aapt resource value: 0x7f0600c6
			public const int editTextBaseLocation = 2131099846;
			
			// aapt resource value: 0x7f060021
			public const int editTextComments = 2131099681;
			
			// aapt resource value: 0x7f0600cd
			public const int editTextEmail = 2131099853;
			
			// aapt resource value: 0x7f06008a
			public const int editTextNewAnswer = 2131099786;
			
			// aapt resource value: 0x7f060095
			public const int editTextNewQuery = 2131099797;
			
			// aapt resource value: 0x7f060094
			public const int editTextSearchLocation = 2131099796;
			
			// aapt resource value: 0x7f0600c4
			public const int editTextUserName = 2131099844;
			
			// aapt resource value: 0x7f06011f
			public const int edit_text_new_query = 2131099935;
			
			// aapt resource value: 0x7f0600d8
			public const int emailText = 2131099864;
			
			// aapt resource value: 0x7f060120
			public const int faceBookShareCheck = 2131099936;
			
			// aapt resource value: 0x7f0600dd
			public const int fbLoginButton = 2131099869;
			
			// aapt resource value: 0x7f06009d
			public const int fbLoginButtonShare = 2131099805;
			
			// aapt resource value: 0x7f0600dc
			public const int imageView1 = 2131099868;
			
			// aapt resource value: 0x7f060074
			public const int frameLayout1 = 2131099764;
			
			// aapt resource value: 0x7f0600c8
			public const int genderGroup = 2131099848;
			
			// aapt resource value: 0x7f0600d7
			public const int gmailIcon = 2131099863;
			
			// aapt resource value: 0x7f0600d2
			public const int headerText = 2131099858;
			
			// aapt resource value: 0x7f060121
			public const int hoursSincePosted = 2131099937;
			
			// aapt resource value: 0x7f060122
			public const int ib_refresh_empty = 2131099938;
			
			// aapt resource value: 0x7f0600be
			public const int imageCallOut = 2131099838;
			
			// aapt resource value: 0x7f060075
			public const int imageView2 = 2131099765;
			
			// aapt resource value: 0x7f06005b
			public const int imageContactVia = 2131099739;
			
			// aapt resource value: 0x7f060085
			public const int imageDiscussMore = 2131099781;
			
			// aapt resource value: 0x7f06002e
			public const int imageFrame = 2131099694;
			
			// aapt resource value: 0x7f060070
			public const int imageIntro = 2131099760;
			
			// aapt resource value: 0x7f0600ba
			public const int imageMaskRing = 2131099834;
			
			// aapt resource value: 0x7f060083
			public const int imageNew = 2131099779;
			
			// aapt resource value: 0x7f060123
			public const int imagePreview = 2131099939;
			
			// aapt resource value: 0x7f0600ad
			public const int imageProfile = 2131099821;
			
			// aapt resource value: 0x7f06002f
			public const int imageProfilePic = 2131099695;
			
			// aapt resource value: 0x7f060019
			public const int imageQuote = 2131099673;
			
			// aapt resource value: 0x7f060084
			public const int imageRate = 2131099780;
			
			// aapt resource value: 0x7f060124
			public const int imageViewProfilePicture = 2131099940;
			
			// aapt resource value: 0x7f060030
			public const int imagemaskring = 2131099696;
			
			// aapt resource value: 0x7f06009e
			public const int img = 2131099806;
			
			// aapt resource value: 0x7f060125
			public const int imgAll = 2131099941;
			
			// aapt resource value: 0x7f060126
			public const int imgEmail = 2131099942;
			
			// aapt resource value: 0x7f06007a
			public const int imgNewQuery = 2131099770;
			
			// aapt resource value: 0x7f060127
			public const int imgSMS = 2131099943;
			
			// aapt resource value: 0x7f060128
			public const int imgSearch = 2131099944;
			
			// aapt resource value: 0x7f060129
			public const int imgShare = 2131099945;
			
			// aapt resource value: 0x7f06012a
			public const int imgUser = 2131099946;
			
			// aapt resource value: 0x7f06012b
			public const int interactiveScrollView1 = 2131099947;
			
			// aapt resource value: 0x7f06012c
			public const int introImage = 2131099948;
			
			// aapt resource value: 0x7f06012d
			public const int itemDescription = 2131099949;
			
			// aapt resource value: 0x7f06012e
			public const int itemIcon = 2131099950;
			
			// aapt resource value: 0x7f06012f
			public const int itemSubDescription1 = 2131099951;
			
			// aapt resource value: 0x7f060130
			public const int itemSubDescription2 = 2131099952;
			
			// aapt resource value: 0x7f060131
			public const int landingTextView = 2131099953;
			
			// aapt resource value: 0x7f060002
			public const int large = 2131099650;
			
			// aapt resource value: 0x7f0600b4
			public const int lastActive = 2131099828;
			
			// aapt resource value: 0x7f060071
			public const int layoutGetStarted = 2131099761;
			
			// aapt resource value: 0x7f0600aa
			public const int layoutMsg = 2131099818;
			
			// aapt resource value: 0x7f060031
			public const int left = 2131099697;
			
			// aapt resource value: 0x7f060132
			public const int leftValue = 2131099954;
			
			// aapt resource value: 0x7f06006e
			public const int left_drawer = 2131099758;
			
			// aapt resource value: 0x7f06005e
			public const int level3Hz = 2131099742;
			
			// aapt resource value: 0x7f060015
			public const int linearLayout1 = 2131099669;
			
			// aapt resource value: 0x7f060029
			public const int listAnswers = 2131099689;
			
			// aapt resource value: 0x7f060051
			public const int listContacts = 2131099729;
			
			// aapt resource value: 0x7f0600a9
			public const int listPrivateDiscussion = 2131099817;
			
			// aapt resource value: 0x7f060087
			public const int listView1 = 2131099783;
			
			// aapt resource value: 0x7f060133
			public const int listViewAnswers = 2131099955;
			
			// aapt resource value: 0x7f06002c
			public const int listViewDeals = 2131099692;
			
			// aapt resource value: 0x7f060134
			public const int listViewQueries = 2131099956;
			
			// aapt resource value: 0x7f060135
			public const int ll_nothing_to_show = 2131099957;
			
			// aapt resource value: 0x7f060136
			public const int locationFromDB = 2131099958;
			
			// aapt resource value: 0x7f060137
			public const int loginLayout = 2131099959;
			
			// aapt resource value: 0x7f060017
			public const int mainContent = 2131099671;
			
			// aapt resource value: 0x7f06004c
			public const int mainContentSharing = 2131099724;
			
			// aapt resource value: 0x7f06006a
			public const int menuImage = 2131099754;
			
			// aapt resource value: 0x7f0600b9
			public const int menuImageRing = 2131099833;
			
			// aapt resource value: 0x7f06006b
			public const int menuTxt = 2131099755;
			
			// aapt resource value: 0x7f060077
			public const int messageIcon = 2131099767;
			
			// aapt resource value: 0x7f060138
			public const int msgStatus = 2131099960;
			
			// aapt resource value: 0x7f060139
			public const int myRadioGroup = 2131099961;
			
			// aapt resource value: 0x7f06013a
			public const int nearby_answers = 2131099962;
			
			// aapt resource value: 0x7f06013b
			public const int nearby_questions = 2131099963;
			
			// aapt resource value: 0x7f06013c
			public const int nearby_userImage = 2131099964;
			
			// aapt resource value: 0x7f060093
			public const int newQueryLocation = 2131099795;
			
			// aapt resource value: 0x7f06013d
			public const int new_query_button = 2131099965;
			
			// aapt resource value: 0x7f060010
			public const int noDataLayout = 2131099664;
			
			// aapt resource value: 0x7f06013e
			public const int noQueries = 2131099966;
			
			// aapt resource value: 0x7f060001
			public const int normal = 2131099649;
			
			// aapt resource value: 0x7f06007c
			public const int notificationCircleLayout1 = 2131099772;
			
			// aapt resource value: 0x7f060080
			public const int notificationCircleLayout2 = 2131099776;
			
			// aapt resource value: 0x7f06007f
			public const int notificationLayoutNewAnswersShared = 2131099775;
			
			// aapt resource value: 0x7f06007b
			public const int notificationLayoutNewQueriesAsked = 2131099771;
			
			// aapt resource value: 0x7f060076
			public const int notificationMessage = 2131099766;
			
			// aapt resource value: 0x7f060078
			public const int numberOfNotifications = 2131099768;
			
			// aapt resource value: 0x7f06013f
			public const int numberOfReplies = 2131099967;
			
			// aapt resource value: 0x7f060041
			public const int picker_subtitle = 2131099713;
			
			// aapt resource value: 0x7f060140
			public const int profileEditButton = 2131099968;
			
			// aapt resource value: 0x7f060141
			public const int profileLastActive = 2131099969;
			
			// aapt resource value: 0x7f060142
			public const int profilePicture = 2131099970;
			
			// aapt resource value: 0x7f060143
			public const int profpic = 2131099971;
			
			// aapt resource value: 0x7f060144
			public const int queryHeader = 2131099972;
			
			// aapt resource value: 0x7f060145
			public const int queryQuestion = 2131099973;
			
			// aapt resource value: 0x7f060146
			public const int queryTime = 2131099974;
			
			// aapt resource value: 0x7f060147
			public const int query_count = 2131099975;
			
			// aapt resource value: 0x7f060148
			public const int query_location = 2131099976;
			
			// aapt resource value: 0x7f060089
			public const int questionAskedBy = 2131099785;
			
			// aapt resource value: 0x7f060149
			public const int questionCreatorPost = 2131099977;
			
			// aapt resource value: 0x7f0600c9
			public const int radioButton1 = 2131099849;
			
			// aapt resource value: 0x7f0600ca
			public const int radioButton2 = 2131099850;
			
			// aapt resource value: 0x7f060090
			public const int radioCurrent = 2131099792;
			
			// aapt resource value: 0x7f06008f
			public const int radioGroupLocation = 2131099791;
			
			// aapt resource value: 0x7f060091
			public const int radioSearchCity = 2131099793;
			
			// aapt resource value: 0x7f06014a
			public const int rateToolBar = 2131099978;
			
			// aapt resource value: 0x7f060020
			public const int ratingBar1 = 2131099680;
			
			// aapt resource value: 0x7f06007d
			public const int redNotification1 = 2131099773;
			
			// aapt resource value: 0x7f060081
			public const int redNotification2 = 2131099777;
			
			// aapt resource value: 0x7f0600ce
			public const int registrationCode = 2131099854;
			
			// aapt resource value: 0x7f060013
			public const int relativeLayout1 = 2131099667;
			
			// aapt resource value: 0x7f06002d
			public const int rootLevel = 2131099693;
			
			// aapt resource value: 0x7f06014b
			public const int saveBlipForLater = 2131099979;
			
			// aapt resource value: 0x7f060004
			public const int scrollView1 = 2131099652;
			
			// aapt resource value: 0x7f06004d
			public const int searchLayout = 2131099725;
			
			// aapt resource value: 0x7f060092
			public const int searchLocationContainer = 2131099794;
			
			// aapt resource value: 0x7f06005c
			public const int separator = 2131099740;
			
			// aapt resource value: 0x7f06009f
			public const int shareAppButton = 2131099807;
			
			// aapt resource value: 0x7f060053
			public const int sharingPanelInvites = 2131099731;
			
			// aapt resource value: 0x7f0600e2
			public const int shareMenuItem = 2131099874;
			
			// aapt resource value: 0x7f06014c
			public const int singleQuestionUserImage = 2131099980;
			
			// aapt resource value: 0x7f06014d
			public const int skipIntroduction = 2131099981;
			
			// aapt resource value: 0x7f060000
			public const int small = 2131099648;
			
			// aapt resource value: 0x7f0600da
			public const int smsIcon = 2131099866;
			
			// aapt resource value: 0x7f0600d9
			public const int smsLayout = 2131099865;
			
			// aapt resource value: 0x7f0600db
			public const int smsText = 2131099867;
			
			// aapt resource value: 0x7f06014e
			public const int socialloginContainer = 2131099982;
			
			// aapt resource value: 0x7f06014f
			public const int statValue1 = 2131099983;
			
			// aapt resource value: 0x7f060150
			public const int statValue2 = 2131099984;
			
			// aapt resource value: 0x7f060151
			public const int svMainScroll = 2131099985;
			
			// aapt resource value: 0x7f0600b2
			public const int textAge = 2131099826;
			
			// aapt resource value: 0x7f06001a
			public const int textAnswerContent = 2131099674;
			
			// aapt resource value: 0x7f0600b7
			public const int textCashablePoints = 2131099831;
			
			// aapt resource value: 0x7f060152
			public const int textEmail = 2131099986;
			
			// aapt resource value: 0x7f0600b0
			public const int textGender = 2131099824;
			
			// aapt resource value: 0x7f0600b3
			public const int textLocation = 2131099827;
			
			// aapt resource value: 0x7f06008b
			public const int textNewAnswerCount = 2131099787;
			
			// aapt resource value: 0x7f060096
			public const int textNewQueryCount = 2131099798;
			
			// aapt resource value: 0x7f06000a
			public const int textRate = 2131099658;
			
			// aapt resource value: 0x7f060153
			public const int textSms = 2131099987;
			
			// aapt resource value: 0x7f0600a7
			public const int textUserAnswers = 2131099815;
			
			// aapt resource value: 0x7f0600ae
			public const int textUserName = 2131099822;
			
			// aapt resource value: 0x7f0600a4
			public const int textUserQuestion = 2131099812;
			
			// aapt resource value: 0x7f0600a2
			public const int textUserRepo = 2131099810;
			
			// aapt resource value: 0x7f060005
			public const int textView1 = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int textView2 = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int textView3 = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int textView4 = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int textView5 = 2131099657;
			
			// aapt resource value: 0x7f060154
			public const int textView6 = 2131099988;
			
			// aapt resource value: 0x7f06000b
			public const int textView7 = 2131099659;
			
			// aapt resource value: 0x7f06000c
			public const int textView8 = 2131099660;
			
			// aapt resource value: 0x7f06000d
			public const int textView9 = 2131099661;
			
			// aapt resource value: 0x7f060155
			public const int textWhatsApp = 2131099989;
			
			// aapt resource value: 0x7f060156
			public const int ticketContainer = 2131099990;
			
			// aapt resource value: 0x7f060157
			public const int ticketCount = 2131099991;
			
			// aapt resource value: 0x7f060158
			public const int titleTextview = 2131099992;
			
			// aapt resource value: 0x7f060159
			public const int title_bar = 2131099993;
			
			// aapt resource value: 0x7f060057
			public const int top = 2131099735;
			
			// aapt resource value: 0x7f060003
			public const int topHeader = 2131099651;
			
			// aapt resource value: 0x7f0600a5
			public const int totalAnswersLayout = 2131099813;
			
			// aapt resource value: 0x7f0600a3
			public const int totalQuestionsLayout = 2131099811;
			
			// aapt resource value: 0x7f060016
			public const int transparentPlaceholder = 2131099670;
			
			// aapt resource value: 0x7f06015a
			public const int tv_goAnywhere = 2131099994;
			
			// aapt resource value: 0x7f0600cb
			public const int txtAge = 2131099851;
			
			// aapt resource value: 0x7f0600c5
			public const int txtBaseLocation = 2131099845;
			
			// aapt resource value: 0x7f06001c
			public const int txtBy = 2131099676;
			
			// aapt resource value: 0x7f0600b6
			public const int txtCashablePointsLabel = 2131099830;
			
			// aapt resource value: 0x7f06001e
			public const int txtComma = 2131099678;
			
			// aapt resource value: 0x7f060022
			public const int txtComments = 2131099682;
			
			// aapt resource value: 0x7f060059
			public const int txtContactName = 2131099737;
			
			// aapt resource value: 0x7f06005a
			public const int txtContactVia = 2131099738;
			
			// aapt resource value: 0x7f06002b
			public const int txtDealInIndiaOnly = 2131099691;
			
			// aapt resource value: 0x7f0600c2
			public const int txtFacebookImage = 2131099842;
			
			// aapt resource value: 0x7f0600de
			public const int txtFacebookPermissions = 2131099870;
			
			// aapt resource value: 0x7f0600c7
			public const int txtGender = 2131099847;
			
			// aapt resource value: 0x7f06015b
			public const int txtInformation = 2131099995;
			
			// aapt resource value: 0x7f06015c
			public const int txtListHeader = 2131099996;
			
			// aapt resource value: 0x7f060086
			public const int txtLocation = 2131099782;
			
			// aapt resource value: 0x7f06015d
			public const int txtLoginWithoutFb = 2131099997;
			
			// aapt resource value: 0x7f0600ac
			public const int txtMessage = 2131099820;
			
			// aapt resource value: 0x7f060082
			public const int txtNewAnswerSharedNotification = 2131099778;
			
			// aapt resource value: 0x7f06007e
			public const int txtNewQuestionAskedNotification = 2131099774;
			
			// aapt resource value: 0x7f060023
			public const int txtNoCommentInfo = 2131099683;
			
			// aapt resource value: 0x7f06015e
			public const int txtPhone = 2131099998;
			
			// aapt resource value: 0x7f0600bb
			public const int txtPoints = 2131099835;
			
			// aapt resource value: 0x7f0600a8
			public const int txtPrivateChatHeader = 2131099816;
			
			// aapt resource value: 0x7f060088
			public const int txtQuestionContent = 2131099784;
			
			// aapt resource value: 0x7f0600cf
			public const int txtRegistrationCode = 2131099855;
			
			// aapt resource value: 0x7f06004f
			public const int txtSearchContacts = 2131099727;
			
			// aapt resource value: 0x7f0600e0
			public const int txtTerms = 2131099872;
			
			// aapt resource value: 0x7f06015f
			public const int txtTitle = 2131099999;
			
			// aapt resource value: 0x7f0600a6
			public const int txtUserAnswersLabel = 2131099814;
			
			// aapt resource value: 0x7f0600c3
			public const int txtUserName = 2131099843;
			
			// aapt resource value: 0x7f060160
			public const int txtUserNameHeader = 2131100000;
			
			// aapt resource value: 0x7f06009c
			public const int txtUserQuestionLabel = 2131099804;
			
			// aapt resource value: 0x7f0600a1
			public const int txtUserRepoLabel = 2131099809;
			
			// aapt resource value: 0x7f06009a
			public const int txtViewPointsMessage = 2131099802;
			
			// aapt resource value: 0x7f060099
			public const int txtViewPointsUpdatedMessage = 2131099801;
			
			// aapt resource value: 0x7f0600df
			public const int txtWithoutFacebook = 2131099871;
			
			// aapt resource value: 0x7f06008d
			public const int txtlabelLocationIdentifier = 2131099789;
			
			// aapt resource value: 0x7f060161
			public const int unread_notif = 2131100001;
			
			// aapt resource value: 0x7f060014
			public const int userImage = 2131099668;
			
			// aapt resource value: 0x7f0600c0
			public const int userImageView = 2131099840;
			
			// aapt resource value: 0x7f0600a0
			public const int userRepoLayout = 2131099808;
			
			// aapt resource value: 0x7f06000f
			public const int viewPager = 2131099663;
			
			// aapt resource value: 0x7f06006f
			public const int viewPagerIntro = 2131099759;
			
			// aapt resource value: 0x7f060162
			public const int vp_pager = 2131100002;
			
			// aapt resource value: 0x7f0600d5
			public const int whatsApp = 2131099861;
			
			// aapt resource value: 0x7f0600d4
			public const int whatsAppIcon = 2131099860;
			
			// aapt resource value: 0x7f060163
			public const int wrapper111 = 2131100003;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int About = 2130903040;
			
			// aapt resource value: 0x7f030031
			public const int Activity_about = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int Activity_all_questions = 2130903090;
			
			// aapt resource value: 0x7f030001
			public const int AllQuestions = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int AnswerReview = 2130903042;
			
			// aapt resource value: 0x7f030033
			public const int AnswerRow = 2130903091;
			
			// aapt resource value: 0x7f030003
			public const int AnswersForAQuery = 2130903043;
			
			// aapt resource value: 0x7f030034
			public const int AnswersNewAnswerView = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int AnswerToAQuery = 2130903093;
			
			// aapt resource value: 0x7f030004
			public const int AvailableDealsList = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int ChatItemLeft = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int ChatItemRight = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int com_facebook_friendpickerfragment = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int com_facebook_login_activity_layout = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int com_facebook_picker_activity_circle_row = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int com_facebook_picker_checkbox = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int com_facebook_picker_image = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int com_facebook_picker_list_row = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int com_facebook_picker_list_section_header = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int com_facebook_picker_search_box = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int com_facebook_picker_title_bar = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int com_facebook_picker_title_bar_stub = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int com_facebook_placepickerfragment = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int com_facebook_placepickerfragment_list_row = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int com_facebook_search_bar_layout = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int com_facebook_tooltip_bubble = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int com_facebook_usersettingsfragment = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int ConfirmDeal = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int ContactShare = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int ContactShareItem = 2130903064;
			
			// aapt resource value: 0x7f030036
			public const int ContactSharingRow = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int DealEachComponent = 2130903095;
			
			// aapt resource value: 0x7f030019
			public const int DealsListItemTemplate = 2130903065;
			
			// aapt resource value: 0x7f030038
			public const int DiscussionChatLeft = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int DiscussionChatRight = 2130903097;
			
			// aapt resource value: 0x7f03001a
			public const int DrawerListItem = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int DrawerMainPage = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int Introduction = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int IntroductionItem = 2130903069;
			
			// aapt resource value: 0x7f03003a
			public const int IntroductionItemView = 2130903098;
			
			// aapt resource value: 0x7f03001e
			public const int LandingPage = 2130903070;
			
			// aapt resource value: 0x7f03003b
			public const int LayoutAvailableDeals = 2130903099;
			
			// aapt resource value: 0x7f03001f
			public const int ListItemTemplate = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int Main = 2130903072;
			
			// aapt resource value: 0x7f03003c
			public const int MyAnswersListItem = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int MyMessagesView = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int MyQueries = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int MyQueryListLayout = 2130903103;
			
			// aapt resource value: 0x7f030021
			public const int NearByQueries = 2130903073;
			
			// aapt resource value: 0x7f030040
			public const int NearByQuestionsView = 2130903104;
			
			// aapt resource value: 0x7f030022
			public const int NewAnswer = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int NewQuery = 2130903075;
			
			// aapt resource value: 0x7f030041
			public const int NewQueryLayout = 2130903105;
			
			// aapt resource value: 0x7f030024
			public const int PointsUpdated = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int PrivateChat = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int Profile = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int ProfileItemMenu = 2130903079;
			
			// aapt resource value: 0x7f030042
			public const int QueriesUsersAnswer = 2130903106;
			
			// aapt resource value: 0x7f030028
			public const int QuestionListItem = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int Registration = 2130903081;
			
			// aapt resource value: 0x7f030043
			public const int RowMyQueryLayout = 2130903107;
			
			// aapt resource value: 0x7f03002a
			public const int ShareLink = 2130903082;
			
			// aapt resource value: 0x7f030044
			public const int ShareLinkActivity = 2130903108;
			
			// aapt resource value: 0x7f03002b
			public const int Sharing = 2130903083;
			
			// aapt resource value: 0x7f030045
			public const int SharingActivity = 2130903109;
			
			// aapt resource value: 0x7f03002c
			public const int simple_fragment = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int simple_spinner_dropdown_item = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int simple_spinner_item = 2130903086;
			
			// aapt resource value: 0x7f030046
			public const int SocialLogin = 2130903110;
			
			// aapt resource value: 0x7f03002f
			public const int socialsignin = 2130903087;
			
			// aapt resource value: 0x7f030047
			public const int spinner_item_dropdown = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int spinner_item_selected = 2130903112;
			
			// aapt resource value: 0x7f030030
			public const int Splash = 2130903088;
			
			// aapt resource value: 0x7f030049
			public const int StartNewQueryView = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int UserProfile = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int XmlPointsUpdated = 2130903115;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Menu {
			
			// aapt resource value: 0x7f0b0000
			public const int actionmenu = 2131427328;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Raw {
			
			// aapt resource value: 0x7f050000
			public const int explosion = 2131034112;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class String {
			
			// aapt resource value: 0x7f09001c
			public const int ApplicationName = 2131296284;
			
			// aapt resource value: 0x7f09001e
			public const int DrawerClose = 2131296286;
			
			// aapt resource value: 0x7f09001d
			public const int DrawerOpen = 2131296285;
			
			// aapt resource value: 0x7f09001b
			public const int Hello = 2131296283;
			
			// aapt resource value: 0x7f09001f
			public const int app_id = 2131296287;
			
			// aapt resource value: 0x7f09000f
			public const int com_facebook_choose_friends = 2131296271;
			
			// aapt resource value: 0x7f090000
			public const int com_facebook_dialogloginactivity_ok_button = 2131296256;
			
			// aapt resource value: 0x7f090013
			public const int com_facebook_internet_permission_error_message = 2131296275;
			
			// aapt resource value: 0x7f090012
			public const int com_facebook_internet_permission_error_title = 2131296274;
			
			// aapt resource value: 0x7f090011
			public const int com_facebook_loading = 2131296273;
			
			// aapt resource value: 0x7f090006
			public const int com_facebook_loginview_cancel_action = 2131296262;
			
			// aapt resource value: 0x7f090002
			public const int com_facebook_loginview_log_in_button = 2131296258;
			
			// aapt resource value: 0x7f090005
			public const int com_facebook_loginview_log_out_action = 2131296261;
			
			// aapt resource value: 0x7f090001
			public const int com_facebook_loginview_log_out_button = 2131296257;
			
			// aapt resource value: 0x7f090003
			public const int com_facebook_loginview_logged_in_as = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int com_facebook_loginview_logged_in_using_facebook = 2131296260;
			
			// aapt resource value: 0x7f090007
			public const int com_facebook_logo_content_description = 2131296263;
			
			// aapt resource value: 0x7f090010
			public const int com_facebook_nearby = 2131296272;
			
			// aapt resource value: 0x7f09000e
			public const int com_facebook_picker_done_button_text = 2131296270;
			
			// aapt resource value: 0x7f09000c
			public const int com_facebook_placepicker_subtitle_catetory_only_format = 2131296268;
			
			// aapt resource value: 0x7f09000b
			public const int com_facebook_placepicker_subtitle_format = 2131296267;
			
			// aapt resource value: 0x7f09000d
			public const int com_facebook_placepicker_subtitle_were_here_only_format = 2131296269;
			
			// aapt resource value: 0x7f090016
			public const int com_facebook_requesterror_password_changed = 2131296278;
			
			// aapt resource value: 0x7f090018
			public const int com_facebook_requesterror_permissions = 2131296280;
			
			// aapt resource value: 0x7f090017
			public const int com_facebook_requesterror_reconnect = 2131296279;
			
			// aapt resource value: 0x7f090015
			public const int com_facebook_requesterror_relogin = 2131296277;
			
			// aapt resource value: 0x7f090014
			public const int com_facebook_requesterror_web_login = 2131296276;
			
			// aapt resource value: 0x7f090019
			public const int com_facebook_tooltip_default = 2131296281;
			
			// aapt resource value: 0x7f090008
			public const int com_facebook_usersettingsfragment_log_in_button = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int com_facebook_usersettingsfragment_logged_in = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int com_facebook_usersettingsfragment_not_logged_in = 2131296266;
			
			// aapt resource value: 0x7f09001a
			public const int library_name = 2131296282;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Style {
			
			// aapt resource value: 0x7f0a0003
			public const int Theme_Splash = 2131361795;
			
			// aapt resource value: 0x7f0a0000
			public const int com_facebook_loginview_default_style = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int com_facebook_loginview_silver_style = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int tooltip_bubble_text = 2131361794;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Styleable {
			
			// aapt resource value: { 0x7f010012 }
			public static int[] CustomFonts = new int[] {
					2130771986};
			
			// aapt resource value: 0
			public const int CustomFonts_customFont = 0;
			
			// aapt resource value: { 0x7f010007 }
			public static int[] com_facebook_friend_picker_fragment = new int[] {
					2130771975};
			
			// aapt resource value: 0
			public const int com_facebook_friend_picker_fragment_multi_select = 0;
			
			// aapt resource value: { 0x7f01000c,0x7f01000d,0x7f01000e,0x7f01000f }
			public static int[] com_facebook_login_view = new int[] {
					2130771980,
					2130771981,
					2130771982,
					2130771983};
			
			// aapt resource value: 0
			public const int com_facebook_login_view_confirm_logout = 0;
			
			// aapt resource value: 1
			public const int com_facebook_login_view_fetch_user_info = 1;
			
			// aapt resource value: 2
			public const int com_facebook_login_view_login_text = 2;
			
			// aapt resource value: 3
			public const int com_facebook_login_view_logout_text = 3;
			
			// aapt resource value: { 0x7f010000,0x7f010001,0x7f010002,0x7f010003,0x7f010004,0x7f010005,0x7f010006 }
			public static int[] com_facebook_picker_fragment = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974};
			
			// aapt resource value: 6
			public const int com_facebook_picker_fragment_done_button_background = 6;
			
			// aapt resource value: 4
			public const int com_facebook_picker_fragment_done_button_text = 4;
			
			// aapt resource value: 1
			public const int com_facebook_picker_fragment_extra_fields = 1;
			
			// aapt resource value: 0
			public const int com_facebook_picker_fragment_show_pictures = 0;
			
			// aapt resource value: 2
			public const int com_facebook_picker_fragment_show_title_bar = 2;
			
			// aapt resource value: 5
			public const int com_facebook_picker_fragment_title_bar_background = 5;
			
			// aapt resource value: 3
			public const int com_facebook_picker_fragment_title_text = 3;
			
			// aapt resource value: { 0x7f010008,0x7f010009,0x7f01000a,0x7f01000b }
			public static int[] com_facebook_place_picker_fragment = new int[] {
					2130771976,
					2130771977,
					2130771978,
					2130771979};
			
			// aapt resource value: 0
			public const int com_facebook_place_picker_fragment_radius_in_meters = 0;
			
			// aapt resource value: 1
			public const int com_facebook_place_picker_fragment_results_limit = 1;
			
			// aapt resource value: 2
			public const int com_facebook_place_picker_fragment_search_text = 2;
			
			// aapt resource value: 3
			public const int com_facebook_place_picker_fragment_show_search_box = 3;
			
			// aapt resource value: { 0x7f010010,0x7f010011 }
			public static int[] com_facebook_profile_picture_view = new int[] {
					2130771984,
					2130771985};
			
			// aapt resource value: 1
			public const int com_facebook_profile_picture_view_is_cropped = 1;
			
			// aapt resource value: 0
			public const int com_facebook_profile_picture_view_preset_size = 0;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
