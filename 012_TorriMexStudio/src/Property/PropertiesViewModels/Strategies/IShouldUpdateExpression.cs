/*
 * Strategy deciding from a single value whether an expression should be updated.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IShouldUpdateExpression
    {
        bool ShouldUpdateExpression(object val);
    }
}
