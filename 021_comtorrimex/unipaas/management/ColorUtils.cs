using System;
using System.Windows.Media;
using com.torrimex.util;

namespace com.torrimex.unipaas.management
{
    /// <summary>
    /// Reads the colours of the colour table. A user defined colour is an int 0xAABBGGRR whose
    /// alpha byte is stored inverted (0 is opaque); a system colour is a Windows system colour
    /// index (its sign is ignored).
    /// </summary>
    public static class ColorUtils
    {
        /// <summary>What a colour table entry's two colours are.</summary>
        [Flags]
        public enum ColorAttributes
        {
            None = 0,
            ForegroundSystem = 1,
            BackgroundSystem = 2,
            BackgroundTransparent = 4,
        }

        /// <summary>The colour of a user defined colour value.</summary>
        public static Color GetUserDefinedColor(int value)
        {
            return Color.FromArgb((byte)((value >> 24) ^ 0xFF), (byte)value, (byte)(value >> 8), (byte)(value >> 16));
        }

        /// <summary>The colour as "#AARRGGBB".</summary>
        public static String GetUserDefinedColorARGB(int value)
        {
            Color color = GetUserDefinedColor(value);
            return String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", color.A, color.R, color.G, color.B);
        }

        /// <summary>The current colour of a system colour value.</summary>
        public static Color GetSystemColor(int value)
        {
            System.Drawing.Color color = ToKnownColor(value);
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>The name of a system colour value ("Window", "ButtonFace" ...).</summary>
        public static String GetSystemColorString(int value)
        {
            MagicSystemColor systemColor = (MagicSystemColor)Math.Abs(value);
            return ToKnownColor(value).IsKnownColor ? ToKnownColor(value).Name : systemColor.ToString();
        }

        /// <summary>The system colour of a value as WinForms takes it (ControlUtils.MgColor2Color).</summary>
        internal static System.Drawing.Color ToKnownColor(int value)
        {
            switch ((MagicSystemColor)Math.Abs(value))
            {
                case MagicSystemColor.SCROLLBAR: return System.Drawing.SystemColors.ScrollBar;
                case MagicSystemColor.DESKTOP: return System.Drawing.SystemColors.Desktop;
                case MagicSystemColor.ACTIVE_CAPTION: return System.Drawing.SystemColors.ActiveCaption;
                case MagicSystemColor.INACTIVE_CAPTION: return System.Drawing.SystemColors.InactiveCaption;
                case MagicSystemColor.MENU: return System.Drawing.SystemColors.Menu;
                case MagicSystemColor.WINDOW_FRAME: return System.Drawing.SystemColors.WindowFrame;
                case MagicSystemColor.MENU_TEXT: return System.Drawing.SystemColors.MenuText;
                case MagicSystemColor.WINDOW_TEXT: return System.Drawing.SystemColors.WindowText;
                case MagicSystemColor.ACTIVE_CAPTION_TEXT: return System.Drawing.SystemColors.ActiveCaptionText;
                case MagicSystemColor.ACTIVE_BORDER: return System.Drawing.SystemColors.ActiveBorder;
                case MagicSystemColor.INACTIVE_BORDER: return System.Drawing.SystemColors.InactiveBorder;
                case MagicSystemColor.APP_WORKSPACE: return System.Drawing.SystemColors.AppWorkspace;
                case MagicSystemColor.HIGHLIGHT: return System.Drawing.SystemColors.Highlight;
                case MagicSystemColor.HIGHLIGHT_TEXT: return System.Drawing.SystemColors.HighlightText;
                case MagicSystemColor.BUTTON_FACE: return System.Drawing.SystemColors.Control;
                case MagicSystemColor.BUTTON_SHADOW: return System.Drawing.SystemColors.ControlDark;
                case MagicSystemColor.GRAY_TEXT: return System.Drawing.SystemColors.GrayText;
                case MagicSystemColor.BUTTON_TEXT: return System.Drawing.SystemColors.ControlText;
                case MagicSystemColor.INACTIVE_CAPTION_TEXT: return System.Drawing.SystemColors.InactiveCaptionText;
                case MagicSystemColor.BUTTON_HIGHLIGHT: return System.Drawing.SystemColors.ControlLightLight;
                case MagicSystemColor.DARK_SHADOW_3D: return System.Drawing.SystemColors.ControlDarkDark;
                case MagicSystemColor.LIGHT_3D: return System.Drawing.SystemColors.ControlLight;
                case MagicSystemColor.INFO_BACKGROUND: return System.Drawing.SystemColors.Info;
                case MagicSystemColor.INFO_TEXT: return System.Drawing.SystemColors.InfoText;
                case MagicSystemColor.HOT_TRACK: return System.Drawing.SystemColors.HotTrack;
                case MagicSystemColor.GRADIENT_ACTIVE_CAPTION: return System.Drawing.SystemColors.GradientActiveCaption;
                case MagicSystemColor.GRADIENT_INACTIVE_CAPTION: return System.Drawing.SystemColors.GradientInactiveCaption;
                case MagicSystemColor.MENU_HIGHLIGHT: return System.Drawing.SystemColors.MenuHighlight;
                case MagicSystemColor.MENU_BAR: return System.Drawing.SystemColors.MenuBar;
                default: return System.Drawing.SystemColors.Window;
            }
        }
    }
}
