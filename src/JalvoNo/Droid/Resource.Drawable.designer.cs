#pragma warning disable 1591

namespace JalvoNo.Droid {
	
	
	public partial class Resource {
		
		public class Drawable {
			
			public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
			
			public const int abc_action_bar_item_background_material = 2130837505;
			
			public const int abc_btn_borderless_material = 2130837506;
			
			public const int abc_btn_check_material = 2130837507;
			
			public const int abc_btn_check_to_on_mtrl_000 = 2130837508;
			
			public const int abc_btn_check_to_on_mtrl_015 = 2130837509;
			
			public const int abc_btn_colored_material = 2130837510;
			
			public const int abc_btn_default_mtrl_shape = 2130837511;
			
			public const int abc_btn_radio_material = 2130837512;
			
			public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;
			
			public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;
			
			public const int abc_btn_switch_to_on_mtrl_00001 = 2130837515;
			
			public const int abc_btn_switch_to_on_mtrl_00012 = 2130837516;
			
			public const int abc_cab_background_internal_bg = 2130837517;
			
			public const int abc_cab_background_top_material = 2130837518;
			
			public const int abc_cab_background_top_mtrl_alpha = 2130837519;
			
			public const int abc_control_background_material = 2130837520;
			
			public const int abc_dialog_material_background = 2130837521;
			
			public const int abc_edit_text_material = 2130837522;
			
			public const int abc_ic_ab_back_material = 2130837523;
			
			public const int abc_ic_arrow_drop_right_black_24dp = 2130837524;
			
			public const int abc_ic_clear_material = 2130837525;
			
			public const int abc_ic_commit_search_api_mtrl_alpha = 2130837526;
			
			public const int abc_ic_go_search_api_material = 2130837527;
			
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837528;
			
			public const int abc_ic_menu_cut_mtrl_alpha = 2130837529;
			
			public const int abc_ic_menu_overflow_material = 2130837530;
			
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837531;
			
			public const int abc_ic_menu_selectall_mtrl_alpha = 2130837532;
			
			public const int abc_ic_menu_share_mtrl_alpha = 2130837533;
			
			public const int abc_ic_search_api_material = 2130837534;
			
			public const int abc_ic_star_black_16dp = 2130837535;
			
			public const int abc_ic_star_black_36dp = 2130837536;
			
			public const int abc_ic_star_black_48dp = 2130837537;
			
			public const int abc_ic_star_half_black_16dp = 2130837538;
			
			public const int abc_ic_star_half_black_36dp = 2130837539;
			
			public const int abc_ic_star_half_black_48dp = 2130837540;
			
			public const int abc_ic_voice_search_api_material = 2130837541;
			
			public const int abc_item_background_holo_dark = 2130837542;
			
			public const int abc_item_background_holo_light = 2130837543;
			
			public const int abc_list_divider_mtrl_alpha = 2130837544;
			
			public const int abc_list_focused_holo = 2130837545;
			
			public const int abc_list_longpressed_holo = 2130837546;
			
			public const int abc_list_pressed_holo_dark = 2130837547;
			
			public const int abc_list_pressed_holo_light = 2130837548;
			
			public const int abc_list_selector_background_transition_holo_dark = 2130837549;
			
			public const int abc_list_selector_background_transition_holo_light = 2130837550;
			
			public const int abc_list_selector_disabled_holo_dark = 2130837551;
			
			public const int abc_list_selector_disabled_holo_light = 2130837552;
			
			public const int abc_list_selector_holo_dark = 2130837553;
			
			public const int abc_list_selector_holo_light = 2130837554;
			
			public const int abc_menu_hardkey_panel_mtrl_mult = 2130837555;
			
			public const int abc_popup_background_mtrl_mult = 2130837556;
			
			public const int abc_ratingbar_indicator_material = 2130837557;
			
			public const int abc_ratingbar_material = 2130837558;
			
			public const int abc_ratingbar_small_material = 2130837559;
			
			public const int abc_scrubber_control_off_mtrl_alpha = 2130837560;
			
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837561;
			
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837562;
			
			public const int abc_scrubber_primary_mtrl_alpha = 2130837563;
			
			public const int abc_scrubber_track_mtrl_alpha = 2130837564;
			
			public const int abc_seekbar_thumb_material = 2130837565;
			
			public const int abc_seekbar_tick_mark_material = 2130837566;
			
			public const int abc_seekbar_track_material = 2130837567;
			
			public const int abc_spinner_mtrl_am_alpha = 2130837568;
			
			public const int abc_spinner_textfield_background_material = 2130837569;
			
			public const int abc_switch_thumb_material = 2130837570;
			
			public const int abc_switch_track_mtrl_alpha = 2130837571;
			
			public const int abc_tab_indicator_material = 2130837572;
			
			public const int abc_tab_indicator_mtrl_alpha = 2130837573;
			
			public const int abc_text_cursor_material = 2130837574;
			
			public const int abc_text_select_handle_left_mtrl_dark = 2130837575;
			
			public const int abc_text_select_handle_left_mtrl_light = 2130837576;
			
			public const int abc_text_select_handle_middle_mtrl_dark = 2130837577;
			
			public const int abc_text_select_handle_middle_mtrl_light = 2130837578;
			
			public const int abc_text_select_handle_right_mtrl_dark = 2130837579;
			
			public const int abc_text_select_handle_right_mtrl_light = 2130837580;
			
			public const int abc_textfield_activated_mtrl_alpha = 2130837581;
			
			public const int abc_textfield_default_mtrl_alpha = 2130837582;
			
			public const int abc_textfield_search_activated_mtrl_alpha = 2130837583;
			
			public const int abc_textfield_search_default_mtrl_alpha = 2130837584;
			
			public const int abc_textfield_search_material = 2130837585;
			
			public const int abc_vector_test = 2130837586;
			
			public const int accinfofn_icon = 2130837587;
			
			public const int acttach2 = 2130837588;
			
			public const int acttachimage = 2130837589;
			
			public const int adv_background = 2130837590;
			
			public const int amu_bubble_mask = 2130837591;
			
			public const int amu_bubble_shadow = 2130837592;
			
			public const int attach = 2130837593;
			
			public const int attached_files = 2130837594;
			
			public const int Avatar = 2130837595;
			
			public const int avd_hide_password = 2130837596;
			
			public const int avd_hide_password_1 = 2130837992;
			
			public const int avd_hide_password_2 = 2130837993;
			
			public const int avd_hide_password_3 = 2130837994;
			
			public const int avd_show_password = 2130837597;
			
			public const int avd_show_password_1 = 2130837995;
			
			public const int avd_show_password_2 = 2130837996;
			
			public const int avd_show_password_3 = 2130837997;
			
			public const int backFn = 2130837598;
			
			public const int background = 2130837599;
			
			public const int backgroundnew = 2130837600;
			
			public const int banner = 2130837601;
			
			public const int banner1 = 2130837602;
			
			public const int banner2 = 2130837603;
			
			public const int banner3 = 2130837604;
			
			public const int block = 2130837605;
			
			public const int block2 = 2130837606;
			
			public const int blockfn = 2130837607;
			
			public const int bonus = 2130837608;
			
			public const int bonusfn_icon = 2130837609;
			
			public const int bonusnew = 2130837610;
			
			public const int borderradius = 2130837611;
			
			public const int borderradius2 = 2130837612;
			
			public const int borderradius3 = 2130837613;
			
			public const int borderradiusblue = 2130837614;
			
			public const int borderradiusratenum = 2130837615;
			
			public const int buttongray = 2130837616;
			
			public const int buttongreen = 2130837617;
			
			public const int buttonradius = 2130837618;
			
			public const int buttonradiusblack = 2130837619;
			
			public const int buttonradiusblack2 = 2130837620;
			
			public const int buttonradiusblack3 = 2130837621;
			
			public const int buttonradiusblack4 = 2130837622;
			
			public const int buttonradiusblue = 2130837623;
			
			public const int buttonradiusgray = 2130837624;
			
			public const int calendar = 2130837625;
			
			public const int calendar2 = 2130837626;
			
			public const int calendarfn = 2130837627;
			
			public const int callorder = 2130837628;
			
			public const int camera = 2130837629;
			
			public const int Camera1 = 2130837630;
			
			public const int Camera12 = 2130837631;
			
			public const int camera_crop_height = 2130837632;
			
			public const int camera_crop_width = 2130837633;
			
			public const int cameracmnd_ic = 2130837634;
			
			public const int cameranew = 2130837635;
			
			public const int cancel = 2130837636;
			
			public const int cancel2 = 2130837637;
			
			public const int cancelorder = 2130837638;
			
			public const int checkorgane27 = 2130837639;
			
			public const int circlered = 2130837640;
			
			public const int circletextredxml = 2130837641;
			
			public const int clock = 2130837642;
			
			public const int close = 2130837643;
			
			public const int closecircle = 2130837644;
			
			public const int closecircle2 = 2130837645;
			
			public const int closefn = 2130837646;
			
			public const int comment = 2130837647;
			
			public const int common_full_open_on_phone = 2130837648;
			
			public const int common_google_signin_btn_icon_dark = 2130837649;
			
			public const int common_google_signin_btn_icon_dark_focused = 2130837650;
			
			public const int common_google_signin_btn_icon_dark_normal = 2130837651;
			
			public const int common_google_signin_btn_icon_dark_normal_background = 2130837652;
			
			public const int common_google_signin_btn_icon_disabled = 2130837653;
			
			public const int common_google_signin_btn_icon_light = 2130837654;
			
			public const int common_google_signin_btn_icon_light_focused = 2130837655;
			
			public const int common_google_signin_btn_icon_light_normal = 2130837656;
			
			public const int common_google_signin_btn_icon_light_normal_background = 2130837657;
			
			public const int common_google_signin_btn_text_dark = 2130837658;
			
			public const int common_google_signin_btn_text_dark_focused = 2130837659;
			
			public const int common_google_signin_btn_text_dark_normal = 2130837660;
			
			public const int common_google_signin_btn_text_dark_normal_background = 2130837661;
			
			public const int common_google_signin_btn_text_disabled = 2130837662;
			
			public const int common_google_signin_btn_text_light = 2130837663;
			
			public const int common_google_signin_btn_text_light_focused = 2130837664;
			
			public const int common_google_signin_btn_text_light_normal = 2130837665;
			
			public const int common_google_signin_btn_text_light_normal_background = 2130837666;
			
			public const int complain = 2130837667;
			
			public const int Custom_Ratingbar_Big = 2130837668;
			
			public const int Custom_Ratingbar_Small = 2130837669;
			
			public const int customcheckbox = 2130837670;
			
			public const int customcheckbox2 = 2130837671;
			
			public const int customdivideritem = 2130837672;
			
			public const int customimage = 2130837673;
			
			public const int customimagecircle = 2130837674;
			
			public const int customimagered = 2130837675;
			
			public const int customratingbar56 = 2130837676;
			
			public const int customratingstars = 2130837677;
			
			public const int desfn = 2130837678;
			
			public const int design_bottom_navigation_item_background = 2130837679;
			
			public const int design_fab_background = 2130837680;
			
			public const int design_ic_visibility = 2130837681;
			
			public const int design_ic_visibility_off = 2130837682;
			
			public const int design_password_eye = 2130837683;
			
			public const int design_snackbar_background = 2130837684;
			
			public const int donwarrow_icon = 2130837685;
			
			public const int donwarrow_icon1 = 2130837686;
			
			public const int dotgreen = 2130837687;
			
			public const int downarrow = 2130837688;
			
			public const int dribbble_load = 2130837689;
			
			public const int duedate = 2130837690;
			
			public const int duedate1 = 2130837691;
			
			public const int duedate2 = 2130837692;
			
			public const int dv1 = 2130837693;
			
			public const int dv2 = 2130837694;
			
			public const int editborder = 2130837695;
			
			public const int editborder2 = 2130837696;
			
			public const int editborder2_2 = 2130837697;
			
			public const int editborder3 = 2130837698;
			
			public const int editborderred = 2130837699;
			
			public const int editnoboder = 2130837700;
			
			public const int facebook = 2130837701;
			
			public const int facebookicon = 2130837702;
			
			public const int gif2 = 2130837703;
			
			public const int gif_pts50 = 2130837704;
			
			public const int gif_pts60 = 2130837705;
			
			public const int gift = 2130837706;
			
			public const int giftlefttfn = 2130837707;
			
			public const int giftlefttfn2 = 2130837708;
			
			public const int gifttfn = 2130837709;
			
			public const int gifttfn2 = 2130837710;
			
			public const int googleg_disabled_color_18 = 2130837711;
			
			public const int googleg_standard_color_18 = 2130837712;
			
			public const int heart = 2130837713;
			
			public const int heart3 = 2130837714;
			
			public const int heartfn = 2130837715;
			
			public const int heartfnfn = 2130837716;
			
			public const int help = 2130837717;
			
			public const int help2 = 2130837718;
			
			public const int helpb = 2130837719;
			
			public const int hisfn = 2130837720;
			
			public const int hisfn1 = 2130837721;
			
			public const int hisfn_icon = 2130837722;
			
			public const int hisleftfn = 2130837723;
			
			public const int homefn_icon = 2130837724;
			
			public const int homeic = 2130837725;
			
			public const int homered = 2130837726;
			
			public const int homered1 = 2130837727;
			
			public const int homeredsma = 2130837728;
			
			public const int homeredsmab = 2130837729;
			
			public const int ic_bell = 2130837730;
			
			public const int ic_clock = 2130837731;
			
			public const int ico_info = 2130837732;
			
			public const int Icon = 2130837733;
			
			public const int icon_addkhuyenmai = 2130837734;
			
			public const int icon_addnote = 2130837735;
			
			public const int icon_adress = 2130837736;
			
			public const int icon_attention2 = 2130837737;
			
			public const int icon_back25 = 2130837738;
			
			public const int icon_back30 = 2130837739;
			
			public const int icon_bound = 2130837740;
			
			public const int icon_call = 2130837741;
			
			public const int icon_camera = 2130837742;
			
			public const int icon_camera_vienden = 2130837743;
			
			public const int icon_car4 = 2130837744;
			
			public const int icon_car4l = 2130837745;
			
			public const int icon_car4n = 2130837746;
			
			public const int icon_car4sheat = 2130837747;
			
			public const int icon_car4w = 2130837748;
			
			public const int icon_car4y = 2130837749;
			
			public const int icon_car5n = 2130837750;
			
			public const int icon_car5y = 2130837751;
			
			public const int icon_car7 = 2130837752;
			
			public const int icon_car7n = 2130837753;
			
			public const int icon_car7sheat = 2130837754;
			
			public const int icon_car7y = 2130837755;
			
			public const int icon_carpoli35 = 2130837756;
			
			public const int icon_Centerspotlight = 2130837757;
			
			public const int icon_check = 2130837758;
			
			public const int icon_choose_image = 2130837759;
			
			public const int icon_choosetime = 2130837760;
			
			public const int icon_chuyengia = 2130837761;
			
			public const int icon_circleChecked = 2130837762;
			
			public const int icon_circleUnChecked = 2130837763;
			
			public const int icon_circlewhite = 2130837764;
			
			public const int icon_close25 = 2130837765;
			
			public const int icon_confirm20 = 2130837766;
			
			public const int icon_copy40 = 2130837767;
			
			public const int Icon_Crop = 2130837768;
			
			public const int icon_currentPosition = 2130837769;
			
			public const int icon_doi_100 = 2130837770;
			
			public const int icon_doi_50 = 2130837771;
			
			public const int icon_face = 2130837772;
			
			public const int icon_facebook30 = 2130837773;
			
			public const int icon_finish1 = 2130837774;
			
			public const int icon_giftMail = 2130837775;
			
			public const int icon_giftMail30 = 2130837776;
			
			public const int icon_heart = 2130837777;
			
			public const int icon_house = 2130837778;
			
			public const int icon_huy = 2130837779;
			
			public const int icon_huy_xam = 2130837780;
			
			public const int icon_khuhoi = 2130837781;
			
			public const int icon_location = 2130837782;
			
			public const int icon_locationG = 2130837783;
			
			public const int icon_locationR = 2130837784;
			
			public const int icon_logoAlneFen = 2130837785;
			
			public const int icon_mailMail = 2130837786;
			
			public const int icon_mastercard = 2130837787;
			
			public const int icon_menu1 = 2130837788;
			
			public const int icon_mobileNew = 2130837789;
			
			public const int icon_moi = 2130837790;
			
			public const int icon_mylocation = 2130837791;
			
			public const int icon_note = 2130837792;
			
			public const int icon_alnefen = 2130837793;
			
			public const int icon_okiafpay = 2130837794;
			
			public const int icon_passkey = 2130837795;
			
			public const int icon_passLockNew = 2130837796;
			
			public const int icon_payment = 2130837797;
			
			public const int icon_phone2 = 2130837798;
			
			public const int icon_photo = 2130837799;
			
			public const int icon_point = 2130837800;
			
			public const int icon_point1 = 2130837801;
			
			public const int icon_rateStart = 2130837802;
			
			public const int icon_rateStart_23 = 2130837803;
			
			public const int icon_rateStart_30 = 2130837804;
			
			public const int icon_rateStart_35 = 2130837805;
			
			public const int icon_rateStart_45 = 2130837806;
			
			public const int icon_regis = 2130837807;
			
			public const int icon_s = 2130837808;
			
			public const int icon_savemate = 2130837809;
			
			public const int icon_sendmess = 2130837810;
			
			public const int icon_share = 2130837811;
			
			public const int Icon_Small = 2130837812;
			
			public const int icon_sos = 2130837813;
			
			public const int icon_squareChecked = 2130837814;
			
			public const int icon_squareCheckedRed = 2130837815;
			
			public const int icon_squareUnChecked = 2130837816;
			
			public const int icon_star56 = 2130837817;
			
			public const int icon_stat1 = 2130837818;
			
			public const int icon_takephoto = 2130837819;
			
			public const int icon_thang = 2130837820;
			
			public const int icon_thanhtoan = 2130837821;
			
			public const int icon_time = 2130837822;
			
			public const int icon_tronden = 2130837823;
			
			public const int icon_userInfo = 2130837824;
			
			public const int icon_vn = 2130837825;
			
			public const int icon_voucher = 2130837826;
			
			public const int icon_xacnhan = 2130837827;
			
			public const int icon_xoay = 2130837828;
			
			public const int IconCus72 = 2130837829;
			
			public const int iconmaker = 2130837830;
			
			public const int IconSmall = 2130837831;
			
			public const int ID_BACK = 2130837832;
			
			public const int ID_FRONT = 2130837833;
			
			public const int info = 2130837834;
			
			public const int info3 = 2130837835;
			
			public const int infofn = 2130837836;
			
			public const int infofn2 = 2130837837;
			
			public const int langfn = 2130837838;
			
			public const int langfn2 = 2130837839;
			
			public const int langfn_icon = 2130837840;
			
			public const int layoutlinegray = 2130837841;
			
			public const int layoutlinegraystrong = 2130837842;
			
			public const int layoutlineorange = 2130837843;
			
			public const int layoutlinered = 2130837844;
			
			public const int layoutlinetop = 2130837845;
			
			public const int layoutlinetop2 = 2130837846;
			
			public const int layoutlinetopbot = 2130837847;
			
			public const int layoutlinewhite = 2130837848;
			
			public const int left = 2130837849;
			
			public const int left_MenuNew = 2130837850;
			
			public const int leftmenubd = 2130837851;
			
			public const int leftmenubd1 = 2130837852;
			
			public const int letter = 2130837853;
			
			public const int like = 2130837854;
			
			public const int likefn = 2130837855;
			
			public const int likefn2 = 2130837856;
			
			public const int linebotback = 2130837857;
			
			public const int lineleftgary = 2130837858;
			
			public const int location = 2130837859;
			
			public const int logo2 = 2130837860;
			
			public const int logo_dangnhap = 2130837861;
			
			public const int logomini = 2130837862;
			
			public const int logomini2 = 2130837863;
			
			public const int logonew = 2130837864;
			
			public const int logonewn = 2130837865;
			
			public const int logonewn_old = 2130837866;
			
			public const int logouttfn_icon = 2130837867;
			
			public const int love_ic2 = 2130837868;
			
			public const int love_ic3 = 2130837869;
			
			public const int lovefnh = 2130837870;
			
			public const int lovelefttfn = 2130837871;
			
			public const int lovelefttfn2 = 2130837872;
			
			public const int mailboxfn_icon = 2130837873;
			
			public const int mailshare = 2130837874;
			
			public const int menu = 2130837875;
			
			public const int menuLeftfn = 2130837876;
			
			public const int mess = 2130837877;
			
			public const int mess2 = 2130837878;
			
			public const int money2 = 2130837879;
			
			public const int money40 = 2130837880;
			
			public const int money50 = 2130837881;
			
			public const int moneyfn = 2130837882;
			
			public const int moresorder = 2130837883;
			
			public const int nameic = 2130837884;
			
			public const int navigation_empty_icon = 2130837885;
			
			public const int nextdate = 2130837886;
			
			public const int noborder = 2130837887;
			
			public const int notice = 2130837888;
			
			public const int noticefn = 2130837889;
			
			public const int noticefn2 = 2130837890;
			
			public const int notification_action_background = 2130837891;
			
			public const int notification_bg = 2130837892;
			
			public const int notification_bg_low = 2130837893;
			
			public const int notification_bg_low_normal = 2130837894;
			
			public const int notification_bg_low_pressed = 2130837895;
			
			public const int notification_bg_normal = 2130837896;
			
			public const int notification_bg_normal_pressed = 2130837897;
			
			public const int notification_icon_background = 2130837898;
			
			public const int notification_template_icon_bg = 2130837990;
			
			public const int notification_template_icon_low_bg = 2130837991;
			
			public const int notification_tile_bg = 2130837899;
			
			public const int notify = 2130837900;
			
			public const int notify50 = 2130837901;
			
			public const int notify_bg = 2130837902;
			
			public const int notify_panel_notification_icon_bg = 2130837903;
			
			public const int notifytfn = 2130837904;
			
			public const int ntoe = 2130837905;
			
			public const int garvelia = 2130837906;
			
			public const int onlinepay = 2130837907;
			
			public const int order = 2130837908;
			
			public const int order2 = 2130837909;
			
			public const int otpcode2 = 2130837910;
			
			public const int pass = 2130837911;
			
			public const int passfn_icon = 2130837912;
			
			public const int passnew = 2130837913;
			
			public const int passreic = 2130837914;
			
			public const int paymentfn = 2130837915;
			
			public const int paymentfn2 = 2130837916;
			
			public const int people1 = 2130837917;
			
			public const int people2 = 2130837918;
			
			public const int phone = 2130837919;
			
			public const int phone2 = 2130837920;
			
			public const int phoneic2 = 2130837921;
			
			public const int phonereg = 2130837922;
			
			public const int places_ic_clear = 2130837923;
			
			public const int places_ic_search = 2130837924;
			
			public const int powered_by_google_dark = 2130837925;
			
			public const int powered_by_google_light = 2130837926;
			
			public const int prev = 2130837927;
			
			public const int promonew = 2130837928;
			
			public const int promotion = 2130837929;
			
			public const int que = 2130837930;
			
			public const int radius = 2130837931;
			
			public const int radius2 = 2130837932;
			
			public const int radius3 = 2130837933;
			
			public const int raidusor = 2130837934;
			
			public const int rateworker = 2130837935;
			
			public const int referlogo = 2130837936;
			
			public const int right = 2130837937;
			
			public const int searchic = 2130837938;
			
			public const int ser1 = 2130837939;
			
			public const int ser2 = 2130837940;
			
			public const int ser3 = 2130837941;
			
			public const int ser4 = 2130837942;
			
			public const int shadowbotright = 2130837943;
			
			public const int shadowright = 2130837944;
			
			public const int sharefn = 2130837945;
			
			public const int sharefn2 = 2130837946;
			
			public const int sort = 2130837947;
			
			public const int spinner_bg = 2130837948;
			
			public const int spinner_bg2 = 2130837949;
			
			public const int spinner_bg3 = 2130837950;
			
			public const int spinner_item = 2130837951;
			
			public const int spinner_item2 = 2130837952;
			
			public const int spinner_item3 = 2130837953;
			
			public const int splashscreen = 2130837954;
			
			public const int spotlight = 2130837955;
			
			public const int squareblack = 2130837956;
			
			public const int startview = 2130837957;
			
			public const int starview2 = 2130837958;
			
			public const int supfn = 2130837959;
			
			public const int supfn2 = 2130837960;
			
			public const int supfn_icon = 2130837961;
			
			public const int text_red_botron = 2130837962;
			
			public const int textbotronchat = 2130837963;
			
			public const int textbotronchatcus = 2130837964;
			
			public const int textbotrongoc = 2130837965;
			
			public const int textbotrongockomau = 2130837966;
			
			public const int textbotrongocxam = 2130837967;
			
			public const int textbotrongocxamnhat = 2130837968;
			
			public const int textbotronred = 2130837969;
			
			public const int textchatbotronxanh = 2130837970;
			
			public const int textdo_vientrang_kobotron = 2130837971;
			
			public const int textkovienkomau = 2130837972;
			
			public const int textshadow = 2130837973;
			
			public const int texttrang_vienden_kobotron = 2130837974;
			
			public const int texttronden = 2130837975;
			
			public const int textvienxam = 2130837976;
			
			public const int textvienxambotron = 2130837977;
			
			public const int textxamviendo = 2130837978;
			
			public const int textxamvienxam = 2130837979;
			
			public const int time50 = 2130837980;
			
			public const int vpi__tab_indicator = 2130837981;
			
			public const int vpi__tab_selected_focused_holo = 2130837982;
			
			public const int vpi__tab_selected_holo = 2130837983;
			
			public const int vpi__tab_selected_pressed_holo = 2130837984;
			
			public const int vpi__tab_unselected_focused_holo = 2130837985;
			
			public const int vpi__tab_unselected_holo = 2130837986;
			
			public const int vpi__tab_unselected_pressed_holo = 2130837987;
			
			public const int xleftmenu = 2130837988;
			
			public const int zoom = 2130837989;
			
			public const int Flag_48px = 2130837998;
			
			public const int Icons_ic_dropoff_point = 2130837999;
			
			public const int Icons_ic_end_point = 2130838000;
			
			public const int Menu_right_button = 2130838001;
			
			public const int My_Location_48px = 2130838002;
			
			public const int OKIAFPAY_bg = 2130838003;
			
			public const int SimpleSpinerText = 2130838004;
			
			public const int alnefen08 = 2130838005;
			
			public const int alnefen09 = 2130838006;
			
			public const int avata_icon = 2130838007;
			
			public const int avatardefault = 2130838008;
			
			public const int back = 2130838009;
			
			public const int bf_1 = 2130838010;
			
			public const int bf_2 = 2130838011;
			
			public const int bf_3 = 2130838012;
			
			public const int c001 = 2130838013;
			
			public const int c002 = 2130838014;
			
			public const int custom_background_calendar = 2130838015;
			
			public const int driver_musiqi1 = 2130838016;
			
			public const int driver_musiqi2 = 2130838017;
			
			public const int exit_arrow = 2130838018;
			
			public const int giasu_onboarding_1 = 2130838019;
			
			public const int giasu_onboarding_2 = 2130838020;
			
			public const int giasu_onboarding_3 = 2130838021;
			
			public const int ic_032_Cash = 2130838022;
			
			public const int ic_avatar_cus = 2130838023;
			
			public const int ic_drawer = 2130838024;
			
			public const int ic_heart = 2130838025;
			
			public const int ic_heart1 = 2130838026;
			
			public const int iconMenu1 = 2130838027;
			
			public const int iconMenu10 = 2130838028;
			
			public const int iconMenu2 = 2130838029;
			
			public const int iconMenu3 = 2130838030;
			
			public const int iconMenu4 = 2130838031;
			
			public const int iconMenu6 = 2130838032;
			
			public const int iconMenu7 = 2130838033;
			
			public const int iconMenu8 = 2130838034;
			
			public const int iconMenu9 = 2130838035;
			
			public const int icon_arrow_up = 2130838036;
			
			public const int icon_avatar = 2130838037;
			
			public const int icon_hear_full = 2130838038;
			
			public const int icon_heart_empty = 2130838039;
			
			public const int icon_heart_full = 2130838040;
			
			public const int icon_sv = 2130838041;
			
			public const int iconfavouritew = 2130838042;
			
			public const int iconfavouritey = 2130838043;
			
			public const int iconhttienmat = 2130838044;
			
			public const int launcher_round = 2130838045;
			
			public const int logo_pay = 2130838046;
			
			public const int marker13 = 2130838047;
			
			public const int marker5 = 2130838048;
			
			public const int markerGo = 2130838049;
			
			public const int markerGreen = 2130838050;
			
			public const int marker_end = 2130838051;
			
			public const int marker_start = 2130838052;
			
			public const int noimage = 2130838053;
			
			public const int nowork = 2130838054;
			
			public const int payment_new = 2130838055;
			
			public const int payment_new_b = 2130838056;
			
			public const int pin_end = 2130838057;
			
			public const int pin_start = 2130838058;
			
			public const int spinerNoneSelectedItem3 = 2130838059;
			
			public const int spinner_vietten_gkl = 2130838060;
			
			public const int spinnerlayout = 2130838061;
			
			public const int transparent = 2130838062;
			
			public const int user_avatar = 2130838063;
			
			public const int userbusy = 2130838064;
			
			public const int usercustomer = 2130838065;
			
			public const int userfree = 2130838066;
			
			public const int work = 2130838067;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
	}
}
