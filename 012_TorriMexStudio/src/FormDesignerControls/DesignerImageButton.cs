/*
 * Presents an image button on the design surface, shown in the toolbox with the PictureBox icon.
 * Its constructor creates a DesignerImageButtonControlPeer and turns AutoSize off, so the button
 * keeps the size it is given rather than fitting its image. The peer answers the descriptor
 * queries for attributes, names, converter, events, editor and properties. The property owner is
 * always the button itself.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using log4net;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;

#endregion // Using Directives

namespace TorriMex.Studio.FormDesignerControls
{
  [ToolboxBitmap(typeof(System.Windows.Forms.PictureBox))]
  public class DesignerImageButton : com.torrimex.controls.MgImageButton, IDesignerComponent
  {
    private DesignerControlPeer controlPeer;
    private static new readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public DesignerComponentPeer DesignerComponentPeer
    {
      // Exposes, as the base DesignerComponentPeer type, the same peer instance the descriptor
      // methods use.
      get { return controlPeer; }
    }

    public DesignerImageButton()
      : base()
    {
      this.controlPeer = new DesignerImageButtonControlPeer(this);
      this.AutoSize = false;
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
      // The parameterless overload only forwards a null filter, so both overloads get their result
      // from the peer.
      return GetProperties(null);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }


    #endregion

  }
}
