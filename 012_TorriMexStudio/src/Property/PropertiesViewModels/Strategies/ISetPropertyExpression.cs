/*
 * Strategy setting an expression from the old and new values, returning nothing.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface ISetPropertyExpression
    {
        void SetExpression(object oldValue, object newValue);
    }
}
