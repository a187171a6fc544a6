using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Property;
using Controls.com.torrimex.controls.MgShape;

namespace TorriMex.Studio.FormDesignerControls
{

    /// <summary>
    /// Base class for DesignerIOGroup, which overrides the foreground drawing below.
    /// </summary>
    [ToolboxItem("DesignerShape")]
    [ToolboxBitmap(typeof(ShapeResourceFinder), "TorriMex.Studio.Resources.RectEllipse16x16.ico")]
    public class DesignerShape : MgShape, IDesignerComponent, ICustomTypeDescriptor
    {
        /// <summary>
        /// Created in the constructor. Its ControlData is read on every paint, so it must exist
        /// before the first paint.
        /// </summary>
        private DesignerControlPeer controlPeer;

        // property displaying in the PropertyGrid in the Studio
        public DesignerComponentPeer DesignerComponentPeer
        {
            get { return controlPeer; }
        }

        public DesignerShape()
        {
            // One peer per shape, built around this instance before the property grid can query
            // it.
            controlPeer = new DesignerShapeControlPeer(this);
        }

        /// <summary>
        /// Draws the foreground (the text) of the control. <para></para>
        /// We first draw the frame (if it exists, and if the control type is Static-VC), and then pass the inner rectangle to the
        /// base object's, i.e. the control's, DrawForeground method.
        /// </summary>
        /// <param name="graphics">Reference to the Graphics objects.</param>
        /// <param name="rect">Reference to the bounding rectangle.</param>
        protected override void DrawForeground(Graphics graphics, Rectangle rect)
        {
            // Rectangle is a struct, so innerRect is a copy. Shrinking it leaves rect intact for
            // the border.
            Rectangle innerRect = rect;

            // The border is drawn only for the static model type, in TITLE style, with a border
            // set. Otherwise the base draws into the full rectangle.
            if ((controlPeer.ControlData.PropList.ModelType == ModelType.CtrlGui1Static)
                && ControlStyle == ControlStyle.TITLE && BorderType != BorderType.BT_NONE)
            {       
                // The BorderType enum value is used as an inset in pixels on every side. For
                // example, a value of 2 turns a 100x40 rectangle at (0,0) into 96x36 at (2,2).
                innerRect.Inflate(-(int)BorderType, -(int)BorderType);
                // The border covers the full rectangle and the text gets only the inner one, so
                // the text does not overlap the border.
                BorderRenderer.PaintBorder(graphics, rect, ForeColor, ControlStyle, false, BorderType);
            }

            // The base receives either the full rectangle or the inset one, depending on the check
            // above.
            base.DrawForeground(graphics, innerRect);
        }

        /// <summary>
        /// Get the attributes of the control
        /// </summary>
        /// <returns>the attributes of the control</returns>
        public AttributeCollection GetAttributes()
        {
            return controlPeer.GetControlAttributes();
        }

        /// <summary>
        /// Get the class name of the control
        /// </summary>
        /// <returns> the class name of the control </returns>
        public string GetClassName()
        {
            return controlPeer.GetControlClassName();
        }

        /// <summary>
        /// Get the component name of the control
        /// </summary>
        /// <returns> the component name of the control </returns>
        public string GetComponentName()
        {
            return controlPeer.GetControlComponentName();
        }

        /// <summary>
        /// Get the converter of the control
        /// </summary>
        /// <returns> the converter of the control </returns>
        public TypeConverter GetConverter()
        {
            return controlPeer.GetControlConverter();
        }

        /// <summary>
        /// Gets the default event of the propertyDescriptor of the control
        /// </summary>
        /// <returns> the property descriptor of the control </returns>
        public EventDescriptor GetDefaultEvent()
        {
            return controlPeer.GetControlDefaultEvent();
        }

        /// <summary>
        /// Gets the default property of the propertyDescriptor of the control
        /// </summary>
        /// <returns> the propertyDescriptor of the control </returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return controlPeer.GetControlDefaultProperty();
        }

        /// <summary>
        /// Get the editor of the control
        /// </summary>
        /// <param name="editorBaseType"> the base type of the editor </param>
        /// <returns> the editor of the control </returns>
        public object GetEditor(System.Type editorBaseType)
        {
            return controlPeer.GetControlEditor(editorBaseType);
        }

        /// <summary>
        /// Gets the descriptors of the events of the control
        /// </summary>
        /// <param name="attributes"> the attributes of the control </param>
        /// <returns> the descriptors of the events of the control </returns>
        public EventDescriptorCollection GetEvents(System.Attribute[] attributes)
        {
            return controlPeer.GetControlEvents(attributes);
        }

        /// <summary>
        /// Gets the descriptors of the events of the control
        /// </summary>
        /// <returns> the descriptors of the events of the control </returns>
        public EventDescriptorCollection GetEvents()
        {
            return controlPeer.GetControlEvents();
        }

        /// <summary>
        /// Gets the descriptors of the properties of the control
        /// </summary>
        /// <param name="attributes"> the attributes of the control </param>
        /// <returns> the descriptors of the properties of the control </returns>
        public PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
        {
			return controlPeer.GetControlProperties(attributes);
        }

        /// <summary>
        /// Gets the descriptors of the properties of the control
        /// </summary>
        /// <returns> the descriptors of the properties of the control </returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // Passes null, meaning no attribute filter, so both overloads share the peer's
            // filtered path.
            return GetProperties(null);
        }

        /// <summary>
        /// gets the owner of the propertyDescriptor control
        /// </summary>
        /// <param name="pd"> the propertyDescriptor of the control </param>
        /// <returns></returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Descriptor values are read and written on this shape itself.
            return this;
        }
    }

}
