using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace TorriMex.Studio.FormDesignerControls {
  /// <summary>
  /// Table column
  /// </summary>
  [System.Drawing.ToolboxBitmap(typeof(RichTextResourceFinder), @"TorriMex.Studio.Resources.column.bmp")]
  [ToolboxItem("DesignerTableColumn")]
  public class DesignerTableColumn : com.torrimex.controls.TableColumn, IDesignerComponent, ICustomTypeDescriptor {
    /// <summary>
    /// Assigned once in the constructor and never reassigned. All descriptor members rely on it not
    /// being null.
    /// </summary>
    private DesignerComponentPeer componentPeer;
    /// <summary>
    /// column peer
    /// </summary>
    public DesignerComponentPeer DesignerComponentPeer {
      get { return componentPeer; }
    }
    /// <summary>
    /// constructor
    /// </summary>
    public DesignerTableColumn()
      : base() {
      // The peer must exist before anything asks for properties, because the descriptor members
      // below forward to it.
      componentPeer = new DesignerTableColumnPeer(this);
      // A newly created column starts at width 80 instead of the base default.
      Width = 80;
    }


    /// <summary>
    /// Gets a collection of type AttributeCollection containing the attributes for this instance
    /// </summary>
    /// <returns>an AttributeCollection containing the attributes for this instance</returns>
    public AttributeCollection GetAttributes() {
      return componentPeer.GetControlAttributes();
    }
    /// <summary>
    /// Returns the class name of this instance of a component
    /// </summary>
    /// <returns>The class name of the object, or null if the class does not have one</returns>
    public string GetClassName() {
      return componentPeer.GetControlClassName();
    }
    /// <summary>
    /// Returns the name of this instance of a component.
    /// </summary>
    /// <returns>The name of the object, or null if the object does not have a name.</returns>
    public string GetComponentName() {
      return componentPeer.GetControlComponentName();
    }
    /// <summary>
    /// Returns a type converter for this instance of a component
    /// </summary>
    /// <returns>A System.ComponentModel.TypeConverter that is the converter for this object, or null if there is no System.ComponentModel.TypeConverter for this object.</returns>
    public TypeConverter GetConverter() {
      return componentPeer.GetControlConverter();
    }
    /// <summary>
    /// Returns the default event for this instance of a component
    /// </summary>
    /// <returns>An System.ComponentModel.EventDescriptor that represents the default event for this object, or null if this object does not have events.</returns>
    public EventDescriptor GetDefaultEvent() {
      return componentPeer.GetControlDefaultEvent();
    }
    /// <summary>
    /// Returns the default property for this instance of a component
    /// </summary>
    /// <returns>A System.ComponentModel.PropertyDescriptor that represents the default property for this object, or null if this object does not have properties.</returns>
    public PropertyDescriptor GetDefaultProperty() {
      return componentPeer.GetControlDefaultProperty();
    }
    /// <summary>
    /// Returns an editor of the specified type for this instance of a component
    /// </summary>
    /// <param name="editorBaseType">A Type that represents the editor to return</param>
    /// <returns>An System.Object of the specified type that is the editor for this object, or null if the editor cannot be found.</returns>
    public object GetEditor(Type editorBaseType) {
      return componentPeer.GetControlEditor(editorBaseType);
    }
    /// <summary>
    /// Returns a collection of type EventDescriptor
    /// </summary>
    /// <param name="attributes">An array of type Attribute to use as a filter</param>
    /// <returns>An EventDescriptorCollection containing the events for this instance</returns>
    public EventDescriptorCollection GetEvents(Attribute[] attributes) {
      return componentPeer.GetControlEvents(attributes);
    }
    /// <summary>
    /// Returns the events for this instance
    /// </summary>
    /// <returns>An EventDescriptorCollection containing the events for this instance</returns>
    public EventDescriptorCollection GetEvents() {
      return componentPeer.GetControlEvents();
    }
    /// <summary>
    /// Returns a collection of type PropertyDescriptor
    /// </summary>
    /// <param name="attributes">An array of type Attribute to use as a filter</param>
    /// <returns>A PropertyDescriptorCollection containing the properties for this instance</returns>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
      // Properties come from the peer. The grid shows the studio property list for a column, not
      // the reflected TableColumn members.
      return componentPeer.GetControlProperties(attributes);
    }
    /// <summary>
    /// Returns the properties for this instance
    /// </summary>
    /// <returns>A PropertyDescriptorCollection containing the properties for this instance</returns>
    public PropertyDescriptorCollection GetProperties() {
      // Null means no attribute filter. This goes through the overload above, so both calls return
      // the same peer-built set.
      return GetProperties(null);
    }
    /// <summary>
    /// Returns an object that contains the specified property and any editors for it
    /// </summary>
    /// <param name="pd">A PropertyDescriptor that represents the property</param>
    /// <returns>An object that contains the property and any editors for it</returns>
    public object GetPropertyOwner(PropertyDescriptor pd) {
      // Returning the column itself means edits made in the grid apply to this column instance.
      return this;
    }
  }
}
