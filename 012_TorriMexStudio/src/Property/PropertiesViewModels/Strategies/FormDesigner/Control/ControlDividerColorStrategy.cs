using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
//Divider color has three states: DEFAULT (form theme), DEFAULT1 (control theme) and number.
//this strategy enables setting divider color of type number


namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    /// <summary>
    /// Supplies the divider color as the selected index, for the number state listed in the header.
    /// </summary>
    public class ControlDividerColorStrategy : ControlColorStrategyBase
    {

        public override long SelectedColorIndex
        {
            get
            {
                return list.DividerColor;
            }
        }

        public ControlDividerColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.DividerColor) { }
    }
}
