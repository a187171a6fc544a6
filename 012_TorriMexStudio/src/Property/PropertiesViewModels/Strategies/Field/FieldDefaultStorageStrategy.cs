/*
 * Controls a field's DefaultStorage flag and, when it changes on a real field, rebuilds the
 * field's picture and storage. IsReadOnly and IsVisible only read state, while SetData does the
 * rebuild through list and Field.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using com.torrimex.util;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
    class FieldDefaultStorageStrategy : FieldStrategyBase, IPropertyReadOnly, IPropertyVisible, ISetPropertyData
    {
        public FieldDefaultStorageStrategy(IPropertyListContainer propertyListContainer)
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

            // A real field is locked while a meta tree exists. Models, and real fields without a
            // meta tree, are editable.
            if ((IsModel == false) && (!MetaTreeNull))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region IPropertyVisible

        public bool IsVisible(bool defaultVisibility)
        {
            bool visible = defaultVisibility;
            if (IsModel == false)
            {
                visible = ShowStorage;
            }
            if (list.IsVectorBlob() || list.IsDotNetBlob())
            {
                visible = false;
            }
            return visible;
        }
        #endregion

        #region ISetPropertyData

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // Models are not touched. For real fields the picture is refilled for the field's
            // database and blobs re-derive storage from their content. Database storage is then
            // recomputed for the driver, and DbType and UserType are emptied.
            if (IsModel == false)
            {
                list.FieldPictureFill(Field.Dbh);

                if (list.Attribute == StorageAttributeType.Blob)
                {
                    Storage storage = list.Content.GetBlobStorageFromContent();
                    list.Storage = storage;
                }
                Field.DbFldStorage((int)Field.Dbh.Db);
                list.DbType = "";
                list.UserType = "";
            }
        }
        #endregion
    }
}
