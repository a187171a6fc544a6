using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
//Disabled color has three states: DEFAULT (form theme), THEME (control theme) and number.
//this strategy enables setting disabled color of type number


namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    /// <summary>
    /// Supplies the disabled color as the selected index. This covers the number state from the
    /// header, not the default or theme states.
    /// </summary>
    public class ControlDisabledColorStrategy : ControlColorStrategyBase
    {

        public override long SelectedColorIndex
        {
            get
            {
                return list.DisabledColor;
            }
        }

        public ControlDisabledColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(container, pvm, list, PropType.DisabledColor) { }
    }
}
