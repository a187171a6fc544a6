/*
 * Stands in for an OLE object on the design surface: a panel showing a centred placeholder image
 * on a light grey background. It uses the standard ControlDesigner rather than a parent designer,
 * so the designer does not treat it as a container for dropped controls. Descriptor queries go to
 * a DesignerOleControlPeer, and the property owner is always the panel.
 */
#region Using Directives

using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System;
using System.ComponentModel;
using System.Security;
using com.torrimex.win32;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;

#endregion // Using Directives

namespace TorriMex.Studio.FormDesignerControls
{
  [Designer(typeof(ControlDesigner))]
  public class DesignerOle : com.torrimex.controls.MgPanel, IDesignerComponent
  {
    private DesignerControlPeer controlPeer;

    public DesignerOle()
    {
      this.BackgroundImage = Properties.Resources.OLE;
      // Centred rather than tiled or stretched, so the image keeps its own size in the middle
      // whatever the panel's bounds.
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.controlPeer = new DesignerOleControlPeer(this);
      // A fixed light grey of 232, 232, 232 behind the image, not the shared designer background
      // colour.
      this.BackColor = Color.FromArgb(232, 232, 232);
    }

    public DesignerComponentPeer DesignerComponentPeer
    {
      get { return controlPeer; }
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
