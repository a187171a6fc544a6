/*
 * Strategy returning a bool confirmation for a reset, given only the old value.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IConfirmResetPropertyData
    {
        bool Confirm(object oldValue);
    }
}
