/*
 * Configures the referenced-table property of a foreign key as a repository lookup. The class
 * declares no editor or display members of its own, so those interface methods come from
 * RepositoryStrategy.
 */
using System.Collections.Generic;
using TorriMex.Studio.Property;
using static TorriMex.Studio.Property.MagicObjects;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys.Properties
{
    class DatasourceforeignkeyReftableStrategy : RepositoryStrategy, IPropertyUIEditor, IPropertyDisplay
    {
        private Studio.DataSource.ForeignKey foreignKey;

        public DatasourceforeignkeyReftableStrategy(Studio.DataSource.ForeignKey foreignKey)
            : base(foreignKey, PropType.DatasourceforeignkeyReftable, MagicObjects.File)
        {
            this.foreignKey = foreignKey;
            // AddRange appends, so SQL, memory ISAM and XML datasources are added to whatever
            // model types the base already allows.
            AllowedModelTypes.AddRange(new List<ModelType>() { ModelType.DatasourceSql, ModelType.DatasourceMemoryisam, ModelType.DatasourceXml });
        }
    }
}
