/*
 * Hides its property on every control, whatever default visibility the caller passes to IsVisible.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class HiddenPropertyStrategy : ControlStrategyBase, IPropertyVisible
    {
        public HiddenPropertyStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }
    }
}
