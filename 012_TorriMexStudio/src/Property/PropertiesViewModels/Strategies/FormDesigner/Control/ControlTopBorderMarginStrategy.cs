/*
 * Handles the top border margin property, which is shown only on group controls and hidden
 * everywhere else.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlTopBorderMarginStrategy : ControlStrategyBase, IPropertyVisible
    {

        public ControlTopBorderMarginStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public bool IsVisible(bool defaultVisibility)
        {
            // Both branches overwrite the incoming defaultVisibility, so it has no effect on the
            // result.
            if (list.IsGroupControl())
            {
                defaultVisibility = true;
            }
            else
            {
                defaultVisibility = false;
            }
            return defaultVisibility;
        }
    }
}
