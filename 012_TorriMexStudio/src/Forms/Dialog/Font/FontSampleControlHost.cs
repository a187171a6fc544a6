/*
 * A WinForms control that paints a sample string in the selected font by calling GDI directly. It
 * builds a font from the item's LOGFONT and computes the start point from the font's orientation.
 */
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.win32;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Forms.Dialog.Font
{
    public class FontSampleControlHost : UserControl
    {
        Environment.FontItem selectedFont;
        public FontSampleControlHost()
        {
            selectedFont = new Environment.FontItem();
            SetStyle(ControlStyles.UserPaint, true);
        }
        public void SetSelectedFont(Environment.FontItem selectedFontItem)
        {
            // This does not invalidate the control; the new font appears on the next paint.
            selectedFont = selectedFontItem;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics gr = e.Graphics;
            {
                System.IntPtr hdc = gr.GetHdc();
                // Mode 1 is GDI's transparent background mode, so the text is drawn without
                // filling the area behind it.
                NativeWindowCommon.SetBkMode(hdc, 1);
                NativeWindowCommon.SetTextColor(hdc, System.Drawing.ColorTranslator.ToWin32(System.Drawing.Color.Black));
                NativeWindowCommon.RECT rect = new NativeWindowCommon.RECT();
                // Clipping uses only the area being repainted, while the start point below is
                // computed from the whole client rectangle.
                rect.left = e.ClipRectangle.Left;
                rect.right = e.ClipRectangle.Right;
                rect.top = e.ClipRectangle.Top;
                rect.bottom = e.ClipRectangle.Bottom;
                System.IntPtr hNewFont = NativeWindowCommon.CreateFontIndirect(FontUtils.CreateLogFontFromFontItem(selectedFont));
                System.IntPtr hPreviousFont = NativeWindowCommon.SelectObject(hdc, hNewFont);
                System.Drawing.Point p = com.torrimex.controls.ControlRenderer.CalculateStartCoordinates(hdc, this.ClientRectangle, selectedFont.Orientation, Properties.Resources.FontSampleText_s, ContentAlignment.TopLeft);
                uint style = NativeWindowCommon.ETO_CLIPPED;
                NativeWindowCommon.ExtTextOut(hdc, p.X, p.Y, style, ref rect, Properties.Resources.FontSampleText_s, (uint)Properties.Resources.FontSampleText_s.Length, null);
                // The old font goes back into the device context before the new one is deleted,
                // since a GDI object should not be deleted while it is selected.
                NativeWindowCommon.SelectObject(hdc, hPreviousFont);
                NativeWindowCommon.DeleteObject(hNewFont);
                gr.ReleaseHdc(hdc);
            }
        }
    } 
}
