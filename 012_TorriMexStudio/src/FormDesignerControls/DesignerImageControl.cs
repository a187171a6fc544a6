/*
 * Presents an image control on the design surface, with its border and background adjusted from
 * the peer's property list. Reading HasBorder can switch Style to NoBorder before the base
 * answers. BackColor reports the system button face for a 3D Gui1 image, whatever colour was
 * stored. Descriptor queries go to a DesignerImageControlPeer created in the constructor, and the
 * property owner is always this control.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using log4net;
using TorriMex.Studio.Property;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;

using com.torrimex.util;
using TorriMex.Studio.Utils;
using System.Drawing;

#endregion // Using Directives

namespace TorriMex.Studio.FormDesignerControls
{
  internal class DesignerImageControl : com.torrimex.controls.MgPictureBox, IDesignerComponent
  {
    private DesignerControlPeer controlPeer;
    private static new readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public DesignerComponentPeer DesignerComponentPeer
    {
      get { return controlPeer; }
    }

    /// <summary>
    /// Both this getter and BackColor read controlPeer.ControlData.PropList, so the peer's control
    /// data must be in place before either is read.
    /// </summary>
    public override bool HasBorder
    {
      get
      {
        // Reading this property changes state. For a Gui1 image drawn TwoD with no border, or for
        // any web client image, Style is set to NoBorder first, and base.HasBorder is then
        // evaluated against that style. For example, a web client image with Style TwoD has Style
        // NoBorder after a single read.
        if ((controlPeer.ControlData.PropList.IsGui1Image() &&
             Style == ControlStyle.TwoD &&
             BorderType == BorderType.NoBorder) ||
            (controlPeer.ControlData.PropList.IsWebClientImage()))
        {
          Style = ControlStyle.NoBorder;
        }

        return base.HasBorder;
      }
    }

    public override System.Drawing.Color BackColor
    {
      get
      {
        // Only the read is overridden. A CtrlGui1Image with a 3D style reports ButtonFace, while
        // the setter still stores into the base, so the stored colour returns once the model type
        // or style stops matching.
        if (controlPeer.ControlData.PropList.ModelType == ModelType.CtrlGui1Image &&
            controlPeer.ControlData.PropList.Style3d.Is3D())
          return SystemColors.ButtonFace;

        return base.BackColor;
      }

      set
      {
        base.BackColor = value;
      }
    }

    public DesignerImageControl()
      : base()
    {
      this.controlPeer = new DesignerImageControlPeer(this);
    }

    #region ICustomTypeDescriptor Members

    public AttributeCollection GetAttributes()
    {
      return controlPeer.GetControlAttributes();
    }

    public string GetClassName()
    {
      return controlPeer.GetControlClassName();
    }

    public string GetComponentName()
    {
      return controlPeer.GetControlComponentName();
    }

    public TypeConverter GetConverter()
    {
      return controlPeer.GetControlConverter();
    }

    public EventDescriptor GetDefaultEvent()
    {
      return controlPeer.GetControlDefaultEvent();
    }

    public PropertyDescriptor GetDefaultProperty()
    {
      return controlPeer.GetControlDefaultProperty();
    }

    public object GetEditor(Type editorBaseType)
    {
      return controlPeer.GetControlEditor(editorBaseType);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return controlPeer.GetControlEvents(attributes);
    }

    public EventDescriptorCollection GetEvents()
    {
      return controlPeer.GetControlEvents();
    }

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return controlPeer.GetControlProperties(attributes);
    }

    public PropertyDescriptorCollection GetProperties()
    {
      return GetProperties(null);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }

    #endregion
  }
}
