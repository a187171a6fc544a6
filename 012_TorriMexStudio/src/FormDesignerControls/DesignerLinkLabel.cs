/*
 * Presents a link label on the design surface with AutoSize off, and records the colours it starts
 * with. The constructor creates a DesignerLinkLabelPeer, then copies BackColor and LinkColor into
 * DefaultBackGroundColor and DefaultForeGroundColor. Those two properties have private setters, so
 * they stay fixed after construction. The peer answers every descriptor query other than the
 * property owner.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using log4net;

using com.torrimex.win32;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Property;
using System.Drawing;

#endregion // Using Directives

namespace TorriMex.Studio.FormDesignerControls
{
  [ToolboxBitmap(typeof(LinkLabel))]
  public class DesignerLinkLabel : com.torrimex.controls.MgLinkLabel, IDesignerComponent
  {
    private DesignerControlPeer controlPeer;
    /// <summary>
    /// Holds the starting LinkColor, not ForeColor, as the default foreground.
    /// </summary>
    public Color DefaultForeGroundColor { get; private set; }
    public Color DefaultBackGroundColor { get; private set; }
    private static new readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public DesignerComponentPeer DesignerComponentPeer
    {
      get { return controlPeer; }
    }

    public DesignerLinkLabel()
      : base()
    {
      this.controlPeer = new DesignerLinkLabelPeer(this);
      // Read after the base constructor has run and the peer has been created, so these hold
      // whatever colours are in effect at that moment.
      DefaultBackGroundColor = BackColor;
      DefaultForeGroundColor = LinkColor;
      // Turned off last, so the label keeps its assigned size instead of fitting its text.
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
      return GetProperties(null);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }

    #endregion
  }
}
