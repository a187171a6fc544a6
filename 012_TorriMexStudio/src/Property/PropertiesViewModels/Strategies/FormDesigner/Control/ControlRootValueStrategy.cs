/*
 * Forces the storage type of the root-value property to '*', whatever default storage type is
 * passed in.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlRootValueStrategy : IPropertyStorageType
    {
        public ControlRootValueStrategy()
        { }

        public char GetStorageType(char defaultStorageType)
        {
            return '*';
        }

    }
}
