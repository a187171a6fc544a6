/*
 * Strategy contract deciding whether inheriting is allowed, given a default boolean.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies
{
    public interface IAllowInherit
    {
        bool AllowInherit(bool defaultValue);
    }
}
