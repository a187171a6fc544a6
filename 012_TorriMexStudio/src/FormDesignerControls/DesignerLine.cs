/*
 * Presents a line on the design surface, with its toolbox icon taken from an embedded icon
 * resource located through LineResourceFinder. The constructor builds a DesignerLinePeer after the
 * base line is set up. That peer is exposed as the DesignerComponentPeer and answers each
 * descriptor query, while the property owner reported is always the line itself.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using Controls.com.torrimex.controls.MgLine;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;

#endregion // Using Directives

namespace TorriMex.Studio.FormDesignerControls
{
  [ToolboxBitmap(typeof(LineResourceFinder), "TorriMex.Studio.Resources.Line16x16.ico")]
  [ToolboxItem(typeof(DesignerLine))]
  public class DesignerLine : MgLine, IDesignerComponent
  {
    /// <summary>
    /// Held as the concrete DesignerLinePeer type but handed out through the DesignerComponentPeer
    /// property, so both routes reach the same instance.
    /// </summary>
    private DesignerLinePeer designerLinePeer;

    public DesignerLine()
      : base()
    {
      designerLinePeer = new DesignerLinePeer(this);
    }

    public DesignerComponentPeer DesignerComponentPeer
    {
      get { return designerLinePeer; }
    }

    #region ICustomTypeDescriptor Members

    public AttributeCollection GetAttributes()
    {
      return designerLinePeer.GetControlAttributes();
    }

    public string GetClassName()
    {
      return designerLinePeer.GetControlClassName();
    }

    public string GetComponentName()
    {
      return designerLinePeer.GetControlComponentName();
    }

    public TypeConverter GetConverter()
    {
      return designerLinePeer.GetControlConverter();
    }

    public EventDescriptor GetDefaultEvent()
    {
      return designerLinePeer.GetControlDefaultEvent();
    }

    public PropertyDescriptor GetDefaultProperty()
    {
      return designerLinePeer.GetControlDefaultProperty();
    }

    public object GetEditor(Type editorBaseType)
    {
      return designerLinePeer.GetControlEditor(editorBaseType);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return designerLinePeer.GetControlEvents(attributes);
    }

    public EventDescriptorCollection GetEvents()
    {
      return designerLinePeer.GetControlEvents();
    }

    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return designerLinePeer.GetControlProperties(attributes);
    }

    public PropertyDescriptorCollection GetProperties()
    {
      // Forwards a null filter to the peer, which decides what an unfiltered request returns.
      return GetProperties(null);
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }

    #endregion
  }
}
