/*
 * Strategy reporting, with no inputs, whether a property has data.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyHasData
    {
        bool PropertyHasData();
    }
}
