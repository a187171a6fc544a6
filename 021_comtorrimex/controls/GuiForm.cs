using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls.designers;

namespace com.torrimex.controls
{
   /// <summary>
   /// Form of the runtime and of the form designer; paints a dotted grid of GridSize steps over
   /// its background while ShowGrid is on.
   /// </summary>
   [Designer(typeof(MgContainerDesigner))]
   public class GuiForm : Form, ICanParent, IMgContainer
   {
      bool showGrid;
      Size gridSize = new Size(8, 8);

      public GuiForm()
      {
         SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
      }

      public virtual bool ShowGrid
      {
         get { return showGrid; }
         set { showGrid = value; Invalidate(); }
      }

      [DefaultValue(typeof(Size), "8, 8")]
      public Size GridSize
      {
         get { return gridSize; }
         set { gridSize = value; Invalidate(); }
      }

      protected override void OnPaintBackground(PaintEventArgs e)
      {
         base.OnPaintBackground(e);
         if (ShowGrid && GridSize.Width > 1 && GridSize.Height > 1)
         {
            Rectangle area = DisplayRectangle;
            ControlPaint.DrawGrid(e.Graphics, new Rectangle(area.X, area.Y, System.Math.Max(area.Width, ClientSize.Width), System.Math.Max(area.Height, ClientSize.Height)),
                                  GridSize, BackColor);
         }
      }

      #region ICanParent, IMgContainer

      public event CanParentDelegate CanParentEvent;

      public event ComponentDroppedDelegate ComponentDropped;

      /// <summary>a child is accepted when no CanParentEvent handler refuses it</summary>
      public virtual bool CanParent(CanParentArgs allowDragDropArgs)
      {
         return ContainerEvents.CanParent(this, CanParentEvent, allowDragDropArgs);
      }

      public void OnComponentDropped(ComponentDroppedArgs e)
      {
         if (ComponentDropped != null)
            ComponentDropped(this, e);
      }

      #endregion
   }
}
