/*
 * Shows a key's hint property only when the key's table is an SQL table; the default visibility
 * passed in is ignored.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys.Properties
{
    class DatasourcekeyHintStrategy : IPropertyVisible
    {
        private Key key;

        public DatasourcekeyHintStrategy(Key key)
        {
            this.key = key;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return key.Dbh.FmInfo.IsSQLTable;
        }
    }
}
