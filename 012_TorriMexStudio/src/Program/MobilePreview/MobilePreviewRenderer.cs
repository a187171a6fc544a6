/*
 * Draws a form as it would appear on a device into a given Graphics. Render builds a temporary
 * PreviewForm at the device size, creates its controls from the form data and designer components,
 * runs placement and paints. If a PreviewControlException occurs, the device area is filled with
 * AliceBlue and the exception message is drawn centred in red Arial 10.
 */
using com.torrimex.controls;
using Controls.com.torrimex.support;
using TorriMex.Studio.Program.Forms;
using TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm;
using System.ComponentModel;
using System.Drawing;

namespace TorriMex.Studio.Program.MobilePreview
{
    public class MobilePreviewRenderer
    {
        public PreviewControlFactory PreviewControlFactory { get; set; }
        
        /// <summary>
        /// Static, so it is shared by every renderer and replaced on each Render call.
        /// </summary>
        public static MobilePreviewRendererControl MobilePreviewRendererControl; //unique instance, created only when a preview is rendered
        
        public void Render(FormData formData, int deviceWidthOnWindows, int deviceHeightOnWindows, Graphics graphics, ComponentCollection designerComponentCollection, MobilePreviewRendererControl rendererControl)
        {
            // Assigned before the preview form is built, so it is already set while controls are
            // created and painted.
            MobilePreviewRendererControl = rendererControl;
            
            // The using block disposes the preview form after painting or after the error text is
            // drawn.
            using (var previewForm = new PreviewForm(PreviewControlFactory, formData, new Size(deviceWidthOnWindows, deviceHeightOnWindows)))
            {
                try
                {
                    previewForm.CreateControls(formData, designerComponentCollection);
                    // Placement runs after the controls exist and before painting, so DoPaint
                    // draws them in their final positions.
                    previewForm.HandlePlacementInvocation();

                    previewForm.DoPaint(graphics);
                }
                catch(Controls.PreviewControlException previewException)
                {
                    // The fill covers the whole device area, hiding anything drawn before the
                    // failure.
                    graphics.FillRectangle(Brushes.AliceBlue, 0, 0, deviceWidthOnWindows, deviceHeightOnWindows);

                    using (Font fontToDraw = new Font("Arial", 10))
                    {
                        FontDescription fontDescripterToDraw = new FontDescription(fontToDraw);

                        ControlRenderer.PrintText(graphics, new Rectangle(0, 0, deviceWidthOnWindows, deviceHeightOnWindows),
                            Color.Red, fontDescripterToDraw,
                            previewException.Message, true, ContentAlignment.MiddleCenter, true, true, true, false, false, true, 0, false, false);
                    }
                }
            }
        }
    }
}
