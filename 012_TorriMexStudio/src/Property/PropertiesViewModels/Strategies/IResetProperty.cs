/*
 * Strategy with one parameterless, void command that resets a property value.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IResetProperty
    {
        void ResetValue();
    }
}
