/*
 * Strategy reporting whether a property has an expression, given a default boolean.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyHasExpression
    {
        bool PropertyHasExpression(bool defaultValue);
    }
}
