/*
 * Sets a table's bounds and also stores them as SavedBounds on the preview table control. The
 * table passed in must be a PreviewTableControl, or the cast throws after the bounds have already
 * been set.
 */
using System.Drawing;
using Controls.com.torrimex;
using com.torrimex.controls;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewTable
{
    public class PreviewTablePlacementManager : TablePlacementManagerBase
    {
        public PreviewTablePlacementManager(int columnsCount) : base(columnsCount)
        {
        }

        public override void SetTableControlBounds(TableControl tableControl, Rectangle rectangle) {
            tableControl.Bounds = rectangle;
            ((PreviewTableControl) tableControl).SavedBounds = rectangle;
        }
    }

}
