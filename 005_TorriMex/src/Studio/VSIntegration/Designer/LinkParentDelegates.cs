using System.Drawing;
using System.Windows.Forms;

namespace Studio.VSIntegration.Designer
{
    /// <summary>
    /// Whether the selected controls may be linked to the given parent.
    /// </summary>
    public delegate bool CanLinkParentDelegate(Control parent);

    /// <summary>
    /// Links the selected controls to the parent at the given location.
    /// </summary>
    public delegate void LinkParentDelegate(Control parent, Point location);
}
