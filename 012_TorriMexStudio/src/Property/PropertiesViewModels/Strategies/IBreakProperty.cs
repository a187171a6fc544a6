/*
 * Strategy contract with a single parameterless, void BreakProperty command.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IBreakProperty
    {
        void BreakProperty();
    }
}
