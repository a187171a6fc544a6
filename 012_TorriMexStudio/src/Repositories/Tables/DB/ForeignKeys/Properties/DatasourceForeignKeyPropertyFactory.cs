/*
 * Tells the binding factory which property path on the foreign key supplies the value of each grid
 * property. Dotted paths reach through a reference object to its ReferencedElementKey.
 */
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Repositories.Tables.DB.ForeignKeys.Properties
{
    internal class DatasourceForeignKeyPropertyFactory : PropertyWithBindingFactory
    {
        private Studio.DataSource.ForeignKey fkey;

        public DatasourceForeignKeyPropertyFactory(Studio.DataSource.ForeignKey fkey)
            : base(fkey)
        {
            this.fkey = fkey;
            InitPropertyDescriptions();
        }

        private void InitPropertyDescriptions()
        {
            // These paths are plain strings that the compiler does not check, so they must follow
            // any rename of the matching properties on the foreign key.
            propertyDescriptions[PropType.DatasourceforeignkeyName] = new PropertyDescription { ValuePropertyName = "Name" };
            propertyDescriptions[PropType.DatasourceforeignkeyReftable] = new PropertyDescription { ValuePropertyName = "ReferencedDbh.ReferencedElementKey" };
            propertyDescriptions[PropType.DatasourceforeignkeyPrimarykey] = new PropertyDescription { ValuePropertyName = "ForeignKeyElementReference.ReferencedElementKey" };
            propertyDescriptions[PropType.DatasourceforeignkeyCreateindb] = new PropertyDescription { ValuePropertyName = "CreateInDb" };
        }
    }
}
