using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
//Frozen columns div color has three states: DEFAULT (form theme), 0 and FFFFFF. this strategy enables setting divider color of type 0


namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    /// <summary>
    /// Supplies the frozen columns divider color as the selected index. All other color behavior
    /// comes from ControlColorStrategyBase.
    /// </summary>
    public class ControlFrozenColumnsColorStrategy : ControlColorStrategyBase
    {

        public override long SelectedColorIndex
        {
            get
            {
                return list.FrozenColumnsDivColor;
            }
        }

        public ControlFrozenColumnsColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(container, pvm, list, PropType.FrozenColumnsDivColor) { }
    }
}
