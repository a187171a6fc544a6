/*
 * Shows the update style property only for real fields of data view and logic operations. It
 * unlocks the property only for a NUMERIC field of an SQL table in a data view operation.
 */
using com.torrimex.util;
using TorriMex.Studio.DataSource;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
	class FieldUpdateStyleStrategy : FieldStrategyBase, IPropertyVisible, IPropertyReadOnly
    {
        public FieldUpdateStyleStrategy(TorriMex.Studio.DataElement.IPropertyListContainer propertyListContainer) : base(propertyListContainer)
        {

        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // The incoming default is overwritten, so every case starts out read-only.
            defaultReadOnly = true;
            if (FieldViewModelType == FieldViewModelType.DataViewTask && propertyListContainer is TorriMex.Studio.Program.DataView.Operation.DataViewVariableOperation)
            {
                TorriMex.Studio.DataSource.Fld field = ((TorriMex.Studio.Program.DataView.Operation.DataViewVariableOperation)propertyListContainer).Variable.Fld;
                // The Dbh is cast to DataSourceDBH to reach its FmInfo; the null check on field
                // runs before that cast.
                if (field != null && ((DataSourceDBH)field.Dbh).FmInfo.IsSQLTable && list.Attribute == com.torrimex.util.StorageAttributeType.NUMERIC)
                {
                    defaultReadOnly = false;
                }
            }
            return defaultReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool isVisibility = defaultVisibility;
            // Model and virtual fields of either operation kind return hidden at once.
            if (FieldViewModelType == FieldViewModelType.LogicTask ||
            	    FieldViewModelType == FieldViewModelType.DataViewTask)
            {
                if (IsModel || IsVirtual)
                {
                    isVisibility = false;
                    return isVisibility;
                }
            }

            // Plain file fields are always hidden, so defaultVisibility survives only for a real,
            // non-model field of an operation.
            if (FieldViewModelType == FieldViewModelType.NormalFile)
                isVisibility = false;

            return isVisibility;
        }
    }
}
