using System.Windows.Forms;
using System.Drawing;
using com.torrimex.util;
using TorriMex.Studio.FormDesignerControls;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm;

namespace TorriMex.Studio.Program.MobilePreview.Utils
{
    /// <summary>
    /// Provides utility methods for handling coordinates and dimensions in the 'Mobile design preview'.
    /// </summary>
    internal class CoordinateUtils
    {
        /// <summary>
        /// Converts a point to a form-based coordinate relative to the given parent container.
        /// </summary>
        /// <param name="point">The original point.</param>
        /// <param name="parentContainer">The parent container.</param>
        /// <returns>The converted point in form-based coordinates.</returns>
        internal static Point ConvertToFormBasedCoordinate(Point point, PreviewContainerControlBase parentContainer)
        {
            // This maps the point from the parent's client space to the preview renderer's client
            // space through screen coordinates.
            Point convertedPoint = MobilePreviewRenderer.MobilePreviewRendererControl.PointToClient(parentContainer.PointToScreen(point));
            int borderWidth = 0;
            // Only real containers carry a logical border. The point is shifted inward by the
            // border on both axes, so a border of 2 moves (10,10) to (12,12).
            if (parentContainer is PreviewContainerControl)
            {
                borderWidth = (int)((PreviewContainerControl)parentContainer).PreviewLogicalControl.BorderWidth;
            }

            return new System.Drawing.Point(convertedPoint.X + borderWidth, convertedPoint.Y + borderWidth);
        }

        /// <summary>
        /// Calculates the design bounds of a control based on its properties and parent form data.
        /// </summary>
        /// <param name="formData">The data of the parent form.</param>
        /// <param name="controlData">The data of the control.</param>
        /// <returns>The design bounds (rectangle) of the control.</returns>
        internal static Rectangle GetDesignBounds(FormData formData, ControlData controlData)
        {
            MagicPropList propList = controlData.PropList;
            // Right and bottom are converted from the far edges rather than from Width and Height,
            // so rounding is the same as for the left and top edges.
            long left = TransformUomToPix(controlData, formData, PropType.Left, propList.Left);
            long top = TransformUomToPix(controlData, formData, PropType.Top, propList.Top);
            long right = TransformUomToPix(controlData, formData, PropType.Left, propList.Left + propList.Width);
            long bottom = TransformUomToPix(controlData, formData, PropType.Top, propList.Top + propList.Height);

            // The size is the difference of the two converted edges. For example, left 10 and
            // right 110 give a width of 100 pixels.
            return new Rectangle((int)left, (int)top, (int)(right - left), (int)(bottom - top));
        }

        /// <summary>
        /// Converts unit of measurement (UOM) to pixel.
        /// </summary>
        /// <param name="controlData">The control data.</param>
        /// <param name="formData">The parent form data.</param>
        /// <param name="propType">The property type of the UOM.</param>
        /// <param name="uomValue">The UOM value.</param>
        /// <returns>The pixel value.</returns>
        internal static long TransformUomToPix(ControlData controlData, FormData formData, PropType propType, long uomValue)
        {
            int pixel = FormDesignerUtils.TransformUomToPix(controlData, formData, propType, uomValue, true);
            // Only position properties get the container-specific corrections below. Width and
            // height are returned as converted.
            if (propType == PropType.Top || propType == PropType.Left)
            {
                if (controlData.ContainerParent != null)
                {
                    var parent = controlData.ContainerParent;
                    if (parent.IsTable && parent.PropList.Border)
                    {
                        // In the mobile designer table has visual border but the value of the 
                        // table's properties does not contain it.
                        // Border in table isn't by UOM so we suppose that this is a pixel.
                        pixel -= 2;
                    }
                    else if (parent.IsTab && propType == PropType.Top && PreviewForm.Platform == OSType.ANDROID)
                    {
                        // Margin between tab and form on top.
                        pixel -= 20;
                    }
                }
            }

            // The int result widens to long, and it can be negative after the subtractions above.
            return pixel;
        }
    }
}
