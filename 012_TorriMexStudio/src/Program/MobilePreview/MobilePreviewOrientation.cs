/*
 * Lists the two preview orientations; Portrait is 0 and Landscape is 1.
 */
namespace TorriMex.Studio.Program.MobilePreview
{
  public enum MobilePreviewOrientation 
  {
    Portrait, Landscape
  }
}
