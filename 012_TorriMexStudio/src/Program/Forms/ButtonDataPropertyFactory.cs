/*
 * Creates properties bound to another property: TriggerType and TriggerValue are mapped to value
 * properties of the same names, and a property is broken out at creation only when the owner
 * already has a broken property of the bound type.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Property;

namespace TorriMex.Studio.Program.Forms
{
    public class ButtonDataPropertyFactory : PropertyWithBindingFactory
    {
        public ButtonDataPropertyFactory(PropType boundPropertyType) : base(boundPropertyType)
        {
            InitPropertyDescriptions();
        }

        private void InitPropertyDescriptions()
        {
            propertyDescriptions[PropType.TriggerType] = new PropertyDescription { ValuePropertyName = "TriggerType"};
            propertyDescriptions[PropType.TriggerValue] = new PropertyDescription { ValuePropertyName = "TriggerValue"};
        }

        /// <summary>
        /// The propType argument is ignored; only whether the owner has a broken property for
        /// BoundPropertyType matters.
        /// </summary>
        public override bool ShouldBreakOnCreation(PropType propType, PropListBase owner)
        {
            var control = owner.GetBrokenProperty(BoundPropertyType);
            return control != null;
        }
    }
}
