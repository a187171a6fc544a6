/*
 * Strategy supplying a property's name as a plain string.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyName
    {
        string GetPropertyName();
    }
}
