/*
 * Controls a field's DefaultNull property and keeps a linked part-of-datetime field in step with
 * it. IsReadOnly and IsVisible read the shared list. SetData re-inherits default values and copies
 * DefaultNull to the linked field.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.DataElement;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDefaultNullStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible,
                                     ISetPropertyData
    {
        public FieldDefaultNullStrategy(IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }
       
        #region IPropertyReadOnly
        /// <summary>
        /// The local isReadOnly means editable and is negated on return. Blobs and non-nullable
        /// fields are locked, nullable real fields are editable, and nullable models follow
        /// IsAllowNullEnabled. A Time field with a PartOfDatetime is locked last.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {

            bool isReadOnly = true;
            if (ForceReadOnly)
            {
                return true;
            }

            isReadOnly = IsAllowNullEnabled && !(list.Attribute == StorageAttributeType.Blob);
            
            if (list.Attribute != StorageAttributeType.Blob)
            {
                if (IsNullable == false)
                {
                    isReadOnly = false;
                }
                else
                {
                    if (IsModel == false)
                    {
                        isReadOnly = true;

                    }
                }
            }
            if ((list.Attribute == StorageAttributeType.Time) && (list.PartOfDatetime != 0))
                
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
            if ((list.IsActiveXOROLEBlob()) || (list.IsDotNetBlob()))
            {
                visible = false;

            }
            return visible;
        }

        #endregion

        #region ISetPropertyData

        public void SetData(object oldValue, object newValue,bool originatedFromPropertyGrid)
        {
            int displayIdx = 0;

            // When DefaultNull is on, a set DefaultValue is re-inherited, and so is the linked
            // field's DefaultValue.
            if (list.DefaultNull)
            {
                if (list.DefaultValue != null)
                    list.ReInherit(PropType.DefaultValue);

                if (list.PartOfDatetime > 0)
                {
                    // Isn2DisplayIdx maps PartOfDatetime to a display index, and the collection is
                    // then read one position below that index.
                    displayIdx = Field.Dbh.FldCollection.Isn2DisplayIdx((int)list.PartOfDatetime);
                    ((Fld)Field.Dbh.FldCollection[displayIdx - 1]).PropList.ReInherit(PropType.DefaultValue);
                 
                }
            }
            // Runs whether DefaultNull was turned on or off, so the linked field always ends with
            // the same DefaultNull.
            if (list.PartOfDatetime > 0)
            {
                displayIdx = Field.Dbh.FldCollection.Isn2DisplayIdx((int)list.PartOfDatetime);
                ((Fld)Field.Dbh.FldCollection[displayIdx - 1]).PropList.DefaultNull = list.DefaultNull;

            }
        }
        #endregion

    }
}
