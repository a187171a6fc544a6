/*
 * Manages the link that pairs a date field with a time field. The link is stored in PartOfDatetime
 * as the partner's ISN, and the grid shows it as a display name. SetData checks the chosen partner
 * and, if it is acceptable, makes the link two-way. It also sets the storage of both fields and
 * releases any previously linked field. The editor lets the user pick a time field, and the
 * converter turns the stored ISN into a readable entry.
 */
using System;
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Field;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using System.ComponentModel;
using System.Drawing.Design;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldPartOfDateTimeStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, IPropertyDisplay, ISetPropertyData, IPropertyUIEditor
    {
        private IPropertyListContainer container;

        public FieldPartOfDateTimeStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
            container = propertyListContainer;
        }

        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool returnVal = defaultReadOnly;
            if (ForceReadOnly)
                return true;

            // TIME fields cannot set the link themselves. The link is chosen from the date side
            // and written onto the time field in SetData.
            if (list.Attribute == StorageAttributeType.TIME)
                returnVal = true;

            return returnVal;
        }
        #endregion

        #region IPropertyVisible

        public bool IsVisible(bool defaultVisibility)
        {
            // the default visibility is determined (in AttributeIsRelevant(PropType.PartOfDatetime)) according to the following:
            /* NON_MODEL tasks : map field with date or time attribute, and when the other 
             * NON_MODEL tasks : of the partOfDateTime field ("codepage") is 0 or the current field 
             * NON_MODEL-SQL tasks: map field with date or time attribute */
            // in addition when field is model then this property is treated according to model_sql logic of field
            bool returnVal = defaultVisibility;

            // For non-model fields the default is replaced by ShowSqlInformation, not combined
            // with it.
            if (!IsModel)
                returnVal = ShowSqlInformation;

            // This attribute filter runs after the model check, so these attributes stay hidden
            // even when ShowSqlInformation is true.
            if (list.Attribute == StorageAttributeType.BOOLEAN ||
                list.Attribute == StorageAttributeType.BLOB ||
                list.Attribute == StorageAttributeType.NUMERIC ||
                list.Attribute == StorageAttributeType.ALPHA ||
                list.Attribute == StorageAttributeType.UNICODE)
                returnVal = false;

            return returnVal;
        }
        #endregion

        #region IPropertyDisplay

        public TypeConverter GetConverter()
        {
            return new FieldIsnDisplayConverter(Field.Dbh.FldCollection);  // only int property that displayed as string need a converter
        }
        #endregion

        #region ISetPropertyData

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // The new value is already in list.PartOfDatetime as an ISN. It is turned into a
            // 1-based display index, which is why the range check below uses > 0 and <= Count.
            int displayIndex = Field.Dbh.FldCollection.Isn2DisplayIdx((int)list.PartOfDatetime);
            bool needToSetBsonValues = false;
            Fld partOfDateTimeFld = null;
            // An index outside the collection leaves the new value in place and changes nothing
            // else.
            if ((displayIndex > 0) && (displayIndex <= Field.Dbh.FldCollection.Items.Count))
            {
                // Example: ISN 5 at display index 2 gives Items[1].
                partOfDateTimeFld = (Fld)Field.Dbh.FldCollection[displayIndex - 1];

                // Because && binds tighter than ||, the partner is accepted in two cases: it is a
                // TIME field with no link yet, or it already points back to this field.
                if (partOfDateTimeFld.PropList.Attribute == StorageAttributeType.TIME &&
                   partOfDateTimeFld.PropList.PartOfDatetime == 0 ||
                   partOfDateTimeFld.PropList.PartOfDatetime == Field.Isn)
                {//TIME or partOfDateTimeFld not set 
                    // The ISN is written back through DisplayIdx2Isn so the stored value matches
                    // the entry that was actually checked.
                    list.PartOfDatetime = Field.Dbh.FldCollection.DisplayIdx2Isn(displayIndex);
                    needToSetBsonValues = true;
                }
                else
                    list.PartOfDatetime = Int32.Parse(oldValue.ToString());
            }
            if (needToSetBsonValues)
            {
                // This field's storage becomes MAP, its database storage is recalculated for its
                // database, and DbType and UserType are cleared.
                list.Storage = Storage.MAP;
                Field.DbFldStorage((int)Field.Dbh.Db);
                list.DbType = "";
                list.UserType = "";

                // set parent (time field)
                partOfDateTimeFld.PropList.Storage = Storage.PART_OF_DATETIME;
                // The time field takes this field's null settings and database name, and its
                // storage is recalculated after PART_OF_DATETIME is set.
                partOfDateTimeFld.PropList.AllowNull = list.AllowNull;
                partOfDateTimeFld.PropList.DefaultNull = list.DefaultNull;
                partOfDateTimeFld.PropList.DbName = list.DbName;
                partOfDateTimeFld.DbFldStorage((int)partOfDateTimeFld.Dbh.Db);
                // The back-link makes the pairing two-way. On the next call, the second test in
                // the accept condition sees it.
                partOfDateTimeFld.PropList.PartOfDatetime = Field.Isn;

                // reset the older index
                if (Int32.Parse(oldValue.ToString()) > 0 && Int32.Parse(oldValue.ToString()) != (int)list.PartOfDatetime)
                {
                    // Example: the old value is 3 and the new link is 5, so the field with ISN 3
                    // gets PartOfDatetime 0. An old value of 0, or one equal to the new link,
                    // skips this reset.
                    int oldDisplayIndex = Field.Dbh.FldCollection.Isn2DisplayIdx(Int32.Parse(oldValue.ToString()));
                    ((Fld)Field.Dbh.FldCollection.Items[oldDisplayIndex - 1]).PropList.PartOfDatetime = 0;
                }
            }
        }
        #endregion

        #region IPropertyUIEditor

        public UITypeEditor GetEditor()
        {
            // The selection editor works on this field, so it can offer candidate time fields from
            // the same collection.
            return new FldTimeFieldSelectionUIEditor(Field);
        }
        #endregion
    }
}
