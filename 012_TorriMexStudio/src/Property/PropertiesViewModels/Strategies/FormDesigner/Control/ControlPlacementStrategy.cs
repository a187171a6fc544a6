/*
 * Handles the placement property. After each change, from the grid or not, it asks the view
 * model's control to refresh its properties title.
 */
using com.torrimex.util;
using TorriMex.Common.Utils;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Forms;
using TorriMex.Studio.Program.Forms;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    class ControlPlacementStrategy : ControlStrategyBase, ISetPropertyData
    {
        public ControlPlacementStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {

        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            viewModel.Control.RefreshPropertiesTitle();
        }
    }
}
