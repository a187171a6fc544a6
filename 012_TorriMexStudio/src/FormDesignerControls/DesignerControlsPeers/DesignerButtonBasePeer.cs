/*
 * Registers button setters on the designer peer. A button style change rebuilds the parent form's
 * controls, but only when the current designer control type differs from the type the models data
 * manager maps to the new style. Image filename changes go to an overridable setter that does
 * nothing here.
 */
#region Using Directives

using System.Windows.Forms;

using com.torrimex.controls;
using com.torrimex.util;

using TorriMex.Studio.Property;
using TorriMex.Studio.Repositories.Models;

#endregion

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
  class DesignerButtonBasePeer : DesignerControlPeer
  {
    public DesignerButtonBasePeer(IDesignerComponent control)
      : base(control)
    {
      propertySetterMethods.Add(PropType.ButtonStyle, SetButtonStyleProperty);
      propertySetterMethods.Add(PropType.ImageFilename, SetImageFilenameProperty);
    }

    private void SetButtonStyleProperty(object propertyvalue)
    {
      if (ShouldUpdateButtonControl((CtrlButtonTypeGui)propertyvalue))
      {
        // Passing true makes the rebuild also load user controls, which swaps in a designer
        // control of the matching type.
        ParentForm.InitControlsInfo(true); // The true is for initialization, so usercontrols will be loaded as well
      }
    }

    private bool ShouldUpdateButtonControl(CtrlButtonTypeGui buttonStyle)
    {
      return designerControl.GetType() !=
        ModelsDataManager.GetDesignerControlTypeForButton(buttonStyle);
    }

    protected virtual void SetImageFilenameProperty(object value)
    {
    }

    /// <summary>
    /// Gets a control traditional style
    /// </summary>
    /// <returns></returns>
    override internal CtrlButtonTypeGui GetControlStyle()
    {
      // The order of checks decides the style: image button gives push button, link label gives
      // browser, and anything else gives plain button.
      if (Component is DesignerImageButton)
        return CtrlButtonTypeGui.PUSH_BUTTON_TYPE;
      if (Component is DesignerLinkLabel)
        return CtrlButtonTypeGui.BROWSER_TYPE;
      return CtrlButtonTypeGui.BUTTON_TYPE;
    }
  }
}
