/*
 * Strategy deciding whether a property is visible, given the caller's default visibility.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyVisible
    {
        bool IsVisible(bool defaultVisibility);
    }
}
