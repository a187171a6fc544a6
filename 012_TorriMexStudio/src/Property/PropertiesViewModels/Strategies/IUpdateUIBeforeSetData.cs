/*
 * Strategy updating the UI from the old and new values; it returns nothing.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IUpdateUIBeforeSetData
    {
        void UpdateUIBeforeSetData(object oldValue, object newValue);
    }
}
