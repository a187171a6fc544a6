/*
 * Shows a key's database-name property for SQL tables and for ISAM storage that supports key field
 * names; the default visibility passed in is ignored.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys.Properties
{
    class DatasourcekeyDbnameStrategy : IPropertyVisible
    {
        private Key key;

        public DatasourcekeyDbnameStrategy(Key key)
        {
            this.key = key;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return key.Dbh.FmInfo.IsSQLTable || key.Dbh.FmInfo.ISAMSupportKeyFieldNames;
        }
    }
}
