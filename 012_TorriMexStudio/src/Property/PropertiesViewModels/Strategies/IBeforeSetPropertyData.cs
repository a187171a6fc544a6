/*
 * Strategy hook taking the old and new values; it returns nothing, so it cannot veto.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IBeforeSetPropertyData
    {
        void BeforeSetData(object oldValue, object newValue);
    }
}
