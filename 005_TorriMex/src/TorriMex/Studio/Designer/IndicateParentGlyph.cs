/*
 * Draws the outline for IndicateParent. It finds the parent control in the form by matching each
 * child's ISN to the selected component's ParentIsn, and computes that control's rectangle in
 * adorner-window coordinates. It then grows the rectangle by 3 px on each side and strokes it with
 * a translucent pen. For a table child that is not itself a column, only the column holding the
 * child is outlined.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using com.torrimex.controls;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Designer
{
    internal class IndicateParentGlyph : FormDesignerGlyph
    {
        IDesignerComponent selectedComponent;
        /// <summary>
        /// Shared by all instances: highlight colour at alpha 75 of 255, 3 px wide.
        /// </summary>
        static Pen pen = new Pen(new SolidBrush(Color.FromArgb(75, SystemColors.Highlight)), 3);

        public IndicateParentGlyph(BehaviorService behaviourService, Behavior behaviour, Form form,IDesignerComponent selectedComponent) : base(behaviourService, behaviour, form)
        {
            this.selectedComponent = selectedComponent;
        }

        public override void Paint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            Rectangle rectangle;
            // Requires the glyph's form to be an IDesignerComponent whose peer is a
            // DesignerFormPeer.
            Control control =(Control)((DesignerFormPeer)((IDesignerComponent)Form).DesignerComponentPeer).FindChildControl(
                childControlData => childControlData.Isn == selectedComponent.DesignerComponentPeer.ControlData.ParentIsn);
            
            // When the parent is a table panel and the selection is not a column, the column index
            // is derived from the child's layer.
            if (control is DesignerTableControlPanel && !(selectedComponent is DesignerTableColumn))
            {
                DesignerTableControlPanel designerTableControlPanel = control as DesignerTableControlPanel;
                int layer = selectedComponent.DesignerComponentPeer.ControlData.PropList.Layer;
                int columnIndex = designerTableControlPanel.DesignerTablePanelPeer.ColumnLayerToIndex(layer);
                rectangle = designerTableControlPanel.TableControl.GetColumnRectangle(columnIndex, true);
                // Adding the panel's Left and Top puts the rectangle into the panel parent's
                // client coordinates, which the mapping below expects.
                rectangle.X += designerTableControlPanel.Left;
                rectangle.Y += designerTableControlPanel.Top;
                if (designerTableControlPanel.TableControl.RightToLeftLayout && designerTableControlPanel.TableControl.VerticalScrollBar)
                {
                    // In right-to-left layout with a vertical scroll bar, the rectangle moves
                    // right by the system scroll bar width.
                    rectangle.X += SystemInformation.VerticalScrollBarWidth;
                }
                rectangle.Location = BehaviourService.MapAdornerWindowPoint(designerTableControlPanel.Parent.Handle, rectangle.Location);
            }
            else
            {
                rectangle = control.Bounds;
                rectangle.Location = BehaviourService.MapAdornerWindowPoint(control.Parent.Handle, rectangle.Location);
            }

            // Grows by 3 px per side: a 100x20 rectangle at (10,10) becomes 106x26 at (7,7).
            rectangle.Inflate(3, 3);
            g.DrawRectangle(pen, rectangle);
        }
    }
}
