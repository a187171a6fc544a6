/*
 * Converts a FontItem into a Win32 LOGFONT for hosted controls, setting face name, charset,
 * orientation, height from point size, italic, strike-out and underline flags, and bold or normal
 * weight.
 */
using System;

using com.torrimex.win32;

using TorriMex.Studio.Environment;


namespace TorriMex.Studio.Utils
{
    class FontUtils
    {
        // Take a FontItem Element and convert it into a LOGFONT for .NET UserControls    
        public static NativeWindowCommon.LOGFONT CreateLogFontFromFontItem(FontItem fontItem)
        {
            NativeWindowCommon.LOGFONT lf = new NativeWindowCommon.LOGFONT();
            lf.lfFaceName = fontItem.Font;

            try
            {
                // A charset that does not fit a byte, or cannot be converted, falls back to 0.
                lf.lfCharSet = Convert.ToByte(fontItem.CharSet);
            }
            catch (Exception)
            {
                lf.lfCharSet = Convert.ToByte(0);
            }
            
            lf.lfEscapement = lf.lfOrientation = fontItem.Orientation;

            long xRes, yRes;
            GuiDC.Resolution(out xRes, out yRes);
            // Converts points to device pixels at the vertical resolution: height = -MulDiv(size,
            // dpi, 72). The negative sign asks GDI to match character height rather than cell
            // height. 12 pt at 96 dpi gives -16.
            lf.lfHeight = -(NativeWindowCommon.MulDiv(fontItem.Size, (int)yRes, 72));

            lf.lfItalic = Convert.ToByte(fontItem.Italic);

            lf.lfWeight = fontItem.Bold
                ? Convert.ToInt32(NativeWindowCommon.FontWeight.FW_BOLD)
                : Convert.ToInt32(NativeWindowCommon.FontWeight.FW_NORMAL);
            
            lf.lfStrikeOut = Convert.ToByte(fontItem.Strike);
            lf.lfUnderline = Convert.ToByte(fontItem.Underline);

            return lf;
        }
    }
}
