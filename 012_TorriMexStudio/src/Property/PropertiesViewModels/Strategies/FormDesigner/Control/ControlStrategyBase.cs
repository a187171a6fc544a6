/*
 * Holds the control view model and the property list that derived strategies read and change. Both
 * are stored as given when the strategy is built.
 */
namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlStrategyBase
    {
        protected ControlPropertiesViewModel viewModel;
        protected MagicPropListBase list;

        public ControlStrategyBase(ControlPropertiesViewModel pvm, MagicPropListBase list)
        {
            viewModel = pvm;
            this.list = list;
        }
    }
}
