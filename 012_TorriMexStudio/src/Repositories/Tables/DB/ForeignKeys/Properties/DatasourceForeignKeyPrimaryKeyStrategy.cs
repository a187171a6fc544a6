/*
 * Decides how the primary-key property of a datasource foreign key behaves in the property grid.
 * It is editable only when DBHDefined is true on the foreign key, it is edited through the shared
 * datasource-key editor, and it is shown through the element-reference display converter. All
 * three answers read the one foreign key given at construction, so they follow its current state.
 */
using System.ComponentModel;
using System.Drawing.Design;
using static TorriMex.Studio.Property.MagicObjects;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys.Properties
{
    class DatasourceForeignKeyPrimaryKeyStrategy : IPropertyReadOnly, IPropertyUIEditor, IPropertyDisplay
    {
        private Studio.DataSource.ForeignKey foreignKey;

        public DatasourceForeignKeyPrimaryKeyStrategy(Studio.DataSource.ForeignKey foreignKey)
        {
            this.foreignKey = foreignKey;
        }

        /// <summary>
        /// The incoming default is overwritten, so only DBHDefined decides the result: true makes
        /// the property editable and false makes it read-only.
        /// </summary>
        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (foreignKey.DBHDefined)
            {
                defaultReadOnly = false;
            }
            else
            {
                defaultReadOnly = true;
            }
            return defaultReadOnly;
        }

        public UITypeEditor GetEditor()
        {
            // A new editor is created on each call and tagged with the primary-key PropType so it
            // knows which property it serves.
            return new DataSourceKeyUIEditor(foreignKey, PropType.DatasourceforeignkeyPrimarykey);
        }

        public TypeConverter GetConverter()
        {
            return new ComponentElementReferenceDisplayConverter(MagicObjects.Key, foreignKey);
        }
    }
}
