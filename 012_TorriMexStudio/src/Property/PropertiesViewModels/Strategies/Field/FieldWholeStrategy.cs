/*
 * Shows a field's whole property only for storage attributes outside the list tested below,
 * NUMERIC among them.
 */
using com.torrimex.util;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
	class FieldWholeStrategy : FieldStrategyBase, IPropertyVisible
    {
        public FieldWholeStrategy(TorriMex.Studio.DataElement.IPropertyListContainer propertyListContainer) : base(propertyListContainer)
        {
		}

        #region IStyleBase Members

        public bool IsVisible(bool defaultVisibility)
        {
            bool isVisiblity = defaultVisibility;
            // ALPHA, UNICODE, DATE, BOOLEAN, TIME and BLOB all force false. Nothing here ever
            // forces true, so any other attribute gets the caller's default.
            if (
                list.Attribute == StorageAttributeType.ALPHA ||
                list.Attribute == StorageAttributeType.UNICODE ||
				list.Attribute == StorageAttributeType.DATE ||
				list.Attribute == StorageAttributeType.BOOLEAN ||
                list.Attribute == StorageAttributeType.TIME ||
                list.Attribute == StorageAttributeType.BLOB)
                isVisiblity = false;
            return isVisiblity;
        }

        #endregion
    }
}
