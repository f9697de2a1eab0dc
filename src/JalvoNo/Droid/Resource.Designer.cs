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
    }
}
#pragma warning restore 1591
