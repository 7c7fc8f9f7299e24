#pragma warning disable 1591

namespace Evmetor.Android
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
			global::com.refractored.components.stickylistheaders.Resource.String.ApplicationName = global::Evmetor.Android.Resource.String.ApplicationName;
			global::com.refractored.components.stickylistheaders.Resource.String.Hello = global::Evmetor.Android.Resource.String.Hello;
			global::MWBarcodeScanner.Resource.Drawable.flashbuttonoff = global::Evmetor.Android.Resource.Drawable.flashbuttonoff;
			global::MWBarcodeScanner.Resource.Drawable.flashbuttonon = global::Evmetor.Android.Resource.Drawable.flashbuttonon;
			global::MWBarcodeScanner.Resource.Drawable.overlay = global::Evmetor.Android.Resource.Drawable.overlay;
			global::MWBarcodeScanner.Resource.Drawable.zoom = global::Evmetor.Android.Resource.Drawable.zoom;
			global::MWBarcodeScanner.Resource.Id.RelativeLayout1 = global::Evmetor.Android.Resource.Id.RelativeLayout1;
			global::MWBarcodeScanner.Resource.Id.flashButton = global::Evmetor.Android.Resource.Id.flashButton;
			global::MWBarcodeScanner.Resource.Id.overlayImage = global::Evmetor.Android.Resource.Id.overlayImage;
			global::MWBarcodeScanner.Resource.Id.preview_view = global::Evmetor.Android.Resource.Id.preview_view;
			global::MWBarcodeScanner.Resource.Id.zoomButton = global::Evmetor.Android.Resource.Id.zoomButton;
			global::MWBarcodeScanner.Resource.Layout.scanner = global::Evmetor.Android.Resource.Layout.scanner;
			global::MWBarcodeScanner.Resource.String.library_name = global::Evmetor.Android.Resource.String.library_name;
			global::ZXing.Mobile.Resource.Id.contentFrame = global::Evmetor.Android.Resource.Id.contentFrame;
			global::ZXing.Mobile.Resource.Layout.zxingscanneractivitylayout = global::Evmetor.Android.Resource.Layout.zxingscanneractivitylayout;
			global::ZXing.Mobile.Resource.Layout.zxingscannerfragmentlayout = global::Evmetor.Android.Resource.Layout.zxingscannerfragmentlayout;
		}
		
		public class Attribute
		{
			
			// aapt resource value: 0x7f010009
			public const int bottomEdgeSwipeOffset = 2130771977;
			
			// aapt resource value: 0x7f01000b
			public const int clickToClose = 2130771979;
			
			// aapt resource value: 0x7f010005
			public const int drag_edge = 2130771973;
			
			// aapt resource value: 0x7f010004
			public const int fontPath = 2130771972;
			
			// aapt resource value: 0x7f010000
			public const int layoutManager = 2130771968;
			
			// aapt resource value: 0x7f010006
			public const int leftEdgeSwipeOffset = 2130771974;
			
			// aapt resource value: 0x7f010002
			public const int reverseLayout = 2130771970;
			
			// aapt resource value: 0x7f010007
			public const int rightEdgeSwipeOffset = 2130771975;
			
			// aapt resource value: 0x7f01000a
			public const int show_mode = 2130771978;
			
			// aapt resource value: 0x7f010001
			public const int spanCount = 2130771969;
			
			// aapt resource value: 0x7f010003
			public const int stackFromEnd = 2130771971;
			
			// aapt resource value: 0x7f010008
			public const int topEdgeSwipeOffset = 2130771976;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public class Dimension
		{
			
			// aapt resource value: 0x7f060000
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131099648;
			
			static Dimension()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension()
			{
			}
		}
		
		public class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int ab_background_textured_cylebex = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ab_bottom_solid_cylebex = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int ab_solid_cylebex = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int ab_stacked_solid_cylebex = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ab_texture_tile_cylebex = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ab_transparent_cylebex = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int add_image = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int blue_button = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int blue_button2 = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int blue_button3 = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int blue_button_standard = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int blueFullButton = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int btn_cab_done_default_cylebex = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int btn_cab_done_focused_cylebex = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int btn_cab_done_pressed_cylebex = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int btn_cab_done_cylebex = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int cab_background_bottom_cylebex = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int cab_background_top_cylebex = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int Camera = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int car_lg = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int checked_sm = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int client_profile = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int crashed_car_lg = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int divider_list = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int dot_lg = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int dot_lg2 = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int dot_sm = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int edit_text = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int fire_truck_lg = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int flashbuttonoff = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int flashbuttonon = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int gold_button3 = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int gray_button = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int hour_glass = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int hour_glass_lg = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int icon = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int image_sm = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int img_placeHolder = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int list_focused_cylebex = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int list_pressed_cylebex = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int ListItemCustomSelector = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int ListItemCustomSelector2 = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int marker_lg = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int menu_dropdown_panel_cylebex = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int nav_icon = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int nav_icon_sm = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int nextIconSmall = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int nextIconXSmall = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int orange_button = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int orange_button2 = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int outline_lg = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int outline_lg_v2 = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int overlay = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int penIcon = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int penIconSmall = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int penIconXSmall = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int PoweredByPrisaLixSmall = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int progress_bg_cylebex = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int progress_horizontal_cylebex = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int progress_primary_cylebex = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int progress_secondary_cylebex = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int red_button = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int road_image_opa = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int road_image_opa2 = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int sad_face_lg = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int selectable_background_cylebex = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int sign_bol = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int sign_icon = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int sign_out = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int spinner_ab_default_cylebex = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int spinner_ab_disabled_cylebex = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int spinner_ab_focused_cylebex = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int spinner_ab_pressed_cylebex = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int spinner_background_ab_cylebex = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int tab_indicator_ab_cylebex = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int tab_selected_focused_cylebex = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int tab_selected_pressed_cylebex = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int tab_selected_cylebex = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int tab_unselected_focused_cylebex = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int tab_unselected_pressed_cylebex = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int tab_unselected_cylebex = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int text_view = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int evmetor_logo = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int truck_lg = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int truck_lg_v2 = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int user_icon_sm = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int user_icon_smx = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int view_details_white = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int view_document = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int view_document_white = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int view_info_modal = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int view_info_modal_lg = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int zoom = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int Chevron = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int Chevron2 = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int ic_launcher = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int IconNoRound = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int layout_bg = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int layout_bg_listview = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int loads_icon_30 = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int shape_cell_even_state = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int shape_cell_odd_state = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int tableCell = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int tableCellAlt = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int TableHighlight = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int TableHighlight2 = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int transparent = 2130837610;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			// aapt resource value: 0x7f07008e
			public const int AddDamage = 2131165326;
			
			// aapt resource value: 0x7f07006a
			public const int AgreementText = 2131165290;
			
			// aapt resource value: 0x7f070030
			public const int BOLBtn = 2131165232;
			
			// aapt resource value: 0x7f07007e
			public const int Bay = 2131165310;
			
			// aapt resource value: 0x7f07001e
			public const int CancelButton = 2131165214;
			
			// aapt resource value: 0x7f07000a
			public const int ClaimList = 2131165194;
			
			// aapt resource value: 0x7f07006f
			public const int DamArea = 2131165295;
			
			// aapt resource value: 0x7f070076
			public const int DamSev = 2131165302;
			
			// aapt resource value: 0x7f070072
			public const int DamType = 2131165298;
			
			// aapt resource value: 0x7f070009
			public const int DamageList = 2131165193;
			
			// aapt resource value: 0x7f07003b
			public const int DemageImage = 2131165243;
			
			// aapt resource value: 0x7f07005e
			public const int DropOffsNumber = 2131165278;
			
			// aapt resource value: 0x7f07005d
			public const int DropOffsText = 2131165277;
			
			// aapt resource value: 0x7f070064
			public const int DropOfsSigNumber = 2131165284;
			
			// aapt resource value: 0x7f070090
			public const int EditVIN = 2131165328;
			
			// aapt resource value: 0x7f07006e
			public const int InspLoc = 2131165294;
			
			// aapt resource value: 0x7f070033
			public const int List = 2131165235;
			
			// aapt resource value: 0x7f070084
			public const int Make = 2131165316;
			
			// aapt resource value: 0x7f070087
			public const int Model = 2131165319;
			
			// aapt resource value: 0x7f07008d
			public const int NotePics = 2131165325;
			
			// aapt resource value: 0x7f07003c
			public const int Notes = 2131165244;
			
			// aapt resource value: 0x7f070018
			public const int OriginTitle = 2131165208;
			
			// aapt resource value: 0x7f070048
			public const int PasswordTxt = 2131165256;
			
			// aapt resource value: 0x7f070041
			public const int PickUpTableList = 2131165249;
			
			// aapt resource value: 0x7f07005b
			public const int PickUpsNumber = 2131165275;
			
			// aapt resource value: 0x7f070061
			public const int PickUpsSigNumber = 2131165281;
			
			// aapt resource value: 0x7f070040
			public const int Pickup = 2131165248;
			
			// aapt resource value: 0x7f07005a
			public const int PickupsText = 2131165274;
			
			// aapt resource value: 0x7f07003d
			public const int PictureButton = 2131165245;
			
			// aapt resource value: 0x7f070042
			public const int PlaceHolder = 2131165250;
			
			// aapt resource value: 0x7f070035
			public const int RelativeLayout01 = 2131165237;
			
			// aapt resource value: 0x7f07004f
			public const int RelativeLayout1 = 2131165263;
			
			// aapt resource value: 0x7f070049
			public const int RemeberMeSwitch = 2131165257;
			
			// aapt resource value: 0x7f07004c
			public const int RootLoginButton = 2131165260;
			
			// aapt resource value: 0x7f07000e
			public const int SignaturePadPlaceHolder = 2131165198;
			
			// aapt resource value: 0x7f07003e
			public const int SubloadDetailList = 2131165246;
			
			// aapt resource value: 0x7f070016
			public const int SubloadSimpleList = 2131165206;
			
			// aapt resource value: 0x7f07001d
			public const int SubmitButton = 2131165213;
			
			// aapt resource value: 0x7f070078
			public const int SubmitDamage = 2131165304;
			
			// aapt resource value: 0x7f070019
			public const int Subtitle = 2131165209;
			
			// aapt resource value: 0x7f07006b
			public const int TotalTextView = 2131165291;
			
			// aapt resource value: 0x7f070047
			public const int UsernameTxt = 2131165255;
			
			// aapt resource value: 0x7f07007b
			public const int VIN = 2131165307;
			
			// aapt resource value: 0x7f07008f
			public const int ViewDamage = 2131165327;
			
			// aapt resource value: 0x7f070028
			public const int ViewDetailButton = 2131165224;
			
			// aapt resource value: 0x7f070066
			public const int VinExpandableList = 2131165286;
			
			// aapt resource value: 0x7f07008a
			public const int Weight = 2131165322;
			
			// aapt resource value: 0x7f070081
			public const int Year = 2131165313;
			
			// aapt resource value: 0x7f070020
			public const int addDealerEmail = 2131165216;
			
			// aapt resource value: 0x7f070095
			public const int addEmail = 2131165333;
			
			// aapt resource value: 0x7f070021
			public const int addOtherEmail = 2131165217;
			
			// aapt resource value: 0x7f07009a
			public const int addVIN = 2131165338;
			
			// aapt resource value: 0x7f07006c
			public const int agreementSwitch = 2131165292;
			
			// aapt resource value: 0x7f070002
			public const int bottom = 2131165186;
			
			// aapt resource value: 0x7f07002e
			public const int bottom_wrapper = 2131165230;
			
			// aapt resource value: 0x7f070058
			public const int btnLL = 2131165272;
			
			// aapt resource value: 0x7f07005f
			public const int btnLL2 = 2131165279;
			
			// aapt resource value: 0x7f07004b
			public const int buttonContainer = 2131165259;
			
			// aapt resource value: 0x7f070001
			public const int calligraphy_tag_id = 2131165185;
			
			// aapt resource value: 0x7f070055
			public const int cancelScanner = 2131165269;
			
			// aapt resource value: 0x7f07002c
			public const int claimWebview = 2131165228;
			
			// aapt resource value: 0x7f07002a
			public const int content = 2131165226;
			
			// aapt resource value: 0x7f070091
			public const int contentFrame = 2131165329;
			
			// aapt resource value: 0x7f07006d
			public const int contentHolder = 2131165293;
			
			// aapt resource value: 0x7f070068
			public const int dealerEmail = 2131165288;
			
			// aapt resource value: 0x7f070022
			public const int dealerEmails = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int dealerList = 2131165219;
			
			// aapt resource value: 0x7f070031
			public const int detailsBtn = 2131165233;
			
			// aapt resource value: 0x7f070065
			public const int dropOfSigEdit = 2131165285;
			
			// aapt resource value: 0x7f07005c
			public const int dropoffClickableArea = 2131165276;
			
			// aapt resource value: 0x7f070063
			public const int dropoffSigClickableArea = 2131165283;
			
			// aapt resource value: 0x7f07001b
			public const int editEmail = 2131165211;
			
			// aapt resource value: 0x7f07009b
			public const int editUnitNumber = 2131165339;
			
			// aapt resource value: 0x7f070094
			public const int email = 2131165332;
			
			// aapt resource value: 0x7f070034
			public const int emptyElement = 2131165236;
			
			// aapt resource value: 0x7f07001c
			public const int fillEmailAddress = 2131165212;
			
			// aapt resource value: 0x7f070052
			public const int flashButton = 2131165266;
			
			// aapt resource value: 0x7f070017
			public const int header = 2131165207;
			
			// aapt resource value: 0x7f070013
			public const int imageView1 = 2131165203;
			
			// aapt resource value: 0x7f07004d
			public const int imageView2 = 2131165261;
			
			// aapt resource value: 0x7f070070
			public const int imageView3 = 2131165296;
			
			// aapt resource value: 0x7f070073
			public const int imageView4 = 2131165299;
			
			// aapt resource value: 0x7f070046
			public const int inputContainer = 2131165254;
			
			// aapt resource value: 0x7f070067
			public const int isPrimary = 2131165287;
			
			// aapt resource value: 0x7f070000
			public const int item_touch_helper_previous_elevation = 2131165184;
			
			// aapt resource value: 0x7f07000c
			public const int label = 2131165196;
			
			// aapt resource value: 0x7f070006
			public const int lay_down = 2131165190;
			
			// aapt resource value: 0x7f07002d
			public const int layout = 2131165229;
			
			// aapt resource value: 0x7f070015
			public const int layout_container = 2131165205;
			
			// aapt resource value: 0x7f070054
			public const int layoutbtn = 2131165268;
			
			// aapt resource value: 0x7f070057
			public const int layouttxt = 2131165271;
			
			// aapt resource value: 0x7f07007d
			public const int lbBay = 2131165309;
			
			// aapt resource value: 0x7f070083
			public const int lbMk = 2131165315;
			
			// aapt resource value: 0x7f070086
			public const int lbModel = 2131165318;
			
			// aapt resource value: 0x7f070089
			public const int lbWt = 2131165321;
			
			// aapt resource value: 0x7f070080
			public const int lbYr = 2131165312;
			
			// aapt resource value: 0x7f070003
			public const int left = 2131165187;
			
			// aapt resource value: 0x7f070010
			public const int linearLayout = 2131165200;
			
			// aapt resource value: 0x7f07000b
			public const int linearLayout1 = 2131165195;
			
			// aapt resource value: 0x7f070012
			public const int linearLayout2 = 2131165202;
			
			// aapt resource value: 0x7f07000f
			public const int linearLayout3 = 2131165199;
			
			// aapt resource value: 0x7f070074
			public const int linearLayout4 = 2131165300;
			
			// aapt resource value: 0x7f070077
			public const int linearLayout5 = 2131165303;
			
			// aapt resource value: 0x7f070029
			public const int listItem = 2131165225;
			
			// aapt resource value: 0x7f07002b
			public const int loadIcon = 2131165227;
			
			// aapt resource value: 0x7f07002f
			public const int manifestBtn = 2131165231;
			
			// aapt resource value: 0x7f070032
			public const int msg = 2131165234;
			
			// aapt resource value: 0x7f07001f
			public const int newEmail = 2131165215;
			
			// aapt resource value: 0x7f070024
			public const int otherEmails = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int otherList = 2131165221;
			
			// aapt resource value: 0x7f070051
			public const int overlayImage = 2131165265;
			
			// aapt resource value: 0x7f070059
			public const int pickUpClickableArea = 2131165273;
			
			// aapt resource value: 0x7f070060
			public const int pickUpSigClickableArea = 2131165280;
			
			// aapt resource value: 0x7f070062
			public const int pickUpSigEdit = 2131165282;
			
			// aapt resource value: 0x7f070050
			public const int preview_view = 2131165264;
			
			// aapt resource value: 0x7f07004e
			public const int progressBar1 = 2131165262;
			
			// aapt resource value: 0x7f070007
			public const int pull_out = 2131165191;
			
			// aapt resource value: 0x7f070037
			public const int rescan = 2131165239;
			
			// aapt resource value: 0x7f070004
			public const int right = 2131165188;
			
			// aapt resource value: 0x7f07003a
			public const int scroll = 2131165242;
			
			// aapt resource value: 0x7f070069
			public const int selected = 2131165289;
			
			// aapt resource value: 0x7f070098
			public const int sign = 2131165336;
			
			// aapt resource value: 0x7f070092
			public const int signOut = 2131165330;
			
			// aapt resource value: 0x7f07000d
			public const int signer = 2131165197;
			
			// aapt resource value: 0x7f07008b
			public const int space1 = 2131165323;
			
			// aapt resource value: 0x7f07008c
			public const int space2 = 2131165324;
			
			// aapt resource value: 0x7f070099
			public const int sti = 2131165337;
			
			// aapt resource value: 0x7f070093
			public const int submit = 2131165331;
			
			// aapt resource value: 0x7f070096
			public const int submitDealerEmail = 2131165334;
			
			// aapt resource value: 0x7f070038
			public const int submitScanResult = 2131165240;
			
			// aapt resource value: 0x7f070079
			public const int tableLayout1 = 2131165305;
			
			// aapt resource value: 0x7f07007a
			public const int tableRow1 = 2131165306;
			
			// aapt resource value: 0x7f07007c
			public const int tableRow2 = 2131165308;
			
			// aapt resource value: 0x7f07007f
			public const int tableRow3 = 2131165311;
			
			// aapt resource value: 0x7f070082
			public const int tableRow4 = 2131165314;
			
			// aapt resource value: 0x7f070085
			public const int tableRow5 = 2131165317;
			
			// aapt resource value: 0x7f070088
			public const int tableRow6 = 2131165320;
			
			// aapt resource value: 0x7f070043
			public const int text1 = 2131165251;
			
			// aapt resource value: 0x7f070044
			public const int text2 = 2131165252;
			
			// aapt resource value: 0x7f07001a
			public const int textView1 = 2131165210;
			
			// aapt resource value: 0x7f07004a
			public const int textView2 = 2131165258;
			
			// aapt resource value: 0x7f070071
			public const int textView3 = 2131165297;
			
			// aapt resource value: 0x7f070075
			public const int textView4 = 2131165301;
			
			// aapt resource value: 0x7f070014
			public const int title = 2131165204;
			
			// aapt resource value: 0x7f07003f
			public const int toggleButton1 = 2131165247;
			
			// aapt resource value: 0x7f070005
			public const int top = 2131165189;
			
			// aapt resource value: 0x7f070039
			public const int tryAgain = 2131165241;
			
			// aapt resource value: 0x7f070011
			public const int txtMedium = 2131165201;
			
			// aapt resource value: 0x7f070027
			public const int txtSmall = 2131165223;
			
			// aapt resource value: 0x7f070056
			public const int view1 = 2131165270;
			
			// aapt resource value: 0x7f070097
			public const int viewHistoricalLoads = 2131165335;
			
			// aapt resource value: 0x7f070045
			public const int vinNum = 2131165253;
			
			// aapt resource value: 0x7f070036
			public const int vinResult = 2131165238;
			
			// aapt resource value: 0x7f070026
			public const int webView = 2131165222;
			
			// aapt resource value: 0x7f070008
			public const int webView1 = 2131165192;
			
			// aapt resource value: 0x7f070053
			public const int zoomButton = 2131165267;
			
			// aapt resource value: 0x7f07009c
			public const int action_add_vin = 2131165340;
			
			// aapt resource value: 0x7f07009d
			public const int action_clearSig = 2131165341;
			
			// aapt resource value: 0x7f07009e
			public const int action_CompleteSTI = 2131165342;
			
			// aapt resource value: 0x7f07009f
			public const int action_done = 2131165343;
			
			// aapt resource value: 0x7f0700a0
			public const int action_edit_unit = 2131165344;
			
			// aapt resource value: 0x7f0700a1
			public const int action_logout = 2131165345;
			
			// aapt resource value: 0x7f0700a2
			public const int action_save = 2131165346;
			
			// aapt resource value: 0x7f0700a3
			public const int action_sendeposmail = 2131165347;
			
			// aapt resource value: 0x7f0700a4
			public const int action_sign_out = 2131165348;
			
			// aapt resource value: 0x7f0700a5
			public const int addDamage = 2131165349;
			
			// aapt resource value: 0x7f0700a6
			public const int AddDamageButton = 2131165350;
			
			// aapt resource value: 0x7f0700a7
			public const int addDealer = 2131165351;
			
			// aapt resource value: 0x7f0700a8
			public const int addDealerButton = 2131165352;
			
			// aapt resource value: 0x7f0700a9
			public const int addOtherButton = 2131165353;
			
			// aapt resource value: 0x7f0700aa
			public const int AllSealsSealScanButton = 2131165354;
			
			// aapt resource value: 0x7f0700ab
			public const int archiveWebView = 2131165355;
			
			// aapt resource value: 0x7f0700ac
			public const int BarItemSave = 2131165356;
			
			// aapt resource value: 0x7f0700ad
			public const int bay = 2131165357;
			
			// aapt resource value: 0x7f0700ae
			public const int bayLabel = 2131165358;
			
			// aapt resource value: 0x7f0700af
			public const int buttonTakePicture = 2131165359;
			
			// aapt resource value: 0x7f0700b0
			public const int cancel_btn = 2131165360;
			
			// aapt resource value: 0x7f0700b1
			public const int cancelButton = 2131165361;
			
			// aapt resource value: 0x7f0700b2
			public const int childClue = 2131165362;
			
			// aapt resource value: 0x7f0700b3
			public const int childHolder = 2131165363;
			
			// aapt resource value: 0x7f0700b4
			public const int childLabel = 2131165364;
			
			// aapt resource value: 0x7f0700b5
			public const int claimTypeListView = 2131165365;
			
			// aapt resource value: 0x7f0700b6
			public const int damageImage = 2131165366;
			
			// aapt resource value: 0x7f0700b7
			public const int damageListView = 2131165367;
			
			// aapt resource value: 0x7f0700b8
			public const int dealerEmailEditText = 2131165368;
			
			// aapt resource value: 0x7f0700b9
			public const int DealerMailList = 2131165369;
			
			// aapt resource value: 0x7f0700ba
			public const int dropOffClickableArea = 2131165370;
			
			// aapt resource value: 0x7f0700bb
			public const int dropOffSigClickableArea = 2131165371;
			
			// aapt resource value: 0x7f0700bc
			public const int DropOffTableList = 2131165372;
			
			// aapt resource value: 0x7f0700bd
			public const int editDocumentEmail = 2131165373;
			
			// aapt resource value: 0x7f0700be
			public const int EmailItemCheckBox = 2131165374;
			
			// aapt resource value: 0x7f0700bf
			public const int EmailItemImage = 2131165375;
			
			// aapt resource value: 0x7f0700c0
			public const int EmailItemText = 2131165376;
			
			// aapt resource value: 0x7f0700c1
			public const int expandableItem = 2131165377;
			
			// aapt resource value: 0x7f0700c2
			public const int expandableListItem = 2131165378;
			
			// aapt resource value: 0x7f0700c3
			public const int expandableListView = 2131165379;
			
			// aapt resource value: 0x7f0700c4
			public const int InspcLoc = 2131165380;
			
			// aapt resource value: 0x7f0700c5
			public const int load_cell_holder = 2131165381;
			
			// aapt resource value: 0x7f0700c6
			public const int load_list_empty_view = 2131165382;
			
			// aapt resource value: 0x7f0700c7
			public const int load_list_view = 2131165383;
			
			// aapt resource value: 0x7f0700c8
			public const int loadDetailsList = 2131165384;
			
			// aapt resource value: 0x7f0700c9
			public const int loadID = 2131165385;
			
			// aapt resource value: 0x7f0700ca
			public const int LoadListViewEmptyTextView = 2131165386;
			
			// aapt resource value: 0x7f0700cb
			public const int LoadListViewSwipe = 2131165387;
			
			// aapt resource value: 0x7f0700cc
			public const int LoadRowContent = 2131165388;
			
			// aapt resource value: 0x7f0700cd
			public const int LoadRowContentImageView = 2131165389;
			
			// aapt resource value: 0x7f0700ce
			public const int LoadRowLoadNumberTextView = 2131165390;
			
			// aapt resource value: 0x7f0700cf
			public const int LoadRowPullDownBOL = 2131165391;
			
			// aapt resource value: 0x7f0700d0
			public const int LoadRowPullDownManifest = 2131165392;
			
			// aapt resource value: 0x7f0700d1
			public const int LoadRowPullDownOpen = 2131165393;
			
			// aapt resource value: 0x7f0700d2
			public const int LoadRowVINCountTextView = 2131165394;
			
			// aapt resource value: 0x7f0700d3
			public const int LoadSelectionList = 2131165395;
			
			// aapt resource value: 0x7f0700d4
			public const int login = 2131165396;
			
			// aapt resource value: 0x7f0700d5
			public const int logout = 2131165397;
			
			// aapt resource value: 0x7f0700d6
			public const int logout_button = 2131165398;
			
			// aapt resource value: 0x7f0700d7
			public const int LogoutButton = 2131165399;
			
			// aapt resource value: 0x7f0700d8
			public const int make = 2131165400;
			
			// aapt resource value: 0x7f0700d9
			public const int makeLabel = 2131165401;
			
			// aapt resource value: 0x7f0700da
			public const int ManifestSignatureAgreementHTML = 2131165402;
			
			// aapt resource value: 0x7f0700db
			public const int ManifestSignatureAgreementSwitch = 2131165403;
			
			// aapt resource value: 0x7f0700dc
			public const int ManifestSignaturePlaceHolder = 2131165404;
			
			// aapt resource value: 0x7f0700dd
			public const int ManifestSignatureTotalTextView = 2131165405;
			
			// aapt resource value: 0x7f0700de
			public const int ManifestWebView = 2131165406;
			
			// aapt resource value: 0x7f0700df
			public const int model = 2131165407;
			
			// aapt resource value: 0x7f0700e0
			public const int modelLabel = 2131165408;
			
			// aapt resource value: 0x7f0700e1
			public const int NextButton = 2131165409;
			
			// aapt resource value: 0x7f0700e2
			public const int noteInPic = 2131165410;
			
			// aapt resource value: 0x7f0700e3
			public const int notes = 2131165411;
			
			// aapt resource value: 0x7f0700e4
			public const int OtherMailList = 2131165412;
			
			// aapt resource value: 0x7f0700e5
			public const int password = 2131165413;
			
			// aapt resource value: 0x7f0700e6
			public const int PickupTableList = 2131165414;
			
			// aapt resource value: 0x7f0700e7
			public const int remember_me = 2131165415;
			
			// aapt resource value: 0x7f0700e8
			public const int SaveSignature = 2131165416;
			
			// aapt resource value: 0x7f0700e9
			public const int scan_btn = 2131165417;
			
			// aapt resource value: 0x7f0700ea
			public const int SelectAll = 2131165418;
			
			// aapt resource value: 0x7f0700eb
			public const int SelectAllButton = 2131165419;
			
			// aapt resource value: 0x7f0700ec
			public const int selectedDropoffsNumberId = 2131165420;
			
			// aapt resource value: 0x7f0700ed
			public const int selectedDropoffsSigNumberId = 2131165421;
			
			// aapt resource value: 0x7f0700ee
			public const int selectedPickupsNumberId = 2131165422;
			
			// aapt resource value: 0x7f0700ef
			public const int selectedPickupsSigNumberId = 2131165423;
			
			// aapt resource value: 0x7f0700f0
			public const int sendEmail_button = 2131165424;
			
			// aapt resource value: 0x7f0700f1
			public const int Sign = 2131165425;
			
			// aapt resource value: 0x7f0700f2
			public const int SignatureLayout = 2131165426;
			
			// aapt resource value: 0x7f0700f3
			public const int Signer = 2131165427;
			
			// aapt resource value: 0x7f0700f4
			public const int stickyHeaderTitle = 2131165428;
			
			// aapt resource value: 0x7f0700f5
			public const int stickylayout = 2131165429;
			
			// aapt resource value: 0x7f0700f6
			public const int stickySubtitle = 2131165430;
			
			// aapt resource value: 0x7f0700f7
			public const int subloadList = 2131165431;
			
			// aapt resource value: 0x7f0700f8
			public const int submitButton = 2131165432;
			
			// aapt resource value: 0x7f0700f9
			public const int submitVin = 2131165433;
			
			// aapt resource value: 0x7f0700fa
			public const int subtitle = 2131165434;
			
			// aapt resource value: 0x7f0700fb
			public const int swipe = 2131165435;
			
			// aapt resource value: 0x7f0700fc
			public const int takeImageBtn = 2131165436;
			
			// aapt resource value: 0x7f0700fd
			public const int textViewOne = 2131165437;
			
			// aapt resource value: 0x7f0700fe
			public const int textViewValueOne = 2131165438;
			
			// aapt resource value: 0x7f0700ff
			public const int titleOne = 2131165439;
			
			// aapt resource value: 0x7f070100
			public const int try_again = 2131165440;
			
			// aapt resource value: 0x7f070101
			public const int user_name = 2131165441;
			
			// aapt resource value: 0x7f070102
			public const int view_vin_text = 2131165442;
			
			// aapt resource value: 0x7f070103
			public const int viewDamage = 2131165443;
			
			// aapt resource value: 0x7f070104
			public const int viewDetailButton = 2131165444;
			
			// aapt resource value: 0x7f070105
			public const int vin = 2131165445;
			
			// aapt resource value: 0x7f070106
			public const int vin_str = 2131165446;
			
			// aapt resource value: 0x7f070107
			public const int vinInput = 2131165447;
			
			// aapt resource value: 0x7f070108
			public const int vins_left = 2131165448;
			
			// aapt resource value: 0x7f070109
			public const int weight = 2131165449;
			
			// aapt resource value: 0x7f07010a
			public const int weightLabel = 2131165450;
			
			// aapt resource value: 0x7f07010b
			public const int year = 2131165451;
			
			// aapt resource value: 0x7f07010c
			public const int yearLabel = 2131165452;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int BOLView = 2130968576;
			
			// aapt resource value: 0x7f030001
			public const int ClaimListTableView = 2130968577;
			
			// aapt resource value: 0x7f030002
			public const int ClaimView = 2130968578;
			
			// aapt resource value: 0x7f030003
			public const int PrisaLixSignaturePad = 2130968579;
			
			// aapt resource value: 0x7f030004
			public const int DetailChildControl = 2130968580;
			
			// aapt resource value: 0x7f030005
			public const int DetailListControl = 2130968581;
			
			// aapt resource value: 0x7f030006
			public const int DropOffDestinationView = 2130968582;
			
			// aapt resource value: 0x7f030007
			public const int EmailListView = 2130968583;
			
			// aapt resource value: 0x7f030008
			public const int EmailSelecDialog = 2130968584;
			
			// aapt resource value: 0x7f030009
			public const int EmailSelectListView = 2130968585;
			
			// aapt resource value: 0x7f03000a
			public const int GetPickUpSignaturesView = 2130968586;
			
			// aapt resource value: 0x7f03000b
			public const int HistoricalLoadListWebView = 2130968587;
			
			// aapt resource value: 0x7f03000c
			public const int ListControlChild = 2130968588;
			
			// aapt resource value: 0x7f03000d
			public const int ListControlChildViewDetail = 2130968589;
			
			// aapt resource value: 0x7f03000e
			public const int ListControlGroup = 2130968590;
			
			// aapt resource value: 0x7f03000f
			public const int ListItemClaimListTableView = 2130968591;
			
			// aapt resource value: 0x7f030010
			public const int ListItemClaimListWebView = 2130968592;
			
			// aapt resource value: 0x7f030011
			public const int ListItemModalView = 2130968593;
			
			// aapt resource value: 0x7f030012
			public const int ListItemSwipeView = 2130968594;
			
			// aapt resource value: 0x7f030013
			public const int ListItemView = 2130968595;
			
			// aapt resource value: 0x7f030014
			public const int LoadListView = 2130968596;
			
			// aapt resource value: 0x7f030015
			public const int ManifestView = 2130968597;
			
			// aapt resource value: 0x7f030016
			public const int MWBScanView = 2130968598;
			
			// aapt resource value: 0x7f030017
			public const int NoInternetView = 2130968599;
			
			// aapt resource value: 0x7f030018
			public const int NotePictureLayout = 2130968600;
			
			// aapt resource value: 0x7f030019
			public const int PickUpDetailView = 2130968601;
			
			// aapt resource value: 0x7f03001a
			public const int PickUpOriginListView = 2130968602;
			
			// aapt resource value: 0x7f03001b
			public const int PickUpOriginView = 2130968603;
			
			// aapt resource value: 0x7f03001c
			public const int PickUpTableView = 2130968604;
			
			// aapt resource value: 0x7f03001d
			public const int PickUpTableViewList = 2130968605;
			
			// aapt resource value: 0x7f03001e
			public const int PickUpTableViewSublist = 2130968606;
			
			// aapt resource value: 0x7f03001f
			public const int PlainListView = 2130968607;
			
			// aapt resource value: 0x7f030020
			public const int PlainListViewClaim = 2130968608;
			
			// aapt resource value: 0x7f030021
			public const int PlanListViewClaim2 = 2130968609;
			
			// aapt resource value: 0x7f030022
			public const int ReportView = 2130968610;
			
			// aapt resource value: 0x7f030023
			public const int RootView = 2130968611;
			
			// aapt resource value: 0x7f030024
			public const int SavingSignature = 2130968612;
			
			// aapt resource value: 0x7f030025
			public const int scanner = 2130968613;
			
			// aapt resource value: 0x7f030026
			public const int ScannerLayout = 2130968614;
			
			// aapt resource value: 0x7f030027
			public const int SelectedLoadView = 2130968615;
			
			// aapt resource value: 0x7f030028
			public const int SelectEmailListView = 2130968616;
			
			// aapt resource value: 0x7f030029
			public const int SignatureView = 2130968617;
			
			// aapt resource value: 0x7f03002a
			public const int SubmitClaimView = 2130968618;
			
			// aapt resource value: 0x7f03002b
			public const int TestSelectedLoadView = 2130968619;
			
			// aapt resource value: 0x7f03002c
			public const int VINDetail = 2130968620;
			
			// aapt resource value: 0x7f03002d
			public const int VINInputView = 2130968621;
			
			// aapt resource value: 0x7f03002e
			public const int zxingscanneractivitylayout = 2130968622;
			
			// aapt resource value: 0x7f03002f
			public const int zxingscannerfragmentlayout = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int AddDealerEmailDialogView = 2130968624;
			
			// aapt resource value: 0x7f040031
			public const int archiveLayout = 2130968625;
			
			// aapt resource value: 0x7f040032
			public const int BarCodeScan = 2130968626;
			
			// aapt resource value: 0x7f040033
			public const int CellText = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int ClaimListWebView = 2130968628;
			
			// aapt resource value: 0x7f040035
			public const int ClaimsListView = 2130968629;
			
			// aapt resource value: 0x7f040036
			public const int ClaimTypeListView = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int CrossPlatformSingleSelectionView = 2130968631;
			
			// aapt resource value: 0x7f040038
			public const int DamageRow = 2130968632;
			
			// aapt resource value: 0x7f040039
			public const int DropOffTable = 2130968633;
			
			// aapt resource value: 0x7f04003a
			public const int Email = 2130968634;
			
			// aapt resource value: 0x7f04003b
			public const int EmailListItem = 2130968635;
			
			// aapt resource value: 0x7f04003c
			public const int EmailSelectList = 2130968636;
			
			// aapt resource value: 0x7f04003d
			public const int expanded_menu_item_bottom = 2130968637;
			
			// aapt resource value: 0x7f04003e
			public const int ListRow = 2130968638;
			
			// aapt resource value: 0x7f04003f
			public const int ListRowDetail = 2130968639;
			
			// aapt resource value: 0x7f040040
			public const int LoadCell = 2130968640;
			
			// aapt resource value: 0x7f040041
			public const int LoadDetailsDialog = 2130968641;
			
			// aapt resource value: 0x7f040042
			public const int LoadDetailsDialogItem = 2130968642;
			
			// aapt resource value: 0x7f040043
			public const int LoadDetailsView = 2130968643;
			
			// aapt resource value: 0x7f040044
			public const int LoadList = 2130968644;
			
			// aapt resource value: 0x7f040045
			public const int LoadListRowSwipe = 2130968645;
			
			// aapt resource value: 0x7f040046
			public const int LoginPage = 2130968646;
			
			// aapt resource value: 0x7f040047
			public const int MainSignLayout = 2130968647;
			
			// aapt resource value: 0x7f040048
			public const int ManifestSignatureView = 2130968648;
			
			// aapt resource value: 0x7f040049
			public const int ManifestWebView = 2130968649;
			
			// aapt resource value: 0x7f04004a
			public const int PickUpLoadSelection = 2130968650;
			
			// aapt resource value: 0x7f04004b
			public const int PickUpTableLayout = 2130968651;
			
			// aapt resource value: 0x7f04004c
			public const int SelectedLoadButtonRow = 2130968652;
			
			// aapt resource value: 0x7f04004d
			public const int SimpleAlternateListRow = 2130968653;
			
			// aapt resource value: 0x7f04004e
			public const int SimpleList = 2130968654;
			
			// aapt resource value: 0x7f04004f
			public const int SimpleListItem = 2130968655;
			
			// aapt resource value: 0x7f040050
			public const int StickyListItem = 2130968656;
			
			// aapt resource value: 0x7f040051
			public const int subload_list_item = 2130968657;
			
			// aapt resource value: 0x7f040052
			public const int subload_list_view = 2130968658;
			
			// aapt resource value: 0x7f040053
			public const int SubmitClaimLayout = 2130968659;
			
			// aapt resource value: 0x7f040054
			public const int SubmitPictures = 2130968660;
			
			// aapt resource value: 0x7f040055
			public const int SubmitSignatures = 2130968661;
			
			// aapt resource value: 0x7f040056
			public const int TryAgain = 2130968662;
			
			// aapt resource value: 0x7f040057
			public const int VehicleSelectionRow = 2130968663;
			
			// aapt resource value: 0x7f040058
			public const int ViewDamageWeb = 2130968664;
			
			// aapt resource value: 0x7f040059
			public const int VINDetails = 2130968665;
			
			// aapt resource value: 0x7f04005a
			public const int VINInput = 2130968666;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Menu
		{
			
			// aapt resource value: 0x7f0a0000
			public const int ActionBarWithSubmit = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int EmailActionBarMenu = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int EmailDealerActionBarMenu = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int LoadListActionBarMenu = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int ManifestViewActionBarMenu = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int NormalActionBarMenu = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int SignatureActionBar = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int SignatureViewActionBar = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int VINDetailActionBar = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int ClaimNotePictureMenu = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int driver_settings_menu = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int DriverListTopMenu = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int homeMenu = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int Load = 2131361805;
			
			// aapt resource value: 0x7f0a000e
			public const int LogoutMenu = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int main_activity = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int ManifestSignaturePageTopMenu = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int RootDriverMenu = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int SaveLogoutTopMenu = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int signature_menu = 2131361811;
			
			// aapt resource value: 0x7f0a0014
			public const int signsubmenu = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public const int TakePicture = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int vin_detail_menu = 2131361814;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class Mipmap
		{
			
			// aapt resource value: 0x7f040000
			public const int icon = 2130903040;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public class Raw
		{
			
			// aapt resource value: 0x7f050000
			public const int beep = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int camera_swap_icon = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int camera_swap_icon_pressed = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int flashlight_turn_off_icon = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int flashlight_turn_off_icon_pressed = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int flashlight_turn_on_icon = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int flashlight_turn_on_icon_pressed = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int ic_btn_search = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int ocr_turn_off_icon = 2131034120;
			
			// aapt resource value: 0x7f050009
			public const int ocr_turn_on_icon = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int scan_line_blue = 2131034122;
			
			// aapt resource value: 0x7f05000b
			public const int scan_line_white = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int scandit_logo = 2131034124;
			
			// aapt resource value: 0x7f05000d
			public const int scandit_logo2x = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int scandit_logo3x = 2131034126;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f080001
			public const int ApplicationName = 2131230721;
			
			// aapt resource value: 0x7f080000
			public const int Hello = 2131230720;
			
			// aapt resource value: 0x7f080002
			public const int app_name = 2131230722;
			
			// aapt resource value: 0x7f080007
			public const int company_id = 2131230727;
			
			// aapt resource value: 0x7f080006
			public const int fill_email = 2131230726;
			
			// aapt resource value: 0x7f080004
			public const int library_name = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int manifest_underline = 2131230725;
			
			// aapt resource value: 0x7f080008
			public const int service_header = 2131230728;
			
			// aapt resource value: 0x7f080003
			public const int version = 2131230723;
			
			// aapt resource value: 0x7f080009
			public const int carrierID = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int WebServiceId = 2131230730;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public class Style
		{
			
			// aapt resource value: 0x7f090003
			public const int ActionBar_Solid_Cylebex = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int ActionBar_Transparent_Cylebex = 2131296260;
			
			// aapt resource value: 0x7f090007
			public const int ActionBarTabStyle_Cylebex = 2131296263;
			
			// aapt resource value: 0x7f09000a
			public const int ActionButton_CloseMode_Cylebex = 2131296266;
			
			// aapt resource value: 0x7f090006
			public const int DropDownListView_Cylebex = 2131296262;
			
			// aapt resource value: 0x7f090008
			public const int DropDownNav_Cylebex = 2131296264;
			
			// aapt resource value: 0x7f090005
			public const int PopupMenu_Cylebex = 2131296261;
			
			// aapt resource value: 0x7f090009
			public const int ProgressBar_Cylebex = 2131296265;
			
			// aapt resource value: 0x7f090002
			public const int TextAppearance_Holo_Widget_ActionBar_Title_Own = 2131296258;
			
			// aapt resource value: 0x7f090000
			public const int Theme_Splash = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int Theme_Cylebex = 2131296257;
			
			// aapt resource value: 0x7f09000b
			public const int Theme_Cylebex_Widget = 2131296267;
			
			// aapt resource value: 0x7f09000c
			public const int button_text = 2131296268;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public class Styleable
		{
			
			public static int[] RecyclerView = new int[] {
					16842948,
					2130771968,
					2130771969,
					2130771970,
					2130771971};
			
			// aapt resource value: 0
			public const int RecyclerView_android_orientation = 0;
			
			// aapt resource value: 1
			public const int RecyclerView_layoutManager = 1;
			
			// aapt resource value: 3
			public const int RecyclerView_reverseLayout = 3;
			
			// aapt resource value: 2
			public const int RecyclerView_spanCount = 2;
			
			// aapt resource value: 4
			public const int RecyclerView_stackFromEnd = 4;
			
			public static int[] SwipeLayout = new int[] {
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979};
			
			// aapt resource value: 4
			public const int SwipeLayout_bottomEdgeSwipeOffset = 4;
			
			// aapt resource value: 6
			public const int SwipeLayout_clickToClose = 6;
			
			// aapt resource value: 0
			public const int SwipeLayout_drag_edge = 0;
			
			// aapt resource value: 1
			public const int SwipeLayout_leftEdgeSwipeOffset = 1;
			
			// aapt resource value: 2
			public const int SwipeLayout_rightEdgeSwipeOffset = 2;
			
			// aapt resource value: 5
			public const int SwipeLayout_show_mode = 5;
			
			// aapt resource value: 3
			public const int SwipeLayout_topEdgeSwipeOffset = 3;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
