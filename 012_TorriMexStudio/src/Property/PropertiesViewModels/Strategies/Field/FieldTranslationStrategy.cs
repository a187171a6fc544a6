
/*
 * Locks a field's translation property for data view fields and UNICODE fields, and hides it for
 * BLOBs.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldTranslationStrategy : FieldStrategyBase, IPropertyReadOnly,IPropertyVisible
    {
        public FieldTranslationStrategy(TorriMex.Studio.DataElement.IPropertyListContainer propertyListContainer) : base(propertyListContainer)
        {
            
        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
                return true;

            if (list.Attribute == com.torrimex.util.StorageAttributeType.UNICODE)
                return true;

            // Returns false whatever defaultReadOnly says, so every other field is editable.
            return false;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool isVisibility = defaultVisibility;
            // Only BLOB is hidden; every other attribute keeps the visibility passed in.
            if (list.Attribute == com.torrimex.util.StorageAttributeType.BLOB)
                isVisibility = false;
            return isVisibility;
        } 
    }
}
