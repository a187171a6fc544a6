/*
 * Read-only flag telling whether a display shows the default value.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters
{
    public interface IDefaultValueShown
    {
        bool ShowsDefaultValue
        {
            get;
        }
    }
}
