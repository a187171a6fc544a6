/*
 * Forwards every IPresentableProperty member, including GetValue and GetEnumerationType, unchanged
 * to the property given at construction. Subclasses override only what they change: the
 * activation-blob proxy replaces IsObject, PropertyType and GetValue, and the hierarchical wrapper
 * replaces GetValue, Name, PresentationGroupIdentifier and SubItemsPrefix.
 */
using System.Reflection;

namespace Torrimex.iBolt.Common.Presentation
{
    /// <summary>
    /// A general purpose base wrapper for an IPresentableProperty.
    /// </summary>
    public class PresentablePropertyWrapper : IPresentableProperty
    {
        public virtual FieldWidthHint AdvisedWidthHint
        {
            get { return WrappedProperty.AdvisedWidthHint; }
        }

        public virtual string DisplayName
        {
            get { return WrappedProperty.DisplayName; }
        }

        public virtual bool IsCollection
        {
            get { return WrappedProperty.IsCollection; }
        }

        public virtual bool IsObject
        {
            get { return WrappedProperty.IsObject; }
        }

        public virtual bool IsReference
        {
            get { return WrappedProperty.IsReference; }
        }

        public virtual string Name
        {
            get { return WrappedProperty.Name; }
        }

        public virtual string PresentationGroupIdentifier
        {
            get { return WrappedProperty.PresentationGroupIdentifier; }
        }

        public virtual PropertyInfo PresentedProperty
        {
            get { return WrappedProperty.PresentedProperty; }
        }

        public virtual System.Type PropertyType
        {
            get { return WrappedProperty.PropertyType; }
        }

        public virtual int SortPriority
        {
            get { return WrappedProperty.SortPriority; }
        }

        public virtual string SubItemsPrefix
        {
            get { return WrappedProperty.SubItemsPrefix; }
        }

        /// <summary>
        /// Set once by the constructor; the private setter keeps subclasses from swapping it.
        /// Subclasses use it to reach the inner property directly, e.g. to read a value from the
        /// parent's object.
        /// </summary>
        protected IPresentableProperty WrappedProperty { get; private set; }

        public PresentablePropertyWrapper(IPresentableProperty wrappedProperty)
        {
            WrappedProperty = wrappedProperty;
        }

        public virtual System.Type GetEnumerationType()
        {
            return WrappedProperty.GetEnumerationType();
        }

        /// <summary>
        /// Subclasses call base.GetValue to get the raw wrapped value before transforming it, as
        /// the blob proxy does when it reads the Base64 string it then decodes.
        /// </summary>
        public virtual object GetValue(object fromObject, object[] indexes, PresentationContext context)
        {
            return WrappedProperty.GetValue(fromObject, indexes, context);
        }
    }
}
