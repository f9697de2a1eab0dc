#pragma warning disable 1591

namespace JalvoNo.Droid {
    
    
    public partial class Resource {
        
        public partial class Id {
            // aapt resource value: 2131428503
            public const int BT_close = 2131428503;
            
            // aapt resource value: 2131427900
            public const int BT_doidiem = 2131427900;
            
            // aapt resource value: 2131428602
            public const int BT_share = 2131428602;
            
            // aapt resource value: 2131427968
            public const int LayoutBonusPromotion = 2131427968;
            
            // aapt resource value: 2131427964
            public const int LayoutBonusPromotion22 = 2131427964;
            
            // aapt resource value: 2131427989
            public const int LayoutBonusPromotionC = 2131427989;
            
            // aapt resource value: 2131427985
            public const int LayoutBonusPromotionCC = 2131427985;
            
            // aapt resource value: 2131427972
            public const int LayoutNote = 2131427972;
            
            // aapt resource value: 2131427995
            public const int LayoutNoteC = 2131427995;
            
            // aapt resource value: 2131428094
            public const int LayoutServiceTittleView = 2131428094;
            
            // aapt resource value: 2131428091
            public const int LayoutStatusView = 2131428091;
            
            // aapt resource value: 2131428011
            public const int LinearCountLoveO = 2131428011;
            
            // aapt resource value: 2131427990
            public const int LinearKhuyenmai = 2131427990;
            
            // aapt resource value: 2131427891
            public const int LinearLayout_Point = 2131427891;
            
            // aapt resource value: 2131427827
            public const int Linear_Chat_Camera = 2131427827;
            
            // aapt resource value: 2131427823
            public const int Linear_Chat_Chat = 2131427823;
            
            // aapt resource value: 2131427830
            public const int Linear_Chat_Edittext = 2131427830;
            
            // aapt resource value: 2131428073
            public const int LoveHis = 2131428073;
            
            // aapt resource value: 2131428246
            public const int MenuBot = 2131428246;
            
            // aapt resource value: 2131428244
            public const int MenuCenter = 2131428244;
            
            // aapt resource value: 2131427914
            public const int Rating_DanhGiaCongNhan_Big = 2131427914;
            
            // aapt resource value: 2131427909
            public const int Rating_DanhGiaCongNhan_Small = 2131427909;
            
            // aapt resource value: 2131428140
            public const int Rating_KhieuNai_Small = 2131428140;
            
            // aapt resource value: 2131428467
            public const int Rating_PopupDanhGiaChuyenGia_RatingBig = 2131428467;
            
            // aapt resource value: 2131428465
            public const int Rating_PopupDanhGiaChuyenGia_RatingSmall = 2131428465;
            
            // aapt resource value: 2131428496
            public const int Rating_PopupKetNoiThanhCong_RatingSmall = 2131428496;
            
            // aapt resource value: 2131428307
            public const int action0 = 2131428307;
            
            // aapt resource value: 2131427441
            public const int action_bar = 2131427441;
            
            // aapt resource value: 2131427329
            public const int action_bar_activity_content = 2131427329;
            
            // aapt resource value: 2131427440
            public const int action_bar_container = 2131427440;
            
            // aapt resource value: 2131427436
            public const int action_bar_root = 2131427436;
            
            // aapt resource value: 2131427330
            public const int action_bar_spinner = 2131427330;
            
            // aapt resource value: 2131427407
            public const int action_bar_subtitle = 2131427407;
            
            // aapt resource value: 2131427406
            public const int action_bar_title = 2131427406;
            
            // aapt resource value: 2131428304
            public const int action_container = 2131428304;
            
            // aapt resource value: 2131427442
            public const int action_context_bar = 2131427442;
            
            // aapt resource value: 2131428311
            public const int action_divider = 2131428311;
            
            // aapt resource value: 2131428305
            public const int action_image = 2131428305;
            
            // aapt resource value: 2131427331
            public const int action_menu_divider = 2131427331;
            
            // aapt resource value: 2131427332
            public const int action_menu_presenter = 2131427332;
            
            // aapt resource value: 2131427438
            public const int action_mode_bar = 2131427438;
            
            // aapt resource value: 2131427437
            public const int action_mode_bar_stub = 2131427437;
            
            // aapt resource value: 2131427408
            public const int action_mode_close_button = 2131427408;
            
            // aapt resource value: 2131428306
            public const int action_text = 2131428306;
            
            // aapt resource value: 2131428320
            public const int actions = 2131428320;
            
            // aapt resource value: 2131427409
            public const int activity_chooser_view_content = 2131427409;
            
            // aapt resource value: 2131427370
            public const int add = 2131427370;
            
            // aapt resource value: 2131427349
            public const int adjust_height = 2131427349;
            
            // aapt resource value: 2131427350
            public const int adjust_width = 2131427350;
            
            // aapt resource value: 2131428230
            public const int adv_container = 2131428230;
            
            // aapt resource value: 2131428213
            public const int adv_container_MainGiaSu = 2131428213;
            
            // aapt resource value: 2131427429
            public const int alertTitle = 2131427429;
            
            // aapt resource value: 2131427400
            public const int all = 2131427400;
            
            // aapt resource value: 2131427375
            public const int always = 2131427375;
            
            // aapt resource value: 2131427343
            public const int amu_text = 2131427343;
            
            // aapt resource value: 2131427354
            public const int auto = 2131427354;
            
            // aapt resource value: 2131427470
            public const int autocompleteGoogle = 2131427470;
            
            // aapt resource value: 2131427471
            public const int autocompleteTextGoogle = 2131427471;
            
            // aapt resource value: 2131427372
            public const int beginning = 2131427372;
            
            // aapt resource value: 2131428450
            public const int botMenu = 2131428450;
            
            // aapt resource value: 2131427380
            public const int bottom = 2131427380;
            
            // aapt resource value: 2131428628
            public const int btnAddVoucher = 2131428628;
            
            // aapt resource value: 2131428624
            public const int btnAmountPayment = 2131428624;
            
            // aapt resource value: 2131428220
            public const int btnArrow = 2131428220;
            
            // aapt resource value: 2131428287
            public const int btnBackCount = 2131428287;
            
            // aapt resource value: 2131428563
            public const int btnBlockWorker = 2131428563;
            
            // aapt resource value: 2131427479
            public const int btnBonusB = 2131427479;
            
            // aapt resource value: 2131428562
            public const int btnCalendar = 2131428562;
            
            // aapt resource value: 2131428086
            public const int btnCallHis = 2131428086;
            
            // aapt resource value: 2131427871
            public const int btnCallWorker = 2131427871;
            
            // aapt resource value: 2131428085
            public const int btnCallWorkerH = 2131428085;
            
            // aapt resource value: 2131428087
            public const int btnCancelH = 2131428087;
            
            // aapt resource value: 2131427870
            public const int btnCancelOrder = 2131427870;
            
            // aapt resource value: 2131428019
            public const int btnCancelOrderWaiting = 2131428019;
            
            // aapt resource value: 2131428292
            public const int btnCancelOrders = 2131428292;
            
            // aapt resource value: 2131428415
            public const int btnCenter = 2131428415;
            
            // aapt resource value: 2131428418
            public const int btnCenterI = 2131428418;
            
            // aapt resource value: 2131428421
            public const int btnCenterO = 2131428421;
            
            // aapt resource value: 2131428299
            public const int btnChangeTime = 2131428299;
            
            // aapt resource value: 2131428291
            public const int btnChangeTimeF = 2131428291;
            
            // aapt resource value: 2131427998
            public const int btnCloseDetail = 2131427998;
            
            // aapt resource value: 2131427901
            public const int btnCloseKeyborad = 2131427901;
            
            // aapt resource value: 2131428083
            public const int btnComment = 2131428083;
            
            // aapt resource value: 2131427877
            public const int btnComplainC = 2131427877;
            
            // aapt resource value: 2131427534
            public const int btnCondiCancel = 2131427534;
            
            // aapt resource value: 2131427861
            public const int btnCountLoveC = 2131427861;
            
            // aapt resource value: 2131428256
            public const int btnCountLoveCM = 2131428256;
            
            // aapt resource value: 2131428263
            public const int btnCountLoveM = 2131428263;
            
            // aapt resource value: 2131428012
            public const int btnCountLoveO = 2131428012;
            
            // aapt resource value: 2131428001
            public const int btnDescrip = 2131428001;
            
            // aapt resource value: 2131427854
            public const int btnDetailServices = 2131427854;
            
            // aapt resource value: 2131428609
            public const int btnEN = 2131428609;
            
            // aapt resource value: 2131428559
            public const int btnFarvirite = 2131428559;
            
            // aapt resource value: 2131428020
            public const int btnFindMoreWorker = 2131428020;
            
            // aapt resource value: 2131428626
            public const int btnHistoryPayment = 2131428626;
            
            // aapt resource value: 2131428424
            public const int btnLeft = 2131428424;
            
            // aapt resource value: 2131428178
            public const int btnLogin = 2131428178;
            
            // aapt resource value: 2131428193
            public const int btnMailReply = 2131428193;
            
            // aapt resource value: 2131428084
            public const int btnMoreOrderH = 2131428084;
            
            // aapt resource value: 2131428289
            public const int btnOkE = 2131428289;
            
            // aapt resource value: 2131427872
            public const int btnOrderMore = 2131427872;
            
            // aapt resource value: 2131427869
            public const int btnOrderMoreC = 2131427869;
            
            // aapt resource value: 2131428296
            public const int btnRandomWorker = 2131428296;
            
            // aapt resource value: 2131427873
            public const int btnRateWorkerC = 2131427873;
            
            // aapt resource value: 2131427464
            public const int btnRegNext = 2131427464;
            
            // aapt resource value: 2131428580
            public const int btnRegNext1 = 2131428580;
            
            // aapt resource value: 2131428426
            public const int btnRight = 2131428426;
            
            // aapt resource value: 2131427535
            public const int btnSendCancel = 2131427535;
            
            // aapt resource value: 2131428459
            public const int btnSendCompalnt = 2131428459;
            
            // aapt resource value: 2131428512
            public const int btnSendRateR = 2131428512;
            
            // aapt resource value: 2131428370
            public const int btnShowDetail = 2131428370;
            
            // aapt resource value: 2131428375
            public const int btnShowDetailTemp = 2131428375;
            
            // aapt resource value: 2131427865
            public const int btnShowMoress = 2131427865;
            
            // aapt resource value: 2131428181
            public const int btnSignIn = 2131428181;
            
            // aapt resource value: 2131428542
            public const int btnSignOutPro = 2131428542;
            
            // aapt resource value: 2131428059
            public const int btnSortH = 2131428059;
            
            // aapt resource value: 2131428290
            public const int btnStopFindWorker = 2131428290;
            
            // aapt resource value: 2131428328
            public const int btnTimeFinish = 2131428328;
            
            // aapt resource value: 2131428579
            public const int btnTranLogin = 2131428579;
            
            // aapt resource value: 2131428295
            public const int btnTryagainF = 2131428295;
            
            // aapt resource value: 2131428298
            public const int btnTryagainP = 2131428298;
            
            // aapt resource value: 2131428608
            public const int btnVN = 2131428608;
            
            // aapt resource value: 2131428431
            public const int btnVoucherSuccessClose = 2131428431;
            
            // aapt resource value: 2131428297
            public const int btnWatting = 2131428297;
            
            // aapt resource value: 2131427738
            public const int btn_CarNotes_Ok = 2131427738;
            
            // aapt resource value: 2131427890
            public const int btn_Close = 2131427890;
            
            // aapt resource value: 2131427887
            public const int btn_CropImage_TiepTheo = 2131427887;
            
            // aapt resource value: 2131428439
            public const int btn_PopupBill_DongY = 2131428439;
            
            // aapt resource value: 2131428440
            public const int btn_PopupBill_Huy = 2131428440;
            
            // aapt resource value: 2131428470
            public const int btn_PopupDanhGiaChuyenGia_Gui = 2131428470;
            
            // aapt resource value: 2131428492
            public const int btn_PopupHoaDon_Gui = 2131428492;
            
            // aapt resource value: 2131428525
            public const int btn_PopupTheCao_HoanTat = 2131428525;
            
            // aapt resource value: 2131428527
            public const int btn_PopupThemGiChu_Luu = 2131428527;
            
            // aapt resource value: 2131428530
            public const int btn_PopupThieuTien_NapTien = 2131428530;
            
            // aapt resource value: 2131428531
            public const int btn_PopupThieuTien_TheDienThoai = 2131428531;
            
            // aapt resource value: 2131428596
            public const int btn_SendService_Gui = 2131428596;
            
            // aapt resource value: 2131428402
            public const int btn_paymentClose = 2131428402;
            
            // aapt resource value: 2131427416
            public const int buttonPanel = 2131427416;
            
            // aapt resource value: 2131428308
            public const int cancel_action = 2131428308;
            
            // aapt resource value: 2131428060
            public const int cbAllH = 2131428060;
            
            // aapt resource value: 2131428062
            public const int cbCancelH = 2131428062;
            
            // aapt resource value: 2131427481
            public const int cbDate = 2131427481;
            
            // aapt resource value: 2131427532
            public const int cbDelAll = 2131427532;
            
            // aapt resource value: 2131428050
            public const int cbDk = 2131428050;
            
            // aapt resource value: 2131428061
            public const int cbDoneH = 2131428061;
            
            // aapt resource value: 2131428341
            public const int cbFri = 2131428341;
            
            // aapt resource value: 2131428541
            public const int cbGenderPro = 2131428541;
            
            // aapt resource value: 2131428337
            public const int cbMon = 2131428337;
            
            // aapt resource value: 2131428132
            public const int cbParentService = 2131428132;
            
            // aapt resource value: 2131428064
            public const int cbPending = 2131428064;
            
            // aapt resource value: 2131428333
            public const int cbPerNum1 = 2131428333;
            
            // aapt resource value: 2131428334
            public const int cbPeriodic = 2131428334;
            
            // aapt resource value: 2131428342
            public const int cbSat = 2131428342;
            
            // aapt resource value: 2131428343
            public const int cbSun = 2131428343;
            
            // aapt resource value: 2131428340
            public const int cbThu = 2131428340;
            
            // aapt resource value: 2131428332
            public const int cbTime = 2131428332;
            
            // aapt resource value: 2131428338
            public const int cbTue = 2131428338;
            
            // aapt resource value: 2131428339
            public const int cbWeb = 2131428339;
            
            // aapt resource value: 2131428063
            public const int cbWorking = 2131428063;
            
            // aapt resource value: 2131428449
            public const int cbxLang = 2131428449;
            
            // aapt resource value: 2131427387
            public const int center = 2131427387;
            
            // aapt resource value: 2131427388
            public const int center_horizontal = 2131427388;
            
            // aapt resource value: 2131427389
            public const int center_vertical = 2131427389;
            
            // aapt resource value: 2131427432
            public const int checkbox = 2131427432;
            
            // aapt resource value: 2131428316
            public const int chronometer = 2131428316;
            
            // aapt resource value: 2131427396
            public const int clip_horizontal = 2131427396;
            
            // aapt resource value: 2131427397
            public const int clip_vertical = 2131427397;
            
            // aapt resource value: 2131427376
            public const int collapseActionView = 2131427376;
            
            // aapt resource value: 2131428581
            public const int connectFacebook = 2131428581;
            
            // aapt resource value: 2131427929
            public const int container = 2131427929;
            
            // aapt resource value: 2131428226
            public const int contenBot = 2131428226;
            
            // aapt resource value: 2131428223
            public const int contenTop = 2131428223;
            
            // aapt resource value: 2131428597
            public const int content = 2131428597;
            
            // aapt resource value: 2131427419
            public const int contentPanel = 2131427419;
            
            // aapt resource value: 2131428598
            public const int content_body = 2131428598;
            
            // aapt resource value: 2131427930
            public const int coordinator = 2131427930;
            
            // aapt resource value: 2131427426
            public const int custom = 2131427426;
            
            // aapt resource value: 2131427425
            public const int customPanel = 2131427425;
            
            // aapt resource value: 2131427355
            public const int dark = 2131427355;
            
            // aapt resource value: 2131427598
            public const int datepick_CarChooseTime = 2131427598;
            
            // aapt resource value: 2131427439
            public const int decor_content_parent = 2131427439;
            
            // aapt resource value: 2131427412
            public const int default_activity_button = 2131427412;
            
            // aapt resource value: 2131427932
            public const int design_bottom_sheet = 2131427932;
            
            // aapt resource value: 2131427939
            public const int design_menu_item_action_area = 2131427939;
            
            // aapt resource value: 2131427938
            public const int design_menu_item_action_area_stub = 2131427938;
            
            // aapt resource value: 2131427937
            public const int design_menu_item_text = 2131427937;
            
            // aapt resource value: 2131427936
            public const int design_navigation_view = 2131427936;
            
            // aapt resource value: 2131427359
            public const int disableHome = 2131427359;
            
            // aapt resource value: 2131428198
            public const int drawer_layout = 2131428198;
            
            // aapt resource value: 2131427443
            public const int edit_query = 2131427443;
            
            // aapt resource value: 2131427576
            public const int edt_CarChooseAdressB2_From = 2131427576;
            
            // aapt resource value: 2131427581
            public const int edt_CarChooseAdressB2_To = 2131427581;
            
            // aapt resource value: 2131427545
            public const int edt_CarChooseAdress_From = 2131427545;
            
            // aapt resource value: 2131427551
            public const int edt_CarChooseAdress_To = 2131427551;
            
            // aapt resource value: 2131427604
            public const int edt_CarComplain_Note = 2131427604;
            
            // aapt resource value: 2131427678
            public const int edt_CarInfoService_Note = 2131427678;
            
            // aapt resource value: 2131427736
            public const int edt_CarNotes_Boun = 2131427736;
            
            // aapt resource value: 2131427734
            public const int edt_CarNotes_Notes = 2131427734;
            
            // aapt resource value: 2131427831
            public const int edt_Chat_Chat = 2131427831;
            
            // aapt resource value: 2131427832
            public const int edt_Chat_Chat1 = 2131427832;
            
            // aapt resource value: 2131427915
            public const int edt_DanhGiaCongNhan_Note = 2131427915;
            
            // aapt resource value: 2131428150
            public const int edt_KhieuNaiStep2 = 2131428150;
            
            // aapt resource value: 2131428268
            public const int edt_NhapOTP_OTP1 = 2131428268;
            
            // aapt resource value: 2131428269
            public const int edt_NhapOTP_OTP2 = 2131428269;
            
            // aapt resource value: 2131428270
            public const int edt_NhapOTP_OTP3 = 2131428270;
            
            // aapt resource value: 2131428271
            public const int edt_NhapOTP_OTP4 = 2131428271;
            
            // aapt resource value: 2131428272
            public const int edt_NhapOTP_OTP5 = 2131428272;
            
            // aapt resource value: 2131428273
            public const int edt_NhapOTP_OTP6 = 2131428273;
            
            // aapt resource value: 2131428280
            public const int edt_NhapSDT_SDT = 2131428280;
            
            // aapt resource value: 2131428284
            public const int edt_NhapThongTinTK_Email = 2131428284;
            
            // aapt resource value: 2131428285
            public const int edt_NhapThongTinTK_MaGioThieu = 2131428285;
            
            // aapt resource value: 2131428283
            public const int edt_NhapThongTinTK_Name = 2131428283;
            
            // aapt resource value: 2131428469
            public const int edt_PopupDanhGiaChuyenGia_Text = 2131428469;
            
            // aapt resource value: 2131428491
            public const int edt_PopupHoaDon_Text = 2131428491;
            
            // aapt resource value: 2131428523
            public const int edt_PopupTheCao_MaThe = 2131428523;
            
            // aapt resource value: 2131428524
            public const int edt_PopupTheCao_Seri = 2131428524;
            
            // aapt resource value: 2131428526
            public const int edt_PopupThemGiChu_Text = 2131428526;
            
            // aapt resource value: 2131428037
            public const int empty = 2131428037;
            
            // aapt resource value: 2131428071
            public const int empty2 = 2131428071;
            
            // aapt resource value: 2131427463
            public const int emptyAcc = 2131427463;
            
            // aapt resource value: 2131428042
            public const int emptyF = 2131428042;
            
            // aapt resource value: 2131428614
            public const int emptySup = 2131428614;
            
            // aapt resource value: 2131427373
            public const int end = 2131427373;
            
            // aapt resource value: 2131428326
            public const int end_padder = 2131428326;
            
            // aapt resource value: 2131427382
            public const int enterAlways = 2131427382;
            
            // aapt resource value: 2131427383
            public const int enterAlwaysCollapsed = 2131427383;
            
            // aapt resource value: 2131427384
            public const int exitUntilCollapsed = 2131427384;
            
            // aapt resource value: 2131427410
            public const int expand_activities_button = 2131427410;
            
            // aapt resource value: 2131427431
            public const int expanded_menu = 2131427431;
            
            // aapt resource value: 2131427398
            public const int fill = 2131427398;
            
            // aapt resource value: 2131427399
            public const int fill_horizontal = 2131427399;
            
            // aapt resource value: 2131427390
            public const int fill_vertical = 2131427390;
            
            // aapt resource value: 2131427402
            public const int @fixed = 2131427402;
            
            // aapt resource value: 2131427541
            public const int frameLayout1 = 2131427541;
            
            // aapt resource value: 2131427638
            public const int frameLayout2 = 2131427638;
            
            // aapt resource value: 2131428618
            public const int frame_Takephoto_CameraView = 2131428618;
            
            // aapt resource value: 2131428199
            public const int frmMain = 2131428199;
            
            // aapt resource value: 2131428654
            public const int gifImageView = 2131428654;
            
            // aapt resource value: 2131428649
            public const int gifImageViewCar = 2131428649;
            
            // aapt resource value: 2131427333
            public const int home = 2131427333;
            
            // aapt resource value: 2131427360
            public const int homeAsUp = 2131427360;
            
            // aapt resource value: 2131428110
            public const int horizontalScrollView1 = 2131428110;
            
            // aapt resource value: 2131427344
            public const int hybrid = 2131427344;
            
            // aapt resource value: 2131428127
            public const int i = 2131428127;
            
            // aapt resource value: 2131427878
            public const int icCloseOrdersComplain = 2131427878;
            
            // aapt resource value: 2131427874
            public const int icCloseOrdersRate = 2131427874;
            
            // aapt resource value: 2131427414
            public const int icon = 2131427414;
            
            // aapt resource value: 2131427524
            public const int iconRegMenuLeft = 2131427524;
            
            // aapt resource value: 2131428569
            public const int iconRegMenuLeftR = 2131428569;
            
            // aapt resource value: 2131428321
            public const int icon_group = 2131428321;
            
            // aapt resource value: 2131427351
            public const int icon_only = 2131427351;
            
            // aapt resource value: 2131427377
            public const int ifRoom = 2131427377;
            
            // aapt resource value: 2131427411
            public const int image = 2131427411;
            
            // aapt resource value: 2131427544
            public const int imageView1 = 2131427544;
            
            // aapt resource value: 2131427588
            public const int imageView2 = 2131427588;
            
            // aapt resource value: 2131427641
            public const int imageView3 = 2131427641;
            
            // aapt resource value: 2131427626
            public const int imageView4 = 2131427626;
            
            // aapt resource value: 2131428600
            public const int imageViewClipboard = 2131428600;
            
            // aapt resource value: 2131428546
            public const int img1 = 2131428546;
            
            // aapt resource value: 2131428548
            public const int img2 = 2131428548;
            
            // aapt resource value: 2131428024
            public const int imgAFav = 2131428024;
            
            // aapt resource value: 2131427457
            public const int imgAccDes = 2131427457;
            
            // aapt resource value: 2131428501
            public const int imgAddVoucher = 2131428501;
            
            // aapt resource value: 2131428505
            public const int imgAvatar = 2131428505;
            
            // aapt resource value: 2131428006
            public const int imgAvatarConfirm = 2131428006;
            
            // aapt resource value: 2131427856
            public const int imgAvatarConfirmC = 2131427856;
            
            // aapt resource value: 2131428251
            public const int imgAvatarConfirmCM = 2131428251;
            
            // aapt resource value: 2131428259
            public const int imgAvatarConfirmM = 2131428259;
            
            // aapt resource value: 2131428072
            public const int imgAvatarHis = 2131428072;
            
            // aapt resource value: 2131428089
            public const int imgAvatarHisNew = 2131428089;
            
            // aapt resource value: 2131428239
            public const int imgAvatarLeft = 2131428239;
            
            // aapt resource value: 2131428165
            public const int imgAvatarPro = 2131428165;
            
            // aapt resource value: 2131428543
            public const int imgAvatarW = 2131428543;
            
            // aapt resource value: 2131427848
            public const int imgBack = 2131427848;
            
            // aapt resource value: 2131428032
            public const int imgBackFra = 2131428032;
            
            // aapt resource value: 2131428038
            public const int imgBackFraF = 2131428038;
            
            // aapt resource value: 2131428329
            public const int imgBackReq = 2131428329;
            
            // aapt resource value: 2131427456
            public const int imgBackSer = 2131427456;
            
            // aapt resource value: 2131428115
            public const int imgBannerM = 2131428115;
            
            // aapt resource value: 2131428500
            public const int imgCancel = 2131428500;
            
            // aapt resource value: 2131428452
            public const int imgCancelLang = 2131428452;
            
            // aapt resource value: 2131428128
            public const int imgCate = 2131428128;
            
            // aapt resource value: 2131428356
            public const int imgCenterMap = 2131428356;
            
            // aapt resource value: 2131427941
            public const int imgClose = 2131427941;
            
            // aapt resource value: 2131428044
            public const int imgDelThumnail = 2131428044;
            
            // aapt resource value: 2131427981
            public const int imgDesCosDiscount = 2131427981;
            
            // aapt resource value: 2131427976
            public const int imgDesCosManC = 2131427976;
            
            // aapt resource value: 2131428378
            public const int imgDesCosManO = 2131428378;
            
            // aapt resource value: 2131427955
            public const int imgDesCosManP = 2131427955;
            
            // aapt resource value: 2131427978
            public const int imgDesCosTranC = 2131427978;
            
            // aapt resource value: 2131428380
            public const int imgDesCosTranO = 2131428380;
            
            // aapt resource value: 2131427958
            public const int imgDesCosTranP = 2131427958;
            
            // aapt resource value: 2131428384
            public const int imgDesDisCountO = 2131428384;
            
            // aapt resource value: 2131427962
            public const int imgDesDisCountP = 2131427962;
            
            // aapt resource value: 2131428560
            public const int imgFav = 2131428560;
            
            // aapt resource value: 2131428046
            public const int imgFile = 2131428046;
            
            // aapt resource value: 2131428048
            public const int imgForgot1 = 2131428048;
            
            // aapt resource value: 2131428053
            public const int imgForgot2 = 2131428053;
            
            // aapt resource value: 2131428204
            public const int imgGift_MainGiaSu = 2131428204;
            
            // aapt resource value: 2131428026
            public const int imgHeartFav = 2131428026;
            
            // aapt resource value: 2131428236
            public const int imgHisCus = 2131428236;
            
            // aapt resource value: 2131428210
            public const int imgHisCus_MainGiaSu = 2131428210;
            
            // aapt resource value: 2131428354
            public const int imgInfoOrde2r = 2131428354;
            
            // aapt resource value: 2131428346
            public const int imgInfoOrder = 2131428346;
            
            // aapt resource value: 2131428160
            public const int imgLMenuNotify = 2131428160;
            
            // aapt resource value: 2131428158
            public const int imgLMenuWorker = 2131428158;
            
            // aapt resource value: 2131427472
            public const int imgLogo = 2131427472;
            
            // aapt resource value: 2131428237
            public const int imgLove = 2131428237;
            
            // aapt resource value: 2131428074
            public const int imgLoveHis = 2131428074;
            
            // aapt resource value: 2131428211
            public const int imgLove_MainGiaSu = 2131428211;
            
            // aapt resource value: 2131428188
            public const int imgMailBoxDetailClose = 2131428188;
            
            // aapt resource value: 2131428194
            public const int imgMailBoxThum = 2131428194;
            
            // aapt resource value: 2131428058
            public const int imgMenuLeft = 2131428058;
            
            // aapt resource value: 2131428611
            public const int imgMenuLeftSup = 2131428611;
            
            // aapt resource value: 2131428203
            public const int imgMenuLeft_MainGiaSu = 2131428203;
            
            // aapt resource value: 2131428235
            public const int imgMoneyMain = 2131428235;
            
            // aapt resource value: 2131428208
            public const int imgMoneyMain_MainGiaSu = 2131428208;
            
            // aapt resource value: 2131427486
            public const int imgNextDate = 2131427486;
            
            // aapt resource value: 2131427461
            public const int imgNextDateA = 2131427461;
            
            // aapt resource value: 2131428217
            public const int imgNotify = 2131428217;
            
            // aapt resource value: 2131428206
            public const int imgNotify_MainGiaSu = 2131428206;
            
            // aapt resource value: 2131428451
            public const int imgOkLang = 2131428451;
            
            // aapt resource value: 2131428416
            public const int imgPopSys = 2131428416;
            
            // aapt resource value: 2131427484
            public const int imgPrevDate = 2131427484;
            
            // aapt resource value: 2131427459
            public const int imgPrevDateA = 2131427459;
            
            // aapt resource value: 2131427903
            public const int imgProcessCus = 2131427903;
            
            // aapt resource value: 2131427473
            public const int imgProgress = 2131427473;
            
            // aapt resource value: 2131428644
            public const int imgProgress_WatingChuyenGia = 2131428644;
            
            // aapt resource value: 2131428353
            public const int imgReg2 = 2131428353;
            
            // aapt resource value: 2131427800
            public const int imgRegMenuLeft = 2131427800;
            
            // aapt resource value: 2131427537
            public const int imgRegMenuLeft_JFN = 2131427537;
            
            // aapt resource value: 2131427999
            public const int imgRegMenuLefthis = 2131427999;
            
            // aapt resource value: 2131427807
            public const int imgSavePassChange = 2131427807;
            
            // aapt resource value: 2131428538
            public const int imgSaveProfilePro = 2131428538;
            
            // aapt resource value: 2131428124
            public const int imgSerCate = 2131428124;
            
            // aapt resource value: 2131427853
            public const int imgShowOrderDetail = 2131427853;
            
            // aapt resource value: 2131428258
            public const int imgSupAvatar = 2131428258;
            
            // aapt resource value: 2131428043
            public const int imgThumnail = 2131428043;
            
            // aapt resource value: 2131428565
            public const int imgVoucher = 2131428565;
            
            // aapt resource value: 2131427867
            public const int imgZoom = 2131427867;
            
            // aapt resource value: 2131427825
            public const int img_Bottom_ThemCauHoi = 2131427825;
            
            // aapt resource value: 2131427560
            public const int img_CarChooseAdressB1_Back = 2131427560;
            
            // aapt resource value: 2131427562
            public const int img_CarChooseAdressB1_Info = 2131427562;
            
            // aapt resource value: 2131427571
            public const int img_CarChooseAdressB2_Back = 2131427571;
            
            // aapt resource value: 2131427573
            public const int img_CarChooseAdressB2_Info = 2131427573;
            
            // aapt resource value: 2131427538
            public const int img_CarChooseAdress_Back = 2131427538;
            
            // aapt resource value: 2131427540
            public const int img_CarChooseAdress_Info = 2131427540;
            
            // aapt resource value: 2131427603
            public const int img_CarComplain_Close = 2131427603;
            
            // aapt resource value: 2131427621
            public const int img_CarDetailService_Avata = 2131427621;
            
            // aapt resource value: 2131427606
            public const int img_CarDetailService_Back = 2131427606;
            
            // aapt resource value: 2131427608
            public const int img_CarDetailService_Info = 2131427608;
            
            // aapt resource value: 2131427636
            public const int img_CarDetailService_Payment = 2131427636;
            
            // aapt resource value: 2131427651
            public const int img_CarInfoService_Avata = 2131427651;
            
            // aapt resource value: 2131427648
            public const int img_CarInfoService_Close = 2131427648;
            
            // aapt resource value: 2131427693
            public const int img_CarInfoService_Info = 2131427693;
            
            // aapt resource value: 2131427662
            public const int img_CarInfoService_Money = 2131427662;
            
            // aapt resource value: 2131427728
            public const int img_CarItemServiceCar = 2131427728;
            
            // aapt resource value: 2131427732
            public const int img_CarItemServiceCar_Info = 2131427732;
            
            // aapt resource value: 2131427735
            public const int img_CarNotes_Camera = 2131427735;
            
            // aapt resource value: 2131427739
            public const int img_CarOrderService_Back = 2131427739;
            
            // aapt resource value: 2131427741
            public const int img_CarOrderService_Info = 2131427741;
            
            // aapt resource value: 2131427762
            public const int img_CarOrderService_Location = 2131427762;
            
            // aapt resource value: 2131427758
            public const int img_CarOrderService_Payment = 2131427758;
            
            // aapt resource value: 2131427767
            public const int img_CarPopupBill_Close = 2131427767;
            
            // aapt resource value: 2131427779
            public const int img_CarPopupBill_Info = 2131427779;
            
            // aapt resource value: 2131427788
            public const int img_CarPopupBill_Thanhtoan = 2131427788;
            
            // aapt resource value: 2131427796
            public const int img_CarPopupChoosePayment_AlnefenPay = 2131427796;
            
            // aapt resource value: 2131427793
            public const int img_CarPopupChoosePayment_TienMat = 2131427793;
            
            // aapt resource value: 2131427799
            public const int img_CarPopupNoticeComplain_Close = 2131427799;
            
            // aapt resource value: 2131427838
            public const int img_Chat_Finish_Support = 2131427838;
            
            // aapt resource value: 2131427829
            public const int img_Chat_Goi = 2131427829;
            
            // aapt resource value: 2131427837
            public const int img_Chat_Heat = 2131427837;
            
            // aapt resource value: 2131427822
            public const int img_Chat_Hinh = 2131427822;
            
            // aapt resource value: 2131427833
            public const int img_Chat_IconFeel = 2131427833;
            
            // aapt resource value: 2131427835
            public const int img_Chat_SendMess = 2131427835;
            
            // aapt resource value: 2131427828
            public const int img_Chat_Take_Photo = 2131427828;
            
            // aapt resource value: 2131427846
            public const int img_ChoKetNoi_Hinh = 2131427846;
            
            // aapt resource value: 2131427847
            public const int img_ChoKetNoi_Huy = 2131427847;
            
            // aapt resource value: 2131427883
            public const int img_CropImage_Hinh = 2131427883;
            
            // aapt resource value: 2131427882
            public const int img_CropImage_Info = 2131427882;
            
            // aapt resource value: 2131427885
            public const int img_CropImage_Refesh = 2131427885;
            
            // aapt resource value: 2131427905
            public const int img_DanhGiaCongNhan_Avata = 2131427905;
            
            // aapt resource value: 2131427904
            public const int img_DanhGiaCongNhan_Back = 2131427904;
            
            // aapt resource value: 2131427917
            public const int img_DanhGiaCongNhan_Heat = 2131427917;
            
            // aapt resource value: 2131428116
            public const int img_ItemHistoryNew_Avata = 2131428116;
            
            // aapt resource value: 2131428130
            public const int img_ItemParentCategory_Image = 2131428130;
            
            // aapt resource value: 2131428149
            public const int img_KhieuNaiStep2_Back = 2131428149;
            
            // aapt resource value: 2131428137
            public const int img_KhieuNai_Avata = 2131428137;
            
            // aapt resource value: 2131428136
            public const int img_KhieuNai_Back = 2131428136;
            
            // aapt resource value: 2131428162
            public const int img_Left_AvatarPro = 2131428162;
            
            // aapt resource value: 2131428646
            public const int img_ListVoucherClose = 2131428646;
            
            // aapt resource value: 2131428234
            public const int img_MenuCus_Home = 2131428234;
            
            // aapt resource value: 2131428238
            public const int img_MenuCustomer_Gif = 2131428238;
            
            // aapt resource value: 2131428265
            public const int img_NhapOTP_Back = 2131428265;
            
            // aapt resource value: 2131428279
            public const int img_NhapSDT_Back = 2131428279;
            
            // aapt resource value: 2131428282
            public const int img_NhapThongTinTK_Back = 2131428282;
            
            // aapt resource value: 2131428432
            public const int img_PopupBill_Close = 2131428432;
            
            // aapt resource value: 2131428462
            public const int img_PopupDanhGiaChuyenGia_Avata = 2131428462;
            
            // aapt resource value: 2131428486
            public const int img_PopupHoaDon_Avata = 2131428486;
            
            // aapt resource value: 2131428474
            public const int img_PopupHoaDon_Close = 2131428474;
            
            // aapt resource value: 2131428493
            public const int img_PopupKetNoiThanhCong_Avata = 2131428493;
            
            // aapt resource value: 2131428498
            public const int img_PopupNotice = 2131428498;
            
            // aapt resource value: 2131428514
            public const int img_PopupRatingWorkerNew_Avata = 2131428514;
            
            // aapt resource value: 2131428518
            public const int img_PopupTheCao_Close = 2131428518;
            
            // aapt resource value: 2131428520
            public const int img_PopupTheCao_Mobi = 2131428520;
            
            // aapt resource value: 2131428522
            public const int img_PopupTheCao_Vietnammobi = 2131428522;
            
            // aapt resource value: 2131428521
            public const int img_PopupTheCao_Viettel = 2131428521;
            
            // aapt resource value: 2131428519
            public const int img_PopupTheCao_Vina = 2131428519;
            
            // aapt resource value: 2131428528
            public const int img_PopupThieuTien_Close = 2131428528;
            
            // aapt resource value: 2131428590
            public const int img_SendService_Info = 2131428590;
            
            // aapt resource value: 2131428591
            public const int img_SendService_Question = 2131428591;
            
            // aapt resource value: 2131428620
            public const int img_TakePhoto_Chup = 2131428620;
            
            // aapt resource value: 2131428617
            public const int img_TakePhoto_Info = 2131428617;
            
            // aapt resource value: 2131428632
            public const int img_TextChatCus_Avata = 2131428632;
            
            // aapt resource value: 2131428637
            public const int img_TextChatCus_Hinh = 2131428637;
            
            // aapt resource value: 2131428658
            public const int img_TextChatWork_Avata = 2131428658;
            
            // aapt resource value: 2131428641
            public const int img_TextChatWork_Hinh = 2131428641;
            
            // aapt resource value: 2131428645
            public const int img_TimChuyenGia_Huy = 2131428645;
            
            // aapt resource value: 2131428652
            public const int img_WaitingCar_Huy = 2131428652;
            
            // aapt resource value: 2131428403
            public const int img_paymentHistory = 2131428403;
            
            // aapt resource value: 2131428232
            public const int indicator = 2131428232;
            
            // aapt resource value: 2131428215
            public const int indicator_MainGiaSu = 2131428215;
            
            // aapt resource value: 2131428317
            public const int info = 2131428317;
            
            // aapt resource value: 2131427328
            public const int item_touch_helper_previous_elevation = 2131427328;
            
            // aapt resource value: 2131427902
            public const int keyboardview = 2131427902;
            
            // aapt resource value: 2131427546
            public const int l = 2131427546;
            
            // aapt resource value: 2131427928
            public const int largeLabel = 2131427928;
            
            // aapt resource value: 2131428005
            public const int layProfileWorker = 2131428005;
            
            // aapt resource value: 2131427855
            public const int layProfileWorkerC = 2131427855;
            
            // aapt resource value: 2131428397
            public const int layoutAlpha = 2131428397;
            
            // aapt resource value: 2131428352
            public const int layoutBeta = 2131428352;
            
            // aapt resource value: 2131428386
            public const int layoutBonusCus = 2131428386;
            
            // aapt resource value: 2131428578
            public const int layoutBottom = 2131428578;
            
            // aapt resource value: 2131428577
            public const int layoutBottom11 = 2131428577;
            
            // aapt resource value: 2131428607
            public const int layoutButton = 2131428607;
            
            // aapt resource value: 2131427483
            public const int layoutCalendar = 2131427483;
            
            // aapt resource value: 2131428382
            public const int layoutDiscount = 2131428382;
            
            // aapt resource value: 2131427980
            public const int layoutDiscountC = 2131427980;
            
            // aapt resource value: 2131427960
            public const int layoutDiscountO = 2131427960;
            
            // aapt resource value: 2131428350
            public const int layoutIsMany = 2131428350;
            
            // aapt resource value: 2131428351
            public const int layoutIsPrieoc = 2131428351;
            
            // aapt resource value: 2131428045
            public const int layoutItemFiles = 2131428045;
            
            // aapt resource value: 2131428367
            public const int layoutNoteExx = 2131428367;
            
            // aapt resource value: 2131428099
            public const int layoutPreoiecHis = 2131428099;
            
            // aapt resource value: 2131428336
            public const int layoutPrieoc = 2131428336;
            
            // aapt resource value: 2131428391
            public const int layoutPromotionOrder = 2131428391;
            
            // aapt resource value: 2131428008
            public const int layoutRateWokerD = 2131428008;
            
            // aapt resource value: 2131428348
            public const int layoutStartDates = 2131428348;
            
            // aapt resource value: 2131427952
            public const int layoutTopp = 2131427952;
            
            // aapt resource value: 2131428222
            public const int layoutWork = 2131428222;
            
            // aapt resource value: 2131428396
            public const int layout_BT_Next = 2131428396;
            
            // aapt resource value: 2131428366
            public const int layout_additional_Info = 2131428366;
            
            // aapt resource value: 2131427888
            public const int layout_main = 2131427888;
            
            // aapt resource value: 2131427889
            public const int layout_top = 2131427889;
            
            // aapt resource value: 2131428358
            public const int layoutcontent3 = 2131428358;
            
            // aapt resource value: 2131428363
            public const int layoutcontent4 = 2131428363;
            
            // aapt resource value: 2131427947
            public const int layoutcontent44 = 2131427947;
            
            // aapt resource value: 2131428023
            public const int lb = 2131428023;
            
            // aapt resource value: 2131427482
            public const int lbCalendarChooseService = 2131427482;
            
            // aapt resource value: 2131427879
            public const int lbCloseOrdersComplain = 2131427879;
            
            // aapt resource value: 2131427875
            public const int lbCloseOrdersRate = 2131427875;
            
            // aapt resource value: 2131427876
            public const int lbDanhgiaCN = 2131427876;
            
            // aapt resource value: 2131428182
            public const int lbMailBoxBack = 2131428182;
            
            // aapt resource value: 2131428189
            public const int lbMailBoxDetailTitle = 2131428189;
            
            // aapt resource value: 2131428186
            public const int lbMailBoxNoResult = 2131428186;
            
            // aapt resource value: 2131428196
            public const int lbMailBoxSendDate = 2131428196;
            
            // aapt resource value: 2131428197
            public const int lbMailBoxShortDescript = 2131428197;
            
            // aapt resource value: 2131428195
            public const int lbMailBoxSubject = 2131428195;
            
            // aapt resource value: 2131428183
            public const int lbMailBoxTitle = 2131428183;
            
            // aapt resource value: 2131428300
            public const int lbNotificationBack = 2131428300;
            
            // aapt resource value: 2131428303
            public const int lbNotificationNoResult = 2131428303;
            
            // aapt resource value: 2131428301
            public const int lbNotificationTitle = 2131428301;
            
            // aapt resource value: 2131427495
            public const int lbl1000 = 2131427495;
            
            // aapt resource value: 2131427496
            public const int lbl1030 = 2131427496;
            
            // aapt resource value: 2131427497
            public const int lbl1100 = 2131427497;
            
            // aapt resource value: 2131427498
            public const int lbl1130 = 2131427498;
            
            // aapt resource value: 2131427499
            public const int lbl1200 = 2131427499;
            
            // aapt resource value: 2131427500
            public const int lbl1230 = 2131427500;
            
            // aapt resource value: 2131427501
            public const int lbl1300 = 2131427501;
            
            // aapt resource value: 2131427502
            public const int lbl1330 = 2131427502;
            
            // aapt resource value: 2131427503
            public const int lbl1400 = 2131427503;
            
            // aapt resource value: 2131427504
            public const int lbl1430 = 2131427504;
            
            // aapt resource value: 2131427505
            public const int lbl1500 = 2131427505;
            
            // aapt resource value: 2131427506
            public const int lbl1530 = 2131427506;
            
            // aapt resource value: 2131427507
            public const int lbl1600 = 2131427507;
            
            // aapt resource value: 2131427508
            public const int lbl1630 = 2131427508;
            
            // aapt resource value: 2131427509
            public const int lbl1700 = 2131427509;
            
            // aapt resource value: 2131427510
            public const int lbl1730 = 2131427510;
            
            // aapt resource value: 2131427511
            public const int lbl1800 = 2131427511;
            
            // aapt resource value: 2131427512
            public const int lbl1830 = 2131427512;
            
            // aapt resource value: 2131427513
            public const int lbl1900 = 2131427513;
            
            // aapt resource value: 2131427514
            public const int lbl1930 = 2131427514;
            
            // aapt resource value: 2131427515
            public const int lbl2000 = 2131427515;
            
            // aapt resource value: 2131427516
            public const int lbl2030 = 2131427516;
            
            // aapt resource value: 2131427517
            public const int lbl2100 = 2131427517;
            
            // aapt resource value: 2131427518
            public const int lbl2130 = 2131427518;
            
            // aapt resource value: 2131427519
            public const int lbl2200 = 2131427519;
            
            // aapt resource value: 2131427520
            public const int lbl2230 = 2131427520;
            
            // aapt resource value: 2131427521
            public const int lbl2300 = 2131427521;
            
            // aapt resource value: 2131427487
            public const int lbl600 = 2131427487;
            
            // aapt resource value: 2131427488
            public const int lbl630 = 2131427488;
            
            // aapt resource value: 2131427489
            public const int lbl700 = 2131427489;
            
            // aapt resource value: 2131427490
            public const int lbl730 = 2131427490;
            
            // aapt resource value: 2131427491
            public const int lbl800 = 2131427491;
            
            // aapt resource value: 2131427492
            public const int lbl830 = 2131427492;
            
            // aapt resource value: 2131427493
            public const int lbl900 = 2131427493;
            
            // aapt resource value: 2131427494
            public const int lbl930 = 2131427494;
            
            // aapt resource value: 2131428169
            public const int lblAccInfoLeft = 2131428169;
            
            // aapt resource value: 2131428387
            public const int lblBOnusCUss = 2131428387;
            
            // aapt resource value: 2131428388
            public const int lblBOnusCUssValue = 2131428388;
            
            // aapt resource value: 2131428242
            public const int lblBanlanceLeft = 2131428242;
            
            // aapt resource value: 2131428243
            public const int lblBanlanceValueLeft = 2131428243;
            
            // aapt resource value: 2131427986
            public const int lblBonusC = 2131427986;
            
            // aapt resource value: 2131427965
            public const int lblBonusP = 2131427965;
            
            // aapt resource value: 2131428425
            public const int lblCenter = 2131428425;
            
            // aapt resource value: 2131427531
            public const int lblChargeCancel = 2131427531;
            
            // aapt resource value: 2131427849
            public const int lblChossenTitle = 2131427849;
            
            // aapt resource value: 2131428584
            public const int lblComdition = 2131428584;
            
            // aapt resource value: 2131428414
            public const int lblContenPopUp1 = 2131428414;
            
            // aapt resource value: 2131428417
            public const int lblContenPopUp1I = 2131428417;
            
            // aapt resource value: 2131428420
            public const int lblContenPopUp1O = 2131428420;
            
            // aapt resource value: 2131428423
            public const int lblContenPopUp2 = 2131428423;
            
            // aapt resource value: 2131428379
            public const int lblCostManage = 2131428379;
            
            // aapt resource value: 2131427977
            public const int lblCostManageC = 2131427977;
            
            // aapt resource value: 2131427956
            public const int lblCostManageP = 2131427956;
            
            // aapt resource value: 2131428381
            public const int lblCostTransport = 2131428381;
            
            // aapt resource value: 2131427979
            public const int lblCostTransportC = 2131427979;
            
            // aapt resource value: 2131427959
            public const int lblCostTransportP = 2131427959;
            
            // aapt resource value: 2131428399
            public const int lblCountDown = 2131428399;
            
            // aapt resource value: 2131428013
            public const int lblCountLove = 2131428013;
            
            // aapt resource value: 2131427862
            public const int lblCountLoveC = 2131427862;
            
            // aapt resource value: 2131428257
            public const int lblCountLoveCM = 2131428257;
            
            // aapt resource value: 2131428264
            public const int lblCountLoveM = 2131428264;
            
            // aapt resource value: 2131428078
            public const int lblCreateDate = 2131428078;
            
            // aapt resource value: 2131428539
            public const int lblCusNameDetail = 2131428539;
            
            // aapt resource value: 2131428240
            public const int lblCusNameLeft = 2131428240;
            
            // aapt resource value: 2131427465
            public const int lblDateA = 2131427465;
            
            // aapt resource value: 2131427485
            public const int lblDateCalenda = 2131427485;
            
            // aapt resource value: 2131428227
            public const int lblDateWorkM = 2131428227;
            
            // aapt resource value: 2131428360
            public const int lblDay = 2131428360;
            
            // aapt resource value: 2131428224
            public const int lblDayOfWeekM = 2131428224;
            
            // aapt resource value: 2131428362
            public const int lblDayofWeek = 2131428362;
            
            // aapt resource value: 2131427923
            public const int lblDes = 2131427923;
            
            // aapt resource value: 2131428508
            public const int lblDescription = 2131428508;
            
            // aapt resource value: 2131428383
            public const int lblDiscountPirce = 2131428383;
            
            // aapt resource value: 2131427961
            public const int lblDiscountPirceP = 2131427961;
            
            // aapt resource value: 2131428385
            public const int lblDiscountValue = 2131428385;
            
            // aapt resource value: 2131427982
            public const int lblDiscountValueC = 2131427982;
            
            // aapt resource value: 2131427963
            public const int lblDiscountValueP = 2131427963;
            
            // aapt resource value: 2131428101
            public const int lblEndDateNew = 2131428101;
            
            // aapt resource value: 2131427951
            public const int lblEndDatesValueP = 2131427951;
            
            // aapt resource value: 2131428288
            public const int lblEnoughWorker = 2131428288;
            
            // aapt resource value: 2131427522
            public const int lblExplan = 2131427522;
            
            // aapt resource value: 2131427992
            public const int lblFInalC = 2131427992;
            
            // aapt resource value: 2131427970
            public const int lblFInalP = 2131427970;
            
            // aapt resource value: 2131428561
            public const int lblFav = 2131428561;
            
            // aapt resource value: 2131428172
            public const int lblFavLeft = 2131428172;
            
            // aapt resource value: 2131428179
            public const int lblForgotPass = 2131428179;
            
            // aapt resource value: 2131427480
            public const int lblFullnameWokerC = 2131427480;
            
            // aapt resource value: 2131428221
            public const int lblGroupName = 2131428221;
            
            // aapt resource value: 2131428171
            public const int lblHistoryLeft = 2131428171;
            
            // aapt resource value: 2131428359
            public const int lblHour = 2131428359;
            
            // aapt resource value: 2131428573
            public const int lblIsFinishRate = 2131428573;
            
            // aapt resource value: 2131428532
            public const int lblIsMemberShip = 2131428532;
            
            // aapt resource value: 2131428241
            public const int lblIsMemberShipLeft = 2131428241;
            
            // aapt resource value: 2131428603
            public const int lblLayoutLogin = 2131428603;
            
            // aapt resource value: 2131428604
            public const int lblLayoutSignIn = 2131428604;
            
            // aapt resource value: 2131428605
            public const int lblLogin = 2131428605;
            
            // aapt resource value: 2131428547
            public const int lblLoveCountProD = 2131428547;
            
            // aapt resource value: 2131428180
            public const int lblMember = 2131428180;
            
            // aapt resource value: 2131427466
            public const int lblMoneyA = 2131427466;
            
            // aapt resource value: 2131428361
            public const int lblMonth = 2131428361;
            
            // aapt resource value: 2131428457
            public const int lblNameWokerK = 2131428457;
            
            // aapt resource value: 2131428007
            public const int lblNameWorker = 2131428007;
            
            // aapt resource value: 2131427857
            public const int lblNameWorkerC = 2131427857;
            
            // aapt resource value: 2131428252
            public const int lblNameWorkerCM = 2131428252;
            
            // aapt resource value: 2131428260
            public const int lblNameWorkerM = 2131428260;
            
            // aapt resource value: 2131427803
            public const int lblNewPassword = 2131427803;
            
            // aapt resource value: 2131428229
            public const int lblNoresult = 2131428229;
            
            // aapt resource value: 2131428293
            public const int lblNotFoundFav = 2131428293;
            
            // aapt resource value: 2131427467
            public const int lblNoteA = 2131427467;
            
            // aapt resource value: 2131427996
            public const int lblNoteC = 2131427996;
            
            // aapt resource value: 2131427973
            public const int lblNoteP = 2131427973;
            
            // aapt resource value: 2131428218
            public const int lblNotifyCount = 2131428218;
            
            // aapt resource value: 2131428207
            public const int lblNotifyCount_MainGiaSu = 2131428207;
            
            // aapt resource value: 2131428167
            public const int lblNotifyLeft = 2131428167;
            
            // aapt resource value: 2131428029
            public const int lblNumFav = 2131428029;
            
            // aapt resource value: 2131427530
            public const int lblNumOrder = 2131427530;
            
            // aapt resource value: 2131427801
            public const int lblOldPassword = 2131427801;
            
            // aapt resource value: 2131428456
            public const int lblOrderAndress = 2131428456;
            
            // aapt resource value: 2131428076
            public const int lblOrderCode = 2131428076;
            
            // aapt resource value: 2131428453
            public const int lblOrderID = 2131428453;
            
            // aapt resource value: 2131427527
            public const int lblOrderIDCancel = 2131427527;
            
            // aapt resource value: 2131428570
            public const int lblOrderIDR = 2131428570;
            
            // aapt resource value: 2131427966
            public const int lblPay = 2131427966;
            
            // aapt resource value: 2131427987
            public const int lblPayC = 2131427987;
            
            // aapt resource value: 2131427948
            public const int lblPerioric = 2131427948;
            
            // aapt resource value: 2131428364
            public const int lblPerioricValue = 2131428364;
            
            // aapt resource value: 2131427949
            public const int lblPerioricValueP = 2131427949;
            
            // aapt resource value: 2131428080
            public const int lblPreiocDate = 2131428080;
            
            // aapt resource value: 2131428100
            public const int lblPreiocDateNew = 2131428100;
            
            // aapt resource value: 2131428126
            public const int lblPriceSer = 2131428126;
            
            // aapt resource value: 2131428372
            public const int lblPriceServices = 2131428372;
            
            // aapt resource value: 2131427868
            public const int lblPriceServicesC = 2131427868;
            
            // aapt resource value: 2131428016
            public const int lblPriceServicesX = 2131428016;
            
            // aapt resource value: 2131427969
            public const int lblPromoValue = 2131427969;
            
            // aapt resource value: 2131427991
            public const int lblPromoValueC = 2131427991;
            
            // aapt resource value: 2131427478
            public const int lblPromotionError = 2131427478;
            
            // aapt resource value: 2131428392
            public const int lblPromotionOder2 = 2131428392;
            
            // aapt resource value: 2131428393
            public const int lblPromotionValueOrder2 = 2131428393;
            
            // aapt resource value: 2131428507
            public const int lblRate = 2131428507;
            
            // aapt resource value: 2131428009
            public const int lblRateIndex = 2131428009;
            
            // aapt resource value: 2131427858
            public const int lblRateIndexC = 2131427858;
            
            // aapt resource value: 2131428253
            public const int lblRateIndexCM = 2131428253;
            
            // aapt resource value: 2131428027
            public const int lblRateIndexFav = 2131428027;
            
            // aapt resource value: 2131428261
            public const int lblRateIndexM = 2131428261;
            
            // aapt resource value: 2131428549
            public const int lblRateNumProD = 2131428549;
            
            // aapt resource value: 2131427805
            public const int lblReNewPass = 2131427805;
            
            // aapt resource value: 2131428586
            public const int lblReOTP = 2131428586;
            
            // aapt resource value: 2131428057
            public const int lblReOTPFogot = 2131428057;
            
            // aapt resource value: 2131428587
            public const int lblReOTPSend = 2131428587;
            
            // aapt resource value: 2131428599
            public const int lblRefeCode = 2131428599;
            
            // aapt resource value: 2131428601
            public const int lblReferenceDescript = 2131428601;
            
            // aapt resource value: 2131428051
            public const int lblRegisFogot = 2131428051;
            
            // aapt resource value: 2131428454
            public const int lblServicesCatelName = 2131428454;
            
            // aapt resource value: 2131428571
            public const int lblServicesCatelNameR = 2131428571;
            
            // aapt resource value: 2131428371
            public const int lblServicesDetail = 2131428371;
            
            // aapt resource value: 2131428376
            public const int lblServicesDetailTemp = 2131428376;
            
            // aapt resource value: 2131428015
            public const int lblServicesDetailX = 2131428015;
            
            // aapt resource value: 2131428228
            public const int lblServicesMenu = 2131428228;
            
            // aapt resource value: 2131427953
            public const int lblServicesName = 2131427953;
            
            // aapt resource value: 2131428377
            public const int lblServicesPriceD = 2131428377;
            
            // aapt resource value: 2131427975
            public const int lblServicesPriceTotalC = 2131427975;
            
            // aapt resource value: 2131427954
            public const int lblServicesPriceTotalP = 2131427954;
            
            // aapt resource value: 2131428606
            public const int lblSignIn = 2131428606;
            
            // aapt resource value: 2131427528
            public const int lblStartDate = 2131427528;
            
            // aapt resource value: 2131428022
            public const int lblStartDateDetail = 2131428022;
            
            // aapt resource value: 2131427860
            public const int lblStartDateDetailC = 2131427860;
            
            // aapt resource value: 2131428255
            public const int lblStartDateDetailCM = 2131428255;
            
            // aapt resource value: 2131428079
            public const int lblStartDateH = 2131428079;
            
            // aapt resource value: 2131428097
            public const int lblStartDateH1 = 2131428097;
            
            // aapt resource value: 2131428098
            public const int lblStartDateH2 = 2131428098;
            
            // aapt resource value: 2131427946
            public const int lblStartDateP = 2131427946;
            
            // aapt resource value: 2131427945
            public const int lblStartTimeP = 2131427945;
            
            // aapt resource value: 2131428455
            public const int lblStartdateOrder = 2131428455;
            
            // aapt resource value: 2131428572
            public const int lblStartdateOrderR = 2131428572;
            
            // aapt resource value: 2131428398
            public const int lblStatusCount = 2131428398;
            
            // aapt resource value: 2131428294
            public const int lblStatusCountdown = 2131428294;
            
            // aapt resource value: 2131428648
            public const int lblStatusCountdownCar = 2131428648;
            
            // aapt resource value: 2131428082
            public const int lblStatusH = 2131428082;
            
            // aapt resource value: 2131428096
            public const int lblStatusNew = 2131428096;
            
            // aapt resource value: 2131427866
            public const int lblStatusOrderDetailC = 2131427866;
            
            // aapt resource value: 2131428656
            public const int lblStatusWaiting = 2131428656;
            
            // aapt resource value: 2131428651
            public const int lblStatusWaitingCar = 2131428651;
            
            // aapt resource value: 2131428389
            public const int lblSumTime = 2131428389;
            
            // aapt resource value: 2131427984
            public const int lblTiencong = 2131427984;
            
            // aapt resource value: 2131428129
            public const int lblTitleCate = 2131428129;
            
            // aapt resource value: 2131427852
            public const int lblTitleCloseOrders = 2131427852;
            
            // aapt resource value: 2131428000
            public const int lblTitleComfirm = 2131428000;
            
            // aapt resource value: 2131427523
            public const int lblTitleComplain = 2131427523;
            
            // aapt resource value: 2131427957
            public const int lblTitleCostTranpost = 2131427957;
            
            // aapt resource value: 2131427942
            public const int lblTitleDetailP = 2131427942;
            
            // aapt resource value: 2131428047
            public const int lblTitleFile = 2131428047;
            
            // aapt resource value: 2131428413
            public const int lblTitlePopUp1 = 2131428413;
            
            // aapt resource value: 2131428419
            public const int lblTitlePopUp1O = 2131428419;
            
            // aapt resource value: 2131428422
            public const int lblTitlePopUp2 = 2131428422;
            
            // aapt resource value: 2131428447
            public const int lblTitlePopupss = 2131428447;
            
            // aapt resource value: 2131428077
            public const int lblTitleSerViceH = 2131428077;
            
            // aapt resource value: 2131428095
            public const int lblTitleSerViceNew2 = 2131428095;
            
            // aapt resource value: 2131427458
            public const int lblTotalBalance = 2131427458;
            
            // aapt resource value: 2131428394
            public const int lblTotalFinal = 2131428394;
            
            // aapt resource value: 2131427993
            public const int lblTotalFinalPerC = 2131427993;
            
            // aapt resource value: 2131427971
            public const int lblTotalFinalPerP = 2131427971;
            
            // aapt resource value: 2131428395
            public const int lblTotalFinalValue = 2131428395;
            
            // aapt resource value: 2131428081
            public const int lblTotalH = 2131428081;
            
            // aapt resource value: 2131428093
            public const int lblTotalNew = 2131428093;
            
            // aapt resource value: 2131428390
            public const int lblTotalPer = 2131428390;
            
            // aapt resource value: 2131427988
            public const int lblTotalPerC = 2131427988;
            
            // aapt resource value: 2131427967
            public const int lblTotalPerP = 2131427967;
            
            // aapt resource value: 2131427529
            public const int lblTypeOrder = 2131427529;
            
            // aapt resource value: 2131428655
            public const int lblValueCountdown = 2131428655;
            
            // aapt resource value: 2131428650
            public const int lblValueCountdownCar = 2131428650;
            
            // aapt resource value: 2131427983
            public const int lblVattu = 2131427983;
            
            // aapt resource value: 2131428568
            public const int lblVoucherContent = 2131428568;
            
            // aapt resource value: 2131427950
            public const int lblWorkDates = 2131427950;
            
            // aapt resource value: 2131428365
            public const int lblWorkDatesValue = 2131428365;
            
            // aapt resource value: 2131428506
            public const int lblWorkerName = 2131428506;
            
            // aapt resource value: 2131428025
            public const int lblWorkerNameFav = 2131428025;
            
            // aapt resource value: 2131428021
            public const int lblWorkerNameH = 2131428021;
            
            // aapt resource value: 2131428225
            public const int lblWorkerNameM = 2131428225;
            
            // aapt resource value: 2131428092
            public const int lblWorkerNameNew = 2131428092;
            
            // aapt resource value: 2131428567
            public const int lbl_VoucherDate = 2131428567;
            
            // aapt resource value: 2131428566
            public const int lbl_voucherTitle = 2131428566;
            
            // aapt resource value: 2131428335
            public const int lbldk = 2131428335;
            
            // aapt resource value: 2131427943
            public const int lbltest = 2131427943;
            
            // aapt resource value: 2131427391
            public const int left = 2131427391;
            
            // aapt resource value: 2131428201
            public const int left_drawer = 2131428201;
            
            // aapt resource value: 2131427356
            public const int light = 2131427356;
            
            // aapt resource value: 2131427552
            public const int lin = 2131427552;
            
            // aapt resource value: 2131428322
            public const int line1 = 2131428322;
            
            // aapt resource value: 2131428324
            public const int line3 = 2131428324;
            
            // aapt resource value: 2131427613
            public const int linear = 2131427613;
            
            // aapt resource value: 2131427578
            public const int linearFrom = 2131427578;
            
            // aapt resource value: 2131427543
            public const int linearLayout1 = 2131427543;
            
            // aapt resource value: 2131427620
            public const int linearLayout10 = 2131427620;
            
            // aapt resource value: 2131427712
            public const int linearLayout11 = 2131427712;
            
            // aapt resource value: 2131427622
            public const int linearLayout12 = 2131427622;
            
            // aapt resource value: 2131427624
            public const int linearLayout13 = 2131427624;
            
            // aapt resource value: 2131427663
            public const int linearLayout14 = 2131427663;
            
            // aapt resource value: 2131427920
            public const int linearLayout15 = 2131427920;
            
            // aapt resource value: 2131427673
            public const int linearLayout16 = 2131427673;
            
            // aapt resource value: 2131427587
            public const int linearLayout2 = 2131427587;
            
            // aapt resource value: 2131427597
            public const int linearLayout3 = 2131427597;
            
            // aapt resource value: 2131427558
            public const int linearLayout4 = 2131427558;
            
            // aapt resource value: 2131427600
            public const int linearLayout5 = 2131427600;
            
            // aapt resource value: 2131427619
            public const int linearLayout6 = 2131427619;
            
            // aapt resource value: 2131427907
            public const int linearLayout7 = 2131427907;
            
            // aapt resource value: 2131427704
            public const int linearLayout8 = 2131427704;
            
            // aapt resource value: 2131427631
            public const int linearLayout9 = 2131427631;
            
            // aapt resource value: 2131428088
            public const int linearLayoutAvatar = 2131428088;
            
            // aapt resource value: 2131428090
            public const int linearLayoutInfo = 2131428090;
            
            // aapt resource value: 2131427583
            public const int linear_ = 2131427583;
            
            // aapt resource value: 2131427824
            public const int linear_Bottom_ThemCauHoi = 2131427824;
            
            // aapt resource value: 2131427566
            public const int linear_CarChooseAdressB1_CloseFrom = 2131427566;
            
            // aapt resource value: 2131427569
            public const int linear_CarChooseAdressB1_CloseTo = 2131427569;
            
            // aapt resource value: 2131427565
            public const int linear_CarChooseAdressB1_From = 2131427565;
            
            // aapt resource value: 2131427568
            public const int linear_CarChooseAdressB1_To = 2131427568;
            
            // aapt resource value: 2131427575
            public const int linear_CarChooseAdressB2_ChooseFrom = 2131427575;
            
            // aapt resource value: 2131427580
            public const int linear_CarChooseAdressB2_ChooseTo = 2131427580;
            
            // aapt resource value: 2131427579
            public const int linear_CarChooseAdressB2_CloseFrom = 2131427579;
            
            // aapt resource value: 2131427584
            public const int linear_CarChooseAdressB2_CloseTo = 2131427584;
            
            // aapt resource value: 2131427577
            public const int linear_CarChooseAdressB2_From = 2131427577;
            
            // aapt resource value: 2131427585
            public const int linear_CarChooseAdressB2_List = 2131427585;
            
            // aapt resource value: 2131427582
            public const int linear_CarChooseAdressB2_To = 2131427582;
            
            // aapt resource value: 2131427549
            public const int linear_CarChooseAdress_CloseFrom = 2131427549;
            
            // aapt resource value: 2131427555
            public const int linear_CarChooseAdress_CloseTo = 2131427555;
            
            // aapt resource value: 2131427548
            public const int linear_CarChooseAdress_From = 2131427548;
            
            // aapt resource value: 2131427556
            public const int linear_CarChooseAdress_List = 2131427556;
            
            // aapt resource value: 2131427554
            public const int linear_CarChooseAdress_To = 2131427554;
            
            // aapt resource value: 2131427595
            public const int linear_CarChooseTime_DiNgay = 2131427595;
            
            // aapt resource value: 2131427591
            public const int linear_CarChooseTime_KhuHoi = 2131427591;
            
            // aapt resource value: 2131427645
            public const int linear_CarDetailService_2 = 2131427645;
            
            // aapt resource value: 2131427639
            public const int linear_CarDetailService_3 = 2131427639;
            
            // aapt resource value: 2131427618
            public const int linear_CarDetailService_Bottom = 2131427618;
            
            // aapt resource value: 2131427627
            public const int linear_CarDetailService_Car = 2131427627;
            
            // aapt resource value: 2131427646
            public const int linear_CarDetailService_Huy0 = 2131427646;
            
            // aapt resource value: 2131427640
            public const int linear_CarDetailService_Huy1 = 2131427640;
            
            // aapt resource value: 2131427634
            public const int linear_CarDetailService_Money = 2131427634;
            
            // aapt resource value: 2131427643
            public const int linear_CarDetailService_Phone1 = 2131427643;
            
            // aapt resource value: 2131427647
            public const int linear_CarDetailService_SOS0 = 2131427647;
            
            // aapt resource value: 2131427644
            public const int linear_CarDetailService_SOS1 = 2131427644;
            
            // aapt resource value: 2131427616
            public const int linear_CarDetailService_TimeVe = 2131427616;
            
            // aapt resource value: 2131427610
            public const int linear_CarDetailService_Top = 2131427610;
            
            // aapt resource value: 2131427664
            public const int linear_CarInfoService_DanhGia = 2131427664;
            
            // aapt resource value: 2131427674
            public const int linear_CarInfoService_DanhGiaBody = 2131427674;
            
            // aapt resource value: 2131427667
            public const int linear_CarInfoService_HoaDon = 2131427667;
            
            // aapt resource value: 2131427681
            public const int linear_CarInfoService_HoaDonBody = 2131427681;
            
            // aapt resource value: 2131427670
            public const int linear_CarInfoService_KhieuNai = 2131427670;
            
            // aapt resource value: 2131427703
            public const int linear_CarInfoService_KhieuNaiBody = 2131427703;
            
            // aapt resource value: 2131427726
            public const int linear_CarItemServiceCar = 2131427726;
            
            // aapt resource value: 2131427730
            public const int linear_CarItemServiceCar_Bill = 2131427730;
            
            // aapt resource value: 2131427727
            public const int linear_CarItemServiceCar_Parent = 2131427727;
            
            // aapt resource value: 2131427733
            public const int linear_CarNotes = 2131427733;
            
            // aapt resource value: 2131427763
            public const int linear_CarOrderService_Bottom = 2131427763;
            
            // aapt resource value: 2131427750
            public const int linear_CarOrderService_ChooseTime = 2131427750;
            
            // aapt resource value: 2131427744
            public const int linear_CarOrderService_From = 2131427744;
            
            // aapt resource value: 2131427755
            public const int linear_CarOrderService_Note = 2131427755;
            
            // aapt resource value: 2131427753
            public const int linear_CarOrderService_Switch = 2131427753;
            
            // aapt resource value: 2131427757
            public const int linear_CarOrderService_ThanhToan = 2131427757;
            
            // aapt resource value: 2131427748
            public const int linear_CarOrderService_TimeDi = 2131427748;
            
            // aapt resource value: 2131427751
            public const int linear_CarOrderService_TimeVe = 2131427751;
            
            // aapt resource value: 2131427746
            public const int linear_CarOrderService_To = 2131427746;
            
            // aapt resource value: 2131427743
            public const int linear_CarOrderService_Top = 2131427743;
            
            // aapt resource value: 2131427760
            public const int linear_CarOrderService_Voucher = 2131427760;
            
            // aapt resource value: 2131427790
            public const int linear_CarPopupBill_Note = 2131427790;
            
            // aapt resource value: 2131427820
            public const int linear_Chat_Hinh = 2131427820;
            
            // aapt resource value: 2131427817
            public const int linear_Chat_Text = 2131427817;
            
            // aapt resource value: 2131427815
            public const int linear_Chat_Time = 2131427815;
            
            // aapt resource value: 2131427845
            public const int linear_ChoKetNoi_Hinh = 2131427845;
            
            // aapt resource value: 2131427884
            public const int linear_CropImage_Refesh = 2131427884;
            
            // aapt resource value: 2131427886
            public const int linear_CropImage_Xoay = 2131427886;
            
            // aapt resource value: 2131427916
            public const int linear_DanhGiaCongNhan_AddLike = 2131427916;
            
            // aapt resource value: 2131427921
            public const int linear_DanhGiaCongNhan_Gui = 2131427921;
            
            // aapt resource value: 2131428111
            public const int linear_HistoryNew_Serviece = 2131428111;
            
            // aapt resource value: 2131427717
            public const int linear_ItemWattingAccept_To = 2131427717;
            
            // aapt resource value: 2131428274
            public const int linear_NhapOTP = 2131428274;
            
            // aapt resource value: 2131428276
            public const int linear_NhapOTP_GuiLai = 2131428276;
            
            // aapt resource value: 2131427814
            public const int linear_OrderChat_Chat = 2131427814;
            
            // aapt resource value: 2131428373
            public const int linear_OrderService2_LyDoTangGia = 2131428373;
            
            // aapt resource value: 2131428443
            public const int linear_PopupCarIsGoNow_O = 2131428443;
            
            // aapt resource value: 2131428445
            public const int linear_PopupCarIsGoNow_OK = 2131428445;
            
            // aapt resource value: 2131428468
            public const int linear_PopupDanhGiaChuyenGia_Text = 2131428468;
            
            // aapt resource value: 2131428460
            public const int linear_PopupDanhGiaChuyenGia_Top = 2131428460;
            
            // aapt resource value: 2131428490
            public const int linear_PopupHoaDon_Text = 2131428490;
            
            // aapt resource value: 2131428513
            public const int linear_PopupRatingWorkerNew = 2131428513;
            
            // aapt resource value: 2131428504
            public const int linear_PopupRatingWorker_Click = 2131428504;
            
            // aapt resource value: 2131428511
            public const int linear_PopupRatingWorker_Gui = 2131428511;
            
            // aapt resource value: 2131427811
            public const int linear_RootChat = 2131427811;
            
            // aapt resource value: 2131428592
            public const int linear_SendService_DichVu = 2131428592;
            
            // aapt resource value: 2131428595
            public const int linear_SendService_MaKhuyenMai = 2131428595;
            
            // aapt resource value: 2131428593
            public const int linear_SendService_ThemGiChu = 2131428593;
            
            // aapt resource value: 2131428610
            public const int linear_StartViewNew_DangNhap = 2131428610;
            
            // aapt resource value: 2131427821
            public const int linear_T = 2131427821;
            
            // aapt resource value: 2131428621
            public const int linear_TakePhoto_Call = 2131428621;
            
            // aapt resource value: 2131428619
            public const int linear_TakePhoto_Chooseimage = 2131428619;
            
            // aapt resource value: 2131427818
            public const int linear_Text = 2131427818;
            
            // aapt resource value: 2131428636
            public const int linear_TextCharCus_Hinh = 2131428636;
            
            // aapt resource value: 2131428634
            public const int linear_TextCharCus_Text = 2131428634;
            
            // aapt resource value: 2131428629
            public const int linear_TextChatCus_Time_Name = 2131428629;
            
            // aapt resource value: 2131428640
            public const int linear_TextChatWork_Hinh = 2131428640;
            
            // aapt resource value: 2131427843
            public const int linear_TextChatWork_Text = 2131427843;
            
            // aapt resource value: 2131427841
            public const int linear_TextChatWork_Time = 2131427841;
            
            // aapt resource value: 2131428657
            public const int linear_TextChatWork_Time_Name = 2131428657;
            
            // aapt resource value: 2131428630
            public const int linear_textchat = 2131428630;
            
            // aapt resource value: 2131428502
            public const int liner_BT_close = 2131428502;
            
            // aapt resource value: 2131428163
            public const int liner_Left_DiemHang = 2131428163;
            
            // aapt resource value: 2131428152
            public const int liner_content = 2131428152;
            
            // aapt resource value: 2131427357
            public const int listMode = 2131427357;
            
            // aapt resource value: 2131427413
            public const int list_item = 2131427413;
            
            // aapt resource value: 2131427924
            public const int lnDes = 2131427924;
            
            // aapt resource value: 2131427922
            public const int lnDescriptionServiceMain = 2131427922;
            
            // aapt resource value: 2131427994
            public const int lnDetailOrderHisOrderNotes = 2131427994;
            
            // aapt resource value: 2131428017
            public const int lnDetailServiceControlOrder = 2131428017;
            
            // aapt resource value: 2131428018
            public const int lnDetailServiceControlOrderWaiting = 2131428018;
            
            // aapt resource value: 2131428190
            public const int lnMailBoxDetailContent = 2131428190;
            
            // aapt resource value: 2131428192
            public const int lnMailBoxDetailControl = 2131428192;
            
            // aapt resource value: 2131428187
            public const int lnMainBoxDetailMain = 2131428187;
            
            // aapt resource value: 2131427926
            public const int lnRegNext = 2131427926;
            
            // aapt resource value: 2131428004
            public const int lnWorkerInfo = 2131428004;
            
            // aapt resource value: 2131428065
            public const int loadItemsLayout_listView = 2131428065;
            
            // aapt resource value: 2131428069
            public const int loadItemsLayout_listViews = 2131428069;
            
            // aapt resource value: 2131428041
            public const int loadItemsLayout_listViewsF = 2131428041;
            
            // aapt resource value: 2131428612
            public const int loadItemsLayout_suplistViews = 2131428612;
            
            // aapt resource value: 2131427462
            public const int lstAccountInfo = 2131427462;
            
            // aapt resource value: 2131428036
            public const int lstFarvorite = 2131428036;
            
            // aapt resource value: 2131428066
            public const int lstHistory = 2131428066;
            
            // aapt resource value: 2131428070
            public const int lstHistory2 = 2131428070;
            
            // aapt resource value: 2131428185
            public const int lstMailBox = 2131428185;
            
            // aapt resource value: 2131428302
            public const int lstNotification = 2131428302;
            
            // aapt resource value: 2131427850
            public const int lstParentServices = 2131427850;
            
            // aapt resource value: 2131428627
            public const int lstPaymentVoucher = 2131428627;
            
            // aapt resource value: 2131428233
            public const int lstServices = 2131428233;
            
            // aapt resource value: 2131428613
            public const int lstSupHistory = 2131428613;
            
            // aapt resource value: 2131427851
            public const int lstSupServices = 2131427851;
            
            // aapt resource value: 2131427899
            public const int lst_customer_point = 2131427899;
            
            // aapt resource value: 2131427589
            public const int lv_CarChooseAdressB2_ = 2131427589;
            
            // aapt resource value: 2131427557
            public const int lv_CarChooseAdress_ = 2131427557;
            
            // aapt resource value: 2131428114
            public const int lv_HistoryNew = 2131428114;
            
            // aapt resource value: 2131428216
            public const int lv_MainGiaSu_ListMonHoc = 2131428216;
            
            // aapt resource value: 2131428125
            public const int lvlTitleCate = 2131428125;
            
            // aapt resource value: 2131428002
            public const int map2 = 2131428002;
            
            // aapt resource value: 2131428355
            public const int map = 2131428355;
            
            // aapt resource value: 2131427563
            public const int map_CarChooseAdressB1_Map = 2131427563;
            
            // aapt resource value: 2131427574
            public const int map_CarChooseAdressB2_Map = 2131427574;
            
            // aapt resource value: 2131427542
            public const int map_CarChooseAdress_Map = 2131427542;
            
            // aapt resource value: 2131427609
            public const int map_CarDetailService_Map = 2131427609;
            
            // aapt resource value: 2131427742
            public const int map_CarOrderService_Map = 2131427742;
            
            // aapt resource value: 2131428662
            public const int masked = 2131428662;
            
            // aapt resource value: 2131428310
            public const int media_actions = 2131428310;
            
            // aapt resource value: 2131427374
            public const int middle = 2131427374;
            
            // aapt resource value: 2131427401
            public const int mini = 2131427401;
            
            // aapt resource value: 2131428564
            public const int more_progress = 2131428564;
            
            // aapt resource value: 2131428200
            public const int msgPushText = 2131428200;
            
            // aapt resource value: 2131427365
            public const int multiply = 2131427365;
            
            // aapt resource value: 2131428245
            public const int myListView = 2131428245;
            
            // aapt resource value: 2131427935
            public const int navigation_header_container = 2131427935;
            
            // aapt resource value: 2131427378
            public const int never = 2131427378;
            
            // aapt resource value: 2131427345
            public const int none = 2131427345;
            
            // aapt resource value: 2131427346
            public const int normal = 2131427346;
            
            // aapt resource value: 2131428319
            public const int notification_background = 2131428319;
            
            // aapt resource value: 2131428313
            public const int notification_main_column = 2131428313;
            
            // aapt resource value: 2131428312
            public const int notification_main_column_container = 2131428312;
            
            // aapt resource value: 2131428327
            public const int numberPicker = 2131428327;
            
            // aapt resource value: 2131427764
            public const int pager = 2131427764;
            
            // aapt resource value: 2131428040
            public const int pagerFavorite = 2131428040;
            
            // aapt resource value: 2131428068
            public const int pagerHistory = 2131428068;
            
            // aapt resource value: 2131428231
            public const int pagerMenu = 2131428231;
            
            // aapt resource value: 2131428214
            public const int pagerMenu_MainGiaSu = 2131428214;
            
            // aapt resource value: 2131427460
            public const int pagerMonthM = 2131427460;
            
            // aapt resource value: 2131427863
            public const int pagerMultiCloseOrder = 2131427863;
            
            // aapt resource value: 2131428014
            public const int pagerMultiPerson = 2131428014;
            
            // aapt resource value: 2131427394
            public const int parallax = 2131427394;
            
            // aapt resource value: 2131427418
            public const int parentPanel = 2131427418;
            
            // aapt resource value: 2131428184
            public const int pgrLoadItemsMailBoxListViews = 2131428184;
            
            // aapt resource value: 2131427395
            public const int pin = 2131427395;
            
            // aapt resource value: 2131428407
            public const int place_autocomplete_clear_button = 2131428407;
            
            // aapt resource value: 2131428409
            public const int place_autocomplete_powered_by_google = 2131428409;
            
            // aapt resource value: 2131428411
            public const int place_autocomplete_prediction_primary_text = 2131428411;
            
            // aapt resource value: 2131428412
            public const int place_autocomplete_prediction_secondary_text = 2131428412;
            
            // aapt resource value: 2131428410
            public const int place_autocomplete_progress = 2131428410;
            
            // aapt resource value: 2131428405
            public const int place_autocomplete_search_button = 2131428405;
            
            // aapt resource value: 2131428406
            public const int place_autocomplete_search_input = 2131428406;
            
            // aapt resource value: 2131428408
            public const int place_autocomplete_separator = 2131428408;
            
            // aapt resource value: 2131428448
            public const int popupContent = 2131428448;
            
            // aapt resource value: 2131428427
            public const int popupVoucherSuccess = 2131428427;
            
            // aapt resource value: 2131427895
            public const int progressBarPoint = 2131427895;
            
            // aapt resource value: 2131427919
            public const int progress_DanhGiaCOngNhan = 2131427919;
            
            // aapt resource value: 2131427334
            public const int progress_circular = 2131427334;
            
            // aapt resource value: 2131427335
            public const int progress_horizontal = 2131427335;
            
            // aapt resource value: 2131428250
            public const int quancao_webview = 2131428250;
            
            // aapt resource value: 2131427434
            public const int radio = 2131427434;
            
            // aapt resource value: 2131427592
            public const int radioGroup_CarChooseTime = 2131427592;
            
            // aapt resource value: 2131427593
            public const int radio_CarChooseTime_KhuHoi = 2131427593;
            
            // aapt resource value: 2131427594
            public const int radio_CarChooseTime_MotChieu = 2131427594;
            
            // aapt resource value: 2131427677
            public const int rating_CarInfoService = 2131427677;
            
            // aapt resource value: 2131428489
            public const int rating_PopupHoaDon = 2131428489;
            
            // aapt resource value: 2131428517
            public const int rating_PopupRatingWorkerNew_Start = 2131428517;
            
            // aapt resource value: 2131428010
            public const int ratingbarDetail = 2131428010;
            
            // aapt resource value: 2131427859
            public const int ratingbarDetailC = 2131427859;
            
            // aapt resource value: 2131428254
            public const int ratingbarDetailCM = 2131428254;
            
            // aapt resource value: 2131428028
            public const int ratingbarDetailFav = 2131428028;
            
            // aapt resource value: 2131428262
            public const int ratingbarDetailM = 2131428262;
            
            // aapt resource value: 2131428509
            public const int ratingbarDetailR = 2131428509;
            
            // aapt resource value: 2131428544
            public const int ratingbarDetailW = 2131428544;
            
            // aapt resource value: 2131428545
            public const int ratingbarValueW = 2131428545;
            
            // aapt resource value: 2131427765
            public const int recycle_CarOrderService = 2131427765;
            
            // aapt resource value: 2131428401
            public const int recycle_Pager = 2131428401;
            
            // aapt resource value: 2131427476
            public const int recyclerFile = 2131427476;
            
            // aapt resource value: 2131427974
            public const int recyclerFileDetail = 2131427974;
            
            // aapt resource value: 2131427997
            public const int recyclerFileDetailC = 2131427997;
            
            // aapt resource value: 2131427525
            public const int relativeLayout1 = 2131427525;
            
            // aapt resource value: 2131427679
            public const int relativeLayout2 = 2131427679;
            
            // aapt resource value: 2131428480
            public const int relativeLayout3 = 2131428480;
            
            // aapt resource value: 2131428483
            public const int relativeLayout4 = 2131428483;
            
            // aapt resource value: 2131428475
            public const int relativeLayout5 = 2131428475;
            
            // aapt resource value: 2131428052
            public const int relativeLayout_Dangky = 2131428052;
            
            // aapt resource value: 2131428615
            public const int relativeTakePhoto_Close = 2131428615;
            
            // aapt resource value: 2131427695
            public const int relative_CarInfoService_ChietKhau = 2131427695;
            
            // aapt resource value: 2131427692
            public const int relative_CarInfoService_ChuaThanhToan = 2131427692;
            
            // aapt resource value: 2131427683
            public const int relative_CarInfoService_CuocChieuDi = 2131427683;
            
            // aapt resource value: 2131427686
            public const int relative_CarInfoService_CuocChieuVe = 2131427686;
            
            // aapt resource value: 2131427707
            public const int relative_CarInfoService_KhieuNai_1 = 2131427707;
            
            // aapt resource value: 2131427709
            public const int relative_CarInfoService_KhieuNai_2 = 2131427709;
            
            // aapt resource value: 2131427710
            public const int relative_CarInfoService_KhieuNai_3 = 2131427710;
            
            // aapt resource value: 2131427711
            public const int relative_CarInfoService_KhieuNai_4 = 2131427711;
            
            // aapt resource value: 2131427700
            public const int relative_CarInfoService_KhuyenMai = 2131427700;
            
            // aapt resource value: 2131427689
            public const int relative_CarInfoService_PhuTroi = 2131427689;
            
            // aapt resource value: 2131427697
            public const int relative_CarInfoService_ThuongThem = 2131427697;
            
            // aapt resource value: 2131427781
            public const int relative_CarPopupBlii_ChietKhau = 2131427781;
            
            // aapt resource value: 2131427778
            public const int relative_CarPopupBlii_ChuaThanhToan = 2131427778;
            
            // aapt resource value: 2131427772
            public const int relative_CarPopupBlii_CuocChieuVe = 2131427772;
            
            // aapt resource value: 2131427786
            public const int relative_CarPopupBlii_KhuyenMai = 2131427786;
            
            // aapt resource value: 2131427775
            public const int relative_CarPopupBlii_PhuTroi = 2131427775;
            
            // aapt resource value: 2131427783
            public const int relative_CarPopupBlii_ThuongThem = 2131427783;
            
            // aapt resource value: 2131427794
            public const int relative_CarPopupChoosePayment_AlnefenPay = 2131427794;
            
            // aapt resource value: 2131427792
            public const int relative_CarPopupChoosePayment_TienMat = 2131427792;
            
            // aapt resource value: 2131427808
            public const int relative_Chat_Close = 2131427808;
            
            // aapt resource value: 2131427836
            public const int relative_Chat_Heat = 2131427836;
            
            // aapt resource value: 2131427826
            public const int relative_Chat_MenuBottom = 2131427826;
            
            // aapt resource value: 2131427834
            public const int relative_Chat_SendMess = 2131427834;
            
            // aapt resource value: 2131427839
            public const int relative_ChoKetNoi_Close = 2131427839;
            
            // aapt resource value: 2131427880
            public const int relative_CropImage_Close = 2131427880;
            
            // aapt resource value: 2131428104
            public const int relative_HistoryNew_ChoThucHien = 2131428104;
            
            // aapt resource value: 2131428102
            public const int relative_HistoryNew_Close = 2131428102;
            
            // aapt resource value: 2131428107
            public const int relative_HistoryNew_DaHoanThanh = 2131428107;
            
            // aapt resource value: 2131427719
            public const int relative_ItemWattingAccept_KhuHoi = 2131427719;
            
            // aapt resource value: 2131428145
            public const int relative_KhieuNai_1 = 2131428145;
            
            // aapt resource value: 2131428146
            public const int relative_KhieuNai_2 = 2131428146;
            
            // aapt resource value: 2131428147
            public const int relative_KhieuNai_3 = 2131428147;
            
            // aapt resource value: 2131428148
            public const int relative_KhieuNai_4 = 2131428148;
            
            // aapt resource value: 2131428435
            public const int relative_PopupBill_LươtGui = 2131428435;
            
            // aapt resource value: 2131428437
            public const int relative_PopupBill_PhutGoi = 2131428437;
            
            // aapt resource value: 2131428588
            public const int relative_SendService_Close = 2131428588;
            
            // aapt resource value: 2131427898
            public const int relative_listview = 2131427898;
            
            // aapt resource value: 2131427392
            public const int right = 2131427392;
            
            // aapt resource value: 2131428314
            public const int right_side = 2131428314;
            
            // aapt resource value: 2131428318
            public const int right_icon = 2131428318;
            
            // aapt resource value: 2131428030
            public const int rootView = 2131428030;
            
            // aapt resource value: 2131427347
            public const int satellite = 2131427347;
            
            // aapt resource value: 2131427366
            public const int screen = 2131427366;
            
            // aapt resource value: 2131427385
            public const int scroll = 2131427385;
            
            // aapt resource value: 2131427424
            public const int scrollIndicatorDown = 2131427424;
            
            // aapt resource value: 2131427420
            public const int scrollIndicatorUp = 2131427420;
            
            // aapt resource value: 2131427421
            public const int scrollView = 2131427421;
            
            // aapt resource value: 2131427682
            public const int scrollView1 = 2131427682;
            
            // aapt resource value: 2131427813
            public const int scrollView_Chat = 2131427813;
            
            // aapt resource value: 2131427403
            public const int scrollable = 2131427403;
            
            // aapt resource value: 2131427445
            public const int search_badge = 2131427445;
            
            // aapt resource value: 2131427444
            public const int search_bar = 2131427444;
            
            // aapt resource value: 2131427446
            public const int search_button = 2131427446;
            
            // aapt resource value: 2131427451
            public const int search_close_btn = 2131427451;
            
            // aapt resource value: 2131427447
            public const int search_edit_frame = 2131427447;
            
            // aapt resource value: 2131427453
            public const int search_go_btn = 2131427453;
            
            // aapt resource value: 2131427448
            public const int search_mag_icon = 2131427448;
            
            // aapt resource value: 2131427449
            public const int search_plate = 2131427449;
            
            // aapt resource value: 2131427450
            public const int search_src_text = 2131427450;
            
            // aapt resource value: 2131427454
            public const int search_voice_btn = 2131427454;
            
            // aapt resource value: 2131427455
            public const int select_dialog_listview = 2131427455;
            
            // aapt resource value: 2131427433
            public const int shortcut = 2131427433;
            
            // aapt resource value: 2131427361
            public const int showCustom = 2131427361;
            
            // aapt resource value: 2131427362
            public const int showHome = 2131427362;
            
            // aapt resource value: 2131427363
            public const int showTitle = 2131427363;
            
            // aapt resource value: 2131428067
            public const int sliding_tabs = 2131428067;
            
            // aapt resource value: 2131427927
            public const int smallLabel = 2131427927;
            
            // aapt resource value: 2131427934
            public const int snackbar_action = 2131427934;
            
            // aapt resource value: 2131427933
            public const int snackbar_text = 2131427933;
            
            // aapt resource value: 2131427386
            public const int snap = 2131427386;
            
            // aapt resource value: 2131427417
            public const int spacer = 2131427417;
            
            // aapt resource value: 2131427336
            public const int split_action_bar = 2131427336;
            
            // aapt resource value: 2131427367
            public const int src_atop = 2131427367;
            
            // aapt resource value: 2131427368
            public const int src_in = 2131427368;
            
            // aapt resource value: 2131427369
            public const int src_over = 2131427369;
            
            // aapt resource value: 2131427352
            public const int standard = 2131427352;
            
            // aapt resource value: 2131427393
            public const int start = 2131427393;
            
            // aapt resource value: 2131428309
            public const int status_bar_latest_event_content = 2131428309;
            
            // aapt resource value: 2131427435
            public const int submenuarrow = 2131427435;
            
            // aapt resource value: 2131427452
            public const int submit_area = 2131427452;
            
            // aapt resource value: 2131427536
            public const int supTopMenu1 = 2131427536;
            
            // aapt resource value: 2131428202
            public const int supTopMenu1_MainGiaSu = 2131428202;
            
            // aapt resource value: 2131428034
            public const int supTopMenu2 = 2131428034;
            
            // aapt resource value: 2131428205
            public const int supTopMenu2_MainGiaSu = 2131428205;
            
            // aapt resource value: 2131428219
            public const int swipe_view = 2131428219;
            
            // aapt resource value: 2131428212
            public const int swipe_view_MainGiaSu = 2131428212;
            
            // aapt resource value: 2131427812
            public const int swiperefresh_Chat = 2131427812;
            
            // aapt resource value: 2131427754
            public const int switch_CarOrderService = 2131427754;
            
            // aapt resource value: 2131427358
            public const int tabMode = 2131427358;
            
            // aapt resource value: 2131428156
            public const int tab_layoutKAKA = 2131428156;
            
            // aapt resource value: 2131428039
            public const int tabsFavorite = 2131428039;
            
            // aapt resource value: 2131428075
            public const int tbRateHis = 2131428075;
            
            // aapt resource value: 2131427348
            public const int terrain = 2131427348;
            
            // aapt resource value: 2131428345
            public const int testTime = 2131428345;
            
            // aapt resource value: 2131428325
            public const int text = 2131428325;
            
            // aapt resource value: 2131428323
            public const int text2 = 2131428323;
            
            // aapt resource value: 2131427423
            public const int textSpacerNoButtons = 2131427423;
            
            // aapt resource value: 2131427422
            public const int textSpacerNoTitle = 2131427422;
            
            // aapt resource value: 2131427526
            public const int textView1 = 2131427526;
            
            // aapt resource value: 2131427649
            public const int textView2 = 2131427649;
            
            // aapt resource value: 2131427614
            public const int textView3 = 2131427614;
            
            // aapt resource value: 2131427642
            public const int textView4 = 2131427642;
            
            // aapt resource value: 2131427708
            public const int textView5 = 2131427708;
            
            // aapt resource value: 2131428481
            public const int textView7 = 2131428481;
            
            // aapt resource value: 2131428484
            public const int textView9 = 2131428484;
            
            // aapt resource value: 2131427940
            public const int text_input_password_toggle = 2131427940;
            
            // aapt resource value: 2131427340
            public const int textinput_counter = 2131427340;
            
            // aapt resource value: 2131427341
            public const int textinput_error = 2131427341;
            
            // aapt resource value: 2131428315
            public const int time = 2131428315;
            
            // aapt resource value: 2131427599
            public const int timepick_CarChooseTime = 2131427599;
            
            // aapt resource value: 2131427415
            public const int title = 2131427415;
            
            // aapt resource value: 2131427430
            public const int titleDividerNoCustom = 2131427430;
            
            // aapt resource value: 2131428249
            public const int title_quancao = 2131428249;
            
            // aapt resource value: 2131427428
            public const int title_template = 2131427428;
            
            // aapt resource value: 2131427381
            public const int top = 2131427381;
            
            // aapt resource value: 2131428031
            public const int topMenu = 2131428031;
            
            // aapt resource value: 2131427427
            public const int topPanel = 2131427427;
            
            // aapt resource value: 2131427931
            public const int touch_outside = 2131427931;
            
            // aapt resource value: 2131427338
            public const int transition_current_scene = 2131427338;
            
            // aapt resource value: 2131427339
            public const int transition_scene_layoutid_cache = 2131427339;
            
            // aapt resource value: 2131427404
            public const int triangle = 2131427404;
            
            // aapt resource value: 2131427564
            public const int tv_CarChooseAdressB1_From = 2131427564;
            
            // aapt resource value: 2131427570
            public const int tv_CarChooseAdressB1_Luu = 2131427570;
            
            // aapt resource value: 2131427561
            public const int tv_CarChooseAdressB1_Title = 2131427561;
            
            // aapt resource value: 2131427567
            public const int tv_CarChooseAdressB1_To = 2131427567;
            
            // aapt resource value: 2131427572
            public const int tv_CarChooseAdressB2_Title = 2131427572;
            
            // aapt resource value: 2131427547
            public const int tv_CarChooseAdress_From = 2131427547;
            
            // aapt resource value: 2131427559
            public const int tv_CarChooseAdress_Luu = 2131427559;
            
            // aapt resource value: 2131427539
            public const int tv_CarChooseAdress_Title = 2131427539;
            
            // aapt resource value: 2131427553
            public const int tv_CarChooseAdress_To = 2131427553;
            
            // aapt resource value: 2131427602
            public const int tv_CarChooseTime_Chon = 2131427602;
            
            // aapt resource value: 2131427596
            public const int tv_CarChooseTime_DiNgay = 2131427596;
            
            // aapt resource value: 2131427601
            public const int tv_CarChooseTime_Huy = 2131427601;
            
            // aapt resource value: 2131427590
            public const int tv_CarChooseTime_Title = 2131427590;
            
            // aapt resource value: 2131427605
            public const int tv_CarComplain_Gui = 2131427605;
            
            // aapt resource value: 2131427628
            public const int tv_CarDetailService_BienSo = 2131427628;
            
            // aapt resource value: 2131427611
            public const int tv_CarDetailService_From = 2131427611;
            
            // aapt resource value: 2131427637
            public const int tv_CarDetailService_MaThe = 2131427637;
            
            // aapt resource value: 2131427635
            public const int tv_CarDetailService_Money = 2131427635;
            
            // aapt resource value: 2131427623
            public const int tv_CarDetailService_Name = 2131427623;
            
            // aapt resource value: 2131427632
            public const int tv_CarDetailService_Service = 2131427632;
            
            // aapt resource value: 2131427625
            public const int tv_CarDetailService_Star = 2131427625;
            
            // aapt resource value: 2131427615
            public const int tv_CarDetailService_TimeGo = 2131427615;
            
            // aapt resource value: 2131427617
            public const int tv_CarDetailService_TimeVe = 2131427617;
            
            // aapt resource value: 2131427607
            public const int tv_CarDetailService_Title = 2131427607;
            
            // aapt resource value: 2131427612
            public const int tv_CarDetailService_To = 2131427612;
            
            // aapt resource value: 2131427629
            public const int tv_CarDetailService_TypeCar = 2131427629;
            
            // aapt resource value: 2131427633
            public const int tv_CarDetailService_TypeService = 2131427633;
            
            // aapt resource value: 2131427654
            public const int tv_CarInfoService_BienSo = 2131427654;
            
            // aapt resource value: 2131427698
            public const int tv_CarInfoService_Bound = 2131427698;
            
            // aapt resource value: 2131427696
            public const int tv_CarInfoService_ChietKhau = 2131427696;
            
            // aapt resource value: 2131427694
            public const int tv_CarInfoService_ChuaThanhToan = 2131427694;
            
            // aapt resource value: 2131427665
            public const int tv_CarInfoService_DanhGia = 2131427665;
            
            // aapt resource value: 2131427675
            public const int tv_CarInfoService_DanhGia1 = 2131427675;
            
            // aapt resource value: 2131427676
            public const int tv_CarInfoService_DanhGia2 = 2131427676;
            
            // aapt resource value: 2131427656
            public const int tv_CarInfoService_Day = 2131427656;
            
            // aapt resource value: 2131427658
            public const int tv_CarInfoService_From = 2131427658;
            
            // aapt resource value: 2131427680
            public const int tv_CarInfoService_Gui = 2131427680;
            
            // aapt resource value: 2131427668
            public const int tv_CarInfoService_HoaDon = 2131427668;
            
            // aapt resource value: 2131427671
            public const int tv_CarInfoService_KhieuNai = 2131427671;
            
            // aapt resource value: 2131427684
            public const int tv_CarInfoService_KmDi = 2131427684;
            
            // aapt resource value: 2131427690
            public const int tv_CarInfoService_KmPhuTroi = 2131427690;
            
            // aapt resource value: 2131427687
            public const int tv_CarInfoService_KmVe = 2131427687;
            
            // aapt resource value: 2131427650
            public const int tv_CarInfoService_MaDatXe = 2131427650;
            
            // aapt resource value: 2131427661
            public const int tv_CarInfoService_Money = 2131427661;
            
            // aapt resource value: 2131427699
            public const int tv_CarInfoService_MoneyBound = 2131427699;
            
            // aapt resource value: 2131427685
            public const int tv_CarInfoService_MoneyDi = 2131427685;
            
            // aapt resource value: 2131427691
            public const int tv_CarInfoService_MoneyPhuTroi = 2131427691;
            
            // aapt resource value: 2131427688
            public const int tv_CarInfoService_MoneyVe = 2131427688;
            
            // aapt resource value: 2131427652
            public const int tv_CarInfoService_Name = 2131427652;
            
            // aapt resource value: 2131427653
            public const int tv_CarInfoService_Star = 2131427653;
            
            // aapt resource value: 2131427660
            public const int tv_CarInfoService_Status = 2131427660;
            
            // aapt resource value: 2131427657
            public const int tv_CarInfoService_Time = 2131427657;
            
            // aapt resource value: 2131427659
            public const int tv_CarInfoService_To = 2131427659;
            
            // aapt resource value: 2131427702
            public const int tv_CarInfoService_Total = 2131427702;
            
            // aapt resource value: 2131427655
            public const int tv_CarInfoService_TypeCar = 2131427655;
            
            // aapt resource value: 2131427701
            public const int tv_CarInfoService_Voucher = 2131427701;
            
            // aapt resource value: 2131427725
            public const int tv_CarItemListPlace_Address = 2131427725;
            
            // aapt resource value: 2131427724
            public const int tv_CarItemListPlace_Name = 2131427724;
            
            // aapt resource value: 2131427729
            public const int tv_CarItemServiceCar_Name = 2131427729;
            
            // aapt resource value: 2131427731
            public const int tv_CarItemServiceCar_Price = 2131427731;
            
            // aapt resource value: 2131427737
            public const int tv_CarNotes_Boun = 2131427737;
            
            // aapt resource value: 2131427766
            public const int tv_CarOrderService_DatXe = 2131427766;
            
            // aapt resource value: 2131427745
            public const int tv_CarOrderService_From = 2131427745;
            
            // aapt resource value: 2131427756
            public const int tv_CarOrderService_Note = 2131427756;
            
            // aapt resource value: 2131427759
            public const int tv_CarOrderService_ThanhToan = 2131427759;
            
            // aapt resource value: 2131427749
            public const int tv_CarOrderService_TimeGo = 2131427749;
            
            // aapt resource value: 2131427752
            public const int tv_CarOrderService_TimeVe = 2131427752;
            
            // aapt resource value: 2131427740
            public const int tv_CarOrderService_Title = 2131427740;
            
            // aapt resource value: 2131427747
            public const int tv_CarOrderService_To = 2131427747;
            
            // aapt resource value: 2131427761
            public const int tv_CarOrderService_Voucher = 2131427761;
            
            // aapt resource value: 2131427784
            public const int tv_CarPopupBill_Bound = 2131427784;
            
            // aapt resource value: 2131427782
            public const int tv_CarPopupBill_ChietKhau = 2131427782;
            
            // aapt resource value: 2131427780
            public const int tv_CarPopupBill_ChuaThanhToan = 2131427780;
            
            // aapt resource value: 2131427770
            public const int tv_CarPopupBill_KmDi = 2131427770;
            
            // aapt resource value: 2131427776
            public const int tv_CarPopupBill_KmPhuTroi = 2131427776;
            
            // aapt resource value: 2131427773
            public const int tv_CarPopupBill_KmVe = 2131427773;
            
            // aapt resource value: 2131427785
            public const int tv_CarPopupBill_MoneyBound = 2131427785;
            
            // aapt resource value: 2131427771
            public const int tv_CarPopupBill_MoneyDi = 2131427771;
            
            // aapt resource value: 2131427777
            public const int tv_CarPopupBill_MoneyPhuTroi = 2131427777;
            
            // aapt resource value: 2131427774
            public const int tv_CarPopupBill_MoneyVe = 2131427774;
            
            // aapt resource value: 2131427791
            public const int tv_CarPopupBill_Note = 2131427791;
            
            // aapt resource value: 2131427769
            public const int tv_CarPopupBill_ServiceId = 2131427769;
            
            // aapt resource value: 2131427768
            public const int tv_CarPopupBill_Title = 2131427768;
            
            // aapt resource value: 2131427789
            public const int tv_CarPopupBill_Total = 2131427789;
            
            // aapt resource value: 2131427787
            public const int tv_CarPopupBill_Voucher = 2131427787;
            
            // aapt resource value: 2131427798
            public const int tv_CarPopupChoosePayment_Luu = 2131427798;
            
            // aapt resource value: 2131427797
            public const int tv_CarPopupChoosePayment_NapTien = 2131427797;
            
            // aapt resource value: 2131427795
            public const int tv_CarPopupChoosePayment_AlnefenPay = 2131427795;
            
            // aapt resource value: 2131427810
            public const int tv_Chat_HoaDon = 2131427810;
            
            // aapt resource value: 2131427819
            public const int tv_Chat_Text = 2131427819;
            
            // aapt resource value: 2131427816
            public const int tv_Chat_Time = 2131427816;
            
            // aapt resource value: 2131427809
            public const int tv_Chat_Title = 2131427809;
            
            // aapt resource value: 2131427844
            public const int tv_ChoKetNoi_Text = 2131427844;
            
            // aapt resource value: 2131427842
            public const int tv_ChoKetNoi_Time = 2131427842;
            
            // aapt resource value: 2131427840
            public const int tv_ChoKetNoi_Title = 2131427840;
            
            // aapt resource value: 2131427881
            public const int tv_CropImage_Title = 2131427881;
            
            // aapt resource value: 2131427918
            public const int tv_DanhGiaCongNhan_AddLike = 2131427918;
            
            // aapt resource value: 2131427706
            public const int tv_DanhGiaCongNhan_DanhGia = 2131427706;
            
            // aapt resource value: 2131427705
            public const int tv_DanhGiaCongNhan_DanhGia1 = 2131427705;
            
            // aapt resource value: 2131427912
            public const int tv_DanhGiaCongNhan_DiaChi = 2131427912;
            
            // aapt resource value: 2131427908
            public const int tv_DanhGiaCongNhan_Diem = 2131427908;
            
            // aapt resource value: 2131427911
            public const int tv_DanhGiaCongNhan_Like = 2131427911;
            
            // aapt resource value: 2131427913
            public const int tv_DanhGiaCongNhan_Money = 2131427913;
            
            // aapt resource value: 2131427906
            public const int tv_DanhGiaCongNhan_Name = 2131427906;
            
            // aapt resource value: 2131427910
            public const int tv_DanhGiaCongNhan_Time = 2131427910;
            
            // aapt resource value: 2131428105
            public const int tv_HistoryNew_ChoThucHien = 2131428105;
            
            // aapt resource value: 2131428108
            public const int tv_HistoryNew_DaHoanThanh = 2131428108;
            
            // aapt resource value: 2131428112
            public const int tv_HistoryNew_TatCa = 2131428112;
            
            // aapt resource value: 2131428103
            public const int tv_HistoryNew_Title = 2131428103;
            
            // aapt resource value: 2131428121
            public const int tv_ItemHistoryNew_Gio = 2131428121;
            
            // aapt resource value: 2131428119
            public const int tv_ItemHistoryNew_Loai = 2131428119;
            
            // aapt resource value: 2131428117
            public const int tv_ItemHistoryNew_Name = 2131428117;
            
            // aapt resource value: 2131428123
            public const int tv_ItemHistoryNew_Ngay = 2131428123;
            
            // aapt resource value: 2131428120
            public const int tv_ItemHistoryNew_Status = 2131428120;
            
            // aapt resource value: 2131428122
            public const int tv_ItemHistoryNew_Thu = 2131428122;
            
            // aapt resource value: 2131428118
            public const int tv_ItemHistoryNew_Tien = 2131428118;
            
            // aapt resource value: 2131428131
            public const int tv_ItemParentCategory_Title = 2131428131;
            
            // aapt resource value: 2131428133
            public const int tv_ItemServiceCategory_DichVu = 2131428133;
            
            // aapt resource value: 2131428134
            public const int tv_ItemViewpager_HistoryNew_TatCa = 2131428134;
            
            // aapt resource value: 2131427713
            public const int tv_ItemWattingAccept_Day = 2131427713;
            
            // aapt resource value: 2131427716
            public const int tv_ItemWattingAccept_From = 2131427716;
            
            // aapt resource value: 2131427720
            public const int tv_ItemWattingAccept_KhuHoi = 2131427720;
            
            // aapt resource value: 2131427722
            public const int tv_ItemWattingAccept_LoaiXe = 2131427722;
            
            // aapt resource value: 2131427723
            public const int tv_ItemWattingAccept_Money = 2131427723;
            
            // aapt resource value: 2131427721
            public const int tv_ItemWattingAccept_NgayVe = 2131427721;
            
            // aapt resource value: 2131427715
            public const int tv_ItemWattingAccept_Note = 2131427715;
            
            // aapt resource value: 2131427714
            public const int tv_ItemWattingAccept_Time = 2131427714;
            
            // aapt resource value: 2131427718
            public const int tv_ItemWattingAccept_To = 2131427718;
            
            // aapt resource value: 2131428151
            public const int tv_KhieuNaiStep2_Gui = 2131428151;
            
            // aapt resource value: 2131428143
            public const int tv_KhieuNai_DiaChi = 2131428143;
            
            // aapt resource value: 2131428139
            public const int tv_KhieuNai_Diem = 2131428139;
            
            // aapt resource value: 2131428142
            public const int tv_KhieuNai_Like = 2131428142;
            
            // aapt resource value: 2131428144
            public const int tv_KhieuNai_Money = 2131428144;
            
            // aapt resource value: 2131428138
            public const int tv_KhieuNai_Name = 2131428138;
            
            // aapt resource value: 2131428141
            public const int tv_KhieuNai_Time = 2131428141;
            
            // aapt resource value: 2131428175
            public const int tv_LeftMenuNew_Version = 2131428175;
            
            // aapt resource value: 2131428174
            public const int tv_Left_CaiDat = 2131428174;
            
            // aapt resource value: 2131428164
            public const int tv_Left_Diem = 2131428164;
            
            // aapt resource value: 2131428166
            public const int tv_Left_Hang = 2131428166;
            
            // aapt resource value: 2131428173
            public const int tv_Left_HoTro = 2131428173;
            
            // aapt resource value: 2131428170
            public const int tv_Left_KhuyenMai = 2131428170;
            
            // aapt resource value: 2131428161
            public const int tv_Left_Name = 2131428161;
            
            // aapt resource value: 2131428168
            public const int tv_Left_SoThongBao = 2131428168;
            
            // aapt resource value: 2131428277
            public const int tv_NhapOTP_GuiLai = 2131428277;
            
            // aapt resource value: 2131428267
            public const int tv_NhapOTP_SDT = 2131428267;
            
            // aapt resource value: 2131428278
            public const int tv_NhapOTP_TiepTheo = 2131428278;
            
            // aapt resource value: 2131428266
            public const int tv_NhapOTP_Wellcom = 2131428266;
            
            // aapt resource value: 2131428275
            public const int tv_NhapOTP_Xoa = 2131428275;
            
            // aapt resource value: 2131428281
            public const int tv_NhapSDT_TiepTheo = 2131428281;
            
            // aapt resource value: 2131428286
            public const int tv_NhapThongTinTK_TiepTheo = 2131428286;
            
            // aapt resource value: 2131428374
            public const int tv_OrderService2_LyDoTangGia = 2131428374;
            
            // aapt resource value: 2131428400
            public const int tv_Pager_Title = 2131428400;
            
            // aapt resource value: 2131428433
            public const int tv_PopupBill_Gia = 2131428433;
            
            // aapt resource value: 2131428436
            public const int tv_PopupBill_LuotGui = 2131428436;
            
            // aapt resource value: 2131428434
            public const int tv_PopupBill_AlnefenPay = 2131428434;
            
            // aapt resource value: 2131428438
            public const int tv_PopupBill_PhutGoi = 2131428438;
            
            // aapt resource value: 2131428442
            public const int tv_PopupCarIsGoNow_Content = 2131428442;
            
            // aapt resource value: 2131428446
            public const int tv_PopupCarIsGoNow_Find = 2131428446;
            
            // aapt resource value: 2131428441
            public const int tv_PopupCarIsGoNow_Title = 2131428441;
            
            // aapt resource value: 2131428444
            public const int tv_PopupCarIsGoNow_Wait = 2131428444;
            
            // aapt resource value: 2131428466
            public const int tv_PopupDanhGiaChuyenGia_DanhGia = 2131428466;
            
            // aapt resource value: 2131428464
            public const int tv_PopupDanhGiaChuyenGia_Diem = 2131428464;
            
            // aapt resource value: 2131428461
            public const int tv_PopupDanhGiaChuyenGia_Loai = 2131428461;
            
            // aapt resource value: 2131428463
            public const int tv_PopupDanhGiaChuyenGia_Name = 2131428463;
            
            // aapt resource value: 2131428485
            public const int tv_PopupHoaDon_ChiPhi = 2131428485;
            
            // aapt resource value: 2131428488
            public const int tv_PopupHoaDon_DanhGia = 2131428488;
            
            // aapt resource value: 2131428476
            public const int tv_PopupHoaDon_Day = 2131428476;
            
            // aapt resource value: 2131428482
            public const int tv_PopupHoaDon_KhuyenMai = 2131428482;
            
            // aapt resource value: 2131428487
            public const int tv_PopupHoaDon_Name = 2131428487;
            
            // aapt resource value: 2131428477
            public const int tv_PopupHoaDon_Time = 2131428477;
            
            // aapt resource value: 2131428479
            public const int tv_PopupHoaDon_socauhoi = 2131428479;
            
            // aapt resource value: 2131428478
            public const int tv_PopupHoaDon_theloai = 2131428478;
            
            // aapt resource value: 2131428495
            public const int tv_PopupKetNoiThanhCong_Diem = 2131428495;
            
            // aapt resource value: 2131428497
            public const int tv_PopupKetNoiThanhCong_KinhNghiem = 2131428497;
            
            // aapt resource value: 2131428494
            public const int tv_PopupKetNoiThanhCong_Name = 2131428494;
            
            // aapt resource value: 2131428515
            public const int tv_PopupRatingWorkerNew_Name = 2131428515;
            
            // aapt resource value: 2131428516
            public const int tv_PopupRatingWorkerNew_Time = 2131428516;
            
            // aapt resource value: 2131428529
            public const int tv_PopupThieuTien_Money = 2131428529;
            
            // aapt resource value: 2131428471
            public const int tv_Popup_Finish_ChiTiet = 2131428471;
            
            // aapt resource value: 2131428472
            public const int tv_Popup_Finish_Huy = 2131428472;
            
            // aapt resource value: 2131428473
            public const int tv_Popup_Finish_XacNhan = 2131428473;
            
            // aapt resource value: 2131428594
            public const int tv_SendService_GiChu = 2131428594;
            
            // aapt resource value: 2131428589
            public const int tv_SendService_Title = 2131428589;
            
            // aapt resource value: 2131428622
            public const int tv_TakePhotoChat_ChonTuMay = 2131428622;
            
            // aapt resource value: 2131428623
            public const int tv_TakePhotoChat_ChupAnh = 2131428623;
            
            // aapt resource value: 2131428616
            public const int tv_TakePhoto_Title = 2131428616;
            
            // aapt resource value: 2131428633
            public const int tv_TextChatCus_Name = 2131428633;
            
            // aapt resource value: 2131428635
            public const int tv_TextChatCus_TextChat = 2131428635;
            
            // aapt resource value: 2131428631
            public const int tv_TextChatCus_Time = 2131428631;
            
            // aapt resource value: 2131428659
            public const int tv_TextChatWork_Name = 2131428659;
            
            // aapt resource value: 2131428639
            public const int tv_TextChatWork_Text = 2131428639;
            
            // aapt resource value: 2131428660
            public const int tv_TextChatWork_TextChat = 2131428660;
            
            // aapt resource value: 2131428638
            public const int tv_TextChatWork_Time = 2131428638;
            
            // aapt resource value: 2131428643
            public const int tv_TimChuyenGia_CapDo = 2131428643;
            
            // aapt resource value: 2131428642
            public const int tv_TimChuyenGia_LinhVuc = 2131428642;
            
            // aapt resource value: 2131428653
            public const int tv_WaitingCar_Huy = 2131428653;
            
            // aapt resource value: 2131428369
            public const int tv_voucher = 2131428369;
            
            // aapt resource value: 2131427802
            public const int txOldPass = 2131427802;
            
            // aapt resource value: 2131428330
            public const int txtAddress = 2131428330;
            
            // aapt resource value: 2131428003
            public const int txtAddressConfrim = 2131428003;
            
            // aapt resource value: 2131427864
            public const int txtAddressConfrimC = 2131427864;
            
            // aapt resource value: 2131428357
            public const int txtAddressDetail = 2131428357;
            
            // aapt resource value: 2131427944
            public const int txtAddressP = 2131427944;
            
            // aapt resource value: 2131428536
            public const int txtAndressPro = 2131428536;
            
            // aapt resource value: 2131428558
            public const int txtAndressProW = 2131428558;
            
            // aapt resource value: 2131428535
            public const int txtBirthdayPro = 2131428535;
            
            // aapt resource value: 2131428552
            public const int txtBirthdayProW = 2131428552;
            
            // aapt resource value: 2131427477
            public const int txtBonusCustomer = 2131427477;
            
            // aapt resource value: 2131427475
            public const int txtCamera = 2131427475;
            
            // aapt resource value: 2131428248
            public const int txtChangeCountry = 2131428248;
            
            // aapt resource value: 2131427533
            public const int txtContentCancel = 2131427533;
            
            // aapt resource value: 2131428458
            public const int txtContentCompant = 2131428458;
            
            // aapt resource value: 2131428510
            public const int txtContentRateR = 2131428510;
            
            // aapt resource value: 2131428553
            public const int txtDesExWorker = 2131428553;
            
            // aapt resource value: 2131428582
            public const int txtEmail = 2131428582;
            
            // aapt resource value: 2131428540
            public const int txtEmailPro = 2131428540;
            
            // aapt resource value: 2131428344
            public const int txtEndDate = 2131428344;
            
            // aapt resource value: 2131428574
            public const int txtFullName = 2131428574;
            
            // aapt resource value: 2131428533
            public const int txtFullnamePro = 2131428533;
            
            // aapt resource value: 2131428550
            public const int txtFullnameWorker = 2131428550;
            
            // aapt resource value: 2131428537
            public const int txtHobbyPro = 2131428537;
            
            // aapt resource value: 2131428557
            public const int txtHometownWorker = 2131428557;
            
            // aapt resource value: 2131428555
            public const int txtInfPlaceW = 2131428555;
            
            // aapt resource value: 2131428554
            public const int txtInfProW = 2131428554;
            
            // aapt resource value: 2131428159
            public const int txtLMenuItemName = 2131428159;
            
            // aapt resource value: 2131428247
            public const int txtLeftCountry = 2131428247;
            
            // aapt resource value: 2131427804
            public const int txtNewPass = 2131427804;
            
            // aapt resource value: 2131428055
            public const int txtNewPassFogot = 2131428055;
            
            // aapt resource value: 2131427474
            public const int txtNoteB = 2131427474;
            
            // aapt resource value: 2131428368
            public const int txtNoteEx = 2131428368;
            
            // aapt resource value: 2131428054
            public const int txtOTPFogot = 2131428054;
            
            // aapt resource value: 2131428033
            public const int txtAlnefen = 2131428033;
            
            // aapt resource value: 2131428177
            public const int txtPassword = 2131428177;
            
            // aapt resource value: 2131428575
            public const int txtPhone = 2131428575;
            
            // aapt resource value: 2131428049
            public const int txtPhoneForgot = 2131428049;
            
            // aapt resource value: 2131428176
            public const int txtPhoneLogin = 2131428176;
            
            // aapt resource value: 2131428585
            public const int txtPhoneOTP = 2131428585;
            
            // aapt resource value: 2131428534
            public const int txtPhonePro = 2131428534;
            
            // aapt resource value: 2131428551
            public const int txtPhoneProW = 2131428551;
            
            // aapt resource value: 2131427806
            public const int txtReNewPass = 2131427806;
            
            // aapt resource value: 2131428056
            public const int txtReNewPassFogot = 2131428056;
            
            // aapt resource value: 2131428576
            public const int txtRePassword = 2131428576;
            
            // aapt resource value: 2131428583
            public const int txtReferralCode = 2131428583;
            
            // aapt resource value: 2131428035
            public const int txtSearchF = 2131428035;
            
            // aapt resource value: 2131428556
            public const int txtServiceProW = 2131428556;
            
            // aapt resource value: 2131428625
            public const int txtSodu = 2131428625;
            
            // aapt resource value: 2131428349
            public const int txtTimedate = 2131428349;
            
            // aapt resource value: 2131428499
            public const int txtVoucherCode = 2131428499;
            
            // aapt resource value: 2131428429
            public const int txtVoucherContent = 2131428429;
            
            // aapt resource value: 2131428428
            public const int txtVoucherTitle = 2131428428;
            
            // aapt resource value: 2131428430
            public const int txtVoucherfooter = 2131428430;
            
            // aapt resource value: 2131428209
            public const int txtWelcomeM_MainGiaSu = 2131428209;
            
            // aapt resource value: 2131428331
            public const int txtWorkdate = 2131428331;
            
            // aapt resource value: 2131428347
            public const int txt_clear_address = 2131428347;
            
            // aapt resource value: 2131427893
            public const int txt_grade_en = 2131427893;
            
            // aapt resource value: 2131427894
            public const int txt_grade_point = 2131427894;
            
            // aapt resource value: 2131427892
            public const int txt_grade_vn = 2131427892;
            
            // aapt resource value: 2131428154
            public const int txt_loaidichvu = 2131428154;
            
            // aapt resource value: 2131427897
            public const int txt_memberFrom = 2131427897;
            
            // aapt resource value: 2131428155
            public const int txt_point = 2131428155;
            
            // aapt resource value: 2131427896
            public const int txt_point_remain = 2131427896;
            
            // aapt resource value: 2131428153
            public const int txt_startDate = 2131428153;
            
            // aapt resource value: 2131427405
            public const int underline = 2131427405;
            
            // aapt resource value: 2131427337
            public const int up = 2131427337;
            
            // aapt resource value: 2131427364
            public const int useLogo = 2131427364;
            
            // aapt resource value: 2131427550
            public const int view1 = 2131427550;
            
            // aapt resource value: 2131427586
            public const int view2 = 2131427586;
            
            // aapt resource value: 2131427630
            public const int view3 = 2131427630;
            
            // aapt resource value: 2131427666
            public const int view_CarInfoService_DanhGia = 2131427666;
            
            // aapt resource value: 2131427669
            public const int view_CarInfoService_HoaDon = 2131427669;
            
            // aapt resource value: 2131427672
            public const int view_CarInfoService_KhieuNai = 2131427672;
            
            // aapt resource value: 2131428106
            public const int view_HistoryNew_ChoThucHien = 2131428106;
            
            // aapt resource value: 2131428109
            public const int view_HistoryNew_DaHoanThanh = 2131428109;
            
            // aapt resource value: 2131428113
            public const int view_HistoryNew_TatCa = 2131428113;
            
            // aapt resource value: 2131428135
            public const int view_ItemViewpager_HistoryNew_TatCa = 2131428135;
            
            // aapt resource value: 2131427342
            public const int view_offset_helper = 2131427342;
            
            // aapt resource value: 2131428157
            public const int viewpagerKAKA = 2131428157;
            
            // aapt resource value: 2131428661
            public const int visible = 2131428661;
            
            // aapt resource value: 2131428404
            public const int webView1 = 2131428404;
            
            // aapt resource value: 2131428647
            public const int web_ListVoucher = 2131428647;
            
            // aapt resource value: 2131427469
            public const int webview = 2131427469;
            
            // aapt resource value: 2131427353
            public const int wide = 2131427353;
            
            // aapt resource value: 2131427468
            public const int window = 2131427468;
            
            // aapt resource value: 2131427379
            public const int withText = 2131427379;
            
            // aapt resource value: 2131427371
            public const int wrap_content = 2131427371;
            
            // aapt resource value: 2131427925
            public const int wvDes = 2131427925;
            
            // aapt resource value: 2131428191
            public const int wvMailBoxDetailContent = 2131428191;
            
            // aapt resource value: 2131428663
            public const int BtnSortDate = 2131428663;
            
            // aapt resource value: 2131428664
            public const int CbAll = 2131428664;
            
            // aapt resource value: 2131428665
            public const int CbCancel = 2131428665;
            
            // aapt resource value: 2131428666
            public const int CbDone = 2131428666;
            
            // aapt resource value: 2131428667
            public const int CbPending = 2131428667;
            
            // aapt resource value: 2131428668
            public const int CbWorking = 2131428668;
            
            // aapt resource value: 2131428669
            public const int IconRegMenuLeft = 2131428669;
            
            // aapt resource value: 2131428670
            public const int ImgAvatarConfirmM = 2131428670;
            
            // aapt resource value: 2131428671
            public const int ImgAvatarLeft = 2131428671;
            
            // aapt resource value: 2131428672
            public const int ImgBack = 2131428672;
            
            // aapt resource value: 2131428673
            public const int ImgMenu = 2131428673;
            
            // aapt resource value: 2131428674
            public const int ImgMenuLeft = 2131428674;
            
            // aapt resource value: 2131428675
            public const int ImgSupAvatar = 2131428675;
            
            // aapt resource value: 2131428676
            public const int Layout4 = 2131428676;
            
            // aapt resource value: 2131428677
            public const int Layout5 = 2131428677;
            
            // aapt resource value: 2131428678
            public const int LayoutCalendar = 2131428678;
            
            // aapt resource value: 2131428679
            public const int LblBanlanceValueLeft = 2131428679;
            
            // aapt resource value: 2131428680
            public const int LblCountLoveM = 2131428680;
            
            // aapt resource value: 2131428681
            public const int LblCusNameLeft = 2131428681;
            
            // aapt resource value: 2131428682
            public const int LblIsMemberShipLeft = 2131428682;
            
            // aapt resource value: 2131428683
            public const int LblNameWorkerM = 2131428683;
            
            // aapt resource value: 2131428684
            public const int LblRateIndexM = 2131428684;
            
            // aapt resource value: 2131428685
            public const int LblStartDateDetailCM = 2131428685;
            
            // aapt resource value: 2131428686
            public const int List_Service = 2131428686;
            
            // aapt resource value: 2131428687
            public const int LstHistory = 2131428687;
            
            // aapt resource value: 2131428688
            public const int SwipeMenu = 2131428688;
            
            // aapt resource value: 2131428689
            public const int WaitingCarFragment_btnBack = 2131428689;
            
            // aapt resource value: 2131428690
            public const int WaitingCarFragment_btnCancelOrder = 2131428690;
            
            // aapt resource value: 2131428691
            public const int WaitingCarFragment_gifImageView = 2131428691;
            
            // aapt resource value: 2131428692
            public const int WaitingCarFragment_lblTitle = 2131428692;
            
            // aapt resource value: 2131428693
            public const int WaitingCarFragment_lblValueCountdown = 2131428693;
            
            // aapt resource value: 2131428694
            public const int autoCompleteTextView1 = 2131428694;
            
            // aapt resource value: 2131428695
            public const int back = 2131428695;
            
            // aapt resource value: 2131428696
            public const int banner = 2131428696;
            
            // aapt resource value: 2131428697
            public const int blCostManageP = 2131428697;
            
            // aapt resource value: 2131428698
            public const int bottomLayout = 2131428698;
            
            // aapt resource value: 2131428699
            public const int bottom_layout = 2131428699;
            
            // aapt resource value: 2131428700
            public const int btnCancel = 2131428700;
            
            // aapt resource value: 2131428701
            public const int btnChange = 2131428701;
            
            // aapt resource value: 2131428702
            public const int btnChangePassPro = 2131428702;
            
            // aapt resource value: 2131428703
            public const int btnChooseVoucher = 2131428703;
            
            // aapt resource value: 2131428704
            public const int btnClose = 2131428704;
            
            // aapt resource value: 2131428705
            public const int btnCloseDetai = 2131428705;
            
            // aapt resource value: 2131428706
            public const int btnClosePop = 2131428706;
            
            // aapt resource value: 2131428707
            public const int btnClosePopFav = 2131428707;
            
            // aapt resource value: 2131428708
            public const int btnContinueFav = 2131428708;
            
            // aapt resource value: 2131428709
            public const int btnDiscountPrice = 2131428709;
            
            // aapt resource value: 2131428710
            public const int btnDongMGC = 2131428710;
            
            // aapt resource value: 2131428711
            public const int btnFeedback = 2131428711;
            
            // aapt resource value: 2131428712
            public const int btnFindAgain = 2131428712;
            
            // aapt resource value: 2131428713
            public const int btnOk = 2131428713;
            
            // aapt resource value: 2131428714
            public const int btnSendRate = 2131428714;
            
            // aapt resource value: 2131428715
            public const int btnShareCos = 2131428715;
            
            // aapt resource value: 2131428716
            public const int btnWatingP = 2131428716;
            
            // aapt resource value: 2131428717
            public const int btnXShareUser = 2131428717;
            
            // aapt resource value: 2131428718
            public const int btn_close = 2131428718;
            
            // aapt resource value: 2131428719
            public const int btn_dongy = 2131428719;
            
            // aapt resource value: 2131428720
            public const int btn_download = 2131428720;
            
            // aapt resource value: 2131428721
            public const int btn_epaytienmat = 2131428721;
            
            // aapt resource value: 2131428722
            public const int btn_gui = 2131428722;
            
            // aapt resource value: 2131428723
            public const int btn_huy = 2131428723;
            
            // aapt resource value: 2131428724
            public const int btn_login = 2131428724;
            
            // aapt resource value: 2131428725
            public const int btn_mathe = 2131428725;
            
            // aapt resource value: 2131428726
            public const int btn_nap = 2131428726;
            
            // aapt resource value: 2131428727
            public const int btn_napthemthenoidia = 2131428727;
            
            // aapt resource value: 2131428728
            public const int btn_no = 2131428728;
            
            // aapt resource value: 2131428729
            public const int btn_ok = 2131428729;
            
            // aapt resource value: 2131428730
            public const int btn_reg_next = 2131428730;
            
            // aapt resource value: 2131428731
            public const int btn_register = 2131428731;
            
            // aapt resource value: 2131428732
            public const int btn_send = 2131428732;
            
            // aapt resource value: 2131428733
            public const int btn_seri = 2131428733;
            
            // aapt resource value: 2131428734
            public const int btn_share_link = 2131428734;
            
            // aapt resource value: 2131428735
            public const int btn_watting = 2131428735;
            
            // aapt resource value: 2131428736
            public const int btn_yes = 2131428736;
            
            // aapt resource value: 2131428737
            public const int button_capture = 2131428737;
            
            // aapt resource value: 2131428738
            public const int cameraPreview = 2131428738;
            
            // aapt resource value: 2131428739
            public const int car_info = 2131428739;
            
            // aapt resource value: 2131428740
            public const int cbCategory = 2131428740;
            
            // aapt resource value: 2131428741
            public const int cbPerNumOrder = 2131428741;
            
            // aapt resource value: 2131428742
            public const int close = 2131428742;
            
            // aapt resource value: 2131428743
            public const int compant_service_address = 2131428743;
            
            // aapt resource value: 2131428744
            public const int compant_service_avat = 2131428744;
            
            // aapt resource value: 2131428745
            public const int compant_service_back = 2131428745;
            
            // aapt resource value: 2131428746
            public const int compant_service_like = 2131428746;
            
            // aapt resource value: 2131428747
            public const int compant_service_lunch = 2131428747;
            
            // aapt resource value: 2131428748
            public const int compant_service_lunch_1 = 2131428748;
            
            // aapt resource value: 2131428749
            public const int compant_service_money = 2131428749;
            
            // aapt resource value: 2131428750
            public const int compant_service_name = 2131428750;
            
            // aapt resource value: 2131428751
            public const int compant_service_other = 2131428751;
            
            // aapt resource value: 2131428752
            public const int compant_service_star = 2131428752;
            
            // aapt resource value: 2131428753
            public const int compant_service_takephoto = 2131428753;
            
            // aapt resource value: 2131428754
            public const int compant_service_time = 2131428754;
            
            // aapt resource value: 2131428755
            public const int content_frame = 2131428755;
            
            // aapt resource value: 2131428756
            public const int crop_button = 2131428756;
            
            // aapt resource value: 2131428757
            public const int crop_hinh = 2131428757;
            
            // aapt resource value: 2131428758
            public const int crop_huy = 2131428758;
            
            // aapt resource value: 2131428759
            public const int crop_refesh = 2131428759;
            
            // aapt resource value: 2131428760
            public const int crop_xoay = 2131428760;
            
            // aapt resource value: 2131428761
            public const int datePicker = 2131428761;
            
            // aapt resource value: 2131428762
            public const int descriptionText = 2131428762;
            
            // aapt resource value: 2131428763
            public const int drawerlayoutright = 2131428763;
            
            // aapt resource value: 2131428764
            public const int edt_bound = 2131428764;
            
            // aapt resource value: 2131428765
            public const int edt_from = 2131428765;
            
            // aapt resource value: 2131428766
            public const int edt_note = 2131428766;
            
            // aapt resource value: 2131428767
            public const int edt_otp1 = 2131428767;
            
            // aapt resource value: 2131428768
            public const int edt_otp2 = 2131428768;
            
            // aapt resource value: 2131428769
            public const int edt_otp3 = 2131428769;
            
            // aapt resource value: 2131428770
            public const int edt_otp4 = 2131428770;
            
            // aapt resource value: 2131428771
            public const int edt_otp5 = 2131428771;
            
            // aapt resource value: 2131428772
            public const int edt_otp6 = 2131428772;
            
            // aapt resource value: 2131428773
            public const int edt_sdt = 2131428773;
            
            // aapt resource value: 2131428774
            public const int edt_text = 2131428774;
            
            // aapt resource value: 2131428775
            public const int edt_to = 2131428775;
            
            // aapt resource value: 2131428776
            public const int empSup = 2131428776;
            
            // aapt resource value: 2131428777
            public const int etCamera = 2131428777;
            
            // aapt resource value: 2131428778
            public const int giamgia = 2131428778;
            
            // aapt resource value: 2131428779
            public const int gifView = 2131428779;
            
            // aapt resource value: 2131428780
            public const int gif_Welcome = 2131428780;
            
            // aapt resource value: 2131428781
            public const int group = 2131428781;
            
            // aapt resource value: 2131428782
            public const int imageViewMenu = 2131428782;
            
            // aapt resource value: 2131428783
            public const int imgAccountCus = 2131428783;
            
            // aapt resource value: 2131428784
            public const int imgAccountCustomer = 2131428784;
            
            // aapt resource value: 2131428785
            public const int imgAvaRater = 2131428785;
            
            // aapt resource value: 2131428786
            public const int imgBackLogin = 2131428786;
            
            // aapt resource value: 2131428787
            public const int imgBackMailBox = 2131428787;
            
            // aapt resource value: 2131428788
            public const int imgBackOrder = 2131428788;
            
            // aapt resource value: 2131428789
            public const int imgBackPro = 2131428789;
            
            // aapt resource value: 2131428790
            public const int imgBefore = 2131428790;
            
            // aapt resource value: 2131428791
            public const int imgBtnBackWait = 2131428791;
            
            // aapt resource value: 2131428792
            public const int imgCloseRe = 2131428792;
            
            // aapt resource value: 2131428793
            public const int imgDesDiscountP = 2131428793;
            
            // aapt resource value: 2131428794
            public const int imgGift = 2131428794;
            
            // aapt resource value: 2131428795
            public const int imgHisCustomer = 2131428795;
            
            // aapt resource value: 2131428796
            public const int imgHome = 2131428796;
            
            // aapt resource value: 2131428797
            public const int imgMap = 2131428797;
            
            // aapt resource value: 2131428798
            public const int imgMenuRight = 2131428798;
            
            // aapt resource value: 2131428799
            public const int imgNext = 2131428799;
            
            // aapt resource value: 2131428800
            public const int imgReg2MenuLeft = 2131428800;
            
            // aapt resource value: 2131428801
            public const int img_The = 2131428801;
            
            // aapt resource value: 2131428802
            public const int img_anh = 2131428802;
            
            // aapt resource value: 2131428803
            public const int img_avata = 2131428803;
            
            // aapt resource value: 2131428804
            public const int img_back = 2131428804;
            
            // aapt resource value: 2131428805
            public const int img_backmap = 2131428805;
            
            // aapt resource value: 2131428806
            public const int img_bien = 2131428806;
            
            // aapt resource value: 2131428807
            public const int img_calenderHourBack = 2131428807;
            
            // aapt resource value: 2131428808
            public const int img_calenderHourNext = 2131428808;
            
            // aapt resource value: 2131428809
            public const int img_close = 2131428809;
            
            // aapt resource value: 2131428810
            public const int img_heat = 2131428810;
            
            // aapt resource value: 2131428811
            public const int img_huy = 2131428811;
            
            // aapt resource value: 2131428812
            public const int img_info = 2131428812;
            
            // aapt resource value: 2131428813
            public const int img_left_avata = 2131428813;
            
            // aapt resource value: 2131428814
            public const int img_location = 2131428814;
            
            // aapt resource value: 2131428815
            public const int img_okiafpay = 2131428815;
            
            // aapt resource value: 2131428816
            public const int img_ordernew_infocancel = 2131428816;
            
            // aapt resource value: 2131428817
            public const int img_payment = 2131428817;
            
            // aapt resource value: 2131428818
            public const int img_paymenthistory = 2131428818;
            
            // aapt resource value: 2131428819
            public const int img_qua = 2131428819;
            
            // aapt resource value: 2131428820
            public const int img_return = 2131428820;
            
            // aapt resource value: 2131428821
            public const int img_tienmat = 2131428821;
            
            // aapt resource value: 2131428822
            public const int img_type = 2131428822;
            
            // aapt resource value: 2131428823
            public const int img_voucher_close = 2131428823;
            
            // aapt resource value: 2131428824
            public const int km = 2131428824;
            
            // aapt resource value: 2131428825
            public const int km1 = 2131428825;
            
            // aapt resource value: 2131428826
            public const int km2 = 2131428826;
            
            // aapt resource value: 2131428827
            public const int later = 2131428827;
            
            // aapt resource value: 2131428828
            public const int layoutBonusPromotion1 = 2131428828;
            
            // aapt resource value: 2131428829
            public const int layoutBonusPromotion2 = 2131428829;
            
            // aapt resource value: 2131428830
            public const int layoutComplainC = 2131428830;
            
            // aapt resource value: 2131428831
            public const int layoutDespWoker = 2131428831;
            
            // aapt resource value: 2131428832
            public const int layoutDetailK = 2131428832;
            
            // aapt resource value: 2131428833
            public const int layoutDetailK1 = 2131428833;
            
            // aapt resource value: 2131428834
            public const int layoutDetailK2 = 2131428834;
            
            // aapt resource value: 2131428835
            public const int layoutDetailK3 = 2131428835;
            
            // aapt resource value: 2131428836
            public const int layoutManyPer = 2131428836;
            
            // aapt resource value: 2131428837
            public const int layoutNote = 2131428837;
            
            // aapt resource value: 2131428838
            public const int layoutNoteFile = 2131428838;
            
            // aapt resource value: 2131428839
            public const int layoutNoteex2 = 2131428839;
            
            // aapt resource value: 2131428840
            public const int layoutOrderMoreC = 2131428840;
            
            // aapt resource value: 2131428841
            public const int layoutPromotionOrder2 = 2131428841;
            
            // aapt resource value: 2131428842
            public const int layoutRatingWorker = 2131428842;
            
            // aapt resource value: 2131428843
            public const int layoutRecurrence = 2131428843;
            
            // aapt resource value: 2131428844
            public const int lblAttachFile = 2131428844;
            
            // aapt resource value: 2131428845
            public const int lblCalendarChooseService = 2131428845;
            
            // aapt resource value: 2131428846
            public const int lblComeToWorks = 2131428846;
            
            // aapt resource value: 2131428847
            public const int lblDateWorkMenu = 2131428847;
            
            // aapt resource value: 2131428848
            public const int lblDayOfWeekMenu = 2131428848;
            
            // aapt resource value: 2131428849
            public const int lblDetail = 2131428849;
            
            // aapt resource value: 2131428850
            public const int lblDetail1 = 2131428850;
            
            // aapt resource value: 2131428851
            public const int lblDistance = 2131428851;
            
            // aapt resource value: 2131428852
            public const int lblDueDate = 2131428852;
            
            // aapt resource value: 2131428853
            public const int lblMarriedStatus = 2131428853;
            
            // aapt resource value: 2131428854
            public const int lblMessRater = 2131428854;
            
            // aapt resource value: 2131428855
            public const int lblProccessStatusC = 2131428855;
            
            // aapt resource value: 2131428856
            public const int lblProccessStatusC1 = 2131428856;
            
            // aapt resource value: 2131428857
            public const int lblProfileLeft = 2131428857;
            
            // aapt resource value: 2131428858
            public const int lblPromotion = 2131428858;
            
            // aapt resource value: 2131428859
            public const int lblSupportLeft = 2131428859;
            
            // aapt resource value: 2131428860
            public const int lblTimeRater = 2131428860;
            
            // aapt resource value: 2131428861
            public const int lblTitle = 2131428861;
            
            // aapt resource value: 2131428862
            public const int lblTotalBanlance = 2131428862;
            
            // aapt resource value: 2131428863
            public const int lblVoucher = 2131428863;
            
            // aapt resource value: 2131428864
            public const int lblWorkerNameMenu = 2131428864;
            
            // aapt resource value: 2131428865
            public const int lblWorkerNameShare = 2131428865;
            
            // aapt resource value: 2131428866
            public const int lbl_dateCalenda = 2131428866;
            
            // aapt resource value: 2131428867
            public const int lbl_serviceselected = 2131428867;
            
            // aapt resource value: 2131428868
            public const int lbl_title_sk = 2131428868;
            
            // aapt resource value: 2131428869
            public const int leftmenu = 2131428869;
            
            // aapt resource value: 2131428870
            public const int linearOrderMorePerson = 2131428870;
            
            // aapt resource value: 2131428871
            public const int linear_2 = 2131428871;
            
            // aapt resource value: 2131428872
            public const int linear_3 = 2131428872;
            
            // aapt resource value: 2131428873
            public const int linear_addlike = 2131428873;
            
            // aapt resource value: 2131428874
            public const int linear_bodydanhgia = 2131428874;
            
            // aapt resource value: 2131428875
            public const int linear_bodyhoadon = 2131428875;
            
            // aapt resource value: 2131428876
            public const int linear_bodykhieunai = 2131428876;
            
            // aapt resource value: 2131428877
            public const int linear_bottom = 2131428877;
            
            // aapt resource value: 2131428878
            public const int linear_call = 2131428878;
            
            // aapt resource value: 2131428879
            public const int linear_chon = 2131428879;
            
            // aapt resource value: 2131428880
            public const int linear_choose = 2131428880;
            
            // aapt resource value: 2131428881
            public const int linear_choosefrom = 2131428881;
            
            // aapt resource value: 2131428882
            public const int linear_choosetimego = 2131428882;
            
            // aapt resource value: 2131428883
            public const int linear_chooseto = 2131428883;
            
            // aapt resource value: 2131428884
            public const int linear_close = 2131428884;
            
            // aapt resource value: 2131428885
            public const int linear_dangky = 2131428885;
            
            // aapt resource value: 2131428886
            public const int linear_dangnhap = 2131428886;
            
            // aapt resource value: 2131428887
            public const int linear_danhgia = 2131428887;
            
            // aapt resource value: 2131428888
            public const int linear_dichvu = 2131428888;
            
            // aapt resource value: 2131428889
            public const int linear_from = 2131428889;
            
            // aapt resource value: 2131428890
            public const int linear_hoadon = 2131428890;
            
            // aapt resource value: 2131428891
            public const int linear_huy = 2131428891;
            
            // aapt resource value: 2131428892
            public const int linear_huy0 = 2131428892;
            
            // aapt resource value: 2131428893
            public const int linear_huy1 = 2131428893;
            
            // aapt resource value: 2131428894
            public const int linear_img = 2131428894;
            
            // aapt resource value: 2131428895
            public const int linear_khieunai = 2131428895;
            
            // aapt resource value: 2131428896
            public const int linear_khuhoi = 2131428896;
            
            // aapt resource value: 2131428897
            public const int linear_lv = 2131428897;
            
            // aapt resource value: 2131428898
            public const int linear_lydotanggia = 2131428898;
            
            // aapt resource value: 2131428899
            public const int linear_makhuyenmai = 2131428899;
            
            // aapt resource value: 2131428900
            public const int linear_money = 2131428900;
            
            // aapt resource value: 2131428901
            public const int linear_note = 2131428901;
            
            // aapt resource value: 2131428902
            public const int linear_notes = 2131428902;
            
            // aapt resource value: 2131428903
            public const int linear_serviece = 2131428903;
            
            // aapt resource value: 2131428904
            public const int linear_sos0 = 2131428904;
            
            // aapt resource value: 2131428905
            public const int linear_sos1 = 2131428905;
            
            // aapt resource value: 2131428906
            public const int linear_thahtoan = 2131428906;
            
            // aapt resource value: 2131428907
            public const int linear_themgichu = 2131428907;
            
            // aapt resource value: 2131428908
            public const int linear_timedi = 2131428908;
            
            // aapt resource value: 2131428909
            public const int linear_timeve = 2131428909;
            
            // aapt resource value: 2131428910
            public const int linear_to = 2131428910;
            
            // aapt resource value: 2131428911
            public const int linear_top = 2131428911;
            
            // aapt resource value: 2131428912
            public const int linear_voucher = 2131428912;
            
            // aapt resource value: 2131428913
            public const int linear_xoafrom = 2131428913;
            
            // aapt resource value: 2131428914
            public const int linear_xoato = 2131428914;
            
            // aapt resource value: 2131428915
            public const int linner_t2 = 2131428915;
            
            // aapt resource value: 2131428916
            public const int listLeftMenu = 2131428916;
            
            // aapt resource value: 2131428917
            public const int listSupHistory = 2131428917;
            
            // aapt resource value: 2131428918
            public const int lnBonusPromo = 2131428918;
            
            // aapt resource value: 2131428919
            public const int lnCountLoveO = 2131428919;
            
            // aapt resource value: 2131428920
            public const int lnOrderInfo = 2131428920;
            
            // aapt resource value: 2131428921
            public const int ln_diemhang = 2131428921;
            
            // aapt resource value: 2131428922
            public const int lnl = 2131428922;
            
            // aapt resource value: 2131428923
            public const int loaixe = 2131428923;
            
            // aapt resource value: 2131428924
            public const int lstListService = 2131428924;
            
            // aapt resource value: 2131428925
            public const int lst_chossenParentServices = 2131428925;
            
            // aapt resource value: 2131428926
            public const int lst_chossenServices = 2131428926;
            
            // aapt resource value: 2131428927
            public const int lv = 2131428927;
            
            // aapt resource value: 2131428928
            public const int lvMonHoc = 2131428928;
            
            // aapt resource value: 2131428929
            public const int lv_his = 2131428929;
            
            // aapt resource value: 2131428930
            public const int mapFragment = 2131428930;
            
            // aapt resource value: 2131428931
            public const int mapNewOrderS2 = 2131428931;
            
            // aapt resource value: 2131428932
            public const int mapfragment = 2131428932;
            
            // aapt resource value: 2131428933
            public const int menu_indicator = 2131428933;
            
            // aapt resource value: 2131428934
            public const int menu_viewpager = 2131428934;
            
            // aapt resource value: 2131428935
            public const int mobile = 2131428935;
            
            // aapt resource value: 2131428936
            public const int nhap = 2131428936;
            
            // aapt resource value: 2131428937
            public const int now = 2131428937;
            
            // aapt resource value: 2131428938
            public const int pagerDateCalendaA = 2131428938;
            
            // aapt resource value: 2131428939
            public const int pagerService = 2131428939;
            
            // aapt resource value: 2131428940
            public const int paste = 2131428940;
            
            // aapt resource value: 2131428941
            public const int phi = 2131428941;
            
            // aapt resource value: 2131428942
            public const int phiduong = 2131428942;
            
            // aapt resource value: 2131428943
            public const int phivuotduong = 2131428943;
            
            // aapt resource value: 2131428944
            public const int popup_btn_text = 2131428944;
            
            // aapt resource value: 2131428945
            public const int popup_btn_text2 = 2131428945;
            
            // aapt resource value: 2131428946
            public const int probar = 2131428946;
            
            // aapt resource value: 2131428947
            public const int promotion2 = 2131428947;
            
            // aapt resource value: 2131428948
            public const int r_carmove_edt_from = 2131428948;
            
            // aapt resource value: 2131428949
            public const int r_carmove_edt_to = 2131428949;
            
            // aapt resource value: 2131428950
            public const int r_carmove_linear_choosefrom = 2131428950;
            
            // aapt resource value: 2131428951
            public const int r_carmove_linear_chooseto = 2131428951;
            
            // aapt resource value: 2131428952
            public const int r_carmove_linear_from = 2131428952;
            
            // aapt resource value: 2131428953
            public const int r_carmove_linear_listview = 2131428953;
            
            // aapt resource value: 2131428954
            public const int r_carmove_linear_to = 2131428954;
            
            // aapt resource value: 2131428955
            public const int r_carmove_linear_xoafrom = 2131428955;
            
            // aapt resource value: 2131428956
            public const int r_carmove_linear_xoato = 2131428956;
            
            // aapt resource value: 2131428957
            public const int r_placeAC_lv_searchresults = 2131428957;
            
            // aapt resource value: 2131428958
            public const int r_reservation_back = 2131428958;
            
            // aapt resource value: 2131428959
            public const int r_reservation_googlemap = 2131428959;
            
            // aapt resource value: 2131428960
            public const int r_reservation_info = 2131428960;
            
            // aapt resource value: 2131428961
            public const int rating_big = 2131428961;
            
            // aapt resource value: 2131428962
            public const int rating_danhgia = 2131428962;
            
            // aapt resource value: 2131428963
            public const int rating_small = 2131428963;
            
            // aapt resource value: 2131428964
            public const int rbRater = 2131428964;
            
            // aapt resource value: 2131428965
            public const int rcFile = 2131428965;
            
            // aapt resource value: 2131428966
            public const int recycle = 2131428966;
            
            // aapt resource value: 2131428967
            public const int relafee = 2131428967;
            
            // aapt resource value: 2131428968
            public const int relative_back = 2131428968;
            
            // aapt resource value: 2131428969
            public const int relative_chieudi = 2131428969;
            
            // aapt resource value: 2131428970
            public const int relative_chieuve = 2131428970;
            
            // aapt resource value: 2131428971
            public const int relative_chothuchien = 2131428971;
            
            // aapt resource value: 2131428972
            public const int relative_chuyengiachenh = 2131428972;
            
            // aapt resource value: 2131428973
            public const int relative_close = 2131428973;
            
            // aapt resource value: 2131428974
            public const int relative_dahoanthanh = 2131428974;
            
            // aapt resource value: 2131428975
            public const int relative_khieunai1 = 2131428975;
            
            // aapt resource value: 2131428976
            public const int relative_khieunai2 = 2131428976;
            
            // aapt resource value: 2131428977
            public const int relative_khieunai3 = 2131428977;
            
            // aapt resource value: 2131428978
            public const int relative_khieunai4 = 2131428978;
            
            // aapt resource value: 2131428979
            public const int relative_no_discount = 2131428979;
            
            // aapt resource value: 2131428980
            public const int relayokiafpay = 2131428980;
            
            // aapt resource value: 2131428981
            public const int relaytienmat = 2131428981;
            
            // aapt resource value: 2131428982
            public const int sao = 2131428982;
            
            // aapt resource value: 2131428983
            public const int sdasd = 2131428983;
            
            // aapt resource value: 2131428984
            public const int set_tv_pop_dong = 2131428984;
            
            // aapt resource value: 2131428985
            public const int set_tv_pop_manhinh = 2131428985;
            
            // aapt resource value: 2131428986
            public const int set_tv_pop_noidung = 2131428986;
            
            // aapt resource value: 2131428987
            public const int set_tv_pop_tb = 2131428987;
            
            // aapt resource value: 2131428988
            public const int share_code = 2131428988;
            
            // aapt resource value: 2131428989
            public const int skipLogin = 2131428989;
            
            // aapt resource value: 2131428990
            public const int sprCalendar = 2131428990;
            
            // aapt resource value: 2131428991
            public const int stara = 2131428991;
            
            // aapt resource value: 2131428992
            public const int swipe_layout_mainmenu = 2131428992;
            
            // aapt resource value: 2131428993
            public const int swit = 2131428993;
            
            // aapt resource value: 2131428994
            public const int tabLayout = 2131428994;
            
            // aapt resource value: 2131428995
            public const int tab_layout = 2131428995;
            
            // aapt resource value: 2131428996
            public const int ten = 2131428996;
            
            // aapt resource value: 2131428997
            public const int textview_lichsugiaodich = 2131428997;
            
            // aapt resource value: 2131428998
            public const int thuong = 2131428998;
            
            // aapt resource value: 2131428999
            public const int timePicker = 2131428999;
            
            // aapt resource value: 2131429000
            public const int timePicker_to = 2131429000;
            
            // aapt resource value: 2131429001
            public const int titlefragmentCommom = 2131429001;
            
            // aapt resource value: 2131429002
            public const int tt = 2131429002;
            
            // aapt resource value: 2131429003
            public const int tvCode = 2131429003;
            
            // aapt resource value: 2131429004
            public const int tvDesc = 2131429004;
            
            // aapt resource value: 2131429005
            public const int tvDescription = 2131429005;
            
            // aapt resource value: 2131429006
            public const int tv_BookingDate_Day = 2131429006;
            
            // aapt resource value: 2131429007
            public const int tv_BookingDate_Time = 2131429007;
            
            // aapt resource value: 2131429008
            public const int tv_Notes = 2131429008;
            
            // aapt resource value: 2131429009
            public const int tv_addlike = 2131429009;
            
            // aapt resource value: 2131429010
            public const int tv_address = 2131429010;
            
            // aapt resource value: 2131429011
            public const int tv_addressCar = 2131429011;
            
            // aapt resource value: 2131429012
            public const int tv_adress = 2131429012;
            
            // aapt resource value: 2131429013
            public const int tv_amount = 2131429013;
            
            // aapt resource value: 2131429014
            public const int tv_bienso = 2131429014;
            
            // aapt resource value: 2131429015
            public const int tv_bound = 2131429015;
            
            // aapt resource value: 2131429016
            public const int tv_cancel = 2131429016;
            
            // aapt resource value: 2131429017
            public const int tv_capdo = 2131429017;
            
            // aapt resource value: 2131429018
            public const int tv_cartype = 2131429018;
            
            // aapt resource value: 2131429019
            public const int tv_chon = 2131429019;
            
            // aapt resource value: 2131429020
            public const int tv_chothuchien = 2131429020;
            
            // aapt resource value: 2131429021
            public const int tv_ck = 2131429021;
            
            // aapt resource value: 2131429022
            public const int tv_ck_t = 2131429022;
            
            // aapt resource value: 2131429023
            public const int tv_count = 2131429023;
            
            // aapt resource value: 2131429024
            public const int tv_count_total = 2131429024;
            
            // aapt resource value: 2131429025
            public const int tv_dahoanthanh = 2131429025;
            
            // aapt resource value: 2131429026
            public const int tv_danhgia = 2131429026;
            
            // aapt resource value: 2131429027
            public const int tv_danhgia1 = 2131429027;
            
            // aapt resource value: 2131429028
            public const int tv_danhgia2 = 2131429028;
            
            // aapt resource value: 2131429029
            public const int tv_date = 2131429029;
            
            // aapt resource value: 2131429030
            public const int tv_datxe = 2131429030;
            
            // aapt resource value: 2131429031
            public const int tv_day = 2131429031;
            
            // aapt resource value: 2131429032
            public const int tv_deal = 2131429032;
            
            // aapt resource value: 2131429033
            public const int tv_deal_t = 2131429033;
            
            // aapt resource value: 2131429034
            public const int tv_diem = 2131429034;
            
            // aapt resource value: 2131429035
            public const int tv_dvuop = 2131429035;
            
            // aapt resource value: 2131429036
            public const int tv_from = 2131429036;
            
            // aapt resource value: 2131429037
            public const int tv_giam_total = 2131429037;
            
            // aapt resource value: 2131429038
            public const int tv_gichu = 2131429038;
            
            // aapt resource value: 2131429039
            public const int tv_gui = 2131429039;
            
            // aapt resource value: 2131429040
            public const int tv_guilaiOTP = 2131429040;
            
            // aapt resource value: 2131429041
            public const int tv_hoadon = 2131429041;
            
            // aapt resource value: 2131429042
            public const int tv_huy = 2131429042;
            
            // aapt resource value: 2131429043
            public const int tv_khieunai = 2131429043;
            
            // aapt resource value: 2131429044
            public const int tv_km = 2131429044;
            
            // aapt resource value: 2131429045
            public const int tv_left_diem = 2131429045;
            
            // aapt resource value: 2131429046
            public const int tv_left_hang = 2131429046;
            
            // aapt resource value: 2131429047
            public const int tv_left_name = 2131429047;
            
            // aapt resource value: 2131429048
            public const int tv_like = 2131429048;
            
            // aapt resource value: 2131429049
            public const int tv_linhvuc = 2131429049;
            
            // aapt resource value: 2131429050
            public const int tv_loaidv = 2131429050;
            
            // aapt resource value: 2131429051
            public const int tv_lydotanggia = 2131429051;
            
            // aapt resource value: 2131429052
            public const int tv_madatxe = 2131429052;
            
            // aapt resource value: 2131429053
            public const int tv_mess = 2131429053;
            
            // aapt resource value: 2131429054
            public const int tv_money = 2131429054;
            
            // aapt resource value: 2131429055
            public const int tv_moneybound = 2131429055;
            
            // aapt resource value: 2131429056
            public const int tv_moneychietkhau = 2131429056;
            
            // aapt resource value: 2131429057
            public const int tv_moneychuathanhtoan = 2131429057;
            
            // aapt resource value: 2131429058
            public const int tv_moneydi = 2131429058;
            
            // aapt resource value: 2131429059
            public const int tv_moneyphutroi = 2131429059;
            
            // aapt resource value: 2131429060
            public const int tv_moneyve = 2131429060;
            
            // aapt resource value: 2131429061
            public const int tv_moneyvoucher = 2131429061;
            
            // aapt resource value: 2131429062
            public const int tv_name = 2131429062;
            
            // aapt resource value: 2131429063
            public const int tv_name_service = 2131429063;
            
            // aapt resource value: 2131429064
            public const int tv_nameworker = 2131429064;
            
            // aapt resource value: 2131429065
            public const int tv_nap = 2131429065;
            
            // aapt resource value: 2131429066
            public const int tv_ngay = 2131429066;
            
            // aapt resource value: 2131429067
            public const int tv_note = 2131429067;
            
            // aapt resource value: 2131429068
            public const int tv_notes = 2131429068;
            
            // aapt resource value: 2131429069
            public const int tv_notify_count = 2131429069;
            
            // aapt resource value: 2131429070
            public const int tv_okiafpay = 2131429070;
            
            // aapt resource value: 2131429071
            public const int tv_periodic = 2131429071;
            
            // aapt resource value: 2131429072
            public const int tv_periodic_date = 2131429072;
            
            // aapt resource value: 2131429073
            public const int tv_phutroi = 2131429073;
            
            // aapt resource value: 2131429074
            public const int tv_price = 2131429074;
            
            // aapt resource value: 2131429075
            public const int tv_qbk = 2131429075;
            
            // aapt resource value: 2131429076
            public const int tv_qbk_t = 2131429076;
            
            // aapt resource value: 2131429077
            public const int tv_sdt = 2131429077;
            
            // aapt resource value: 2131429078
            public const int tv_service = 2131429078;
            
            // aapt resource value: 2131429079
            public const int tv_service_type = 2131429079;
            
            // aapt resource value: 2131429080
            public const int tv_sothe = 2131429080;
            
            // aapt resource value: 2131429081
            public const int tv_sothongbao = 2131429081;
            
            // aapt resource value: 2131429082
            public const int tv_star = 2131429082;
            
            // aapt resource value: 2131429083
            public const int tv_starworker = 2131429083;
            
            // aapt resource value: 2131429084
            public const int tv_status = 2131429084;
            
            // aapt resource value: 2131429085
            public const int tv_tatca = 2131429085;
            
            // aapt resource value: 2131429086
            public const int tv_thanhtien = 2131429086;
            
            // aapt resource value: 2131429087
            public const int tv_thanhtoan = 2131429087;
            
            // aapt resource value: 2131429088
            public const int tv_tiencon = 2131429088;
            
            // aapt resource value: 2131429089
            public const int tv_tientoithieu = 2131429089;
            
            // aapt resource value: 2131429090
            public const int tv_tienxe = 2131429090;
            
            // aapt resource value: 2131429091
            public const int tv_tieptheo = 2131429091;
            
            // aapt resource value: 2131429092
            public const int tv_time = 2131429092;
            
            // aapt resource value: 2131429093
            public const int tv_timedi = 2131429093;
            
            // aapt resource value: 2131429094
            public const int tv_timego = 2131429094;
            
            // aapt resource value: 2131429095
            public const int tv_timeve = 2131429095;
            
            // aapt resource value: 2131429096
            public const int tv_title = 2131429096;
            
            // aapt resource value: 2131429097
            public const int tv_to = 2131429097;
            
            // aapt resource value: 2131429098
            public const int tv_tong = 2131429098;
            
            // aapt resource value: 2131429099
            public const int tv_total = 2131429099;
            
            // aapt resource value: 2131429100
            public const int tv_type = 2131429100;
            
            // aapt resource value: 2131429101
            public const int tv_typecar = 2131429101;
            
            // aapt resource value: 2131429102
            public const int tv_typeservice = 2131429102;
            
            // aapt resource value: 2131429103
            public const int tv_version = 2131429103;
            
            // aapt resource value: 2131429104
            public const int tv_wellcome = 2131429104;
            
            // aapt resource value: 2131429105
            public const int tv_xoa = 2131429105;
            
            // aapt resource value: 2131429106
            public const int tvversion = 2131429106;
            
            // aapt resource value: 2131429107
            public const int txtLoginForgot = 2131429107;
            
            // aapt resource value: 2131429108
            public const int txtNamePro = 2131429108;
            
            // aapt resource value: 2131429109
            public const int txtNoteEx2 = 2131429109;
            
            // aapt resource value: 2131429110
            public const int txtNoteFav = 2131429110;
            
            // aapt resource value: 2131429111
            public const int txtPhoneForgotN = 2131429111;
            
            // aapt resource value: 2131429112
            public const int txtSearch = 2131429112;
            
            // aapt resource value: 2131429113
            public const int txtServicesTitle = 2131429113;
            
            // aapt resource value: 2131429114
            public const int txtWorkerAdressOrder = 2131429114;
            
            // aapt resource value: 2131429115
            public const int txtWorkerDescrip = 2131429115;
            
            // aapt resource value: 2131429116
            public const int txtWorkerIDDateOrder = 2131429116;
            
            // aapt resource value: 2131429117
            public const int txtWorkerIDEndDateOrder = 2131429117;
            
            // aapt resource value: 2131429118
            public const int txtWorkerIDTimeOrder = 2131429118;
            
            // aapt resource value: 2131429119
            public const int txt_luumap = 2131429119;
            
            // aapt resource value: 2131429120
            public const int txt_welcome = 2131429120;
            
            // aapt resource value: 2131429121
            public const int txtnBonusCustomer = 2131429121;
            
            // aapt resource value: 2131429122
            public const int viewPager = 2131429122;
            
            // aapt resource value: 2131429123
            public const int view_chothuchien = 2131429123;
            
            // aapt resource value: 2131429124
            public const int view_dahoanthanh = 2131429124;
            
            // aapt resource value: 2131429125
            public const int view_danhgia = 2131429125;
            
            // aapt resource value: 2131429126
            public const int view_gachan = 2131429126;
            
            // aapt resource value: 2131429127
            public const int view_hoadon = 2131429127;
            
            // aapt resource value: 2131429128
            public const int view_khieunai = 2131429128;
            
            // aapt resource value: 2131429129
            public const int view_tatca = 2131429129;
            
            // aapt resource value: 2131429130
            public const int viewpager = 2131429130;
            
            // aapt resource value: 2131429131
            public const int vuotduong = 2131429131;
            
            // aapt resource value: 2131429132
            public const int webViewMailDetail = 2131429132;
            
            // aapt resource value: 2131429133
            public const int webViewReg = 2131429133;
            
            // aapt resource value: 2131429134
            public const int webView_sk = 2131429134;
            
            // aapt resource value: 2131429135
            public const int web_view = 2131429135;
            
            // aapt resource value: 2131429136
            public const int web_voucher = 2131429136;
            
            // aapt resource value: 2131429137
            public const int win_content = 2131429137;
            
            // aapt resource value: 2131429138
            public const int win_title = 2131429138;
        }
    }
}
