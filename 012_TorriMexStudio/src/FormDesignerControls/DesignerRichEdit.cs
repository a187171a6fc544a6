/*
 * Presents a rich edit box on the design surface, edited through EditableTextDesigner and shown in
 * the toolbox with the RichTextBox icon. Unlike DesignerRichText, it leaves the base scroll bar
 * setting unchanged and applies no character formatting of its own. The constructor creates a
 * DesignerRichEditControlPeer, which answers each descriptor query; the property owner reported
 * for every property is this control.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;

using TorriMex.Studio.Property;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.FormDesignerControls.ControlDesigners;
#endregion // Using Directives

namespace TorriMex.Studio.FormDesignerControls
{
  [Designer(typeof(EditableTextDesigner))]
  [ToolboxBitmap(typeof(System.Windows.Forms.RichTextBox))]
  public class DesignerRichEdit : com.torrimex.controls.MgRichTextBox, IDesignerComponent
  {
    private DesignerControlPeer controlPeer;
    private static new readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public DesignerComponentPeer DesignerComponentPeer
    {
      get { return controlPeer; }
    }

    public DesignerRichEdit()
      : base()
    {
      // Only the peer is set up here; scroll bars, font and text stay as the base constructor left
      // them.
      this.controlPeer = new DesignerRichEditControlPeer(this);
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
      // Forwards a null attribute filter, so both overloads get their result from the peer.
      return GetProperties(null);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }
    #endregion

  }
}
