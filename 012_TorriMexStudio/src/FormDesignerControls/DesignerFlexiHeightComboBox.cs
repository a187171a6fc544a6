using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Property;
using log4net;

namespace TorriMex.Studio.FormDesignerControls
{
    /// <summary>
    /// Combo box for the design surface. Its property and event descriptors come from its peer
    /// rather than from reflection.
    /// </summary>
    public class DesignerFlexiHeightComboBox : MgFlexiHeightComboBox, IDesignerComponent, ICustomTypeDescriptor
    {
        /// <summary>
        /// The new modifier hides any inherited log member, so this class logs under its own type
        /// name.
        /// </summary>
        private new static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // property displaying in the PropertyGrid in the Studio
        public DesignerComponentPeer DesignerComponentPeer
        {
            get { return controlPeer; }
        }

        /// <summary>
        /// Set only in the constructor, so the DesignerComponentPeer property is not null after
        /// construction.
        /// </summary>
        private DesignerControlPeer controlPeer;

        #region Constructor & properties

        /// <summary>
        /// One peer per combo box, built around this instance before the property grid can query
        /// it.
        /// </summary>
        public DesignerFlexiHeightComboBox()
        {
            controlPeer = new DesignerFlexiComboBoxPeer(this);
        }       

        #endregion

        #region ICustomTypeDescriptor Members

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
            // Passes null, meaning no attribute filter, to the filtered overload.
            return GetProperties(null);
        }

        /// <summary>
        /// gets the owner of the propertyDescriptor control
        /// </summary>
        /// <param name="pd"> the propertyDescriptor of the control </param>
        /// <returns></returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Descriptor values are read and written on the combo box itself.
            return this;
        }

        #endregion
    }
}
