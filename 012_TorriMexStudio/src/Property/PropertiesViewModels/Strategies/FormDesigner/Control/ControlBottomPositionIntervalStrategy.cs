/*
 * Makes the bottom position interval property visible for every control, overriding whatever
 * visibility the caller proposes.
 */
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlBottomPositionIntervalStrategy : ControlStrategyBase, IPropertyVisible
    {
        public ControlBottomPositionIntervalStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
          return true;

        }
    }
}
