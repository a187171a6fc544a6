/*
 * Handles the focus colour property. It inherits the editor and converter from
 * ControlColorStrategyBase under PropType.FocusColor, and SelectedColorIndex reads the list's
 * FocusColor so the editor opens on it.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlFocusColorStrategy : ControlColorStrategyBase
    {
        public override long SelectedColorIndex
        {
            get { return list.FocusColor; }
        }

        public ControlFocusColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.FocusColor)
        {

        }
    }
}
