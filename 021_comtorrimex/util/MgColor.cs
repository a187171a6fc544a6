namespace com.torrimex.util
{
    /// <summary>
    /// The system colours a colour table entry may stand for; each value is the colour's Windows
    /// system colour index.
    /// </summary>
    public enum MagicSystemColor
    {
        SCROLLBAR = 0,
        DESKTOP = 1,
        ACTIVE_CAPTION = 2,
        INACTIVE_CAPTION = 3,
        MENU = 4,
        WINDOW_BACK_GROUND = 5,
        WINDOW_FRAME = 6,
        MENU_TEXT = 7,
        WINDOW_TEXT = 8,
        ACTIVE_CAPTION_TEXT = 9,
        ACTIVE_BORDER = 10,
        INACTIVE_BORDER = 11,
        APP_WORKSPACE = 12,
        HIGHLIGHT = 13,
        HIGHLIGHT_TEXT = 14,
        BUTTON_FACE = 15,
        BUTTON_SHADOW = 16,
        GRAY_TEXT = 17,
        BUTTON_TEXT = 18,
        INACTIVE_CAPTION_TEXT = 19,
        BUTTON_HIGHLIGHT = 20,
        DARK_SHADOW_3D = 21,
        LIGHT_3D = 22,
        INFO_TEXT = 23,
        INFO_BACKGROUND = 24,
        HOT_TRACK = 26,
        GRADIENT_ACTIVE_CAPTION = 27,
        GRADIENT_INACTIVE_CAPTION = 28,
        MENU_HIGHLIGHT = 29,
        MENU_BAR = 30,
    }

    /// <summary>
    /// A colour as the colour table keeps it: alpha, red, green and blue, or a system colour, and
    /// whether it is transparent.
    /// </summary>
    public class MgColor
    {
        public MgColor(int alpha, int red, int green, int blue, MagicSystemColor systemColor, bool isTransparent, bool isSystemColor)
        {
            Alpha = alpha;
            Red = red;
            Green = green;
            Blue = blue;
            SystemColor = systemColor;
            IsTransparent = isTransparent;
            IsSystemColor = isSystemColor;
        }

        public int Alpha { get; private set; }
        public int Red { get; private set; }
        public int Green { get; private set; }
        public int Blue { get; private set; }
        public MagicSystemColor SystemColor { get; private set; }
        public bool IsTransparent { get; private set; }
        public bool IsSystemColor { get; private set; }
    }
}
