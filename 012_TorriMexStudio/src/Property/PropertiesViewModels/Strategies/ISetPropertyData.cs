/*
 * Strategy setting data from the old and new values; the flag says whether the property grid
 * originated the change.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface ISetPropertyData
    {
        void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid);
    }
}
