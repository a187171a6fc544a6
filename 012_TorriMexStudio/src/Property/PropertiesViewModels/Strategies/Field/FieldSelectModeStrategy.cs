/*
 * Handles a field's select mode, which only matters when a select program is set.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldSelectModeStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible
    {

        public FieldSelectModeStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool returnVal = defaultReadOnly;

            if (ForceReadOnly)
                return true;

            // BLOBs are locked. This does not return early, so the select-program check still
            // runs.
            if (list.Attribute == StorageAttributeType.BLOB)
                returnVal = true;

            if (list.SelectProgram == null || list.SelectProgram.Isn == 0) // no select program, read only
                returnVal = true;

            return returnVal;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool returnVal = defaultVisibility;

            // Complex blobs hide the property, and other fields keep the default.
            if (list.IsComplexBlob())
                returnVal = false;

            return returnVal;
        }
    }
}
