/*
 * Builds the filter strings for the studio's file dialogs by joining localized resource strings in
 * a fixed order: a leading summary entry, then one entry per format, then the all-files entry
 * last.
 */
using TorriMex.Studio.DataElement;

using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Utils
{
    public static class FileDialogFilter
    {
        public static string AllImageSuppoted()
        {
            // Twenty placeholders match the twenty arguments one to one, and the strings are
            // joined with nothing in between, so each resource must bring its own separators;
            // adding a format means adding both a placeholder and an argument.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}{13}{14}{15}{16}{17}{18}{19}",
                                Resources.GuiFileAllSupported_s,
                                Resources.GUI_FILE_ICO_s,
                                Resources.GUI_FILE_BMP_s, 
                                Resources.GUI_FILE_PCX_s,
                                Resources.GUI_FILE_TIF_s,
                                Resources.GUI_FILE_TRG_s,
                                Resources.GUI_FILE_WMF_s,
                                Resources.GUI_FILE_CMP_s,
                                Resources.GUI_FILE_JPG_s,
                                Resources.GUI_FILE_EPS_s,
                                Resources.GUI_FILE_MAC_s,
                                Resources.GUI_FILE_WPG_s,
                                Resources.GUI_FILE_RAS_s,
                                Resources.GUI_FILE_PCT_s,
                                Resources.GUI_FILE_CAL_s,
                                Resources.GUI_FILE_IMG_s,
                                Resources.GUI_FILE_MSP_s,
                                Resources.GUI_FILE_GIF_s,
                                Resources.GUI_FILE_PNG_s,
                                Resources.GuiFileAll_s
                                );
        }

        public static string FilterAll()
        {
            // The resource text is itself used as the format string, so any braces in it would be
            // read as placeholders.
            return string.Format(Resources.GuiFileAll_s);
        }

        public static string ForRichClient()
        {
            // Seven placeholders for the seven arguments, in the order the entries appear in the
            // dialog.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}",
                                Resources.GuiFileRichClientImages_s,
                                Resources.GUI_FILE_ICO_s,
                                Resources.GuiFileBMP_s,
                                Resources.GuiFileGIF_s,
                                Resources.GuiFileJPG_s,
                                Resources.GuiFilePNG_s,
                                Resources.GuiFileAll_s
                                );
        }

        public static string ForHtmlType()
        {
            // Gives the HTML entry followed by the all-files entry.
            return string.Format("{0}{1}", Resources.GuiFileHtml_s, Resources.GuiFileAll_s);
        }
    }
}
