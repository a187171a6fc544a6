/*
 * Hosts up to two designer components in a split container that fills its parent, with no border,
 * a two-pixel splitter and two panels. AddChild places each child into the first empty panel.
 * SetProperties then turns off drop on both panels and marks the peer initialized. Descriptor
 * queries go to a DesignerFrameSetPeer, apart from the property owner, which is the frame set
 * itself.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using log4net;

#endregion // Using Directives

namespace TorriMex.Studio.FormDesignerControls
{
  public class DesignerFrameSet : com.torrimex.controls.EnhancedSplitContainer, IDesignerComponent
  {
    private DesignerControlPeer controlPeer;
    private static new readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private const int SPLITTER_WIDTH = 2;

    public DesignerComponentPeer DesignerComponentPeer
    {
      get { return controlPeer; }
    }

    public Panel Panel1
    {
      // Casts the container's first child, so it throws if that child is not a Panel; it relies on
      // the two panels the constructor requests through SplitPanelsCount.
      get { return (Panel)GetChildByIndex(0); }
    }

    public Panel Panel2
    {
      get { return (Panel)GetChildByIndex(1); }
    }

    #region Constructor

    public DesignerFrameSet()
      : base()
    {
      controlPeer = new DesignerFrameSetPeer(this);
      Dock = DockStyle.Fill;

      BorderStyle = BorderStyle.None;

      SplitterThinkness = SPLITTER_WIDTH;
      SplitPanelsCount = 2;
    }

    #endregion // Constructor

    #region AddChild
    public void AddChild(object child)
    {
      // Throws InvalidCastException when the child does not implement IDesignerComponent, before
      // its Dock is touched.
      IDesignerComponent component = (IDesignerComponent)child;
     ((Control)child).Dock = DockStyle.Fill;
      // A first child goes to Panel1 and a second to Panel2. A third child is not added anywhere,
      // although its Dock has already been set to Fill.
      if (Panel1.Controls.Count == 0)
      {
        Panel1.Controls.Add((Control)child);
      }
      else if (Panel2.Controls.Count == 0)
      {
        Panel2.Controls.Add((Control)child);
      }
    }
    #endregion // AddChild

    #region SetProperties

    public void SetProperties()
    {
      // Both panels refuse drag-and-drop before the peer is marked initialized.
      Panel1.AllowDrop = false;
      Panel2.AllowDrop = false;

      DesignerComponentPeer.SetInitialized();
    }
    #endregion // SetProperties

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
