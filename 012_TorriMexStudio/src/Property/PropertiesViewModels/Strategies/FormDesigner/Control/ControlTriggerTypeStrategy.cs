/*
 * Supplies the Trigger Type value and its dropdown choices. The value is read from the trigger
 * object, and the choices come from the option list for the TriggerType enum.
 */
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlTriggerTypeStrategy : ControlTriggerBasedPropertiesStrategy, IPropertyEnumSubset, IGetPropertyValue
    {

        public ControlTriggerTypeStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }

        public object GetPropertyValue(bool specialDisplay)
        {
            // A missing trigger, or one that is not a TriggerClass, reads as NO_TRIGGER.
            TriggerClass trigger = list.Trigger as TriggerClass;
            return trigger != null ? trigger.TriggerType : TriggerType.NO_TRIGGER;
        }

        /// <summary>
        /// Every trigger type that has a localized description is offered.
        /// </summary>
        public System.Collections.IList GetEnumSubset()
        {
            // Takes the Val of each choice option for TriggerType, so the dropdown follows that
            // option list's order.
            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(ChoiceFactory.GetChoiceOptions(typeof(TriggerType)), n => n.Val));
        }
    }
}
