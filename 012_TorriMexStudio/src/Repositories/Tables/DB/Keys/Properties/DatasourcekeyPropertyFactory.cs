/*
 * Maps each key property type to the name of the Key property it binds to, so the property sheet
 * reads and writes IsUnique, Name, IsPrimaryKey and eight more values on the key passed in.
 */
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Repositories.Tables.DB.Keys.Properties
{
    class DatasourcekeyPropertyFactory : PropertyWithBindingFactory
    {
        private Key key;

        public DatasourcekeyPropertyFactory(Key key)
            : base(key)
        {
            this.key = key;

            InitPropertyDescriptions();
        }

        /// <summary>
        /// Filled from the constructor right after the base constructor, so the table is complete
        /// before the factory is used; a property type left out here gets no binding description
        /// from this factory.
        /// </summary>
        private void InitPropertyDescriptions()
        {
            propertyDescriptions[PropType.DatasourcekeyUnique] = new PropertyDescription() { ValuePropertyName = "IsUnique" };
            propertyDescriptions[PropType.DatasourcekeyName] = new PropertyDescription() { ValuePropertyName = "Name" };
            propertyDescriptions[PropType.DatasourcekeyPrimarykey] = new PropertyDescription() { ValuePropertyName = "IsPrimaryKey" };
            propertyDescriptions[PropType.DatasourcekeyRangemode] = new PropertyDescription() { ValuePropertyName = "RangeMode" };
            propertyDescriptions[PropType.DatasourcekeyDirection] = new PropertyDescription() { ValuePropertyName = "Direction" };
            propertyDescriptions[PropType.DatasourcekeyDbinfo] = new PropertyDescription() { ValuePropertyName = "DbInfo" };
            propertyDescriptions[PropType.DatasourcekeyDbname] = new PropertyDescription() { ValuePropertyName = "DbName" };
            propertyDescriptions[PropType.DatasourcekeyIndextype] = new PropertyDescription() { ValuePropertyName = "IndexType" };
            // The Hint type binds the HasHint flag, while HintText binds the text itself;
            // DataSourcekeyHintTextStrategy uses HasHint to decide whether HintText can be edited.
            propertyDescriptions[PropType.DatasourcekeyHint] = new PropertyDescription() { ValuePropertyName = "HasHint" };
            propertyDescriptions[PropType.DatasourcekeyIsclustered] = new PropertyDescription() { ValuePropertyName = "IsClustered" };
            propertyDescriptions[PropType.DatasourcekeyHintText] = new PropertyDescription() { ValuePropertyName = "HintText" };
        }
    }
}
