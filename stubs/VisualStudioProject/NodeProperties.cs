// Stand-in for the Visual Studio project framework: what the Properties window shows of a node.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// The browse object of a node. Subclasses add the properties to show; the class name shown
    /// above the grid comes from GetClassName.
    /// </summary>
    [ComVisible(true)]
    public class NodeProperties : ICustomTypeDescriptor
    {
        public NodeProperties(HierarchyNode node)
        {
            Node = node;
        }

        [Browsable(false)]
        public HierarchyNode Node { get; private set; }

        public virtual string GetClassName()
        {
            return GetType().Name;
        }

        #region ICustomTypeDescriptor

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetComponentName() { return Node.Caption; }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public PropertyDescriptorCollection GetProperties() { return TypeDescriptor.GetProperties(this, true); }
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return TypeDescriptor.GetProperties(this, attributes, true); }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        #endregion
    }
}
