/*
 * Strategy reporting, as a bool, whether zoom is enabled for a property.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyEnableZoom
    {
        bool EnableZoom();
    }
}
