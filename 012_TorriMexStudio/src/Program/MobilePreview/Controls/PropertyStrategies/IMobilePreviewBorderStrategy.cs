/*
 * Declares two strategies for preview controls: one gives border color, width and whether to draw
 * the border; the other gives a corner radius.
 */
namespace TorriMex.Studio.Program.MobilePreview.Controls.PropertyStrategies
{
  using System.Drawing;
  using global::Controls.com.torrimex;

  public interface IMobilePreviewBorderStrategy
  {
    Color BorderColor { get; }
    bool ShouldDrawBorder { get; }
    ulong MobileBorderWidth { get; }
  }

  public interface IMobilePreviewCornerRadiusStrategy
  {
    ulong CornerRadius { get; }
  }
}
