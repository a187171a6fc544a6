/*
 * Decides when a field's database information is shown. Editing follows the grid's default unless
 * ForceReadOnly is set.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDbInfoStrategy : FieldStrategyBase, IPropertyVisible, IPropertyReadOnly
    {
        public FieldDbInfoStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }
       
        #region IPropertyReadOnly
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (ForceReadOnly)
            {
                return true;
            }
            return defaultReadOnly;
        }

        #endregion
        public bool IsVisible(bool defaultVisibility)
        {
            bool visible = defaultVisibility;
            // Real fields on a driver other than MgTableDriver follow ShowSqlInformation. Models
            // and MgTableDriver fields are always shown, so the incoming default is not used.
            if ((IsModel == false)
                &&
                (Db != DriverDB.MgTableDriver))
            {
                visible = ShowSqlInformation;
            }
            else
            {
                visible = true;
            }
            // The later checks can only hide: a Time field with a PartOfDatetime, or a vector or
            // .NET blob.
            if (((list.Attribute == StorageAttributeType.Time) && (list.PartOfDatetime != 0)))
            {
                visible = false;
            }


            if (list.IsVectorBlob() || list.IsDotNetBlob())
            {
               
                visible = false;
            }
            return visible;
        }

    }
}
