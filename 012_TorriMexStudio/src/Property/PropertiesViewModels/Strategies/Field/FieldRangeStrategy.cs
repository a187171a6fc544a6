/*
 * Handles a field's range property: ForceReadOnly can lock it, and any BLOB hides it.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldRangeStrategy : FieldStrategyBase, IPropertyVisible, IPropertyReadOnly
    {

        public FieldRangeStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;

            // If not forced, the caller's default decides.
            return defaultReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            if (list.Attribute == StorageAttributeType.BLOB)
                returnVal = false;

            return returnVal;
        }
    }
}
