/*
 * Strategy returning a property's group name, given a default group name.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyGroup
    {
        string GetPropertyGroupName(string defaultGroupName);
    }
}
