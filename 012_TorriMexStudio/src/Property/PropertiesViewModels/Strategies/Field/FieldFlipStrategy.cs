/*
 * Shows the flip property only for fields whose storage attribute is not NUMERIC, DATE, BLOB, TIME
 * or DOTNET.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldFlipStrategy : FieldStrategyBase, IPropertyVisible
    { 
        public FieldFlipStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        { }

        public bool IsVisible(bool defaultVisibility)
        {

            var result = defaultVisibility;
            // ALPHA and UNICODE fall through and keep defaultVisibility, as does any other
            // attribute not listed here.
            if (list.Attribute == StorageAttributeType.NUMERIC
                || list.Attribute == StorageAttributeType.DATE
                || list.Attribute == StorageAttributeType.BLOB
                || list.Attribute == StorageAttributeType.TIME
                || list.Attribute == StorageAttributeType.DOTNET
            )
                result = false;
            return result;
        }
    }
}
