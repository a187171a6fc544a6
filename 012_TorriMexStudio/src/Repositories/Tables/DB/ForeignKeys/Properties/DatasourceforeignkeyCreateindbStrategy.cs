using TorriMex.Studio.Property.PropertiesViewModels.Strategies;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys.Properties
{
    /// <summary>
    /// A foreign key can be created in the database only for an SQL table; for any other table the
    /// property is read only.
    /// </summary>
    class DatasourceforeignkeyCreateindbStrategy : IPropertyReadOnly
    {
        private Studio.DataSource.ForeignKey foreignKey;

        public DatasourceforeignkeyCreateindbStrategy(Studio.DataSource.ForeignKey foreignKey)
        {
            this.foreignKey = foreignKey;
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            return defaultReadOnly || !foreignKey.CreateInDbIsAccessible;
        }
    }
}
