using TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control;
using TorriMex.Studio.Property.PropertiesViewModels.DisplayConverters.Form;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program.Forms;
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    /// <summary>
    /// Supplies the hint color as the selected index, passing HintColor as the property type to
    /// the base class.
    /// </summary>
    class ControlHintColorStrategy : ControlColorStrategyBase
    {
        public override long SelectedColorIndex
        {
            get
            {
                return list.HintColor;
            }
        }


        public ControlHintColorStrategy(IPropertyListContainer container, ControlPropertiesViewModel pvm, MagicPropListBase list) : base(container, pvm, list, PropType.HintColor) { }
    }
}
