/*
 * Decides when a key's hint-text property is shown and editable: it appears only for SQL tables,
 * and there it stays read-only until the key has a hint. Both passed-in defaults are ignored.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys.Properties
{
    class DataSourcekeyHintTextStrategy : IPropertyVisible, IPropertyReadOnly
    {
        private Key key;

        public DataSourcekeyHintTextStrategy(Key key)
        {
            this.key = key;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return key.Dbh.FmInfo.IsSQLTable;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return key.Dbh.FmInfo.IsSQLTable && !key.HasHint;
        }
    }
}
