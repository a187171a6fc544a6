using com.torrimex.util;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    /// <summary>
    /// Handles negative magic attribute.
    /// Negative has meaning only for numeric fields, therefore visibility of this property is relevant only for field with one of the numeric attributes.
    /// </summary>
    class FieldNegativeStrategy : FieldStrategyBase, IPropertyVisible
    {

        public FieldNegativeStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            // Negative is hidden for every non-numeric attribute; any other attribute keeps the
            // default visibility.
            if (list.Attribute == StorageAttributeType.BOOLEAN ||
                list.Attribute == StorageAttributeType.BLOB ||
                list.Attribute == StorageAttributeType.TIME ||
                list.Attribute == StorageAttributeType.ALPHA ||
                list.Attribute == StorageAttributeType.UNICODE ||
                list.Attribute == StorageAttributeType.DATE)
                returnVal = false;

            return returnVal;
        }
    }
}
