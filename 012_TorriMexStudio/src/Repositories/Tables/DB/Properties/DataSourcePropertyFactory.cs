/*
 * Maps each datasource PropType to the name or dotted path of the property on DataSourceDefinition
 * that supplies its value, for the binding factory base, which receives the definition. Encryption
 * is the one entry that also carries a value converter, EncryptionConvertor, which maps between
 * the stored Encr value and a bool. The remaining entries bind their values directly.
 */
using System;
using System.Windows.Data;
using com.torrimex.util;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Repositories.Tables.DB.Properties
{
    public class DataSourceDefinitionPropertyFactory : PropertyWithBindingFactory
    {
        public DataSourceDefinitionPropertyFactory(DataSourceDefinition dataSourceDefinition)
            : base(dataSourceDefinition)
        {
            InitPropertyDescriptions();
        }

        private void InitPropertyDescriptions()
        {
            propertyDescriptions[PropType.DatasourceName] = new PropertyDescription { ValuePropertyName = "Name" };
            propertyDescriptions[PropType.DatasourcePublicName] = new PropertyDescription() { ValuePropertyName = "PublicName" };
            propertyDescriptions[PropType.DatasourceAccesskey] = new PropertyDescription() { ValuePropertyName = "AccessKey" };
            // Encr is stored on the definition, and the converter exposes it to the grid as a
            // bool.
            propertyDescriptions[PropType.DatasourceEncryption] = new PropertyDescription() { ValuePropertyName = "Encr", ValueConverter = new EncryptionConvertor()  };
            propertyDescriptions[PropType.DatasourceCacheStrategy] = new PropertyDescription() { ValuePropertyName = "Cache" };
            propertyDescriptions[PropType.DatasourceResident] = new PropertyDescription() { ValuePropertyName = "Resident" };
            propertyDescriptions[PropType.DatasourceIdentifyModifiedRow] = new PropertyDescription() { ValuePropertyName = "DelUpdMode" };
            propertyDescriptions[PropType.DatasourceSize] = new PropertyDescription() { ValuePropertyName = "Size" };
            propertyDescriptions[PropType.DatasourceDatabase] = new PropertyDescription() { ValuePropertyName = "Database" };
            propertyDescriptions[PropType.DatasourceDbName] = new PropertyDescription() { ValuePropertyName = "DBName" };
            propertyDescriptions[PropType.DatasourceDatabaseInformation] = new PropertyDescription() { ValuePropertyName = "DatabaseInformation" };
            propertyDescriptions[PropType.DatasourceOwner] = new PropertyDescription() { ValuePropertyName = "Owner" };
            // The Position property binds RowIdentifier, the value that DataSourceKeyStrategy
            // tests to decide whether the key is editable.
            propertyDescriptions[PropType.DatasourcePosition] = new PropertyDescription() { ValuePropertyName = "RowIdentifier" };
            // These dotted paths go through a reference object to its ReferencedElementKey, not to
            // the reference itself.
            propertyDescriptions[PropType.DatasourceKey] = new PropertyDescription() { ValuePropertyName = "DataSourceKeyElementReference.ReferencedElementKey" };
            propertyDescriptions[PropType.DatasourceDefaultPosition] = new PropertyDescription() { ValuePropertyName = "DefaultPositionElementReference.ReferencedElementKey" };
            propertyDescriptions[PropType.DatasourceCheckExistence] = new PropertyDescription() { ValuePropertyName = "CheckExist" };
            propertyDescriptions[PropType.DatasourceTableType] = new PropertyDescription() { ValuePropertyName = "TableType" };
            // HasHint is the flag that DataSourceHintTextStrategy reads to unlock the hint text.
            propertyDescriptions[PropType.DatasourceHasHint] = new PropertyDescription() { ValuePropertyName = "HasHint"  };
            propertyDescriptions[PropType.DatasourceHintText] = new PropertyDescription() { ValuePropertyName = "HintText" };
            propertyDescriptions[PropType.DatasourceCursor] = new PropertyDescription() { ValuePropertyName = "UseSqlCursor" };
            propertyDescriptions[PropType.DatasourceArraySize] = new PropertyDescription() { ValuePropertyName = "ArraySize" };
            propertyDescriptions[PropType.DatasourceXsdSchemaFile] = new PropertyDescription() { ValuePropertyName = "XsdSchemaFile" };
            propertyDescriptions[PropType.DatasourceRootElementName] = new PropertyDescription() { ValuePropertyName = "RootElementName" };
            propertyDescriptions[PropType.DatasourceViewMainElement] = new PropertyDescription() { ValuePropertyName = "ViewMainElementName" };
            propertyDescriptions[PropType.DatasourceParentLocateIndex] = new PropertyDescription() { ValuePropertyName = "XmlParentLocateKey" };
        }
    }

    public class EncryptionConvertor : IValueConverter
    {

        /// <summary>
        /// Encr.YES maps to true and every other Encr value maps to false. The value must be a
        /// boxed Encr, because null or another type makes the cast throw.
        /// </summary>
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {         
          return ((Encr) value == Encr.YES);
        }
        /// <summary>
        /// true maps back to YES and false to NO, so any Encr other than YES returns as NO after a
        /// round trip. A null value makes the unboxing throw.
        /// </summary>
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {         
            return (((bool) value) ? Encr.YES : Encr.NO);
        }
    }
}
