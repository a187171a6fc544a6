/*
 * Strategy returning a storage type as a single char, given a default char.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyStorageType
    {
        char GetStorageType(char defaultStorageType);
    }
}
