#pragma warning disable 1591

namespace JalvoNo.Droid {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {
        static Resource() {
            Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public static void UpdateIdValues() {
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.centered = global::JalvoNo.Droid.Resource.Attribute.centered;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.clipPadding = global::JalvoNo.Droid.Resource.Attribute.clipPadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.fadeDelay = global::JalvoNo.Droid.Resource.Attribute.fadeDelay;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.fadeLength = global::JalvoNo.Droid.Resource.Attribute.fadeLength;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.fades = global::JalvoNo.Droid.Resource.Attribute.fades;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.fillColor = global::JalvoNo.Droid.Resource.Attribute.fillColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerColor = global::JalvoNo.Droid.Resource.Attribute.footerColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerIndicatorHeight = global::JalvoNo.Droid.Resource.Attribute.footerIndicatorHeight;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerIndicatorStyle = global::JalvoNo.Droid.Resource.Attribute.footerIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerIndicatorUnderlinePadding = global::JalvoNo.Droid.Resource.Attribute.footerIndicatorUnderlinePadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerLineHeight = global::JalvoNo.Droid.Resource.Attribute.footerLineHeight;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.footerPadding = global::JalvoNo.Droid.Resource.Attribute.footerPadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.gapWidth = global::JalvoNo.Droid.Resource.Attribute.gapWidth;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.linePosition = global::JalvoNo.Droid.Resource.Attribute.linePosition;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.lineWidth = global::JalvoNo.Droid.Resource.Attribute.lineWidth;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.pageColor = global::JalvoNo.Droid.Resource.Attribute.pageColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.radius = global::JalvoNo.Droid.Resource.Attribute.radius;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.selectedBold = global::JalvoNo.Droid.Resource.Attribute.selectedBold;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.selectedColor = global::JalvoNo.Droid.Resource.Attribute.selectedColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.snap = global::JalvoNo.Droid.Resource.Attribute.snap;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.strokeColor = global::JalvoNo.Droid.Resource.Attribute.strokeColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.strokeWidth = global::JalvoNo.Droid.Resource.Attribute.strokeWidth;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.titlePadding = global::JalvoNo.Droid.Resource.Attribute.titlePadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.topPadding = global::JalvoNo.Droid.Resource.Attribute.topPadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.unselectedColor = global::JalvoNo.Droid.Resource.Attribute.unselectedColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiCirclePageIndicatorStyle = global::JalvoNo.Droid.Resource.Attribute.vpiCirclePageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiIconPageIndicatorStyle = global::JalvoNo.Droid.Resource.Attribute.vpiIconPageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiLinePageIndicatorStyle = global::JalvoNo.Droid.Resource.Attribute.vpiLinePageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiTabPageIndicatorStyle = global::JalvoNo.Droid.Resource.Attribute.vpiTabPageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiTitlePageIndicatorStyle = global::JalvoNo.Droid.Resource.Attribute.vpiTitlePageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Attribute.vpiUnderlinePageIndicatorStyle = global::JalvoNo.Droid.Resource.Attribute.vpiUnderlinePageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_circle_indicator_centered = global::JalvoNo.Droid.Resource.Boolean.default_circle_indicator_centered;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_circle_indicator_snap = global::JalvoNo.Droid.Resource.Boolean.default_circle_indicator_snap;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_line_indicator_centered = global::JalvoNo.Droid.Resource.Boolean.default_line_indicator_centered;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_title_indicator_selected_bold = global::JalvoNo.Droid.Resource.Boolean.default_title_indicator_selected_bold;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Boolean.default_underline_indicator_fades = global::JalvoNo.Droid.Resource.Boolean.default_underline_indicator_fades;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_circle_indicator_fill_color = global::JalvoNo.Droid.Resource.Color.default_circle_indicator_fill_color;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_circle_indicator_page_color = global::JalvoNo.Droid.Resource.Color.default_circle_indicator_page_color;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_circle_indicator_stroke_color = global::JalvoNo.Droid.Resource.Color.default_circle_indicator_stroke_color;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_line_indicator_selected_color = global::JalvoNo.Droid.Resource.Color.default_line_indicator_selected_color;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_line_indicator_unselected_color = global::JalvoNo.Droid.Resource.Color.default_line_indicator_unselected_color;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_title_indicator_footer_color = global::JalvoNo.Droid.Resource.Color.default_title_indicator_footer_color;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_title_indicator_selected_color = global::JalvoNo.Droid.Resource.Color.default_title_indicator_selected_color;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_title_indicator_text_color = global::JalvoNo.Droid.Resource.Color.default_title_indicator_text_color;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.default_underline_indicator_selected_color = global::JalvoNo.Droid.Resource.Color.default_underline_indicator_selected_color;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__background_holo_dark = global::JalvoNo.Droid.Resource.Color.vpi__background_holo_dark;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__background_holo_light = global::JalvoNo.Droid.Resource.Color.vpi__background_holo_light;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_disabled_holo_dark = global::JalvoNo.Droid.Resource.Color.vpi__bright_foreground_disabled_holo_dark;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_disabled_holo_light = global::JalvoNo.Droid.Resource.Color.vpi__bright_foreground_disabled_holo_light;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_holo_dark = global::JalvoNo.Droid.Resource.Color.vpi__bright_foreground_holo_dark;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_holo_light = global::JalvoNo.Droid.Resource.Color.vpi__bright_foreground_holo_light;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_inverse_holo_dark = global::JalvoNo.Droid.Resource.Color.vpi__bright_foreground_inverse_holo_dark;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__bright_foreground_inverse_holo_light = global::JalvoNo.Droid.Resource.Color.vpi__bright_foreground_inverse_holo_light;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__dark_theme = global::JalvoNo.Droid.Resource.Color.vpi__dark_theme;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Color.vpi__light_theme = global::JalvoNo.Droid.Resource.Color.vpi__light_theme;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_circle_indicator_radius = global::JalvoNo.Droid.Resource.Dimension.default_circle_indicator_radius;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_circle_indicator_stroke_width = global::JalvoNo.Droid.Resource.Dimension.default_circle_indicator_stroke_width;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_line_indicator_gap_width = global::JalvoNo.Droid.Resource.Dimension.default_line_indicator_gap_width;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_line_indicator_line_width = global::JalvoNo.Droid.Resource.Dimension.default_line_indicator_line_width;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_line_indicator_stroke_width = global::JalvoNo.Droid.Resource.Dimension.default_line_indicator_stroke_width;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_clip_padding = global::JalvoNo.Droid.Resource.Dimension.default_title_indicator_clip_padding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_indicator_height = global::JalvoNo.Droid.Resource.Dimension.default_title_indicator_footer_indicator_height;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_indicator_underline_padding = global::JalvoNo.Droid.Resource.Dimension.default_title_indicator_footer_indicator_underline_padding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_line_height = global::JalvoNo.Droid.Resource.Dimension.default_title_indicator_footer_line_height;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_footer_padding = global::JalvoNo.Droid.Resource.Dimension.default_title_indicator_footer_padding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_text_size = global::JalvoNo.Droid.Resource.Dimension.default_title_indicator_text_size;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_title_padding = global::JalvoNo.Droid.Resource.Dimension.default_title_indicator_title_padding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Dimension.default_title_indicator_top_padding = global::JalvoNo.Droid.Resource.Dimension.default_title_indicator_top_padding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_indicator = global::JalvoNo.Droid.Resource.Drawable.vpi__tab_indicator;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_focused_holo = global::JalvoNo.Droid.Resource.Drawable.vpi__tab_selected_focused_holo;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_holo = global::JalvoNo.Droid.Resource.Drawable.vpi__tab_selected_holo;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_selected_pressed_holo = global::JalvoNo.Droid.Resource.Drawable.vpi__tab_selected_pressed_holo;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_focused_holo = global::JalvoNo.Droid.Resource.Drawable.vpi__tab_unselected_focused_holo;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_holo = global::JalvoNo.Droid.Resource.Drawable.vpi__tab_unselected_holo;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Drawable.vpi__tab_unselected_pressed_holo = global::JalvoNo.Droid.Resource.Drawable.vpi__tab_unselected_pressed_holo;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.bottom = global::JalvoNo.Droid.Resource.Id.bottom;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.none = global::JalvoNo.Droid.Resource.Id.none;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.top = global::JalvoNo.Droid.Resource.Id.top;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.triangle = global::JalvoNo.Droid.Resource.Id.triangle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Id.underline = global::JalvoNo.Droid.Resource.Id.underline;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_circle_indicator_orientation = global::JalvoNo.Droid.Resource.Integer.default_circle_indicator_orientation;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_title_indicator_footer_indicator_style = global::JalvoNo.Droid.Resource.Integer.default_title_indicator_footer_indicator_style;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_title_indicator_line_position = global::JalvoNo.Droid.Resource.Integer.default_title_indicator_line_position;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_underline_indicator_fade_delay = global::JalvoNo.Droid.Resource.Integer.default_underline_indicator_fade_delay;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Integer.default_underline_indicator_fade_length = global::JalvoNo.Droid.Resource.Integer.default_underline_indicator_fade_length;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.TextAppearance_TabPageIndicator = global::JalvoNo.Droid.Resource.Style.TextAppearance_TabPageIndicator;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.Theme_PageIndicatorDefaults = global::JalvoNo.Droid.Resource.Style.Theme_PageIndicatorDefaults;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.Widget = global::JalvoNo.Droid.Resource.Style.Widget;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.Widget_IconPageIndicator = global::JalvoNo.Droid.Resource.Style.Widget_IconPageIndicator;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Style.Widget_TabPageIndicator = global::JalvoNo.Droid.Resource.Style.Widget_TabPageIndicator;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_android_background = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator_android_background;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_android_orientation = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator_android_orientation;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_centered = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator_centered;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_fillColor = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator_fillColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_pageColor = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator_pageColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_radius = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator_radius;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_snap = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator_snap;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_strokeColor = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator_strokeColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.CirclePageIndicator_strokeWidth = global::JalvoNo.Droid.Resource.Styleable.CirclePageIndicator_strokeWidth;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator = global::JalvoNo.Droid.Resource.Styleable.LinePageIndicator;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_android_background = global::JalvoNo.Droid.Resource.Styleable.LinePageIndicator_android_background;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_centered = global::JalvoNo.Droid.Resource.Styleable.LinePageIndicator_centered;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_gapWidth = global::JalvoNo.Droid.Resource.Styleable.LinePageIndicator_gapWidth;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_lineWidth = global::JalvoNo.Droid.Resource.Styleable.LinePageIndicator_lineWidth;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_selectedColor = global::JalvoNo.Droid.Resource.Styleable.LinePageIndicator_selectedColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_strokeWidth = global::JalvoNo.Droid.Resource.Styleable.LinePageIndicator_strokeWidth;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.LinePageIndicator_unselectedColor = global::JalvoNo.Droid.Resource.Styleable.LinePageIndicator_unselectedColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_android_background = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_android_background;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_android_textColor = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_android_textColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_android_textSize = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_android_textSize;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_clipPadding = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_clipPadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerColor = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_footerColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerIndicatorHeight = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_footerIndicatorHeight;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerIndicatorStyle = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_footerIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerIndicatorUnderlinePadding = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_footerIndicatorUnderlinePadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerLineHeight = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_footerLineHeight;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_footerPadding = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_footerPadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_linePosition = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_linePosition;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_selectedBold = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_selectedBold;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_selectedColor = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_selectedColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_titlePadding = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_titlePadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.TitlePageIndicator_topPadding = global::JalvoNo.Droid.Resource.Styleable.TitlePageIndicator_topPadding;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator = global::JalvoNo.Droid.Resource.Styleable.UnderlinePageIndicator;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_android_background = global::JalvoNo.Droid.Resource.Styleable.UnderlinePageIndicator_android_background;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_fadeDelay = global::JalvoNo.Droid.Resource.Styleable.UnderlinePageIndicator_fadeDelay;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_fadeLength = global::JalvoNo.Droid.Resource.Styleable.UnderlinePageIndicator_fadeLength;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_fades = global::JalvoNo.Droid.Resource.Styleable.UnderlinePageIndicator_fades;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.UnderlinePageIndicator_selectedColor = global::JalvoNo.Droid.Resource.Styleable.UnderlinePageIndicator_selectedColor;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator = global::JalvoNo.Droid.Resource.Styleable.ViewPagerIndicator;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiCirclePageIndicatorStyle = global::JalvoNo.Droid.Resource.Styleable.ViewPagerIndicator_vpiCirclePageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiIconPageIndicatorStyle = global::JalvoNo.Droid.Resource.Styleable.ViewPagerIndicator_vpiIconPageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiLinePageIndicatorStyle = global::JalvoNo.Droid.Resource.Styleable.ViewPagerIndicator_vpiLinePageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTabPageIndicatorStyle = global::JalvoNo.Droid.Resource.Styleable.ViewPagerIndicator_vpiTabPageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiTitlePageIndicatorStyle = global::JalvoNo.Droid.Resource.Styleable.ViewPagerIndicator_vpiTitlePageIndicatorStyle;
            global::DK.Ostebaronen.Droid.ViewPagerIndicator.Resource.Styleable.ViewPagerIndicator_vpiUnderlinePageIndicatorStyle = global::JalvoNo.Droid.Resource.Styleable.ViewPagerIndicator_vpiUnderlinePageIndicatorStyle;
        }
        
        public partial class Animation {
            
            // aapt resource value: 0x7f040000
            public const int abc_fade_in = 2130968576;
            
            // aapt resource value: 0x7f040001
            public const int abc_fade_out = 2130968577;
            
            // aapt resource value: 0x7f040002
            public const int abc_grow_fade_in_from_bottom = 2130968578;
            
            // aapt resource value: 0x7f040003
            public const int abc_popup_enter = 2130968579;
            
            // aapt resource value: 0x7f040004
            public const int abc_popup_exit = 2130968580;
            
            // aapt resource value: 0x7f040005
            public const int abc_shrink_fade_out_from_bottom = 2130968581;
            
            // aapt resource value: 0x7f040006
            public const int abc_slide_in_bottom = 2130968582;
            
            // aapt resource value: 0x7f040007
            public const int abc_slide_in_top = 2130968583;
            
            // aapt resource value: 0x7f040008
            public const int abc_slide_out_bottom = 2130968584;
            
            // aapt resource value: 0x7f040009
            public const int abc_slide_out_top = 2130968585;
            
            // aapt resource value: 0x7f04000a
            public const int design_bottom_sheet_slide_in = 2130968586;
            
            // aapt resource value: 0x7f04000b
            public const int design_bottom_sheet_slide_out = 2130968587;
            
            // aapt resource value: 0x7f04000c
            public const int design_fab_in = 2130968588;
            
            // aapt resource value: 0x7f04000d
            public const int design_fab_out = 2130968589;
            
            // aapt resource value: 0x7f04000e
            public const int design_snackbar_in = 2130968590;
            
            // aapt resource value: 0x7f04000f
            public const int design_snackbar_out = 2130968591;
            
            // aapt resource value: 0x7f040010
            public const int enter_from_left = 2130968592;
            
            // aapt resource value: 0x7f040011
            public const int enter_from_right = 2130968593;
            
            // aapt resource value: 0x7f040012
            public const int exit_to_left = 2130968594;
            
            // aapt resource value: 0x7f040013
            public const int exit_to_right = 2130968595;
            
            // aapt resource value: 0x7f040014
            public const int listviewanimate = 2130968596;
            
            // aapt resource value: 0x7f040015
            public const int textmove = 2130968597;
            
            // aapt resource value: 0x7f040016
            public const int slide_in_left = 2130968598;
            
            // aapt resource value: 0x7f040017
            public const int slide_in_right = 2130968599;
            
            // aapt resource value: 0x7f040018
            public const int slide_out_left = 2130968600;
            
            // aapt resource value: 0x7f040019
            public const int slide_out_right = 2130968601;
            
            // aapt resource value: 0x7f04001a
            public const int test = 2130968602;
            
            static Animation() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Animation() {
            }
        }
        
        public partial class Animator {
            
            // aapt resource value: 0x7f050000
            public const int design_appbar_state_list_animator = 2131034112;
            
            static Animator() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Animator() {
            }
        }
        
        public partial class Attribute {
            
            // aapt resource value: 0x7f010000
            public const int centered = 2130771968;
            
            // aapt resource value: 0x7f010001
            public const int clipPadding = 2130771969;
            
            // aapt resource value: 0x7f010002
            public const int fadeDelay = 2130771970;
            
            // aapt resource value: 0x7f010003
            public const int fadeLength = 2130771971;
            
            // aapt resource value: 0x7f010004
            public const int fades = 2130771972;
            
            // aapt resource value: 0x7f010005
            public const int fillColor = 2130771973;
            
            // aapt resource value: 0x7f010006
            public const int footerColor = 2130771974;
            
            // aapt resource value: 0x7f010007
            public const int footerIndicatorHeight = 2130771975;
            
            // aapt resource value: 0x7f010008
            public const int footerIndicatorStyle = 2130771976;
            
            // aapt resource value: 0x7f010009
            public const int footerIndicatorUnderlinePadding = 2130771977;
            
            // aapt resource value: 0x7f01000a
            public const int footerLineHeight = 2130771978;
            
            // aapt resource value: 0x7f01000b
            public const int footerPadding = 2130771979;
            
            // aapt resource value: 0x7f01000c
            public const int gapWidth = 2130771980;
            
            // aapt resource value: 0x7f01000d
            public const int linePosition = 2130771981;
            
            // aapt resource value: 0x7f01000e
            public const int lineWidth = 2130771982;
            
            // aapt resource value: 0x7f01000f
            public const int pageColor = 2130771983;
            
            // aapt resource value: 0x7f010010
            public const int radius = 2130771984;
            
            // aapt resource value: 0x7f010011
            public const int selectedBold = 2130771985;
            
            // aapt resource value: 0x7f010012
            public const int selectedColor = 2130771986;
            
            // aapt resource value: 0x7f010013
            public const int snap = 2130771987;
            
            // aapt resource value: 0x7f010014
            public const int strokeColor = 2130771988;
            
            // aapt resource value: 0x7f010015
            public const int strokeWidth = 2130771989;
            
            // aapt resource value: 0x7f010016
            public const int titlePadding = 2130771990;
            
            // aapt resource value: 0x7f010017
            public const int topPadding = 2130771991;
            
            // aapt resource value: 0x7f010018
            public const int unselectedColor = 2130771992;
            
            // aapt resource value: 0x7f010019
            public const int vpiCirclePageIndicatorStyle = 2130771993;
            
            // aapt resource value: 0x7f01001a
            public const int vpiIconPageIndicatorStyle = 2130771994;
            
            // aapt resource value: 0x7f01001b
            public const int vpiLinePageIndicatorStyle = 2130771995;
            
            // aapt resource value: 0x7f01001c
            public const int vpiTabPageIndicatorStyle = 2130771996;
            
            // aapt resource value: 0x7f01001d
            public const int vpiTitlePageIndicatorStyle = 2130771997;
            
            // aapt resource value: 0x7f01001e
            public const int vpiUnderlinePageIndicatorStyle = 2130771998;
            
            static Attribute() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public partial class Boolean {
            
            // aapt resource value: 0x7f0c0000
            public const int default_circle_indicator_centered = 2131492864;
            
            // aapt resource value: 0x7f0c0001
            public const int default_circle_indicator_snap = 2131492865;
            
            // aapt resource value: 0x7f0c0002
            public const int default_line_indicator_centered = 2131492866;
            
            // aapt resource value: 0x7f0c0003
            public const int default_title_indicator_selected_bold = 2131492867;
            
            // aapt resource value: 0x7f0c0004
            public const int default_underline_indicator_fades = 2131492868;
            
            static Boolean() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Boolean() {
            }
        }
        
        public partial class Color {
            
            // aapt resource value: 0x7f0d0000
            public const int bg = 2131558400;
            
            // aapt resource value: 0x7f0d0001
            public const int bg_orange_dam = 2131558401;
            
            // aapt resource value: 0x7f0d0002
            public const int brand_info = 2131558402;
            
            // aapt resource value: 0x7f0d0003
            public const int cam = 2131558403;
            
            // aapt resource value: 0x7f0d0004
            public const int colorPrimaryDark = 2131558404;
            
            // aapt resource value: 0x7f0d0005
            public const int default_circle_indicator_fill_color = 2131558405;
            
            // aapt resource value: 0x7f0d0006
            public const int default_circle_indicator_page_color = 2131558406;
            
            // aapt resource value: 0x7f0d0007
            public const int default_circle_indicator_stroke_color = 2131558407;
            
            // aapt resource value: 0x7f0d0008
            public const int default_line_indicator_selected_color = 2131558408;
            
            // aapt resource value: 0x7f0d0009
            public const int default_line_indicator_unselected_color = 2131558409;
            
            // aapt resource value: 0x7f0d000a
            public const int default_title_indicator_footer_color = 2131558410;
            
            // aapt resource value: 0x7f0d000b
            public const int default_title_indicator_selected_color = 2131558411;
            
            // aapt resource value: 0x7f0d000c
            public const int default_title_indicator_text_color = 2131558412;
            
            // aapt resource value: 0x7f0d000d
            public const int default_underline_indicator_selected_color = 2131558413;
            
            // aapt resource value: 0x7f0d000e
            public const int history_status_cancel = 2131558414;
            
            // aapt resource value: 0x7f0d000f
            public const int history_status_working_not_yet = 2131558415;
            
            // aapt resource value: 0x7f0d0010
            public const int or_dan = 2131558416;
            
            // aapt resource value: 0x7f0d0011
            public const int vpi__background_holo_dark = 2131558417;
            
            // aapt resource value: 0x7f0d0012
            public const int vpi__background_holo_light = 2131558418;
            
            // aapt resource value: 0x7f0d0013
            public const int vpi__bright_foreground_disabled_holo_dark = 2131558419;
            
            // aapt resource value: 0x7f0d0014
            public const int vpi__bright_foreground_disabled_holo_light = 2131558420;
            
            // aapt resource value: 0x7f0d0015
            public const int vpi__bright_foreground_holo_dark = 2131558421;
            
            // aapt resource value: 0x7f0d0016
            public const int vpi__bright_foreground_holo_light = 2131558422;
            
            // aapt resource value: 0x7f0d0017
            public const int vpi__bright_foreground_inverse_holo_dark = 2131558423;
            
            // aapt resource value: 0x7f0d0018
            public const int vpi__bright_foreground_inverse_holo_light = 2131558424;
            
            // aapt resource value: 0x7f0d0019
            public const int vpi__dark_theme = 2131558425;
            
            // aapt resource value: 0x7f0d001a
            public const int vpi__light_theme = 2131558426;
            
            // aapt resource value: 0x7f0d001b
            public const int xam2 = 2131558427;
            
            static Color() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        public partial class Style {
            
            // aapt resource value: 0x7f0e0000
            public const int DatePickerTheme = 2131623936;
            
            // aapt resource value: 0x7f0e0001
            public const int TextAppearance_TabPageIndicator = 2131623937;
            
            // aapt resource value: 0x7f0e0002
            public const int Theme_PageIndicatorDefaults = 2131623938;
            
            // aapt resource value: 0x7f0e0003
            public const int Widget = 2131623939;
            
            // aapt resource value: 0x7f0e0004
            public const int Widget_IconPageIndicator = 2131623940;
            
            // aapt resource value: 0x7f0e0005
            public const int Widget_TabPageIndicator = 2131623941;
            
            static Style() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public partial class Mipmap {
            
            // aapt resource value: 0x7f070000
            public const int busy_man = 2131165184;
            
            // aapt resource value: 0x7f070001
            public const int ic_home = 2131165185;
            
            // aapt resource value: 0x7f070002
            public const int icon_Unheart = 2131165186;
            
            // aapt resource value: 0x7f070003
            public const int icon_heart = 2131165187;
            
            // aapt resource value: 0x7f070004
            public const int normal_man = 2131165188;
            
            static Mipmap() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Mipmap() {
            }
        }
        
        public partial class Styleable {
            
            public static int[] CirclePageIndicator = new int[] {
                    16842948,
                    16842964,
                    2130771968,
                    2130771973,
                    2130771983,
                    2130771984,
                    2130771987,
                    2130771988,
                    2130771989};
            
            // aapt resource value: 0
            public const int CirclePageIndicator_android_orientation = 0;
            
            // aapt resource value: 1
            public const int CirclePageIndicator_android_background = 1;
            
            // aapt resource value: 2
            public const int CirclePageIndicator_centered = 2;
            
            // aapt resource value: 3
            public const int CirclePageIndicator_fillColor = 3;
            
            // aapt resource value: 4
            public const int CirclePageIndicator_pageColor = 4;
            
            // aapt resource value: 5
            public const int CirclePageIndicator_radius = 5;
            
            // aapt resource value: 6
            public const int CirclePageIndicator_snap = 6;
            
            // aapt resource value: 7
            public const int CirclePageIndicator_strokeColor = 7;
            
            // aapt resource value: 8
            public const int CirclePageIndicator_strokeWidth = 8;
            
            public static int[] LinePageIndicator = new int[] {
                    16842964,
                    2130771968,
                    2130771980,
                    2130771982,
                    2130771986,
                    2130771989,
                    2130771992};
            
            // aapt resource value: 0
            public const int LinePageIndicator_android_background = 0;
            
            // aapt resource value: 1
            public const int LinePageIndicator_centered = 1;
            
            // aapt resource value: 2
            public const int LinePageIndicator_gapWidth = 2;
            
            // aapt resource value: 3
            public const int LinePageIndicator_lineWidth = 3;
            
            // aapt resource value: 4
            public const int LinePageIndicator_selectedColor = 4;
            
            // aapt resource value: 5
            public const int LinePageIndicator_strokeWidth = 5;
            
            // aapt resource value: 6
            public const int LinePageIndicator_unselectedColor = 6;
            
            public static int[] TitlePageIndicator = new int[] {
                    16842901,
                    16842904,
                    16842964,
                    2130771969,
                    2130771974,
                    2130771975,
                    2130771976,
                    2130771977,
                    2130771978,
                    2130771979,
                    2130771981,
                    2130771985,
                    2130771986,
                    2130771990,
                    2130771991};
            
            // aapt resource value: 0
            public const int TitlePageIndicator_android_textSize = 0;
            
            // aapt resource value: 1
            public const int TitlePageIndicator_android_textColor = 1;
            
            // aapt resource value: 2
            public const int TitlePageIndicator_android_background = 2;
            
            // aapt resource value: 3
            public const int TitlePageIndicator_clipPadding = 3;
            
            // aapt resource value: 4
            public const int TitlePageIndicator_footerColor = 4;
            
            // aapt resource value: 5
            public const int TitlePageIndicator_footerIndicatorHeight = 5;
            
            // aapt resource value: 6
            public const int TitlePageIndicator_footerIndicatorStyle = 6;
            
            // aapt resource value: 7
            public const int TitlePageIndicator_footerIndicatorUnderlinePadding = 7;
            
            // aapt resource value: 8
            public const int TitlePageIndicator_footerLineHeight = 8;
            
            // aapt resource value: 9
            public const int TitlePageIndicator_footerPadding = 9;
            
            // aapt resource value: 10
            public const int TitlePageIndicator_linePosition = 10;
            
            // aapt resource value: 11
            public const int TitlePageIndicator_selectedBold = 11;
            
            // aapt resource value: 12
            public const int TitlePageIndicator_selectedColor = 12;
            
            // aapt resource value: 13
            public const int TitlePageIndicator_titlePadding = 13;
            
            // aapt resource value: 14
            public const int TitlePageIndicator_topPadding = 14;
            
            public static int[] UnderlinePageIndicator = new int[] {
                    16842964,
                    2130771970,
                    2130771971,
                    2130771972,
                    2130771986};
            
            // aapt resource value: 0
            public const int UnderlinePageIndicator_android_background = 0;
            
            // aapt resource value: 1
            public const int UnderlinePageIndicator_fadeDelay = 1;
            
            // aapt resource value: 2
            public const int UnderlinePageIndicator_fadeLength = 2;
            
            // aapt resource value: 3
            public const int UnderlinePageIndicator_fades = 3;
            
            // aapt resource value: 4
            public const int UnderlinePageIndicator_selectedColor = 4;
            
            public static int[] ViewPagerIndicator = new int[] {
                    2130771993,
                    2130771994,
                    2130771995,
                    2130771996,
                    2130771997,
                    2130771998};
            
            // aapt resource value: 0
            public const int ViewPagerIndicator_vpiCirclePageIndicatorStyle = 0;
            
            // aapt resource value: 1
            public const int ViewPagerIndicator_vpiIconPageIndicatorStyle = 1;
            
            // aapt resource value: 2
            public const int ViewPagerIndicator_vpiLinePageIndicatorStyle = 2;
            
            // aapt resource value: 3
            public const int ViewPagerIndicator_vpiTabPageIndicatorStyle = 3;
            
            // aapt resource value: 4
            public const int ViewPagerIndicator_vpiTitlePageIndicatorStyle = 4;
            
            // aapt resource value: 5
            public const int ViewPagerIndicator_vpiUnderlinePageIndicatorStyle = 5;
            
            static Styleable() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
