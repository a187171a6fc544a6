/*
 * Shows a key's index-type property for SQL tables and for tables whose driver is the Xml driver;
 * the passed-in default is ignored.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using com.torrimex.util;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys.Properties
{
    class DatasourcekeyIndexTypeStrategy : IPropertyVisible
    {
        private Key key;

        public DatasourcekeyIndexTypeStrategy(Key key)
        {
            this.key = key;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return key.Dbh.FmInfo.IsSQLTable || key.Dbh.Db == DriverDB.Xml;
        }
    }
}
