/*
 * Draws a dashed black frame around the indicator control for one table column, on a transparent
 * background. The constructor stores the column and attaches the painting to the inherited
 * indicator.
 */
using System.Windows.Forms;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using System.Windows.Forms.Design.Behavior;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Bridge;
using System.Drawing;

namespace TorriMex.Studio.Designer
{
    internal class ColumnSelectionDesignerIndicator : DesignerIndicator
    {
        internal DesignerTableColumn TableColumn { get; set; }

        public ColumnSelectionDesignerIndicator(DesignerTableColumn column)
        {
            TableColumn = column;
            indicator.Paint += new PaintEventHandler(indicator_Paint);

            BackColor = Color.Transparent;
        }

        void indicator_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Color.Black) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
            {
                Rectangle r = indicator.ClientRectangle;
                // Shrinks the rectangle by one pixel each way because DrawRectangle puts the right
                // and bottom edges at X+Width and Y+Height, which would fall just outside the
                // client area and not show.
                r.Width -= 1;
                r.Height -= 1;
                e.Graphics.DrawRectangle(pen, r);
            }
        }
    }
}
