/*
 * Builds the property-grid model for a datasource foreign key. It registers strategies in the
 * inherited strategies map for the referenced-table, primary-key and create-in-db properties, and
 * all of them share the one foreign key object.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys.Properties
{
    internal class DatasourceForeignKeyPropertiesViewModel : PropertiesViewModel
    {
        private Studio.DataSource.ForeignKey foreignkey;

        public DatasourceForeignKeyPropertiesViewModel(Studio.DataSource.ForeignKey foreignkey)
            : base(foreignkey)
        {
            this.foreignkey = foreignkey;
            strategies[PropType.DatasourceforeignkeyReftable] = new DatasourceforeignkeyReftableStrategy(foreignkey);
            strategies[PropType.DatasourceforeignkeyPrimarykey] = new DatasourceForeignKeyPrimaryKeyStrategy(foreignkey);
            strategies[PropType.DatasourceforeignkeyCreateindb] = new DatasourceforeignkeyCreateindbStrategy(foreignkey);
        }  
     }
}
