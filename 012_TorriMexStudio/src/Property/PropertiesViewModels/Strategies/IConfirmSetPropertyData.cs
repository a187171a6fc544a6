/*
 * Strategy returning a bool confirmation given both the old and new values.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IConfirmSetPropertyData
    {
        bool Confirm(object oldValue, object newValue);
    }
}
