/*
 * Measures font metrics and screen resolution by passing a hidden Form, created lazily once per
 * thread, to utility methods of the controls library.
 */
using System.Windows.Forms;
using com.torrimex.util;
using com.torrimex.controls.utils;
using System.Drawing;

namespace TorriMex.Studio.Environment
{
    /// <summary>
    /// call various functions of GuiDC class in GUI project functions are used from vxr/Mg/source/common/mtables.cpp, definition of functions are in vxr/mg/source, vxr/mg/include/MGstrgui.c
    /// </summary>
    internal static class GuiDC
    {
        /// <summary>
        /// ThreadStatic keeps one Form per thread. The field is filled in the getter rather than by
        /// an initializer, because an initializer would run only for the first thread.
        /// </summary>
        [System.ThreadStatic]
        private static Form dummyForm;
        public static Form DummyForm
        {
            get
            {
                if (dummyForm == null)
                {
                    dummyForm = new Form();
                }
                return dummyForm;
            }
        }
        #region FontGetMetrics

        public static void FontGetMetrics(long idxFont, out long dx, out long dy)
        {
            // idxFont is 1-based: an index of 1 reads element 0 of ApplicationFontItemCollection.
            MgFont mgFont = StudioEnvironment.ApplicationFontItemCollection[(int)idxFont - 1].ToMgFont();
            PointF size = com.torrimex.controls.utils.Utils.GetFontMetricsByMgFont(DummyForm, mgFont);
            // Casting the float sizes to long truncates them, so a width of 7.9 comes out as 7.
            dx = (long)size.X;
            dy = (long)size.Y;
        }
        #endregion FontGetMetrics

        #region Resolution
        public static void Resolution(out long xRes, out long yRes)
        {
            //update the values
            Point dpi = com.torrimex.controls.utils.Utils.GetResolution(DummyForm);
            xRes = dpi.X;
            yRes = dpi.Y;
        }
        #endregion Resolution
    }
}
