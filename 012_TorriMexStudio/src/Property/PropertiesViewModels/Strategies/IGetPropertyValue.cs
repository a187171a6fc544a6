/*
 * Strategy producing a property value, where the flag selects a special display form.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IGetPropertyValue
    {
        object GetPropertyValue(bool specialDisplay);
    }
}
