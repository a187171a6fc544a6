using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.torrimex.controls
{
   /// <summary>
   /// Form of the runtime and of the form designer; paints a dotted grid of GridSize steps over
   /// its background while ShowGrid is on.
   /// </summary>
   public class GuiForm : Form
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
   }
}
