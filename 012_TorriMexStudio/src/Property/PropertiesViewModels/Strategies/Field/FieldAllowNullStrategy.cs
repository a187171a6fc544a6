/*
 * Controls a field's AllowNull property and, when it is set, carries the change to a linked
 * part-of-datetime field. IsReadOnly and IsVisible read the shared list, while SetData writes to
 * it and to the linked field's list.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    public class FieldAllowNullStrategy : FieldStrategyBase,IPropertyReadOnly,IPropertyVisible,ISetPropertyData
    {
        public FieldAllowNullStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {

        }

       
       /// <summary>
       /// The local isReadOnly actually means editable and is negated on return. AllowNull enabled
       /// on an Alpha field gives true, which is returned as false (editable). A Blob gives false,
       /// which is returned as read-only.
       /// </summary>
       public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = defaultReadOnly;
            if (ForceReadOnly)
            {
                return true;
            }
            isReadOnly =  IsAllowNullEnabled && !(list.Attribute == StorageAttributeType.Blob);
        
            // A Time field with a PartOfDatetime is locked, even when AllowNull is enabled.
            if ((list.Attribute == StorageAttributeType.Time &&
              list.PartOfDatetime != 0))
                 
            {
                isReadOnly = false;
            }
       
            return !isReadOnly;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            bool visible = defaultVisibility;
            if ((list.IsActiveXOROLEBlob()) || (list.IsDotNetBlob()))
            {
                visible = false;

            }
            return visible;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            if (list.Attribute == StorageAttributeType.Blob)
            {
                list.AllowNull = true;
            }

            // newValue is unboxed as bool, so it must hold one. Turning AllowNull on re-inherits
            // DefaultNull.
            if ((bool)newValue)
            {
                list.ReInherit(PropType.DefaultNull);
            }

            // The linked field found through PartOfDatetime gets the same AllowNull, has its null
            // state reset and has its DefaultNull re-inherited.
            if (list.PartOfDatetime > 0)
            {
                int displayIdx = Field.Dbh.FldCollection.Isn2DisplayIdx((int)list.PartOfDatetime);
                Fld fld = (Fld)Field.Dbh.FldCollection[displayIdx];
                fld.PropList.AllowNull = (bool)newValue;
                fld.FldNullFldReset();
                fld.PropList.ReInherit(PropType.DefaultNull);
            }
        }
    }
}
