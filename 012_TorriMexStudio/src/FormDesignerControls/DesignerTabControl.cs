using TorriMex.Studio.FormDesignerControls.ControlDesigners;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

namespace TorriMex.Studio.FormDesignerControls {
  /// <summary>
  /// A special tab control for studio designer 
  /// </summary>
  [Designer(typeof(com.torrimex.controls.designers.MgTabControlDesigner))]
  public class DesignerTabControl : com.torrimex.controls.MgTabControl, IDesignerComponent, ICustomTypeDescriptor {
    /// <summary>
    /// Held as DesignerControlPeer but exposed as DesignerComponentPeer. The tab-page calls below
    /// cast it back to DesignerTabControlPeer, and that cast holds only because the constructor
    /// always assigns that type.
    /// </summary>
    private DesignerControlPeer controlPeer;
    /// <summary>
    /// control peer
    /// </summary>
    public DesignerComponentPeer DesignerComponentPeer {
      get { return controlPeer; }
    }

    /// <summary>
    /// constructor
    /// </summary>
    public DesignerTabControl() {
      // The peer is created first because every ICustomTypeDescriptor member below forwards to it.
      controlPeer = new DesignerTabControlPeer(this);
      // Keeps the designed size fixed, so the control does not size itself.
      this.AutoSize = false;
    }

    /// <summary>
    /// Gets a collection of type AttributeCollection containing the attributes for this instance
    /// </summary>
    /// <returns>an AttributeCollection containing the attributes for this instance</returns>
    public AttributeCollection GetAttributes() {
      return controlPeer.GetControlAttributes();
    }

    /// <summary>
    /// Returns the class name of this instance of a component
    /// </summary>
    /// <returns>The class name of the object, or null if the class does not have one</returns>
    public string GetClassName() {
      return controlPeer.GetControlClassName();
    }

    /// <summary>
    /// Returns the name of this instance of a component.
    /// </summary>
    /// <returns>The name of the object, or null if the object does not have a name.</returns>
    public string GetComponentName() {
      return controlPeer.GetControlComponentName();
    }

    /// <summary>
    /// Returns a type converter for this instance of a component
    /// </summary>
    /// <returns>A System.ComponentModel.TypeConverter that is the converter for this object, or null if there is no System.ComponentModel.TypeConverter for this object.</returns>
    public TypeConverter GetConverter() {
      return controlPeer.GetControlConverter();
    }

    /// <summary>
    /// Returns the default event for this instance of a component
    /// </summary>
    /// <returns>An System.ComponentModel.EventDescriptor that represents the default event for this object, or null if this object does not have events.</returns>
    public EventDescriptor GetDefaultEvent() {
      return controlPeer.GetControlDefaultEvent();
    }

    /// <summary>
    /// Returns the default property for this instance of a component
    /// </summary>
    /// <returns>The default property of the component instance</returns>
    public PropertyDescriptor GetDefaultProperty() {
      return controlPeer.GetControlDefaultProperty();
    }

    /// <summary>
    /// Returns an editor of the specified type for this instance of a component
    /// </summary>
    /// <param name="editorBaseType">A Type that represents the editor to return</param>
    /// <returns>An System.Object of the specified type that is the editor for this object, or null if the editor cannot be found.</returns>
    public object GetEditor(Type editorBaseType) {
      return controlPeer.GetControlEditor(editorBaseType);
    }

    /// <summary>
    /// Returns a collection of type EventDescriptor
    /// </summary>
    /// <param name="attributes">An array of type Attribute to use as a filter</param>
    /// <returns>An EventDescriptorCollection containing the events for this instance</returns>
    public EventDescriptorCollection GetEvents(Attribute[] attributes) {
      return controlPeer.GetControlEvents(attributes);
    }

    /// <summary>
    /// Returns the events for this instance
    /// </summary>
    /// <returns>An EventDescriptorCollection containing the events for this instance</returns>
    public EventDescriptorCollection GetEvents() {
      return controlPeer.GetControlEvents();
    }

    /// <summary>
    /// Returns a collection of type PropertyDescriptor
    /// </summary>
    /// <param name="attributes">An array of type Attribute to use as a filter</param>
    /// <returns>A PropertyDescriptorCollection containing the properties for this instance</returns>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
      // Every descriptor query goes through the peer. The property grid therefore shows the peer's
      // studio property set, not the control's own reflected properties.
      return controlPeer.GetControlProperties(attributes);
    }

    /// <summary>
    /// Returns the properties for this instance
    /// </summary>
    /// <returns>A PropertyDescriptorCollection containing the properties for this instance</returns>
    public PropertyDescriptorCollection GetProperties() {
      return GetProperties(null);
    }

    /// <summary>
    /// Returns an object that contains the specified property and any editors for it
    /// </summary>
    /// <param name="pd">A PropertyDescriptor that represents the property</param>
    /// <returns>An object that contains the property and any editors for it</returns>
    public object GetPropertyOwner(PropertyDescriptor pd) {
      // The control owns every property the peer returns, so edits made in the grid are applied to
      // this instance.
      return this;
    }


    /// <summary>
    /// handle removing if the removed item was tab page
    /// </summary>
    /// <param name="e"></param>
    protected override void OnControlRemoved(ControlEventArgs e) {
      // The base handling runs first, so the page is already gone from the collection when the
      // selection is reset.
      base.OnControlRemoved(e);
      if (e.Control is com.torrimex.controls.MgTabPage) {
        // Only tab pages reset the selection. Other child controls leave the current tab selected.
        SelectedIndex = 0;
      }
    }
    /// <summary>
    /// Removes the specified tab page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eevent"></param>
    public override void OnDesignerRemoveTabPage(Object sender, EventArgs eevent) {
      ((DesignerTabControlPeer)controlPeer).RemoveTabPage();
    }
    /// <summary>
    /// Adds new tab page to the <see cref="TabControl"/>
    /// </summary>
    /// <param name="addingOnInitialize"><c>true</c> when the tabs are added as a part of InitializeComponent, so do not need to raise events</param>
    public override void OnDesignerAddTabPage(bool addingOnInitialize) {
      // The base adds the page first, so the peer refresh that follows already sees the new page.
      base.OnDesignerAddTabPage(addingOnInitialize);
      ((DesignerTabControlPeer)controlPeer).RefreshControl();
    }

    /// <returns>The tab count without counting the dummy tab</returns>
    public override int TabCountExcludingDummyTab() {
      // Counts the items parsed from the DisplayList and Label properties rather than the TabPages
      // collection, so the dummy tab is never included in the result.
      return TorriMex.Studio.Utils.ChoiceControlUtils.GetItemlist((string)controlPeer.ValueFromProperty(TorriMex.Studio.Property.PropType.DisplayList),
                                                                               (string)controlPeer.ValueFromProperty(TorriMex.Studio.Property.PropType.Label), false)
                           .Count();
    }

    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
  }
}
