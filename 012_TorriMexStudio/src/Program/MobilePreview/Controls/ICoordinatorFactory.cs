/*
 * Declares a factory that makes an ICoordinator for a preview control.
 */
namespace TorriMex.Studio.Program.MobilePreview.Controls
{
  using global::Controls.com.torrimex;

  public interface ICoordinatorFactory
  {
    ICoordinator Create(IPreviewControl previewControl);
  }
}
