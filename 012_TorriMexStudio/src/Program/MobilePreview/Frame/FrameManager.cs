namespace TorriMex.Studio.Program.MobilePreview.Frame
{
  using System.Windows.Forms;

}
