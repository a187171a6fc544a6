using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Utils;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.FormDesignerControls {
  /// <summary>
  /// Special text box control for studio designer
  /// </summary>
  public class DesignerTextBox : com.torrimex.controls.MgTextBox, IDesignerComponent, ICustomTypeDescriptor {

    /// <summary>
    /// Always a DesignerTextBoxControlPeer, assigned once in the constructor.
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
    public DesignerTextBox() {
      controlPeer = new DesignerTextBoxControlPeer(this);
    }

    /// <summary>
    /// Paint the foreground - borders only in studio
    /// </summary>
    protected override void PaintForeground(Graphics graphics, Rectangle rect, Color fgColor) {
      // Starts as the full rectangle. It is shrunk only for raised borders, so the base foreground
      // paints inside them.
      Rectangle borderRectangle = rect;
      // With no ControlData, or for any model type other than CtrlGui1Edit, no studio border is
      // drawn and the base paints the whole rectangle.
      if (controlPeer.ControlData != null && controlPeer.ControlData.PropList.ModelType == TorriMex.Studio.Property.ModelType.CtrlGui1Edit) {
        // The window's having a "Edit 3D" border, the display will be Raised or Sunken
        // according to the border effect.
        if (Style != com.torrimex.util.ControlStyle.BORDER_3D_FLAT) {
          if (Style == com.torrimex.util.ControlStyle.BORDER_3D_RAISED && BorderType != com.torrimex.util.BorderType.RECTANGLE_BOLD) {
            // A negative inflate shrinks every side by the border width. For example, a width of 2
            // turns a 100x20 rectangle at (0,0) into 96x16 at (2,2). Bold rectangle borders keep
            // the full rectangle.
            borderRectangle.Inflate(-(int)BorderType, -(int)BorderType);
          }
          // The border is drawn on the full rect, not the shrunk one, and before the base paints.
          // The base foreground therefore lands inside the border.
          com.torrimex.controls.BorderRenderer.PaintBorder(graphics, rect, ForeColor, Style, false, BorderType);
        }
      }
      // Runs for every control. Only the rectangle passed on differs between the cases.
      base.PaintForeground(graphics, borderRectangle, fgColor);
    }
    /// <summary>
    /// Specifies the background color. In studio an edit control with a 3D style
    /// is shown with the button face color
    /// </summary>
    public override Color BackColor {
      get {
        // ButtonFace is reported only while the field is a 3D CtrlGui1Edit. Once that stops being
        // true, the stored colour shows again.
        if (controlPeer.ControlData != null && controlPeer.ControlData.PropList.ModelType == TorriMex.Studio.Property.ModelType.CtrlGui1Edit && controlPeer.ControlData.PropList.Style3d.Is3D()) {
          return SystemColors.ButtonFace;
        }
        return base.BackColor;
      }
      set {
        // Writes straight through, so ButtonFace is never stored, only reported by the getter.
        base.BackColor = value;
      }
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
    /// <returns>A System.ComponentModel.PropertyDescriptor that represents the default property for this object, or null if this object does not have properties.</returns>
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
      // The peer decides which properties the grid lists for the text box.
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
      // The text box owns every property the peer returns, so edits made in the grid land on this
      // instance.
      return this;
    }

    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
  }
}
