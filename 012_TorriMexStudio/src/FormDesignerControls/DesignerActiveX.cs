using System;
using System.ComponentModel;
using com.torrimex.controls;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Property;
using TorriMex.Studio.Properties;
using log4net;

namespace TorriMex.Studio.FormDesignerControls
{
    /// <summary>
    /// Uses the plain ControlDesigner, not a parent designer, so the placeholder does not host
    /// controls dropped onto it.
    /// </summary>
    [Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
    public class DesignerActiveX : MgPanel, IDesignerComponent, ICustomTypeDescriptor
    {
        /// <summary>
        /// The new modifier hides any inherited log member, so this class logs under its own type
        /// name.
        /// </summary>
        private new static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Companion object for the property grid. Every ICustomTypeDescriptor member below
        /// delegates to it.
        /// </summary>
        private DesignerControlPeer controlPeer;

        // property displaying in the PropertyGrid in the Studio
        public DesignerComponentPeer DesignerComponentPeer
        {
            // Set in the constructor and never reassigned, so it is not null once the control
            // exists.
            get { return controlPeer; }
        }

        /// <summary>
        /// The placeholder has no live content. The centred image and light grey background are
        /// what mark it on the design surface.
        /// </summary>
        public DesignerActiveX()
        {
            //Set background image here.
            BackgroundImage = Resources.Activex;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;

            // One peer per control, built around this instance, before the property grid can ask
            // for any descriptor.
            controlPeer = new DesignerActiveXControlPeer(this);
            BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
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
        public object GetEditor(Type editorBaseType)
        {
            return controlPeer.GetControlEditor(editorBaseType);
        }

        /// <summary>
        /// Gets the descriptors of the events of the control
        /// </summary>
        /// <param name="attributes"> the attributes of the control </param>
        /// <returns> the descriptors of the events of the control </returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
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
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return controlPeer.GetControlProperties(attributes);
        }

        /// <summary>
        /// Gets the descriptors of the properties of the control
        /// </summary>
        /// <returns> the descriptors of the properties of the control </returns>
        public PropertyDescriptorCollection GetProperties()
        {
            // Passes null, meaning no attribute filter, so both overloads go through the peer's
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
            // Returning the control itself makes the property grid read and write every descriptor
            // value on this instance, including descriptors supplied by the peer.
            return this;
        }
    }
}
