/*
 * Previews a line control. Initialize takes the control's design bounds and picks the two
 * endpoints. The first point is always on the top edge; it is on the right edge when IsNESWLine is
 * true and on the left edge otherwise. SetChildFormBasedLocation later converts both endpoints to
 * form coordinates through the parent container and stores them in the LineHelper. PaintForeground
 * then draws the line from the LineHelper with its width and style. Initialize must run before
 * SetChildFormBasedLocation, or the endpoints are still zero.
 */
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Program.MobilePreview.Utils;
using System.Windows.Forms;

using global::Controls.com.torrimex;
using System.Drawing;
using com.torrimex.util;
using com.torrimex.controls;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.MobilePreview.Controls.LogicalControls
{
    /// <exclude />
    public class PreviewLine : PreviewLogicalControl, ILine
    {
        private int X1 { get; set; }
        private int Y1 { get; set; }
        private int X2 { get; set; }
        private int Y2 { get; set; }
        private LineHelper lineHelper;

        public PreviewLine(ControlData controlData) : base(controlData)
        {
        }

        /// <summary>
        /// The helper is built on first access using the RightToLeft value current at that moment,
        /// and the same instance is reused afterwards.
        /// </summary>
        public LineHelper LineHelper
        {
            get {
                if (lineHelper == null)
                {
                    lineHelper = new LineHelper(Coordinator, RightToLeft);
                }

                return lineHelper;
            }
        }

        internal override void PaintForeground(Graphics graphics, Rectangle rect, Color fgColor)
        {            
            ControlRenderer.PaintLineForeGround(graphics, fgColor, Style, LineHelper.LineWidth, LineHelper.LineStyle, 
                                                new Point(LineHelper.X1, LineHelper.Y1), new Point(LineHelper.X2, LineHelper.Y2), 1f);
        }

        /// <summary>
        /// Left empty so that a line draws no box behind itself.
        /// </summary>
        internal override void PaintBackground(Graphics graphics, Rectangle rect, Color bgColor, Color fgColor, bool keepColor)
        {
        }        

        public override void Initialize(Control designerControl, ICoordinator coordinator)
        {            
            base.Initialize(designerControl, coordinator);

            Rectangle designPosition = CoordinateUtils.GetDesignBounds(controlData.ParentForm, controlData);

            if (controlData.PropList.IsNESWLine())
            {
                // Worked example: bounds (10,20,100,50) with IsNESWLine give endpoints (110,20)
                // and (10,70); without it they are (10,20) and (110,70).
                X2 = designPosition.X;
                X1 = designPosition.Right;
            }
            else
            {
                X1 = designPosition.X;
                X2 = designPosition.Right;
            }
            Y1 = designPosition.Top;
            Y2 = designPosition.Bottom;

            // Style and width are copied into the helper here, so PaintForeground reads them from
            // the helper rather than from the property list.
            LineHelper.LineStyle = controlData.PropList.LineStyle;
            LineHelper.LineWidth = (int)controlData.PropList.LineWidth;            
        }

        public override void SetChildFormBasedLocation(PreviewContainerControlBase parentContainer)
        {
            // Both endpoints go through the same conversion, so the line keeps its shape relative
            // to its container.
            Point point = CoordinateUtils.ConvertToFormBasedCoordinate(new Point(X1, Y1), parentContainer);
            LineHelper.X1 = point.X;
            LineHelper.Y1 = point.Y;
            point = CoordinateUtils.ConvertToFormBasedCoordinate(new Point(X2, Y2), parentContainer);
            LineHelper.X2 = point.X;
            LineHelper.Y2 = point.Y;
        }
    }
}
