using System.ComponentModel;
using System;
using com.torrimex.controls;
using com.torrimex.util;
using TorriMex.Studio.FormDesignerControls.ControlDesigners;
using TorriMex.Studio.FormDesignerControls.DesignerControlsPeers;
using TorriMex.Studio.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace TorriMex.Studio.FormDesignerControls
{
    /// <summary>
    /// A panel whose first child is the table control. The designer's column and row-button actions
    /// arrive through the handlers below.
    /// </summary>
    [ToolboxBitmap(typeof(RichTextResourceFinder), "TorriMex.Studio.Resources.TableControl.bmp")]
    [Designer(typeof(StudioTablePanelDesigner))]
    public class DesignerTableControlPanel : Panel, IDesignerComponent, ICustomTypeDescriptor
    {
        #region member

        /// <summary>
        /// Always a DesignerTablePanelPeer. The casts in this class rely on that.
        /// </summary>
        private DesignerControlPeer controlPeer;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// gets the designerTableControl which is the first control of the panel
        /// </summary>
        /// <returns> the designerTableControl </returns>
        public DesignerTableControl DesignerTableControl
        {
            // Returns null for an empty panel, or when the first child is not a
            // DesignerTableControl.
            get
            {
                if (Controls.Count <= 0)
                    return null;

                // Only index 0 is considered. Any further children are ignored.
                return Controls[0] as DesignerTableControl;
            }
        }
        #endregion

        #region construcotr
        /// <summary>
        /// DesignerTableControlPanel constructor
        /// </summary>
        public DesignerTableControlPanel()
        {
            // Created as DesignerTablePanelPeer so that the typed property and the designer action
            // handlers can downcast it.
            controlPeer = new DesignerTablePanelPeer(this);
            // Transparent so the design surface shows around the table.
            BackColor = Color.Transparent;
        }
        #endregion

        #region property
        /// <summary>
        /// Gets the DesignerComponentPeer
        /// property displaying in the PropertyGrid in the Studio
        /// </summary>
        public DesignerComponentPeer DesignerComponentPeer
        {
            get { return controlPeer; }
        }
        public DesignerTablePanelPeer DesignerTablePanelPeer
        {
            get
            {
                // Not null, because the constructor always creates this peer type.
                return controlPeer as DesignerTablePanelPeer;
            }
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
            // Passes null, meaning no attribute filter.
            return GetProperties(null);
        }

        /// <summary>
        /// gets the owner of the propertyDescriptor control
        /// </summary>
        /// <param name="pd"> the propertyDescriptor of the control </param>
        /// <returns></returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Descriptor values are read and written on the panel itself.
            return this;
        }
        #endregion

        #region control actions that are performed by the designer

        /// <summary>
        /// removes the last DesignerTableColumn from the DesignerTableControl.
        /// </summary>
        public void OnDesignerRemoveColumn(object sender, EventArgs e)
        {
            // Removes the column at the last index and does nothing when there are no columns. A
            // table control must be present, because it is dereferenced here.
            if (DesignerTableControl.Columns.Count > 0)
                (controlPeer as DesignerTablePanelPeer).RemoveColumn(DesignerTableControl.Columns.Count - 1);
        }


        /// <summary>
        /// adds a new DesignerTableColumn to the DesignerTableControl.
        /// by increasing the logical.widt of the DesignerTableControl by 1.
        /// </summary>
        public void OnDesignerAddColumn(object sender, EventArgs e)
        {
            (controlPeer as DesignerTablePanelPeer).AddColumn(DesignerTableControl.Columns.Count - 1);
        }

        /// <summary>
        /// creates DesignerButtonControl as the row editing buttons
        /// </summary>
        public void OnDesignerCreateRowEditingButtons(object sender, EventArgs e)
        {
            (controlPeer as DesignerTablePanelPeer).CreateRowEditingButtons();
        }
        #endregion

        /// <summary>
        /// The same control as DesignerTableControl, exposed as its base type. It is null under the
        /// same conditions.
        /// </summary>
        public TableControl TableControl
        {
            get { return DesignerTableControl; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base dispose runs before the components container is disposed.
            base.Dispose(disposing);
            if (disposing && components != null)
            {
                components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
}
}
