using System.Windows.Forms.Design;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  /// <summary>
  /// Designer class for designer frame.
  /// This class disables resizing of the control in design-time.
  /// </summary>
  public class FrameDesigner : ControlDesigner
  {
    /// <summary>
    /// In this property we disable resizing.
    /// </summary>
    public override SelectionRules SelectionRules
    {
      get
      {
        // No grab handles or moving are allowed, so the frame keeps its size and position in the
        // designer.
        return SelectionRules.None;
      }
    }
  }
}
