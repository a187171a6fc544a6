namespace TorriMex.Studio.Program.MobilePreview.Frame
{
  using System.Windows.Forms;
  using TorriMex.Studio.UnitsConversion;

}
