/*
 * Hides the Trigger property on every control, ignoring the passed default; the base only stores
 * the view model and property list.
 */
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{

    class ControlTriggerStrategy : ControlStrategyBase, IPropertyVisible
    {

        public ControlTriggerStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }
        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }
    }

}
