/*
 * Creates plain Property objects typed by the boxed key cast to PropType, and always answers true
 * to ShouldBreakOnCreation.
 */
namespace TorriMex.Studio.Property
{
    public class MagicPropertyFactory : IPropertyFactory
    {
        public virtual PropertyBase CreateProperty(object type, PropListBase owner)
        {
            return new Property((PropType)type);
        }

        public bool ShouldBreakOnCreation(PropType propType, PropListBase owner)
        {
            return true;
        }
    }
}
