/*
 * Handles the title colour property as a colour strategy for PropType.TitleColor.
 * SelectedColorIndex reads the list's TitleColor, so the editor opens on the current title colour.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlTitleColorStrategy : ControlColorStrategyBase
    {
        /// <summary>
        /// The base class keeps its own private copy of the same container.
        /// </summary>
        IPropertyListContainer container;
        public override long SelectedColorIndex
        {
            get
            {
                return list.TitleColor;
            }
        }

        public ControlTitleColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.TitleColor)
        {
            this.container = container;
        }
    }
}
