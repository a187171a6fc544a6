/*
 * Controls a key's clustered property: it is shown only for SQL tables, and its display converter
 * forbids choosing True whenever the key's FoundClustered flag is set, while False stays
 * available.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using System.ComponentModel;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys.Properties
{
    class DatasourcekeyIsclusteredStrategy : IPropertyVisible, IPropertyDisplay
    {
        private Key key;

        public DatasourcekeyIsclusteredStrategy(Key key)
        {
            this.key = key;
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return key.Dbh.FmInfo.IsSQLTable;
        }

        public TypeConverter GetConverter()
        {
            // FoundClustered is read each time a converter is requested, not stored when the
            // strategy is built.
            bool isTrueAllowed = !key.FoundClustered;

            return new BooleanDisplayConverter() { IsTrueAllowed = isTrueAllowed };
        }
    }
}
