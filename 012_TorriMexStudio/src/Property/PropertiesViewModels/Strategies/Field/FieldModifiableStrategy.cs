/*
 * Decides whether a field's modifiable property can be edited or shown. Locking depends on whether
 * a model is being edited and on the field's meta-tree and XSD flags, and visibility on whether
 * the field is a complex blob.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldModifiableStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public FieldModifiableStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;
            // A non-model field with a meta tree, and not under an XSD view compound, is locked;
            // every other field is editable, whatever defaultReadOnly was.
            if (!IsModel && !MetaTreeNull && !list.XsdUnderViewCompound)
                return true;
            return false;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            var result = defaultVisibility;
            // Complex blobs hide the property, and every other field keeps the caller's default.
            if (list.IsComplexBlob())
                result = false;
            return result;
        }
    }
}
