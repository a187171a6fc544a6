/*
 * Handles the border focus colour property. It reuses the editor and Int64 converter of
 * ControlColorStrategyBase under BorderFocusColor, and the editor opens on the list's current
 * BorderFocusColor.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlBorderFocusColorStrategy : ControlColorStrategyBase
    {
        public override long SelectedColorIndex
        {
            get { return list.BorderFocusColor; }
        }

        public ControlBorderFocusColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.BorderFocusColor)
        {
            
        }
    }
}
