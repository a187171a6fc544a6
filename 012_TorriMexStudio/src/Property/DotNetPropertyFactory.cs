/*
 * Creates DotNetProperty objects whose PropId is the boxed key cast to int, and always answers
 * true to ShouldBreakOnCreation.
 */
namespace TorriMex.Studio.Property
{
    public class DotNetPropertyFactory : IPropertyFactory
    {
        public virtual PropertyBase CreateProperty(object id, PropListBase owner)
        {
            return new DotNetProperty() { PropId = (int)id };
        }

        public bool ShouldBreakOnCreation(PropType propType, PropListBase owner)
        {
            return true;
        }
    }
}
