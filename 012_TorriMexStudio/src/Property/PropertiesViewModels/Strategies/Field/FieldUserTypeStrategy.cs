/*
 * Decides when a field's user type property is shown and editable, from SQL table, date part and
 * storage attributes.
 */
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
	class FieldUserTypeStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public FieldUserTypeStrategy(TorriMex.Studio.DataElement.IPropertyListContainer propertyListContainer) : base(propertyListContainer)
        {
        }

        #region IStyleBase Members

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The method returns the negation of this flag. A model keeps it true, so the method
            // returns false, unless a DATE field with a date part or DefaultStorage clears the
            // flag and the method returns true. A non-model field first takes IsSQLTable.
            bool isReadOnly = true;
            if (ForceReadOnly)
                return true;
            if (!IsModel)
                isReadOnly = IsSQLTable;
            if (list.Attribute == StorageAttributeType.DATE && list.PartOfDatetime != 0)
                isReadOnly = false;
            if (list.DefaultStorage == true)
                isReadOnly = false;
            return !isReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool isVisiblity = defaultVisibility;
            // Later checks override earlier ones: a non-model field starts from
            // ShowSqlInformation, then TIME date parts and vector or .NET BLOBs are hidden.
            if (!IsModel)
                isVisiblity = ShowSqlInformation;
            if (list.Attribute == StorageAttributeType.TIME && list.PartOfDatetime != 0)
                isVisiblity = false;
            if (list.IsVectorBlob() || list.IsDotNetBlob())
                isVisiblity = false;
            return isVisiblity;
        }

        #endregion 
    }
}
