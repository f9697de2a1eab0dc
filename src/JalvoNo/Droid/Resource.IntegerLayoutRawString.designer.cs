#pragma warning disable 1591

namespace JalvoNo.Droid {
    
    
    public partial class Resource {
        
        public partial class Id {
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public class Integer {
            
            // aapt resource value: 0x7f0a0001
            public const int abc_config_activityDefaultDur = 2131361793;
            
            // aapt resource value: 0x7f0a0002
            public const int abc_config_activityShortDur = 2131361794;
            
            // aapt resource value: 0x7f0a0006
            public const int app_bar_elevation_anim_duration = 2131361798;
            
            // aapt resource value: 0x7f0a0007
            public const int bottom_sheet_slide_duration = 2131361799;
            
            // aapt resource value: 0x7f0a0003
            public const int cancel_button_image_alpha = 2131361795;
            
            // aapt resource value: 0x7f0a000f
            public const int card_flip_time_full = 2131361807;
            
            // aapt resource value: 0x7f0a0010
            public const int card_flip_time_half = 2131361808;
            
            // aapt resource value: 0x7f0a0011
            public const int config_mediumAnimTime = 2131361809;
            
            // aapt resource value: 0x7f0a000a
            public const int default_circle_indicator_orientation = 2131361802;
            
            // aapt resource value: 0x7f0a000b
            public const int default_title_indicator_footer_indicator_style = 2131361803;
            
            // aapt resource value: 0x7f0a000c
            public const int default_title_indicator_line_position = 2131361804;
            
            // aapt resource value: 0x7f0a000d
            public const int default_underline_indicator_fade_delay = 2131361805;
            
            // aapt resource value: 0x7f0a000e
            public const int default_underline_indicator_fade_length = 2131361806;
            
            // aapt resource value: 0x7f0a0005
            public const int design_snackbar_text_max_lines = 2131361797;
            
            // aapt resource value: 0x7f0a0000
            public const int google_play_services_version = 2131361792;
            
            // aapt resource value: 0x7f0a0008
            public const int hide_password_duration = 2131361800;
            
            // aapt resource value: 0x7f0a0009
            public const int show_password_duration = 2131361801;
            
            // aapt resource value: 0x7f0a0004
            public const int status_bar_notification_info_maxnum = 2131361796;
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
        
        public class Layout {
            
            // aapt resource value: 0x7f030000
            public const int abc_action_bar_title_item = 2130903040;
            
            // aapt resource value: 0x7f030001
            public const int abc_action_bar_up_container = 2130903041;
            
            // aapt resource value: 0x7f030002
            public const int abc_action_bar_view_list_nav_layout = 2130903042;
            
            // aapt resource value: 0x7f030003
            public const int abc_action_menu_item_layout = 2130903043;
            
            // aapt resource value: 0x7f030004
            public const int abc_action_menu_layout = 2130903044;
            
            // aapt resource value: 0x7f030005
            public const int abc_action_mode_bar = 2130903045;
            
            // aapt resource value: 0x7f030006
            public const int abc_action_mode_close_item_material = 2130903046;
            
            // aapt resource value: 0x7f030007
            public const int abc_activity_chooser_view = 2130903047;
            
            // aapt resource value: 0x7f030008
            public const int abc_activity_chooser_view_list_item = 2130903048;
            
            // aapt resource value: 0x7f030009
            public const int abc_alert_dialog_button_bar_material = 2130903049;
            
            // aapt resource value: 0x7f03000a
            public const int abc_alert_dialog_material = 2130903050;
            
            // aapt resource value: 0x7f03000b
            public const int abc_alert_dialog_title_material = 2130903051;
            
            // aapt resource value: 0x7f03000c
            public const int abc_dialog_title_material = 2130903052;
            
            // aapt resource value: 0x7f03000d
            public const int abc_expanded_menu_layout = 2130903053;
            
            // aapt resource value: 0x7f03000e
            public const int abc_list_menu_item_checkbox = 2130903054;
            
            // aapt resource value: 0x7f03000f
            public const int abc_list_menu_item_icon = 2130903055;
            
            // aapt resource value: 0x7f030010
            public const int abc_list_menu_item_layout = 2130903056;
            
            // aapt resource value: 0x7f030011
            public const int abc_list_menu_item_radio = 2130903057;
            
            // aapt resource value: 0x7f030012
            public const int abc_popup_menu_header_item_layout = 2130903058;
            
            // aapt resource value: 0x7f030013
            public const int abc_popup_menu_item_layout = 2130903059;
            
            // aapt resource value: 0x7f030014
            public const int abc_screen_content_include = 2130903060;
            
            // aapt resource value: 0x7f030015
            public const int abc_screen_simple = 2130903061;
            
            // aapt resource value: 0x7f030016
            public const int abc_screen_simple_overlay_action_mode = 2130903062;
            
            // aapt resource value: 0x7f030017
            public const int abc_screen_toolbar = 2130903063;
            
            // aapt resource value: 0x7f030018
            public const int abc_search_dropdown_item_icons_2line = 2130903064;
            
            // aapt resource value: 0x7f030019
            public const int abc_search_view = 2130903065;
            
            // aapt resource value: 0x7f03001a
            public const int abc_select_dialog_material = 2130903066;
            
            // aapt resource value: 0x7f03001b
            public const int AccountInfo = 2130903067;
            
            // aapt resource value: 0x7f03001c
            public const int AccountInfoItem = 2130903068;
            
            // aapt resource value: 0x7f03001d
            public const int amu_info_window = 2130903069;
            
            // aapt resource value: 0x7f03001e
            public const int amu_text_bubble = 2130903070;
            
            // aapt resource value: 0x7f03001f
            public const int amu_webview = 2130903071;
            
            // aapt resource value: 0x7f030020
            public const int AutocompleteGoogle = 2130903072;
            
            // aapt resource value: 0x7f030021
            public const int AutocompleteGoogleItem = 2130903073;
            
            // aapt resource value: 0x7f030022
            public const int AutoLogin = 2130903074;
            
            // aapt resource value: 0x7f030023
            public const int BonusInfo = 2130903075;
            
            // aapt resource value: 0x7f030024
            public const int Calendar = 2130903076;
            
            // aapt resource value: 0x7f030025
            public const int CancelOrder = 2130903077;
            
            // aapt resource value: 0x7f030026
            public const int CarChooseAdress = 2130903078;
            
            // aapt resource value: 0x7f030027
            public const int CarChooseAdressB1 = 2130903079;
            
            // aapt resource value: 0x7f030028
            public const int CarChooseAdressB2 = 2130903080;
            
            // aapt resource value: 0x7f030029
            public const int CarChooseTime = 2130903081;
            
            // aapt resource value: 0x7f03002a
            public const int CarComplain = 2130903082;
            
            // aapt resource value: 0x7f03002b
            public const int CarDetailService = 2130903083;
            
            // aapt resource value: 0x7f03002c
            public const int CarInfoService = 2130903084;
            
            // aapt resource value: 0x7f03002d
            public const int CarItemHistory = 2130903085;
            
            // aapt resource value: 0x7f03002e
            public const int CarItemListPlace = 2130903086;
            
            // aapt resource value: 0x7f03002f
            public const int CarItemServiceCar = 2130903087;
            
            // aapt resource value: 0x7f030030
            public const int CarNotes = 2130903088;
            
            // aapt resource value: 0x7f030031
            public const int CarOrderService = 2130903089;
            
            // aapt resource value: 0x7f030032
            public const int CarPopupBill = 2130903090;
            
            // aapt resource value: 0x7f030033
            public const int CarPopupChoosePayment = 2130903091;
            
            // aapt resource value: 0x7f030034
            public const int CarPopupNoticeComplain = 2130903092;
            
            // aapt resource value: 0x7f030035
            public const int ChangePassword = 2130903093;
            
            // aapt resource value: 0x7f030036
            public const int Chat = 2130903094;
            
            // aapt resource value: 0x7f030037
            public const int ChoKetNoi = 2130903095;
            
            // aapt resource value: 0x7f030038
            public const int ChossenServices = 2130903096;
            
            // aapt resource value: 0x7f030039
            public const int ClosedOrders = 2130903097;
            
            // aapt resource value: 0x7f03003a
            public const int CropImage = 2130903098;
            
            // aapt resource value: 0x7f03003b
            public const int CustomerGrade = 2130903099;
            
            // aapt resource value: 0x7f03003c
            public const int CustomKeyboard = 2130903100;
            
            // aapt resource value: 0x7f03003d
            public const int CustomProcessDialog = 2130903101;
            
            // aapt resource value: 0x7f03003e
            public const int CustomTabs = 2130903102;
            
            // aapt resource value: 0x7f03003f
            public const int DanhGiaCongNhan = 2130903103;
            
            // aapt resource value: 0x7f030040
            public const int DescriptionService = 2130903104;
            
            // aapt resource value: 0x7f030041
            public const int DescriptionServiceReadOnly = 2130903105;
            
            // aapt resource value: 0x7f030042
            public const int design_bottom_navigation_item = 2130903106;
            
            // aapt resource value: 0x7f030043
            public const int design_bottom_sheet_dialog = 2130903107;
            
            // aapt resource value: 0x7f030044
            public const int design_layout_snackbar = 2130903108;
            
            // aapt resource value: 0x7f030045
            public const int design_layout_snackbar_include = 2130903109;
            
            // aapt resource value: 0x7f030046
            public const int design_layout_tab_icon = 2130903110;
            
            // aapt resource value: 0x7f030047
            public const int design_layout_tab_text = 2130903111;
            
            // aapt resource value: 0x7f030048
            public const int design_menu_item_action_area = 2130903112;
            
            // aapt resource value: 0x7f030049
            public const int design_navigation_item = 2130903113;
            
            // aapt resource value: 0x7f03004a
            public const int design_navigation_item_header = 2130903114;
            
            // aapt resource value: 0x7f03004b
            public const int design_navigation_item_separator = 2130903115;
            
            // aapt resource value: 0x7f03004c
            public const int design_navigation_item_subheader = 2130903116;
            
            // aapt resource value: 0x7f03004d
            public const int design_navigation_menu = 2130903117;
            
            // aapt resource value: 0x7f03004e
            public const int design_navigation_menu_item = 2130903118;
            
            // aapt resource value: 0x7f03004f
            public const int design_text_input_password_icon = 2130903119;
            
            // aapt resource value: 0x7f030050
            public const int DetailOrder = 2130903120;
            
            // aapt resource value: 0x7f030051
            public const int DetailOrderHis = 2130903121;
            
            // aapt resource value: 0x7f030052
            public const int DetailService = 2130903122;
            
            // aapt resource value: 0x7f030053
            public const int FavoriteItem = 2130903123;
            
            // aapt resource value: 0x7f030054
            public const int FavoriteItem2 = 2130903124;
            
            // aapt resource value: 0x7f030055
            public const int FavoriteList = 2130903125;
            
            // aapt resource value: 0x7f030056
            public const int FavoriteList2 = 2130903126;
            
            // aapt resource value: 0x7f030057
            public const int FileItem = 2130903127;
            
            // aapt resource value: 0x7f030058
            public const int FileOrders = 2130903128;
            
            // aapt resource value: 0x7f030059
            public const int ForgotPass1 = 2130903129;
            
            // aapt resource value: 0x7f03005a
            public const int ForgotPass2 = 2130903130;
            
            // aapt resource value: 0x7f03005b
            public const int History = 2130903131;
            
            // aapt resource value: 0x7f03005c
            public const int History2 = 2130903132;
            
            // aapt resource value: 0x7f03005d
            public const int HistoryItem = 2130903133;
            
            // aapt resource value: 0x7f03005e
            public const int HistoryItem2 = 2130903134;
            
            // aapt resource value: 0x7f03005f
            public const int HistoryNew = 2130903135;
            
            // aapt resource value: 0x7f030060
            public const int HistoryTabContent = 2130903136;
            
            // aapt resource value: 0x7f030061
            public const int ItemBanner = 2130903137;
            
            // aapt resource value: 0x7f030062
            public const int ItemHistoryNew = 2130903138;
            
            // aapt resource value: 0x7f030063
            public const int ItemListSer = 2130903139;
            
            // aapt resource value: 0x7f030064
            public const int ItemListSerCatelogy = 2130903140;
            
            // aapt resource value: 0x7f030065
            public const int ItemParentCategoryId = 2130903141;
            
            // aapt resource value: 0x7f030066
            public const int ItemParentService = 2130903142;
            
            // aapt resource value: 0x7f030067
            public const int ItemServiceCategory = 2130903143;
            
            // aapt resource value: 0x7f030068
            public const int ItemViewPager_HistoryNew = 2130903144;
            
            // aapt resource value: 0x7f030069
            public const int KhieuNai = 2130903145;
            
            // aapt resource value: 0x7f03006a
            public const int KhieuNaiStep2 = 2130903146;
            
            // aapt resource value: 0x7f03006b
            public const int Layout_CustomerGradeList = 2130903147;
            
            // aapt resource value: 0x7f03006c
            public const int layoutviewpager = 2130903148;
            
            // aapt resource value: 0x7f03006d
            public const int LeftMenuItemWorker = 2130903149;
            
            // aapt resource value: 0x7f03006e
            public const int LeftMenuNew = 2130903150;
            
            // aapt resource value: 0x7f03006f
            public const int Login = 2130903151;
            
            // aapt resource value: 0x7f030070
            public const int LoginNew = 2130903152;
            
            // aapt resource value: 0x7f030071
            public const int Mailbox = 2130903153;
            
            // aapt resource value: 0x7f030072
            public const int MailBoxDetail = 2130903154;
            
            // aapt resource value: 0x7f030073
            public const int MailBoxItem = 2130903155;
            
            // aapt resource value: 0x7f030074
            public const int Main = 2130903156;
            
            // aapt resource value: 0x7f030075
            public const int Main2 = 2130903157;
            
            // aapt resource value: 0x7f030076
            public const int MainGiaSu = 2130903158;
            
            // aapt resource value: 0x7f030077
            public const int MenuCustomer = 2130903159;
            
            // aapt resource value: 0x7f030078
            public const int MenuLeft = 2130903160;
            
            // aapt resource value: 0x7f030079
            public const int MenuWebView = 2130903161;
            
            // aapt resource value: 0x7f03007a
            public const int MultiCloseOrder = 2130903162;
            
            // aapt resource value: 0x7f03007b
            public const int MultiPerson = 2130903163;
            
            // aapt resource value: 0x7f03007c
            public const int NhapOTP = 2130903164;
            
            // aapt resource value: 0x7f03007d
            public const int NhapSDT = 2130903165;
            
            // aapt resource value: 0x7f03007e
            public const int NhapThongTinTK = 2130903166;
            
            // aapt resource value: 0x7f03007f
            public const int NotEnoughWorker = 2130903167;
            
            // aapt resource value: 0x7f030080
            public const int NotFoundFavWorker1 = 2130903168;
            
            // aapt resource value: 0x7f030081
            public const int NotFoundWorker1 = 2130903169;
            
            // aapt resource value: 0x7f030082
            public const int Notification = 2130903170;
            
            // aapt resource value: 0x7f030083
            public const int notification_action = 2130903171;
            
            // aapt resource value: 0x7f030084
            public const int notification_action_tombstone = 2130903172;
            
            // aapt resource value: 0x7f030085
            public const int notification_media_action = 2130903173;
            
            // aapt resource value: 0x7f030086
            public const int notification_media_cancel_action = 2130903174;
            
            // aapt resource value: 0x7f030087
            public const int notification_template_big_media = 2130903175;
            
            // aapt resource value: 0x7f030088
            public const int notification_template_big_media_custom = 2130903176;
            
            // aapt resource value: 0x7f030089
            public const int notification_template_big_media_narrow = 2130903177;
            
            // aapt resource value: 0x7f03008a
            public const int notification_template_big_media_narrow_custom = 2130903178;
            
            // aapt resource value: 0x7f03008b
            public const int notification_template_custom_big = 2130903179;
            
            // aapt resource value: 0x7f03008c
            public const int notification_template_icon_group = 2130903180;
            
            // aapt resource value: 0x7f03008d
            public const int notification_template_lines_media = 2130903181;
            
            // aapt resource value: 0x7f03008e
            public const int notification_template_media = 2130903182;
            
            // aapt resource value: 0x7f03008f
            public const int notification_template_media_custom = 2130903183;
            
            // aapt resource value: 0x7f030090
            public const int notification_template_part_chronometer = 2130903184;
            
            // aapt resource value: 0x7f030091
            public const int notification_template_part_time = 2130903185;
            
            // aapt resource value: 0x7f030092
            public const int NumberPicker = 2130903186;
            
            // aapt resource value: 0x7f030093
            public const int OrderService1 = 2130903187;
            
            // aapt resource value: 0x7f030094
            public const int OrderService1v2 = 2130903188;
            
            // aapt resource value: 0x7f030095
            public const int OrderService2 = 2130903189;
            
            // aapt resource value: 0x7f030096
            public const int Pager = 2130903190;
            
            // aapt resource value: 0x7f030097
            public const int PaymentInfo = 2130903191;
            
            // aapt resource value: 0x7f030098
            public const int place_autocomplete_fragment = 2130903192;
            
            // aapt resource value: 0x7f030099
            public const int place_autocomplete_item_powered_by_google = 2130903193;
            
            // aapt resource value: 0x7f03009a
            public const int place_autocomplete_item_prediction = 2130903194;
            
            // aapt resource value: 0x7f03009b
            public const int place_autocomplete_progress = 2130903195;
            
            // aapt resource value: 0x7f03009c
            public const int Popup1Button = 2130903196;
            
            // aapt resource value: 0x7f03009d
            public const int Popup1ButtonImage = 2130903197;
            
            // aapt resource value: 0x7f03009e
            public const int Popup1ButtonOld = 2130903198;
            
            // aapt resource value: 0x7f03009f
            public const int Popup2Button = 2130903199;
            
            // aapt resource value: 0x7f0300a0
            public const int PopupAddVoucherSuccess = 2130903200;
            
            // aapt resource value: 0x7f0300a1
            public const int PopupBill = 2130903201;
            
            // aapt resource value: 0x7f0300a2
            public const int PopupCarIsGoNow = 2130903202;
            
            // aapt resource value: 0x7f0300a3
            public const int PopupChangeLang = 2130903203;
            
            // aapt resource value: 0x7f0300a4
            public const int PopupComplain = 2130903204;
            
            // aapt resource value: 0x7f0300a5
            public const int PopupDanhGiaChuyenGia = 2130903205;
            
            // aapt resource value: 0x7f0300a6
            public const int PopupGiaSuFinish = 2130903206;
            
            // aapt resource value: 0x7f0300a7
            public const int PopupHoaDon = 2130903207;
            
            // aapt resource value: 0x7f0300a8
            public const int PopupKetNoiThanhCong = 2130903208;
            
            // aapt resource value: 0x7f0300a9
            public const int PopupNotice = 2130903209;
            
            // aapt resource value: 0x7f0300aa
            public const int PopupPromotion = 2130903210;
            
            // aapt resource value: 0x7f0300ab
            public const int PopupRatingWoker = 2130903211;
            
            // aapt resource value: 0x7f0300ac
            public const int PopupRatingWorkerNew = 2130903212;
            
            // aapt resource value: 0x7f0300ad
            public const int PopupTheCaoDienThoai = 2130903213;
            
            // aapt resource value: 0x7f0300ae
            public const int PopupThemGiChu = 2130903214;
            
            // aapt resource value: 0x7f0300af
            public const int PopupThieuTien = 2130903215;
            
            // aapt resource value: 0x7f0300b0
            public const int ProfileCus = 2130903216;
            
            // aapt resource value: 0x7f0300b1
            public const int ProfileCus2 = 2130903217;
            
            // aapt resource value: 0x7f0300b2
            public const int ProfileWorker = 2130903218;
            
            // aapt resource value: 0x7f0300b3
            public const int progress_layout = 2130903219;
            
            // aapt resource value: 0x7f0300b4
            public const int PromotionList = 2130903220;
            
            // aapt resource value: 0x7f0300b5
            public const int RateWorker = 2130903221;
            
            // aapt resource value: 0x7f0300b6
            public const int Register1 = 2130903222;
            
            // aapt resource value: 0x7f0300b7
            public const int Register1New = 2130903223;
            
            // aapt resource value: 0x7f0300b8
            public const int Register2 = 2130903224;
            
            // aapt resource value: 0x7f0300b9
            public const int Register2New = 2130903225;
            
            // aapt resource value: 0x7f0300ba
            public const int select_dialog_item_material = 2130903226;
            
            // aapt resource value: 0x7f0300bb
            public const int select_dialog_multichoice_material = 2130903227;
            
            // aapt resource value: 0x7f0300bc
            public const int select_dialog_singlechoice_material = 2130903228;
            
            // aapt resource value: 0x7f0300bd
            public const int SendService = 2130903229;
            
            // aapt resource value: 0x7f0300be
            public const int Share = 2130903230;
            
            // aapt resource value: 0x7f0300bf
            public const int StartView = 2130903231;
            
            // aapt resource value: 0x7f0300c0
            public const int StartViewNew = 2130903232;
            
            // aapt resource value: 0x7f0300c1
            public const int SupOrderHistory = 2130903233;
            
            // aapt resource value: 0x7f0300c2
            public const int support_simple_spinner_dropdown_item = 2130903234;
            
            // aapt resource value: 0x7f0300c3
            public const int TakePhoto = 2130903235;
            
            // aapt resource value: 0x7f0300c4
            public const int TakePhotoChat = 2130903236;
            
            // aapt resource value: 0x7f0300c5
            public const int test = 2130903237;
            
            // aapt resource value: 0x7f0300c6
            public const int TextChatCus = 2130903238;
            
            // aapt resource value: 0x7f0300c7
            public const int TextChatWork = 2130903239;
            
            // aapt resource value: 0x7f0300c8
            public const int TimChuyenGia = 2130903240;
            
            // aapt resource value: 0x7f0300c9
            public const int TitleAlert = 2130903241;
            
            // aapt resource value: 0x7f0300ca
            public const int Voucher = 2130903242;
            
            // aapt resource value: 0x7f0300cb
            public const int WaitingCar = 2130903243;
            
            // aapt resource value: 0x7f0300cc
            public const int WaitingWorker = 2130903244;
            
            // aapt resource value: 0x7f0300cd
            public const int WorkChat = 2130903245;
            
            // aapt resource value: 0x7f0300ce
            public const int AA03_nhapotp = 2130903246;
            
            // aapt resource value: 0x7f0300cf
            public const int CalendarWorkerServicesPanelMain = 2130903247;
            
            // aapt resource value: 0x7f0300d0
            public const int CarChooseAdressB2Layout = 2130903248;
            
            // aapt resource value: 0x7f0300d1
            public const int CarChooseAdress_B1 = 2130903249;
            
            // aapt resource value: 0x7f0300d2
            public const int ChangePassLayout = 2130903250;
            
            // aapt resource value: 0x7f0300d3
            public const int ChooseAdressCarFragmentView = 2130903251;
            
            // aapt resource value: 0x7f0300d4
            public const int CmmChooseVoucherSuccessLayout = 2130903252;
            
            // aapt resource value: 0x7f0300d5
            public const int CmmNoteOrderLayout = 2130903253;
            
            // aapt resource value: 0x7f0300d6
            public const int DrawerLayoutLeft = 2130903254;
            
            // aapt resource value: 0x7f0300d7
            public const int Fragment_Main_new = 2130903255;
            
            // aapt resource value: 0x7f0300d8
            public const int History_item = 2130903256;
            
            // aapt resource value: 0x7f0300d9
            public const int History_item_new = 2130903257;
            
            // aapt resource value: 0x7f0300da
            public const int Item_AttachFile = 2130903258;
            
            // aapt resource value: 0x7f0300db
            public const int MyServicesDetailPopup = 2130903259;
            
            // aapt resource value: 0x7f0300dc
            public const int NotEnoughFragmentLayout = 2130903260;
            
            // aapt resource value: 0x7f0300dd
            public const int NotFoundFavLayout = 2130903261;
            
            // aapt resource value: 0x7f0300de
            public const int OneButtonImageWindowLayout = 2130903262;
            
            // aapt resource value: 0x7f0300df
            public const int OneButtonWindowLayout = 2130903263;
            
            // aapt resource value: 0x7f0300e0
            public const int OrderService2Layout = 2130903264;
            
            // aapt resource value: 0x7f0300e1
            public const int PopupCancelOrder = 2130903265;
            
            // aapt resource value: 0x7f0300e2
            public const int PopupShareWorker = 2130903266;
            
            // aapt resource value: 0x7f0300e3
            public const int Popup_Rating_Worker = 2130903267;
            
            // aapt resource value: 0x7f0300e4
            public const int Reg1 = 2130903268;
            
            // aapt resource value: 0x7f0300e5
            public const int Reg2 = 2130903269;
            
            // aapt resource value: 0x7f0300e6
            public const int Ride = 2130903270;
            
            // aapt resource value: 0x7f0300e7
            public const int TKHT_ChonAndGui_MultiCloseOrder = 2130903271;
            
            // aapt resource value: 0x7f0300e8
            public const int TKHT_ChonAndGui_MultiPer = 2130903272;
            
            // aapt resource value: 0x7f0300e9
            public const int TakePhotoFragment = 2130903273;
            
            // aapt resource value: 0x7f0300ea
            public const int TwoButtonChangeWokerLayout = 2130903274;
            
            // aapt resource value: 0x7f0300eb
            public const int TwoButtonWindowLayout = 2130903275;
            
            // aapt resource value: 0x7f0300ec
            public const int WaitingCarFragment = 2130903276;
            
            // aapt resource value: 0x7f0300ed
            public const int autologin = 2130903277;
            
            // aapt resource value: 0x7f0300ee
            public const int banner = 2130903278;
            
            // aapt resource value: 0x7f0300ef
            public const int carInfoServiceFragment = 2130903279;
            
            // aapt resource value: 0x7f0300f0
            public const int custom_dialog_cam_on = 2130903280;
            
            // aapt resource value: 0x7f0300f1
            public const int custom_tab = 2130903281;
            
            // aapt resource value: 0x7f0300f2
            public const int customer_grade_frag = 2130903282;
            
            // aapt resource value: 0x7f0300f3
            public const int desc_service_frag = 2130903283;
            
            // aapt resource value: 0x7f0300f4
            public const int dialog_googleplace = 2130903284;
            
            // aapt resource value: 0x7f0300f5
            public const int dlg_popup_promotion = 2130903285;
            
            // aapt resource value: 0x7f0300f6
            public const int dlg_popup_voucher_mgc = 2130903286;
            
            // aapt resource value: 0x7f0300f7
            public const int f_history = 2130903287;
            
            // aapt resource value: 0x7f0300f8
            public const int favorite = 2130903288;
            
            // aapt resource value: 0x7f0300f9
            public const int fm_complain = 2130903289;
            
            // aapt resource value: 0x7f0300fa
            public const int fm_crop = 2130903290;
            
            // aapt resource value: 0x7f0300fb
            public const int forgot1 = 2130903291;
            
            // aapt resource value: 0x7f0300fc
            public const int forgot2 = 2130903292;
            
            // aapt resource value: 0x7f0300fd
            public const int fr_CarDetailService = 2130903293;
            
            // aapt resource value: 0x7f0300fe
            public const int fragment_chokhetnoi = 2130903294;
            
            // aapt resource value: 0x7f0300ff
            public const int fragment_chossen = 2130903295;
            
            // aapt resource value: 0x7f030100
            public const int fragment_orderService1 = 2130903296;
            
            // aapt resource value: 0x7f030101
            public const int fragment_payment_info = 2130903297;
            
            // aapt resource value: 0x7f030102
            public const int fragment_serivce_page = 2130903298;
            
            // aapt resource value: 0x7f030103
            public const int frm_waitting_chuyengia = 2130903299;
            
            // aapt resource value: 0x7f030104
            public const int giasu_layout_main = 2130903300;
            
            // aapt resource value: 0x7f030105
            public const int historyFragment2 = 2130903301;
            
            // aapt resource value: 0x7f030106
            public const int historylistfragment = 2130903302;
            
            // aapt resource value: 0x7f030107
            public const int historyview_layout_new = 2130903303;
            
            // aapt resource value: 0x7f030108
            public const int historyview_layout_serivece_new = 2130903304;
            
            // aapt resource value: 0x7f030109
            public const int historyview_sup = 2130903305;
            
            // aapt resource value: 0x7f03010a
            public const int itemHistoryList_popup = 2130903306;
            
            // aapt resource value: 0x7f03010b
            public const int item_account = 2130903307;
            
            // aapt resource value: 0x7f03010c
            public const int item_search_map = 2130903308;
            
            // aapt resource value: 0x7f03010d
            public const int khieunai_step2 = 2130903309;
            
            // aapt resource value: 0x7f03010e
            public const int layout_change_lang = 2130903310;
            
            // aapt resource value: 0x7f03010f
            public const int layout_menu_service = 2130903311;
            
            // aapt resource value: 0x7f030110
            public const int layout_popup_bill = 2130903312;
            
            // aapt resource value: 0x7f030111
            public const int layout_ratingworker = 2130903313;
            
            // aapt resource value: 0x7f030112
            public const int layout_send_service = 2130903314;
            
            // aapt resource value: 0x7f030113
            public const int layout_share = 2130903315;
            
            // aapt resource value: 0x7f030114
            public const int layout_thanhtoanantoan = 2130903316;
            
            // aapt resource value: 0x7f030115
            public const int layout_thecaodienthoai = 2130903317;
            
            // aapt resource value: 0x7f030116
            public const int layout_thegchu = 2130903318;
            
            // aapt resource value: 0x7f030117
            public const int left_menu2 = 2130903319;
            
            // aapt resource value: 0x7f030118
            public const int list_address = 2130903320;
            
            // aapt resource value: 0x7f030119
            public const int login_layout = 2130903321;
            
            // aapt resource value: 0x7f03011a
            public const int mailbox_layout = 2130903322;
            
            // aapt resource value: 0x7f03011b
            public const int mailboxdetail_layout = 2130903323;
            
            // aapt resource value: 0x7f03011c
            public const int new_order_detail_frag = 2130903324;
            
            // aapt resource value: 0x7f03011d
            public const int nhapsdt = 2130903325;
            
            // aapt resource value: 0x7f03011e
            public const int pop_notification = 2130903326;
            
            // aapt resource value: 0x7f03011f
            public const int pop_ordercancel = 2130903327;
            
            // aapt resource value: 0x7f030120
            public const int pop_payment = 2130903328;
            
            // aapt resource value: 0x7f030121
            public const int popup_bill = 2130903329;
            
            // aapt resource value: 0x7f030122
            public const int popup_choosetime = 2130903330;
            
            // aapt resource value: 0x7f030123
            public const int popup_note = 2130903331;
            
            // aapt resource value: 0x7f030124
            public const int popup_payment = 2130903332;
            
            // aapt resource value: 0x7f030125
            public const int popup_workTime = 2130903333;
            
            // aapt resource value: 0x7f030126
            public const int profilecusfragment = 2130903334;
            
            // aapt resource value: 0x7f030127
            public const int search_item_search = 2130903335;
            
            // aapt resource value: 0x7f030128
            public const int start_view_layout = 2130903336;
            
            // aapt resource value: 0x7f030129
            public const int start_view_layout_new = 2130903337;
            
            // aapt resource value: 0x7f03012a
            public const int tab_account_info = 2130903338;
            
            // aapt resource value: 0x7f03012b
            public const int tab_bonus_info = 2130903339;
            
            // aapt resource value: 0x7f03012c
            public const int voucher_fragment = 2130903340;
            
            // aapt resource value: 0x7f03012d
            public const int waiting_worker = 2130903341;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public class Raw {
            
            // aapt resource value: 0x7f060000
            public const int amu_ballon_gx_prefix = 2131099648;
            
            // aapt resource value: 0x7f060001
            public const int amu_basic_folder = 2131099649;
            
            // aapt resource value: 0x7f060002
            public const int amu_basic_placemark = 2131099650;
            
            // aapt resource value: 0x7f060003
            public const int amu_cdata = 2131099651;
            
            // aapt resource value: 0x7f060004
            public const int amu_default_balloon = 2131099652;
            
            // aapt resource value: 0x7f060005
            public const int amu_document_nest = 2131099653;
            
            // aapt resource value: 0x7f060006
            public const int amu_draw_order_ground_overlay = 2131099654;
            
            // aapt resource value: 0x7f060007
            public const int amu_extended_data = 2131099655;
            
            // aapt resource value: 0x7f060008
            public const int amu_ground_overlay = 2131099656;
            
            // aapt resource value: 0x7f060009
            public const int amu_ground_overlay_color = 2131099657;
            
            // aapt resource value: 0x7f06000a
            public const int amu_inline_style = 2131099658;
            
            // aapt resource value: 0x7f06000b
            public const int amu_multigeometry_placemarks = 2131099659;
            
            // aapt resource value: 0x7f06000c
            public const int amu_multiple_placemarks = 2131099660;
            
            // aapt resource value: 0x7f06000d
            public const int amu_nested_folders = 2131099661;
            
            // aapt resource value: 0x7f06000e
            public const int amu_nested_multigeometry = 2131099662;
            
            // aapt resource value: 0x7f06000f
            public const int amu_poly_style_boolean_alpha = 2131099663;
            
            // aapt resource value: 0x7f060010
            public const int amu_poly_style_boolean_numeric = 2131099664;
            
            // aapt resource value: 0x7f060011
            public const int amu_unknwown_folder = 2131099665;
            
            // aapt resource value: 0x7f060012
            public const int amu_unsupported = 2131099666;
            
            // aapt resource value: 0x7f060013
            public const int amu_visibility_ground_overlay = 2131099667;
            
            // aapt resource value: 0x7f060014
            public const int googlemap_mutedblue = 2131099668;
            
            // aapt resource value: 0x7f060015
            public const int map_style_config = 2131099669;
            
            // aapt resource value: 0x7f060016
            public const int mapstyle = 2131099670;
            
            // aapt resource value: 0x7f060017
            public const int mapstyle_night = 2131099671;
            
            static Raw() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Raw() {
            }
        }
        
        public class String {
            
            // aapt resource value: 0x7f09003d
            public const int ApplicationName = 2131296317;
            
            // aapt resource value: 0x7f09003c
            public const int Hello = 2131296316;
            
            // aapt resource value: 0x7f090013
            public const int abc_action_bar_home_description = 2131296275;
            
            // aapt resource value: 0x7f090014
            public const int abc_action_bar_home_description_format = 2131296276;
            
            // aapt resource value: 0x7f090015
            public const int abc_action_bar_home_subtitle_description_format = 2131296277;
            
            // aapt resource value: 0x7f090016
            public const int abc_action_bar_up_description = 2131296278;
            
            // aapt resource value: 0x7f090017
            public const int abc_action_menu_overflow_description = 2131296279;
            
            // aapt resource value: 0x7f090018
            public const int abc_action_mode_done = 2131296280;
            
            // aapt resource value: 0x7f090019
            public const int abc_activity_chooser_view_see_all = 2131296281;
            
            // aapt resource value: 0x7f09001a
            public const int abc_activitychooserview_choose_application = 2131296282;
            
            // aapt resource value: 0x7f09001b
            public const int abc_capital_off = 2131296283;
            
            // aapt resource value: 0x7f09001c
            public const int abc_capital_on = 2131296284;
            
            // aapt resource value: 0x7f090028
            public const int abc_font_family_body_1_material = 2131296296;
            
            // aapt resource value: 0x7f090029
            public const int abc_font_family_body_2_material = 2131296297;
            
            // aapt resource value: 0x7f09002a
            public const int abc_font_family_button_material = 2131296298;
            
            // aapt resource value: 0x7f09002b
            public const int abc_font_family_caption_material = 2131296299;
            
            // aapt resource value: 0x7f09002c
            public const int abc_font_family_display_1_material = 2131296300;
            
            // aapt resource value: 0x7f09002d
            public const int abc_font_family_display_2_material = 2131296301;
            
            // aapt resource value: 0x7f09002e
            public const int abc_font_family_display_3_material = 2131296302;
            
            // aapt resource value: 0x7f09002f
            public const int abc_font_family_display_4_material = 2131296303;
            
            // aapt resource value: 0x7f090030
            public const int abc_font_family_headline_material = 2131296304;
            
            // aapt resource value: 0x7f090031
            public const int abc_font_family_menu_material = 2131296305;
            
            // aapt resource value: 0x7f090032
            public const int abc_font_family_subhead_material = 2131296306;
            
            // aapt resource value: 0x7f090033
            public const int abc_font_family_title_material = 2131296307;
            
            // aapt resource value: 0x7f09001d
            public const int abc_search_hint = 2131296285;
            
            // aapt resource value: 0x7f09001e
            public const int abc_searchview_description_clear = 2131296286;
            
            // aapt resource value: 0x7f09001f
            public const int abc_searchview_description_query = 2131296287;
            
            // aapt resource value: 0x7f090020
            public const int abc_searchview_description_search = 2131296288;
            
            // aapt resource value: 0x7f090021
            public const int abc_searchview_description_submit = 2131296289;
            
            // aapt resource value: 0x7f090022
            public const int abc_searchview_description_voice = 2131296290;
            
            // aapt resource value: 0x7f090023
            public const int abc_shareactionprovider_share_with = 2131296291;
            
            // aapt resource value: 0x7f090024
            public const int abc_shareactionprovider_share_with_application = 2131296292;
            
            // aapt resource value: 0x7f090025
            public const int abc_toolbar_collapse_description = 2131296293;
            
            // aapt resource value: 0x7f090034
            public const int appbar_scrolling_view_behavior = 2131296308;
            
            // aapt resource value: 0x7f090035
            public const int bottom_sheet_behavior = 2131296309;
            
            // aapt resource value: 0x7f090036
            public const int character_counter_pattern = 2131296310;
            
            // aapt resource value: 0x7f090003
            public const int common_google_play_services_enable_button = 2131296259;
            
            // aapt resource value: 0x7f090004
            public const int common_google_play_services_enable_text = 2131296260;
            
            // aapt resource value: 0x7f090005
            public const int common_google_play_services_enable_title = 2131296261;
            
            // aapt resource value: 0x7f090006
            public const int common_google_play_services_install_button = 2131296262;
            
            // aapt resource value: 0x7f090007
            public const int common_google_play_services_install_text = 2131296263;
            
            // aapt resource value: 0x7f090008
            public const int common_google_play_services_install_title = 2131296264;
            
            // aapt resource value: 0x7f090009
            public const int common_google_play_services_notification_ticker = 2131296265;
            
            // aapt resource value: 0x7f090002
            public const int common_google_play_services_unknown_issue = 2131296258;
            
            // aapt resource value: 0x7f09000a
            public const int common_google_play_services_unsupported_text = 2131296266;
            
            // aapt resource value: 0x7f09000b
            public const int common_google_play_services_update_button = 2131296267;
            
            // aapt resource value: 0x7f09000c
            public const int common_google_play_services_update_text = 2131296268;
            
            // aapt resource value: 0x7f09000d
            public const int common_google_play_services_update_title = 2131296269;
            
            // aapt resource value: 0x7f09000e
            public const int common_google_play_services_updating_text = 2131296270;
            
            // aapt resource value: 0x7f09000f
            public const int common_google_play_services_wear_update_text = 2131296271;
            
            // aapt resource value: 0x7f090010
            public const int common_open_on_phone = 2131296272;
            
            // aapt resource value: 0x7f090011
            public const int common_signin_button_text = 2131296273;
            
            // aapt resource value: 0x7f090012
            public const int common_signin_button_text_long = 2131296274;
            
            // aapt resource value: 0x7f090041
            public const int drawerClose = 2131296321;
            
            // aapt resource value: 0x7f090040
            public const int drawerOpen = 2131296320;
            
            // aapt resource value: 0x7f09003e
            public const int gcm_defaultSenderId = 2131296318;
            
            // aapt resource value: 0x7f090042
            public const int hintBonus = 2131296322;
            
            // aapt resource value: 0x7f09003f
            public const int keyGoogle = 2131296319;
            
            // aapt resource value: 0x7f090037
            public const int password_toggle_content_description = 2131296311;
            
            // aapt resource value: 0x7f090038
            public const int path_password_eye = 2131296312;
            
            // aapt resource value: 0x7f090039
            public const int path_password_eye_mask_strike_through = 2131296313;
            
            // aapt resource value: 0x7f09003a
            public const int path_password_eye_mask_visible = 2131296314;
            
            // aapt resource value: 0x7f09003b
            public const int path_password_strike_through = 2131296315;
            
            // aapt resource value: 0x7f090000
            public const int place_autocomplete_clear_button = 2131296256;
            
            // aapt resource value: 0x7f090001
            public const int place_autocomplete_search_hint = 2131296257;
            
            // aapt resource value: 0x7f090026
            public const int search_menu_title = 2131296294;
            
            // aapt resource value: 0x7f090027
            public const int status_bar_notification_info_overflow = 2131296295;
            
            // aapt resource value: 0x7f090043
            public const int close_drawer = 2131296323;
            
            // aapt resource value: 0x7f090044
            public const int cmm_order_notehintb = 2131296324;
            
            // aapt resource value: 0x7f090045
            public const int open_drawer = 2131296325;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
    }
}
#pragma warning restore 1591
