namespace TorriMex.Studio.Program.MobilePreview.Controls.PreviewForm
{
  using System.Drawing;

  /// <summary>
  /// Both methods take the same three inputs. logicalSize is a Point, so its X and Y carry the
  /// width and height.
  /// </summary>
  public interface IBoundsStrategy
  {
    /// <summary>
    /// Gets the form Bounds to be used when the Preview form is created.
    /// </summary>
    /// <param name="logicalSize">Device's logical size.</param>
    /// <param name="designRect">Design Bounds of the form (mostly the control associated with it).</param>
    /// <param name="deviceSize">Device's size.</param>
    /// <returns>The Bounds of the preview form.</returns>
    Rectangle GetInitalRect(Point logicalSize, Rectangle designRect, Size deviceSize);

    /// <summary>
    /// Gets the form display Bounds.
    /// </summary>
    /// <param name="logicalSize">Device's logical size.</param>
    /// <param name="designRect">Design Bounds of the form (mostly the control associated with it).</param>
    /// <param name="deviceSize">Device's size.</param>
    /// <returns>The Bounds of the preview form's display area.</returns>
    Rectangle GetDisplayRect(Point logicalSize, Rectangle designRect, System.Drawing.Size deviceSize);
  }
}
