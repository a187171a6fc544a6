/*
 * Shows the no-quote range property only for string-like attributes.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldSrngNoQuoteStrategy : FieldStrategyBase, IPropertyVisible
    {

        public FieldSrngNoQuoteStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            // Numeric, date, boolean, time and BLOB fields hide the property. Other attributes,
            // such as ALPHA and UNICODE, keep the caller's default.
            if (list.Attribute == StorageAttributeType.NUMERIC ||
                list.Attribute == StorageAttributeType.DATE ||
                list.Attribute == StorageAttributeType.BOOLEAN ||
                list.Attribute == StorageAttributeType.TIME ||
                list.Attribute == StorageAttributeType.BLOB)
                returnVal = false;

            return returnVal;
        }
    }
}
