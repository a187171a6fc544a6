/*
 * Strategy deciding a property's read-only state, given the caller's default read-only flag.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IPropertyReadOnly
    {
        bool IsReadOnly(bool defaultReadOnly);
    }
}
