/*
 * Handles the selected tab colour property as a colour strategy for PropType.SelectedTabColor. Its
 * editor opens on the list's current SelectedTabColor.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlSelectedTabColorStrategy : ControlColorStrategyBase, IPropertyReadOnly
    {

        public ControlSelectedTabColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.SelectedTabColor)
        {
            
        }
        public override long SelectedColorIndex
        {
            get { return list.SelectedTabColor; }
        }
        public bool IsReadOnly(bool defaultReadOnly)
        {
            // Locked while TitleColor is zero and editable for any other TitleColor value,
            // ignoring defaultReadOnly.
            return list.TitleColor == 0;
        }
    }
}
