/*
 * Chooses a plain Windows Forms editing control for a designer component: a RichTextBox for rich
 * text, a TextBox for other text-editable components, and null otherwise.
 */
#region Using Directives

using System.Windows.Forms;

#endregion

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
	internal class HostControlFactory
	{
    public static Control GetHostChildControl(IDesignerComponent component)
    {
      if (component is DesignerRichText)
        return new RichTextBox();
      if (DesignerControlUtils.IsTextEditableControl(component))
        return new TextBox();
      return null;
    }
	}
}
