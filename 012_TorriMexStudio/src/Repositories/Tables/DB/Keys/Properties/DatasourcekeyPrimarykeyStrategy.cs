/*
 * Controls a key's primary-key property: it is shown only for SQL tables and stays read-only
 * unless the key is unique, so a non-unique key cannot be marked primary here.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys.Properties
{
    class DatasourcekeyPrimarykeyStrategy : IPropertyVisible, IPropertyReadOnly
    {
        private Key key;

        public DatasourcekeyPrimarykeyStrategy(Key key)
        {
            this.key = key;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return key.Dbh.FmInfo.IsSQLTable;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return !key.IsUnique;
        }
    }
}
