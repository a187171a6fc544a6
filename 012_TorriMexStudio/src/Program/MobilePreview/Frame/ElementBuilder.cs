/*
 * Declares an element builder: it builds a control of a given size, reports a form size change and
 * holds a docking strategy.
 */
namespace TorriMex.Studio.Program.MobilePreview.Frame
{
  using System.Drawing;
  using System.Windows.Forms;

  internal delegate void DockingDelegate(Point location, Point Size);

  internal interface IElementBuilder
  {
    Control Build(Size size);
    
    Point GetFormSizeChange();

    DockingStrategy DockingStrategy { get; set; }
  }
}
