/*
 * Strategy reporting, as a bool, whether a property can be merged.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyMergable
    {
        bool IsPropertyMergable();
    }
}
