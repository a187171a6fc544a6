/*
 * Controls the null-value property of a field: when it is editable, when it is visible, and which
 * converter shows the value. The read-only rule matches the null-display strategy, and the
 * converter follows the type of the stored null value.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field;
using System.ComponentModel;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldNullValueStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyDisplay, IPropertyVisible
    {
        public FieldNullValueStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Inverted flag, as in the null-display strategy. The property ends read-only only for
            // a non-BLOB field that is not nullable, or when ForceReadOnly is set.
            bool returnVal = true;

            if (ForceReadOnly)
                return true;

            if (list.Attribute != StorageAttributeType.BLOB)
            {
                if (!IsNullable)
                    returnVal = false;
                else if (!IsModel)
                    returnVal = true;
            }

            return !returnVal;
        }
        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            // Any BLOB hides the property, not just particular blob kinds.
            if (list.Attribute == StorageAttributeType.BLOB)
                returnVal = false;

            return returnVal;
        }
        public TypeConverter GetConverter()
        {
            // The converter is built from the stored value's ValType. When no NullValue exists,
            // null is returned.
            if (list.NullValue != null)
                return new MgValConverter(list.NullValue.ValType);

            return null;
        }
    }
}
