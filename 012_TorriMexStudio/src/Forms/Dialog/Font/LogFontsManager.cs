/*
 * Builds a list of the system's font faces once per process, for the font dialog. The first read
 * of AllLogicalFonts asks GDI to enumerate font families through the AddFontToList callback. That
 * callback wraps each reported LOGFONT and marks it non-TrueType when System.Drawing cannot build
 * a FontFamily from its name. The list is then cut to one entry per face name and sorted.
 * LogFontWrapper compares and hashes by face name only, and prints non-TrueType faces with a
 * trailing asterisk.
 */
using com.torrimex.win32;
using log4net;
using TorriMex.Studio.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TorriMex.Studio.Forms.Dialog.Font
{
    public class LogFontWrapper
    {
        NativeWindowCommon.LOGFONT logFont;
        public bool IsTrueType { get; set; } = true;
        public int LogFontWeight
        {
            get
            {
                return logFont.lfWeight;
            }
        }
        public int LogFontItalic
        {
            get
            {
                return logFont.lfItalic;
            }
        }
        public string LogFontFaceName
        {
            get
            {
                return logFont.lfFaceName;
            }
            set { logFont.lfFaceName = value; }
        }
        public LogFontWrapper(com.torrimex.win32.NativeWindowCommon.LOGFONT logFont)
        {
            this.logFont = logFont;
        }

        public override string ToString()
        {
            if (!IsTrueType)
                return logFont.lfFaceName + "*";
            return logFont.lfFaceName;
        }
        /// <summary>
        /// Two wrappers are equal when their face names match, whatever their weight, italic
        /// setting or TrueType flag.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((obj is LogFontWrapper) &&
                (((obj as LogFontWrapper).logFont.lfFaceName == logFont.lfFaceName)));
        }

        public override int GetHashCode()
        {
            return logFont.lfFaceName.GetHashCode();
        }
    }
    public class LogFontsManager
    {
        static List<LogFontWrapper> logicalFonts;
        static bool isInitialized = false;
        public static List<LogFontWrapper> AllLogicalFonts
        {
            get
            {
                if (!isInitialized)
                {
                    InitializeFontsList();
                    // This is set after the first attempt whatever its outcome, so enumeration
                    // runs at most once.
                    isInitialized = true;
                }
                return logicalFonts;
            }
        }

        private static List<LogFontWrapper> InitializeFontsList()
        {
            if (!isInitialized)
            {
                // The list is created before enumeration starts because the callback adds straight
                // into this static list.
                logicalFonts = new List<LogFontWrapper>();
                NativeWindowCommon.LOGFONT lf = CreateLogFont();

                IntPtr hLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
                Marshal.StructureToPtr(lf, hLogFont, true);
                try
                {
                    using (PictureBox picBox = new PictureBox())
                    {
                        using (System.Drawing.Graphics graphics = picBox.CreateGraphics())
                        {
                            IntPtr hDC = graphics.GetHdc();
                            // Returns after GDI has passed each matching font to AddFontToList.
                            // The same face can be reported more than once, which is why the list
                            // is deduplicated next.
                            NativeWindowCommon.EnumFontFamiliesEx(hDC, hLogFont, AddFontToList, (IntPtr)0, 0);
                            SortAndRemoveDuplicates(ref logicalFonts);
                            graphics.ReleaseHdc(hDC);
                        }
                    }
                    Marshal.FreeHGlobal(hLogFont);
                }
                catch (Exception)
                {
                }
            }
            return logicalFonts;
        }

        private static void SortAndRemoveDuplicates(ref List<LogFontWrapper> list)
        {
            // Keeps the first wrapper seen for each face name, then sorts by name; for example,
            // Arial, Tahoma, Arial becomes Arial, Tahoma.
            list = list.GroupBy(lf => lf.LogFontFaceName)
            .Select(sel => sel.First())
            .ToList();
            list = list.OrderBy(lf => lf.LogFontFaceName).ToList();
        }
        public static NativeWindowCommon.LOGFONT CreateLogFont()
        {
            // Character set 1 is GDI's DEFAULT_CHARSET, so enumeration is not limited to one
            // character set.
            return new NativeWindowCommon.LOGFONT { lfCharSet = (byte)1, lfPitchAndFamily = (byte)0, lfFaceName = "" };
        }
        public static int AddFontToList(ref com.torrimex.win32.NativeWindowCommon.ENUMLOGFONTEX lpelfe, ref NativeWindowCommon.NEWTEXTMETRICEX lpntme, int FontType, int lParam)
        {
            LogFontWrapper logFont = new LogFontWrapper(lpelfe.elfLogFont);
            try
            {
                // GDI+ builds a FontFamily mainly for TrueType and OpenType faces, so a throw here
                // marks the wrapper as not TrueType.
                new System.Drawing.FontFamily(logFont.LogFontFaceName);
            }
            catch
            {
                logFont.IsTrueType = false;
            }
            logicalFonts.Add(logFont);
            return 1; //1 – Continues enumeration.
        }
    }

}
