/*
 * Property factory for secondary list entries. On top of whatever the base registers for the bound
 * property type, it adds descriptions that map the TriggerType and TriggerValue property types to
 * value properties of the same names.
 */
namespace TorriMex.Studio.Property
{
    class SecondaryListPropertyFactory : PropertyWithBindingFactory
    {
        public SecondaryListPropertyFactory(PropType boundPropertyType)
            : base(boundPropertyType)
        {
            InitPropertyDescriptions();
        }
        private void InitPropertyDescriptions()
        {
            propertyDescriptions[PropType.TriggerType] = new PropertyDescription() 
            {
                ValuePropertyName = "TriggerType"
            };
            propertyDescriptions[PropType.TriggerValue] = new PropertyDescription()  
            { 
                ValuePropertyName = "TriggerValue" 
            };
        }

        /// <summary>
        /// Returns true for every property type and owner, so each property this factory creates
        /// starts out broken rather than inherited.
        /// </summary>
        public override bool ShouldBreakOnCreation(PropType propType, PropListBase owner)
        {
             return true;
        }
        
    }
}
