/*
 * Builds the property-sheet view model for a key and registers one visibility or read-only
 * strategy for each key property that depends on the table's type, all wrapping the same key.
 * Assigning by index replaces any strategy already stored for those property types.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;
using TorriMex.Studio.Property.PropertiesViewModels;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys.Properties
{
    class DatasourcekeyPropertiesViewModel : PropertiesViewModel
    {
        private Key key;
        
        public DatasourcekeyPropertiesViewModel(Key key) : base(key)
        {
            this.key = key;

            strategies[PropType.DatasourcekeyHint] = new DatasourcekeyHintStrategy(key);
            strategies[PropType.DatasourcekeyHintText] = new DataSourcekeyHintTextStrategy(key);
            strategies[PropType.DatasourcekeyIsclustered] = new DatasourcekeyIsclusteredStrategy(key);
            strategies[PropType.DatasourcekeyIndextype] = new DatasourcekeyIndexTypeStrategy(key);
            strategies[PropType.DatasourcekeyPrimarykey] = new DatasourcekeyPrimarykeyStrategy(key);
            strategies[PropType.DatasourcekeyDbname] = new DatasourcekeyDbnameStrategy(key);
        }
    }
}
