#pragma warning disable 1591

namespace RokuRemote
{
	public partial class Resource
	{
		public class Array
		{
			
			public const int remote_actions = 2130903040;
			
			public const int sleep_timer_actions = 2130903041;
			
			public const int sleep_timer_times = 2130903042;
			
			public const int widget_sizes = 2130903043;
			
			static Array()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array()
			{
			}
		}
		
		public class Id
		{
			
			public const int action0 = 2131296265;
			
			public const int actions = 2131296285;
			
			public const int action_bar = 2131296266;
			
			public const int action_bar_activity_content = 2131296267;
			
			public const int action_bar_container = 2131296268;
			
			public const int action_bar_root = 2131296269;
			
			public const int action_bar_spinner = 2131296270;
			
			public const int action_bar_subtitle = 2131296271;
			
			public const int action_bar_title = 2131296272;
			
			public const int action_container = 2131296273;
			
			public const int action_context_bar = 2131296274;
			
			public const int action_divider = 2131296275;
			
			public const int action_image = 2131296276;
			
			public const int action_menu_divider = 2131296277;
			
			public const int action_menu_presenter = 2131296278;
			
			public const int action_mode_bar = 2131296279;
			
			public const int action_mode_bar_stub = 2131296280;
			
			public const int action_mode_close_button = 2131296281;
			
			public const int action_settings = 2131296282;
			
			public const int action_share = 2131296283;
			
			public const int action_text = 2131296284;
			
			public const int activity_chooser_view_content = 2131296286;
			
			public const int activity_main_layout = 2131296287;
			
			public const int add = 2131296288;
			
			public const int adholder = 2131296289;
			
			public const int alertTitle = 2131296290;
			
			public const int all = 2131296291;
			
			public const int ALT = 2131296256;
			
			public const int always = 2131296292;
			
			public const int annual = 2131296293;
			
			public const int annuallyBuyNow = 2131296294;
			
			public const int async = 2131296295;
			
			public const int auto = 2131296296;
			
			public const int back = 2131296297;
			
			public const int background = 2131296298;
			
			public const int beginning = 2131296299;
			
			public const int blocking = 2131296300;
			
			public const int bottom = 2131296301;
			
			public const int bottom_separator = 2131296302;
			
			public const int btn1 = 2131296303;
			
			public const int buttonPanel = 2131296304;
			
			public const int buttons = 2131296305;
			
			public const int cancel_action = 2131296306;
			
			public const int card_view = 2131296307;
			
			public const int center = 2131296308;
			
			public const int center_horizontal = 2131296309;
			
			public const int center_vertical = 2131296310;
			
			public const int checkbox = 2131296311;
			
			public const int chronometer = 2131296312;
			
			public const int clip_horizontal = 2131296313;
			
			public const int clip_vertical = 2131296314;
			
			public const int close_expanded_view_leftSide = 2131296315;
			
			public const int close_expanded_view_rightSide = 2131296316;
			
			public const int collapseActionView = 2131296317;
			
			public const int collapsed_iv = 2131296319;
			
			public const int collapsed_iv_rokuImg = 2131296320;
			
			public const int collapse_view = 2131296318;
			
			public const int container = 2131296321;
			
			public const int contentPanel = 2131296322;
			
			public const int control_container = 2131296323;
			
			public const int control_panel_left = 2131296324;
			
			public const int control_panel_right = 2131296325;
			
			public const int coordinator = 2131296326;
			
			public const int CTRL = 2131296257;
			
			public const int custom = 2131296327;
			
			public const int customPanel = 2131296328;
			
			public const int decor_content_parent = 2131296329;
			
			public const int default_activity_button = 2131296330;
			
			public const int delete_device = 2131296331;
			
			public const int description = 2131296332;
			
			public const int design_bottom_sheet = 2131296333;
			
			public const int design_menu_item_action_area = 2131296334;
			
			public const int design_menu_item_action_area_stub = 2131296335;
			
			public const int design_menu_item_text = 2131296336;
			
			public const int design_navigation_view = 2131296337;
			
			public const int deviceName = 2131296338;
			
			public const int device_details = 2131296339;
			
			public const int device_list = 2131296340;
			
			public const int disableHome = 2131296341;
			
			public const int disconnect_container = 2131296342;
			
			public const int done = 2131296343;
			
			public const int edit_query = 2131296344;
			
			public const int end = 2131296345;
			
			public const int end_padder = 2131296346;
			
			public const int enterAlways = 2131296347;
			
			public const int enterAlwaysCollapsed = 2131296348;
			
			public const int exampleimg = 2131296349;
			
			public const int exitUntilCollapsed = 2131296350;
			
			public const int expanded_container = 2131296352;
			
			public const int expanded_menu = 2131296353;
			
			public const int expand_activities_button = 2131296351;
			
			public const int fab = 2131296354;
			
			public const int favorites = 2131296355;
			
			public const int favorites_grid = 2131296356;
			
			public const int fill = 2131296357;
			
			public const int fill_horizontal = 2131296358;
			
			public const int fill_vertical = 2131296359;
			
			public const int Find_New_Remote_Ip_Button = 2131296259;
			
			public const int @fixed = 2131296360;
			
			public const int forever = 2131296361;
			
			public const int fragment_container = 2131296362;
			
			public const int full_channels_button = 2131296364;
			
			public const int full_channel_list_grid = 2131296363;
			
			public const int FUNCTION = 2131296258;
			
			public const int ghost_view = 2131296365;
			
			public const int home = 2131296366;
			
			public const int homeAsUp = 2131296367;
			
			public const int icon = 2131296368;
			
			public const int icon_group = 2131296369;
			
			public const int ifRoom = 2131296370;
			
			public const int image = 2131296371;
			
			public const int img = 2131296372;
			
			public const int imgDisplay = 2131296373;
			
			public const int indicator_container = 2131296374;
			
			public const int info = 2131296375;
			
			public const int italic = 2131296376;
			
			public const int item_touch_helper_previous_elevation = 2131296377;
			
			public const int largeLabel = 2131296378;
			
			public const int left = 2131296379;
			
			public const int line1 = 2131296380;
			
			public const int line3 = 2131296381;
			
			public const int listMode = 2131296382;
			
			public const int list_item = 2131296383;
			
			public const int main = 2131296384;
			
			public const int main_view = 2131296385;
			
			public const int masked = 2131296386;
			
			public const int media_actions = 2131296387;
			
			public const int message = 2131296388;
			
			public const int messageLabel = 2131296389;
			
			public const int META = 2131296260;
			
			public const int middle = 2131296390;
			
			public const int mini = 2131296391;
			
			public const int msglbl = 2131296392;
			
			public const int multiply = 2131296393;
			
			public const int navigation_header_container = 2131296394;
			
			public const int never = 2131296395;
			
			public const int next = 2131296396;
			
			public const int nextBtn = 2131296397;
			
			public const int nickname_set = 2131296398;
			
			public const int none = 2131296400;
			
			public const int normal = 2131296401;
			
			public const int notificationbg = 2131296410;
			
			public const int NotificationToggle = 2131296261;
			
			public const int notification_background = 2131296407;
			
			public const int notification_main_column = 2131296408;
			
			public const int notification_main_column_container = 2131296409;
			
			public const int notif_five = 2131296402;
			
			public const int notif_four = 2131296403;
			
			public const int notif_one = 2131296404;
			
			public const int notif_three = 2131296405;
			
			public const int notif_two = 2131296406;
			
			public const int no_favorites_message = 2131296399;
			
			public const int onOffSwitch = 2131296411;
			
			public const int parallax = 2131296412;
			
			public const int parentPanel = 2131296413;
			
			public const int parent_matrix = 2131296414;
			
			public const int pin = 2131296415;
			
			public const int popup_close_button = 2131296416;
			
			public const int progressBar = 2131296418;
			
			public const int progress_circular = 2131296419;
			
			public const int progress_horizontal = 2131296420;
			
			public const int progress_loader = 2131296421;
			
			public const int progress_loader_right = 2131296422;
			
			public const int pro_btn = 2131296417;
			
			public const int radio = 2131296423;
			
			public const int recycler = 2131296424;
			
			public const int refreshButton = 2131296425;
			
			public const int remote_additional_controls = 2131296449;
			
			public const int remote_additional_control_fastForward = 2131296444;
			
			public const int remote_additional_control_play = 2131296445;
			
			public const int remote_additional_control_rewind = 2131296446;
			
			public const int remote_additional_control_search = 2131296447;
			
			public const int remote_additional_control_timer = 2131296448;
			
			public const int remote_adl_back = 2131296450;
			
			public const int remote_BACK_button = 2131296426;
			
			public const int remote_BACK_button_swipe = 2131296427;
			
			public const int remote_channel_layout = 2131296451;
			
			public const int remote_control_ADDITIONALCONTROLS_button_left = 2131296452;
			
			public const int remote_control_ADDITIONALCONTROLS_button_right = 2131296453;
			
			public const int remote_control_change_device = 2131296456;
			
			public const int remote_control_change_roku_left = 2131296457;
			
			public const int remote_control_change_roku_right = 2131296458;
			
			public const int remote_control_CHANNELS_button_left = 2131296454;
			
			public const int remote_control_CHANNELS_button_right = 2131296455;
			
			public const int remote_control_keyboard_roku_additional = 2131296459;
			
			public const int remote_control_tv_roku_left = 2131296460;
			
			public const int remote_control_tv_roku_right = 2131296461;
			
			public const int remote_DOWN_button = 2131296428;
			
			public const int remote_HOME_button = 2131296429;
			
			public const int remote_HOME_button_swipe = 2131296430;
			
			public const int remote_LEFT_button = 2131296431;
			
			public const int remote_OK_button = 2131296432;
			
			public const int remote_replay_button = 2131296462;
			
			public const int remote_replay_button_swipe = 2131296463;
			
			public const int remote_RIGHT_button = 2131296433;
			
			public const int remote_search_EDITTEXT = 2131296464;
			
			public const int remote_select_devices = 2131296465;
			
			public const int remote_STAR_button = 2131296434;
			
			public const int remote_STAR_button_swipe = 2131296435;
			
			public const int remote_timer_progressBar = 2131296466;
			
			public const int remote_toggle_swipepad_left = 2131296467;
			
			public const int remote_toggle_swipepad_right = 2131296468;
			
			public const int remote_TV_chanDOWN = 2131296436;
			
			public const int remote_TV_chanUP = 2131296437;
			
			public const int remote_TV_controls = 2131296438;
			
			public const int remote_TV_mute = 2131296439;
			
			public const int remote_TV_power = 2131296440;
			
			public const int remote_TV_volDOWN = 2131296441;
			
			public const int remote_TV_volUP = 2131296442;
			
			public const int remote_UP_button = 2131296443;
			
			public const int remote_view_favorites = 2131296469;
			
			public const int remove_img = 2131296470;
			
			public const int remove_main_buttons_holder = 2131296471;
			
			public const int remove_relativelayout = 2131296472;
			
			public const int right = 2131296473;
			
			public const int right_icon = 2131296474;
			
			public const int right_side = 2131296475;
			
			public const int roku_img_button_leftSide = 2131296476;
			
			public const int roku_img_button_rightSide = 2131296477;
			
			public const int root_container = 2131296478;
			
			public const int save_image_matrix = 2131296479;
			
			public const int save_non_transition_alpha = 2131296480;
			
			public const int save_scale_type = 2131296481;
			
			public const int screen = 2131296482;
			
			public const int scroll = 2131296483;
			
			public const int scrollable = 2131296487;
			
			public const int scrollIndicatorDown = 2131296484;
			
			public const int scrollIndicatorUp = 2131296485;
			
			public const int scrollView = 2131296486;
			
			public const int search_badge = 2131296488;
			
			public const int search_bar = 2131296489;
			
			public const int search_button = 2131296490;
			
			public const int search_close_btn = 2131296491;
			
			public const int search_edit_frame = 2131296492;
			
			public const int search_go_btn = 2131296493;
			
			public const int search_mag_icon = 2131296494;
			
			public const int search_plate = 2131296495;
			
			public const int search_src_text = 2131296496;
			
			public const int search_voice_btn = 2131296497;
			
			public const int seekBar1 = 2131296498;
			
			public const int select_devices_list = 2131296499;
			
			public const int select_dialog_listview = 2131296500;
			
			public const int set_favorites_btn = 2131296501;
			
			public const int SHIFT = 2131296262;
			
			public const int shortcut = 2131296502;
			
			public const int showCustom = 2131296503;
			
			public const int showHome = 2131296504;
			
			public const int showTitle = 2131296505;
			
			public const int skip = 2131296506;
			
			public const int smallLabel = 2131296507;
			
			public const int snackbar_action = 2131296508;
			
			public const int snackbar_text = 2131296509;
			
			public const int snap = 2131296510;
			
			public const int spacer = 2131296511;
			
			public const int spinner_device_picker = 2131296512;
			
			public const int split_action_bar = 2131296513;
			
			public const int src_atop = 2131296514;
			
			public const int src_in = 2131296515;
			
			public const int src_over = 2131296516;
			
			public const int start = 2131296517;
			
			public const int status = 2131296518;
			
			public const int status_bar_album_art = 2131296519;
			
			public const int status_bar_album_name = 2131296520;
			
			public const int status_bar_artist_name = 2131296521;
			
			public const int status_bar_collapse = 2131296522;
			
			public const int status_bar_icon = 2131296523;
			
			public const int status_bar_latest_event_content = 2131296524;
			
			public const int status_bar_next = 2131296525;
			
			public const int status_bar_play = 2131296526;
			
			public const int status_bar_prev = 2131296527;
			
			public const int status_bar_track_name = 2131296528;
			
			public const int submenuarrow = 2131296529;
			
			public const int submit_area = 2131296530;
			
			public const int swipeBox = 2131296531;
			
			public const int swipeRefreshLayout = 2131296532;
			
			public const int SYM = 2131296263;
			
			public const int tabMode = 2131296533;
			
			public const int tag_transition_group = 2131296534;
			
			public const int testIpList = 2131296535;
			
			public const int testIpWipeList = 2131296536;
			
			public const int testSelectButton = 2131296537;
			
			public const int text = 2131296538;
			
			public const int text2 = 2131296539;
			
			public const int textarea = 2131296543;
			
			public const int textinput_counter = 2131296544;
			
			public const int textinput_error = 2131296545;
			
			public const int textSpacerNoButtons = 2131296540;
			
			public const int textSpacerNoTitle = 2131296541;
			
			public const int text_input_password_toggle = 2131296542;
			
			public const int time = 2131296546;
			
			public const int timePicker = 2131296547;
			
			public const int title = 2131296548;
			
			public const int titleDividerNoCustom = 2131296549;
			
			public const int title_template = 2131296550;
			
			public const int toolbar = 2131296551;
			
			public const int top = 2131296552;
			
			public const int topPanel = 2131296553;
			
			public const int touch_outside = 2131296554;
			
			public const int transition_current_scene = 2131296555;
			
			public const int transition_layout_save = 2131296556;
			
			public const int transition_position = 2131296557;
			
			public const int transition_scene_layoutid_cache = 2131296558;
			
			public const int transition_transform = 2131296559;
			
			public const int uniform = 2131296560;
			
			public const int up = 2131296561;
			
			public const int useLogo = 2131296562;
			
			public const int view_offset_helper = 2131296563;
			
			public const int view_pager = 2131296564;
			
			public const int visible = 2131296565;
			
			public const int WidgetToggle = 2131296264;
			
			public const int withText = 2131296566;
			
			public const int wrap_content = 2131296567;
			
			public const int additional_commands_layout = 2131296568;
			
			public const int additional_controls = 2131296569;
			
			public const int additionalControlsLeft = 2131296570;
			
			public const int additionalControlsRight = 2131296571;
			
			public const int alarmButton = 2131296572;
			
			public const int backBTN = 2131296573;
			
			public const int backButton = 2131296574;
			
			public const int backButtonSwipe = 2131296575;
			
			public const int cancel_menu = 2131296576;
			
			public const int ch_min = 2131296577;
			
			public const int ch_pl = 2131296578;
			
			public const int chanDownButton = 2131296579;
			
			public const int changer = 2131296580;
			
			public const int channel_art = 2131296581;
			
			public const int channelDown = 2131296582;
			
			public const int channelsButtonLeft = 2131296583;
			
			public const int channelsButtonRight = 2131296584;
			
			public const int channelsListGrid = 2131296585;
			
			public const int channelUp = 2131296586;
			
			public const int chanUpButton = 2131296587;
			
			public const int closeButton = 2131296588;
			
			public const int closeChannelGrid = 2131296589;
			
			public const int collapsed_view = 2131296590;
			
			public const int connectionChecker = 2131296591;
			
			public const int connectionProgressLeft = 2131296592;
			
			public const int connectionProgressRight = 2131296593;
			
			public const int content = 2131296594;
			
			public const int content_frame = 2131296595;
			
			public const int controls = 2131296596;
			
			public const int desc = 2131296597;
			
			public const int deviceDisplayName = 2131296599;
			
			public const int deviceInfo = 2131296600;
			
			public const int doneButton = 2131296601;
			
			public const int downBTN = 2131296602;
			
			public const int downButton = 2131296603;
			
			public const int dpad_down = 2131296604;
			
			public const int dpad_left = 2131296605;
			
			public const int dpad_right = 2131296606;
			
			public const int dpad_up = 2131296607;
			
			public const int drawer_layout = 2131296608;
			
			public const int fabDelete = 2131296610;
			
			public const int fastforwardBTN = 2131296611;
			
			public const int fastforwardButton = 2131296612;
			
			public const int favoriteChannels = 2131296613;
			
			public const int favorites_layout = 2131296614;
			
			public const int favorites_list = 2131296615;
			
			public const int feature_list_rv = 2131296616;
			
			public const int forward = 2131296617;
			
			public const int hiddenEditText = 2131296618;
			
			public const int homeBTN = 2131296619;
			
			public const int homeButton = 2131296620;
			
			public const int homeButtonSwipe = 2131296621;
			
			public const int indeterminateBar = 2131296622;
			
			public const int intro1_image = 2131296623;
			
			public const int intro_next_btn = 2131296624;
			
			public const int keyboardButton = 2131296625;
			
			public const int keyboardEditText = 2131296626;
			
			public const int layoutCollapsed = 2131296627;
			
			public const int layoutExpanded = 2131296628;
			
			public const int LayoutSavedChannels = 2131296629;
			
			public const int LayoutSwipePad = 2131296630;
			
			public const int leftBTN = 2131296631;
			
			public const int leftButton = 2131296632;
			
			public const int leftSideChevron = 2131296633;
			
			public const int leftSideControl = 2131296634;
			
			public const int leftSideImg = 2131296635;
			
			public const int list = 2131296636;
			
			public const int listButton = 2131296637;
			
			public const int noFavoritesMessage = 2131296638;
			
			public const int notificationAction1 = 2131296639;
			
			public const int notificationAction2 = 2131296640;
			
			public const int notificationAction3 = 2131296641;
			
			public const int notificationAction4 = 2131296642;
			
			public const int notificationAction5 = 2131296643;
			
			public const int notificationChannelPopup = 2131296644;
			
			public const int okButton = 2131296645;
			
			public const int openAppButton = 2131296646;
			
			public const int optionsBTN = 2131296647;
			
			public const int placeholderFragment = 2131296648;
			
			public const int play = 2131296649;
			
			public const int playBTN = 2131296650;
			
			public const int playButton = 2131296651;
			
			public const int powerBTN = 2131296652;
			
			public const int powerButton = 2131296653;
			
			public const int premiumBtn = 2131296654;
			
			public const int rcToolbar = 2131296655;
			
			public const int RecyclerView1 = 2131296656;
			
			public const int RefreshButton = 2131296657;
			
			public const int remote_timer_progress_bar = 2131296658;
			
			public const int replayButton = 2131296659;
			
			public const int reply = 2131296660;
			
			public const int returnButton = 2131296661;
			
			public const int reverse = 2131296662;
			
			public const int reverseBTN = 2131296663;
			
			public const int rewindButton = 2131296664;
			
			public const int rightBTN = 2131296665;
			
			public const int rightButton = 2131296666;
			
			public const int rightSideChevron = 2131296667;
			
			public const int rightSideControl = 2131296668;
			
			public const int rightSideImg = 2131296669;
			
			public const int search = 2131296670;
			
			public const int searchBTN = 2131296671;
			
			public const int searchButton = 2131296672;
			
			public const int select = 2131296673;
			
			public const int selectBTN = 2131296674;
			
			public const int setFavoriteChannels = 2131296675;
			
			public const int settingsBTN = 2131296676;
			
			public const int settingsButtonLeft = 2131296677;
			
			public const int settingsButtonRight = 2131296678;
			
			public const int starButton = 2131296679;
			
			public const int swipePad = 2131296681;
			
			public const int swipeReplayButton = 2131296682;
			
			public const int swipeStarButton = 2131296683;
			
			public const int swipeToggleButtonLeft = 2131296684;
			
			public const int swipeToggleButtonRight = 2131296685;
			
			public const int timer_start = 2131296686;
			
			public const int TimerProgressBar = 2131296687;
			
			public const int toggle = 2131296688;
			
			public const int toggle_additional = 2131296689;
			
			public const int toggle_saved = 2131296690;
			
			public const int toggle_swipe_pad = 2131296691;
			
			public const int toggle_swipe_pad2 = 2131296692;
			
			public const int toggle_tv_commands = 2131296693;
			
			public const int toggle_tv_commands_row2 = 2131296694;
			
			public const int tv = 2131296695;
			
			public const int tv_commands_layout = 2131296696;
			
			public const int tv_control = 2131296697;
			
			public const int tv_controls_layout = 2131296698;
			
			public const int tvButtonLeft = 2131296699;
			
			public const int tvButtonRight = 2131296700;
			
			public const int type = 2131296701;
			
			public const int upBTN = 2131296702;
			
			public const int upButton = 2131296703;
			
			public const int upgrade_btn = 2131296704;
			
			public const int vol_m = 2131296705;
			
			public const int vol_min = 2131296706;
			
			public const int vol_pl = 2131296707;
			
			public const int volDownButton = 2131296708;
			
			public const int volMuteButton = 2131296709;
			
			public const int volumeDown = 2131296710;
			
			public const int volumeMute = 2131296711;
			
			public const int volumeUp = 2131296712;
			
			public const int volUpButton = 2131296713;
			
			public const int widget_item_image = 2131296714;
			
			public const int widget_item_text = 2131296715;
			
			public const int widgetHolder = 2131296716;
			
			public const int widgetPanelBg = 2131296717;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			public const int abc_config_activityDefaultDur = 2131361792;
			
			public const int abc_config_activityShortDur = 2131361793;
			
			public const int app_bar_elevation_anim_duration = 2131361794;
			
			public const int bottom_sheet_slide_duration = 2131361795;
			
			public const int cancel_button_image_alpha = 2131361796;
			
			public const int config_tooltipAnimTime = 2131361797;
			
			public const int design_snackbar_text_max_lines = 2131361798;
			
			public const int google_play_services_version = 2131361799;
			
			public const int hide_password_duration = 2131361800;
			
			public const int show_password_duration = 2131361801;
			
			public const int status_bar_notification_info_maxnum = 2131361802;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Layout
		{
			
			public const int abc_action_bar_title_item = 2131427328;
			
			public const int abc_action_bar_up_container = 2131427329;
			
			public const int abc_action_menu_item_layout = 2131427330;
			
			public const int abc_action_menu_layout = 2131427331;
			
			public const int abc_action_mode_bar = 2131427332;
			
			public const int abc_action_mode_close_item_material = 2131427333;
			
			public const int abc_activity_chooser_view = 2131427334;
			
			public const int abc_activity_chooser_view_list_item = 2131427335;
			
			public const int abc_alert_dialog_button_bar_material = 2131427336;
			
			public const int abc_alert_dialog_material = 2131427337;
			
			public const int abc_alert_dialog_title_material = 2131427338;
			
			public const int abc_dialog_title_material = 2131427339;
			
			public const int abc_expanded_menu_layout = 2131427340;
			
			public const int abc_list_menu_item_checkbox = 2131427341;
			
			public const int abc_list_menu_item_icon = 2131427342;
			
			public const int abc_list_menu_item_layout = 2131427343;
			
			public const int abc_list_menu_item_radio = 2131427344;
			
			public const int abc_popup_menu_header_item_layout = 2131427345;
			
			public const int abc_popup_menu_item_layout = 2131427346;
			
			public const int abc_screen_content_include = 2131427347;
			
			public const int abc_screen_simple = 2131427348;
			
			public const int abc_screen_simple_overlay_action_mode = 2131427349;
			
			public const int abc_screen_toolbar = 2131427350;
			
			public const int abc_search_dropdown_item_icons_2line = 2131427351;
			
			public const int abc_search_view = 2131427352;
			
			public const int abc_select_dialog_material = 2131427353;
			
			public const int activity_device_settings = 2131427354;
			
			public const int activity_intro = 2131427355;
			
			public const int activity_main = 2131427356;
			
			public const int activity_pro_purchase = 2131427357;
			
			public const int content_main = 2131427358;
			
			public const int default_indicator = 2131427359;
			
			public const int design_bottom_navigation_item = 2131427360;
			
			public const int design_bottom_sheet_dialog = 2131427361;
			
			public const int design_layout_snackbar = 2131427362;
			
			public const int design_layout_snackbar_include = 2131427363;
			
			public const int design_layout_tab_icon = 2131427364;
			
			public const int design_layout_tab_text = 2131427365;
			
			public const int design_menu_item_action_area = 2131427366;
			
			public const int design_navigation_item = 2131427367;
			
			public const int design_navigation_item_header = 2131427368;
			
			public const int design_navigation_item_separator = 2131427369;
			
			public const int design_navigation_item_subheader = 2131427370;
			
			public const int design_navigation_menu = 2131427371;
			
			public const int design_navigation_menu_item = 2131427372;
			
			public const int design_text_input_password_icon = 2131427373;
			
			public const int fragment_intro = 2131427374;
			
			public const int fragment_intro2 = 2131427375;
			
			public const int fragment_intro_content = 2131427376;
			
			public const int intro_layout = 2131427377;
			
			public const int intro_layout2 = 2131427378;
			
			public const int layout_floating_widget = 2131427379;
			
			public const int layout_floating_widget_large = 2131427380;
			
			public const int layout_floating_widget_small = 2131427381;
			
			public const int layout_new_ip_profile = 2131427382;
			
			public const int layout_widget = 2131427383;
			
			public const int layout_widget_dark = 2131427384;
			
			public const int layout_widget_full = 2131427385;
			
			public const int layout_widget_full_dark = 2131427386;
			
			public const int layout_widget_full_large = 2131427387;
			
			public const int layout_widget_full_large_dark = 2131427388;
			
			public const int layout_widget_large = 2131427389;
			
			public const int layout_widget_large_dark = 2131427390;
			
			public const int Main = 2131427391;
			
			public const int notification_action = 2131427392;
			
			public const int notification_action_tombstone = 2131427393;
			
			public const int notification_media_action = 2131427394;
			
			public const int notification_media_cancel_action = 2131427395;
			
			public const int notification_template_big_media = 2131427396;
			
			public const int notification_template_big_media_custom = 2131427397;
			
			public const int notification_template_big_media_narrow = 2131427398;
			
			public const int notification_template_big_media_narrow_custom = 2131427399;
			
			public const int notification_template_custom_big = 2131427400;
			
			public const int notification_template_icon_group = 2131427401;
			
			public const int notification_template_lines_media = 2131427402;
			
			public const int notification_template_media = 2131427403;
			
			public const int notification_template_media_custom = 2131427404;
			
			public const int notification_template_part_chronometer = 2131427405;
			
			public const int notification_template_part_time = 2131427406;
			
			public const int popup_device_adapter = 2131427407;
			
			public const int popup_full_channel_list = 2131427408;
			
			public const int popup_notification_list = 2131427409;
			
			public const int progress_indicator = 2131427410;
			
			public const int remote_notificaation_message = 2131427411;
			
			public const int remove_floating_widget_layout = 2131427412;
			
			public const int select_dialog_item_material = 2131427413;
			
			public const int select_dialog_multichoice_material = 2131427414;
			
			public const int select_dialog_singlechoice_material = 2131427415;
			
			public const int settings_toolbar = 2131427416;
			
			public const int slider_layout = 2131427417;
			
			public const int status_bar_expanded = 2131427418;
			
			public const int status_layout = 2131427419;
			
			public const int support_simple_spinner_dropdown_item = 2131427420;
			
			public const int timer_dialog_layout = 2131427421;
			
			public const int tooltip = 2131427422;
			
			public const int view_channels_object = 2131427423;
			
			public const int view_devices_object = 2131427424;
			
			public const int view_notification_action_object = 2131427425;
			
			public const int view_proPurchaseCheckbox = 2131427426;
			
			public const int view_widget_channel_object = 2131427427;
			
			public const int view_widget_devices_object = 2131427428;
			
			public const int activity_device_settings_v2 = 2131427429;
			
			public const int activity_introductionv2 = 2131427430;
			
			public const int activity_preferences = 2131427431;
			
			public const int activity_purchase_pro = 2131427432;
			
			public const int activity_settings = 2131427433;
			
			public const int ChannelCard = 2131427434;
			
			public const int DeviceCard = 2131427435;
			
			public const int DeviceFindMePopup = 2131427436;
			
			public const int fragment_channels_list = 2131427437;
			
			public const int fragment_remote_actions_list = 2131427438;
			
			public const int fs_widget = 2131427439;
			
			public const int fs_widget_large = 2131427440;
			
			public const int fs_widget_small = 2131427441;
			
			public const int item_device = 2131427442;
			
			public const int list_empty_widget = 2131427443;
			
			public const int list_empty_widget_favorites = 2131427444;
			
			public const int list_item_feature_pro = 2131427445;
			
			public const int notification_action_item = 2131427446;
			
			public const int recycle_channels_popup = 2131427447;
			
			public const int remove_floating_widget_view = 2131427448;
			
			public const int settings_act = 2131427449;
			
			public const int widget_channel_item = 2131427450;
			
			public const int widget_collapsed = 2131427451;
			
			public const int widget_collapsed_large = 2131427452;
			
			public const int widget_device_item = 2131427453;
			
			public const int widget_full = 2131427454;
			
			public const int widget_full_large = 2131427455;
			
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
			
			public const int menu_main = 2131492864;
			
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
			
			public const int appearontop = 2131558400;
			
			public const int appearontopv11 = 2131558401;
			
			public const int checkmark = 2131558402;
			
			public const int geometric_background = 2131558403;
			
			public const int ic_launcher = 2131558404;
			
			public const int ic_launcher_foreground = 2131558405;
			
			public const int ic_launcher_round = 2131558406;
			
			public const int ic_launcher_web = 2131558407;
			
			public const int inapp_icon = 2131558408;
			
			public const int inapp_icon2 = 2131558409;
			
			public const int inapp_iconv3_left = 2131558410;
			
			public const int inapp_iconv3_right = 2131558411;
			
			public const int onboarding0 = 2131558412;
			
			public const int onboarding1 = 2131558413;
			
			public const int onboarding2 = 2131558414;
			
			public const int onboarding3 = 2131558415;
			
			public const int onboarding4 = 2131558416;
			
			public const int roku_express = 2131558417;
			
			public const int roku_img = 2131558418;
			
			public const int roku_premiere = 2131558419;
			
			public const int roku_ultra = 2131558420;
			
			public const int streaming_stick = 2131558421;
			
			public const int widget_icon = 2131558422;
			
			public const int widget_icon_full = 2131558423;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
		
		public class String
		{
			
			public const int abc_action_bar_home_description = 2131623938;
			
			public const int abc_action_bar_up_description = 2131623939;
			
			public const int abc_action_menu_overflow_description = 2131623940;
			
			public const int abc_action_mode_done = 2131623941;
			
			public const int abc_activitychooserview_choose_application = 2131623943;
			
			public const int abc_activity_chooser_view_see_all = 2131623942;
			
			public const int abc_capital_off = 2131623944;
			
			public const int abc_capital_on = 2131623945;
			
			public const int abc_font_family_body_1_material = 2131623946;
			
			public const int abc_font_family_body_2_material = 2131623947;
			
			public const int abc_font_family_button_material = 2131623948;
			
			public const int abc_font_family_caption_material = 2131623949;
			
			public const int abc_font_family_display_1_material = 2131623950;
			
			public const int abc_font_family_display_2_material = 2131623951;
			
			public const int abc_font_family_display_3_material = 2131623952;
			
			public const int abc_font_family_display_4_material = 2131623953;
			
			public const int abc_font_family_headline_material = 2131623954;
			
			public const int abc_font_family_menu_material = 2131623955;
			
			public const int abc_font_family_subhead_material = 2131623956;
			
			public const int abc_font_family_title_material = 2131623957;
			
			public const int abc_searchview_description_clear = 2131623959;
			
			public const int abc_searchview_description_query = 2131623960;
			
			public const int abc_searchview_description_search = 2131623961;
			
			public const int abc_searchview_description_submit = 2131623962;
			
			public const int abc_searchview_description_voice = 2131623963;
			
			public const int abc_search_hint = 2131623958;
			
			public const int abc_shareactionprovider_share_with = 2131623964;
			
			public const int abc_shareactionprovider_share_with_application = 2131623965;
			
			public const int abc_toolbar_collapse_description = 2131623966;
			
			public const int annual_price = 2131623967;
			
			public const int appbar_scrolling_view_behavior = 2131623972;
			
			public const int ApplicationName = 2131623936;
			
			public const int app_intro_done_button = 2131623968;
			
			public const int app_intro_skip_button = 2131623969;
			
			public const int app_name = 2131623970;
			
			public const int app_version_number = 2131623971;
			
			public const int bottom_sheet_behavior = 2131623973;
			
			public const int cd_next = 2131623974;
			
			public const int cd_play = 2131623975;
			
			public const int cd_previous = 2131623976;
			
			public const int cd_repeat = 2131623977;
			
			public const int character_counter_pattern = 2131623978;
			
			public const int common_google_play_services_unknown_issue = 2131623980;
			
			public const int com_crashlytics_android_build_id = 2131623979;
			
			public const int create_floating_widget = 2131623981;
			
			public const int default_web_client_id = 2131623982;
			
			public const int define_appintro = 2131623983;
			
			public const int draw_other_app_permission_denied = 2131623984;
			
			public const int featureDesc = 2131623985;
			
			public const int featuresList = 2131623986;
			
			public const int firebase_database_url = 2131623987;
			
			public const int floating_widget_details = 2131623988;
			
			public const int floating_widget_label = 2131623989;
			
			public const int gcm_defaultSenderId = 2131623990;
			
			public const int google_api_key = 2131623991;
			
			public const int google_app_id = 2131623992;
			
			public const int google_crash_reporting_api_key = 2131623993;
			
			public const int google_storage_bucket = 2131623994;
			
			public const int Hello = 2131623937;
			
			public const int library_appintro_author = 2131623995;
			
			public const int library_appintro_authorWebsite = 2131623996;
			
			public const int library_appintro_classPath = 2131623997;
			
			public const int library_appintro_isOpenSource = 2131623998;
			
			public const int library_appintro_libraryDescription = 2131623999;
			
			public const int library_appintro_libraryName = 2131624000;
			
			public const int library_appintro_libraryVersion = 2131624001;
			
			public const int library_appintro_libraryWebsite = 2131624002;
			
			public const int library_appintro_licenseId = 2131624003;
			
			public const int library_appintro_repositoryLink = 2131624004;
			
			public const int menu_settings = 2131624005;
			
			public const int password_toggle_content_description = 2131624006;
			
			public const int path_password_eye = 2131624007;
			
			public const int path_password_eye_mask_strike_through = 2131624008;
			
			public const int path_password_eye_mask_visible = 2131624009;
			
			public const int path_password_strike_through = 2131624010;
			
			public const int search_menu_title = 2131624011;
			
			public const int status_bar_notification_info_overflow = 2131624012;
			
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
			
			public const int AppTheme = 2131689472;
			
			public const int AppTheme_Dark = 2131689473;
			
			public const int AppTheme_Dark_NoActionBar = 2131689474;
			
			public const int AppTheme_NoActionBar = 2131689475;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public class Xml
		{
			
			public const int app_settings = 2131755008;
			
			public const int device_settings = 2131755009;
			
			public const int sleep_timer = 2131755010;
			
			public const int widget_collapsed_info = 2131755011;
			
			public const int widget_full_info = 2131755012;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
	}
}
#pragma warning restore 1591
