/*
 * Declares a control shown in the mobile preview: it is initialized from a designer control and a
 * coordinator, takes its properties from that designer control, gets a location from its parent
 * container, paints onto a Graphics and reports its bounds.
 */
namespace TorriMex.Studio.Program.MobilePreview.Controls
{
  using System.Drawing;
  using System.Windows.Forms;
  using TorriMex.Studio.Builders;
  using TorriMex.Studio.Forms;
  using TorriMex.Studio.Program.Forms;
  using TorriMex.Studio.Program.MobilePreview.Controls.RealControls;
  using TorriMex.Studio.Properties;
  using global::Controls.com.torrimex;


  public interface IPreviewControl
  {
    PlacementData PlacementData { get; set; }
    ICoordinator Coordinator { get; set; }
    void Initialize(System.Windows.Forms.Control designerControl, ICoordinator coordinator);
    void DoPaint(Graphics graphics);
    void SetChildFormBasedLocation(PreviewContainerControlBase parentContainer);
    void SetPreviewControlProperties(Control designerControl);
    Rectangle GetBounds();
    
    void SetAlignment(bool platformSupportsVerticalAlignment);
  }
}
