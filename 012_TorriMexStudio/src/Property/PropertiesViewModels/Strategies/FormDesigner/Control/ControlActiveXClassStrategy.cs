/*
 * Keeps this control property hidden in the property grid: IsVisible returns false whatever
 * visibility the caller proposes.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlActiveXClassStrategy : ControlStrategyBase, IPropertyVisible
    {
        public ControlActiveXClassStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            return false;
        }

    }
}
