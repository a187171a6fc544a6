/*
 * Builds the property-grid model for a datasource definition by registering strategies in the
 * inherited strategies map, keyed by PropType. Most strategies receive the definition so their
 * answers follow its live state. The access-key, key and XML parent-locate strategies instead take
 * the inherited container, which gives them the PropList and the editor context. Strategies for
 * the XML schema file, main element and root element name take no arguments.
 */
using static TorriMex.Studio.Property.MagicObjects;
using TorriMex.Studio.Property.PropertiesViewModels;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Repositories.Tables.DB.Properties
{
    internal class DataSourcePropertiesViewModel : PropertiesViewModel
    {
        private DataSourceDefinition dataSourceDefinition;

        public DataSourcePropertiesViewModel(DataSourceDefinition dataSourceDefinition)
            : base(dataSourceDefinition)
        {
            this.dataSourceDefinition = dataSourceDefinition;
            strategies[PropType.DatasourceCacheStrategy] = new DataSourceCacheStrategy(dataSourceDefinition);
            strategies[PropType.DatasourceIdentifyModifiedRow] = new DataSourceIdentifyModifiedRowStrategy(dataSourceDefinition);
            strategies[PropType.DatasourceResident] = new DataSourceResidentStrategy(dataSourceDefinition);
            strategies[PropType.DatasourcePosition] = new DataSourcePositionStrategy(dataSourceDefinition);
            strategies[PropType.DatasourceTableType] = new DataSourceTableTypeStrategy(dataSourceDefinition);
            // The access-key strategy needs the container so that, in SetData, it can reach the
            // PropList and switch encryption off when the key is cleared.
            strategies[PropType.DatasourceAccesskey] = new DataSourceAccessKeyStrategy(container, dataSourceDefinition);
            strategies[PropType.DatasourceEncryption] = new DataSourceEncryptionStrategy(dataSourceDefinition);
            strategies[PropType.DatasourceSize] = new DataSourceEncryptionStrategy(dataSourceDefinition);
            strategies[PropType.DatasourceXsdSchemaFile] = new DataSourceXsdSchemaFileStrategy();
            strategies[PropType.DatasourceViewMainElement] = new DatasourceViewMainElementStrategy();
            strategies[PropType.DatasourceRootElementName] = new DataSourceRootElementNameStrategy();            
            strategies[PropType.DatasourceDefaultPosition] = new DataSourceDefaultPositionStrategy();
            // The key strategy takes both the container, which feeds its editor, and the
            // definition, which feeds its read-only rule.
            strategies[PropType.DatasourceKey] = new DataSourceKeyStrategy(container, dataSourceDefinition);                        
            strategies[PropType.DatasourceHintText] = new DataSourceHintTextStrategy(dataSourceDefinition);
            strategies[PropType.DatasourceParentLocateIndex] = new DataSourceXMLParentLocateKeyStrategy(container);
            strategies[PropType.DatasourceDatabase] = new DataSourceDatabaseStrategy();
            strategies[PropType.DatasourceArraySize] = new DataSourceArraySizeStrategy();
        }       
    }
}
