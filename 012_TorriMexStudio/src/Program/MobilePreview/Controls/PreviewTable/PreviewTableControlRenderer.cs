/*
 * Table renderer that draws divider lines in the border color taken from the table's property
 * list, creating a new pen on every call.
 */
using System.Drawing;
using com.torrimex.controls;
using Controls.com.torrimex.controls.Renderer;
using TorriMex.Studio.Program.MobilePreview.Utils;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable
{

    class PreviewTableControlRenderer:WindowsTableStyleRenderer
    {
        public PreviewTableControlRenderer(PreviewTableControl tableControl):base(tableControl) { }
        protected override Pen GetLineDividerPen()
        {
            return new Pen(ColorUtils.GetBorderColor(((PreviewTableControl)tableControl).PropList));
        }
    }

}
