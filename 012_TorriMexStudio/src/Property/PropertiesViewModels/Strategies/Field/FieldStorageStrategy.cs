using com.torrimex.util;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Utils;
using System.Collections;
using System.Linq;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    /// <summary>
    /// Storage setting: edited only in some cases, with the options limited to those the field
    /// allows and the database storage reapplied after a change.
    /// </summary>
    class FieldStorageStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, IPropertyEnumSubset, ISetPropertyData
    {
        public FieldStorageStrategy(DataElement.IPropertyListContainer propertyListContainer)
            : base(propertyListContainer)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Holds "editable", and the inverse is returned; each rule below can only make the
            // field editable.
            bool returnVal = true;

            if (ForceReadOnly)
                return true;

            if (!IsModel && IsVirtual && !IsSQLTask)
                returnVal = false;

            if (list.Attribute == StorageAttributeType.BLOB && list.FieldStyle == FldStyle.PICTURE &&
                list.Content == BlobContent.BINARY)
                returnVal = false;

            if (list.Attribute == StorageAttributeType.DATE || list.Attribute == StorageAttributeType.TIME)
            {
                // A date or time field linked to its partner can edit storage.
                if (list.PartOfDatetime != 0)
                    returnVal = false;
            }

            if (list.DefaultStorage)
                returnVal = false;


            return !returnVal;
        }
        public bool IsVisible(bool defaultVisibility)
        {
            // the default visibility is determined (in AttributeIsRelevant(PropType.Storage)) according to the following:
            /* NON_MODEL tasks - string attributes
             * NON_MODEL tasks - numeric attributes where picture mask isn't empty
             * NON_MODEL-SQL tasks - string attributes
             * NON_MODEL-SQL tasks - supported numerics:  attributes without HEB/5BYTE/VARYING DIGIT attribute and picture doesn't have more than one dot (.)
             * Model tasks - (this redundant rule is added only to emphasize the behavior) none of the above, therfore set to false  */

            bool returnVal = defaultVisibility; // SQL and SET are from meta

            // Model fields never show storage; other fields follow ShowStorage, and .NET and
            // vector blobs are always hidden.
            if (IsModel)
                returnVal = false;

            else
                returnVal = ShowStorage;

            if (list.IsDotNetBlob() || list.IsVectorBlob())
                returnVal = false;

            return returnVal;
        }
        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // In language 'J' the picture is refilled first, so storage is derived from the
            // updated picture.
            if (Language == 'J')
                list.FieldPictureFill(Field.Dbh);
            Field.DbFldStorage((int)Field.Dbh.Db);
            // After the storage change the field is marked ONLINE.
            list.DatabaseDefinition = DatabaseDefinitionType.ONLINE;
        }

        public IList GetEnumSubset()
        {
            // Only storage values valid for this field are offered, as boxed values for the enum
            // editor.
            return Field.FieldStorageOptions().Select(n => n.Val).Cast<object>().ToList();
        }
    }
}
