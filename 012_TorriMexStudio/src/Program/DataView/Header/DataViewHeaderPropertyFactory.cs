/*
 * Maps each shared data-source property type to the path of the header member it binds to. A value
 * uses ValuePropertyName and an expression uses ExpressionPropertyName, and the paths name members
 * of the header given to the constructor. Derived factories add or replace entries after this
 * constructor has filled the table.
 */
using System;
using TorriMex.Studio.Program.TaskItem;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Program.DataView.Header
{
    public class DataViewHeaderPropertyFactory : TaskLinePropertyFactory
    {
        public DataViewHeaderPropertyFactory(DataViewHeader line)
            : base(line)
        {
            InitPropertyDescriptions();
        }

        /// <summary>
        /// Init property with value and expression.
        /// </summary>
        private void InitPropertyDescriptions()
        {
            propertyDescriptions[PropType.DataSrcNum] = new PropertyDescription { ValuePropertyName = "DbhSource.ReferencedElementKey" };

            propertyDescriptions[PropType.DataSrcDesc] = new PropertyDescription { ValuePropertyName = "Name" };

            propertyDescriptions[PropType.Access] = new PropertyDescription { ValuePropertyName = "Access" };

            propertyDescriptions[PropType.ShareMode] = new PropertyDescription { ValuePropertyName = "DbShare" };

            propertyDescriptions[PropType.OpenMode] = new PropertyDescription { ValuePropertyName = "DbOpen" };

            propertyDescriptions[PropType.Cache] = new PropertyDescription { ValuePropertyName = "Cache" };

            propertyDescriptions[PropType.IdentifyModifiedRow] = new PropertyDescription { ValuePropertyName = "DelUpdMode" };

            // DataSourceName has only an expression path. Index carries both a value path to the
            // key reference and an expression path to the key expression.
            propertyDescriptions[PropType.DataSourceName] = new PropertyDescription { ExpressionPropertyName = "NameExp.ReferencedElementKey" };

            propertyDescriptions[PropType.XmlSrcVariable] = new PropertyDescription { ValuePropertyName = "XsdVar.ReferencedElementKey" };

            propertyDescriptions[PropType.Index] = new PropertyDescription { ValuePropertyName = "DbhKey.ReferencedElementKey", ExpressionPropertyName = "KeyExpression.ReferencedElementKey" };
        }
    }
}
