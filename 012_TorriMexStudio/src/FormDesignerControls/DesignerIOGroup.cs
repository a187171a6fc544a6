using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Studio.FormDesignerControls.ControlDesigners;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.FormDesignerControls
{
    /// <summary>
    /// A shape with its own designer. It draws as a single-line rounded rectangle with its caption
    /// at the top left, like a group box title.
    /// </summary>
    [System.ComponentModel.Designer(typeof(StudioIOGroupDesigner))]
    [ToolboxBitmap(typeof(GroupBox))]
    public class DesignerIOGroup : DesignerShape
    {
        /// <summary>
        /// DesignerIOGroup constructor
        /// </summary>
        public DesignerIOGroup()
        { 
            // Set after the base constructor, so these values replace whatever DesignerShape
            // defaults to.
            Multiline = false;
            Shapes = ShapeTypes.ST_ROUNDED_RECTANGLE;
            TextAlign = ContentAlignment.TopLeft;
        }

        /// <summary>
        /// Draws the text on the IO group.
        /// </summary>
        /// <param name="graphics">Reference to the Graphics object.</param>
        /// <param name="rect">Reference to the bounding rectangle.</param>
        protected override void DrawForeground(Graphics graphics, Rectangle rect)
        {
            // Replaces the shape's foreground drawing entirely. RightToLeft is turned into a bool
            // for the renderer.
            ControlRenderer.PrintText(graphics, rect, ForeColor, FontDescription, Text, Multiline, TextAlign, Enabled, true, true, false, RightToLeft == RightToLeft.Yes, FontOrientation, false);
        }

    }
}
