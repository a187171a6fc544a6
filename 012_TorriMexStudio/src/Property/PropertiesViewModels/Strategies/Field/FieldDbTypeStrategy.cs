/*
 * Decides when a field's database type can be edited and when it is shown.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDbTypeStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible
    {
        public FieldDbTypeStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }
       
        #region IPropertyReadOnly
        /// <summary>
        /// The local isReadOnly means editable and is negated on return. Models start editable,
        /// while a real field is editable only on an SQL table. A Date field with a nonzero
        /// PartOfDatetime, or DefaultStorage, locks it. Example: a real field on an SQL table with
        /// DefaultStorage off and no link gives true, returned as false, so it is editable.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = true;
            if (ForceReadOnly)
            {
                return true;
            }
                if (IsModel == false)
                {
                    isReadOnly = IsSQLTable;
                }
            if ((list.Attribute == StorageAttributeType.Date) && (list.PartOfDatetime != 0 ))
            {
                isReadOnly = false;
            }
            if (list.DefaultStorage)

            {
                    isReadOnly = false;
                }

            return !isReadOnly;
        }
        
        #endregion

        #region IPropertyVisible
     
            public bool IsVisible(bool defaultVisibility)
            {
                bool visible = defaultVisibility;
                // Real fields follow ShowSqlInformation. Time fields with a PartOfDatetime and
                // vector or .NET blobs are hidden regardless.
                if (IsModel == false)
                {
                    visible = ShowSqlInformation;
                }
                if ((list.Attribute == StorageAttributeType.Time) && (list.PartOfDatetime != 0))

                {
                    visible = false;
                }
               
                if (list.IsVectorBlob() || list.IsDotNetBlob())
                {
                    visible = false;
                 
                }
                return visible;
           
        }
        #endregion
    }
}
