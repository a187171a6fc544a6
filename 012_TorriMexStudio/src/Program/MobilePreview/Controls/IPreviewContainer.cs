/*
 * Declares a preview control that holds children: it exposes its child list and ControlData,
 * creates child preview controls, and sets its bounds or keeps a saved copy of them.
 */
namespace TorriMex.Studio.Program.MobilePreview.Controls
{
  using System.Collections;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Windows.Forms;
  using TorriMex.Studio.Forms;
  using TorriMex.Studio.Program.Forms;
  using TorriMex.Studio.Properties;
  using TorriMex.Studio.FormDesignerControls;
  using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
  using global::Controls.com.torrimex;
  using System.Windows.Forms.VisualStyles;


  public interface IPreviewContainer
  {
    IList ControlList { get; }
    ControlData ControlData { get; }
    /// <summary>
    /// The factory and the logical container come from the caller on each call rather than from the
    /// container.
    /// </summary>
    IPreviewControl CreateChild(ControlData controlData, IDesignerComponent designerComponent, LogicalControlsContainer logicalControlsContainer, PreviewControlFactory previewControlFactory);

    void SetBounds(Rectangle rectangle);

    System.Drawing.Rectangle SavedBounds { get; set; }
  }
}
