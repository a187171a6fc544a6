/*
 * Decides when a field's database name is shown. Editing follows the grid's default unless
 * ForceReadOnly is set.
 */
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDbNameStrategy : FieldStrategyBase, IPropertyVisible, IPropertyReadOnly
    {
        public FieldDbNameStrategy(IPropertyListContainer propertyListContainer)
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
            // Real fields on a driver other than MgTableDriver show the name only for SQL tables.
            // Models and MgTableDriver fields start as shown.
            if ((IsModel == false)
                &&
                (Db != DriverDB.MgTableDriver))
            {
                visible = IsSQLTable;
            }
            else
            {
                visible = true;
            }
            // Time fields with a PartOfDatetime and vector or .NET blobs are hidden regardless.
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
