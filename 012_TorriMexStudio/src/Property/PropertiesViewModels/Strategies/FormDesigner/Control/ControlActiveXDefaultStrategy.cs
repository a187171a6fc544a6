/*
 * Hides its property in the form designer's grid, because IsVisible ignores the proposed
 * visibility and returns false for every control.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlActiveXDefaultStrategy : ControlStrategyBase, IPropertyVisible
    {
        public ControlActiveXDefaultStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
           

        }

        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }

    }
}
