/*
 * Locks the sort column property for non-model controls whose task is rich-client non-interactive.
 * For such tasks it also forces SortColumn off on every set.
 */
using System.Threading.Tasks;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlSortColumnStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
    {     
        public ControlSortColumnStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            // IsModel is tested first, so Control and its Task are read only for non-model view
            // models.
            if (!viewModel.IsModel && viewModel.Control.Task.TskRichClientNonInteractive)
            {
                isReadOnly = true;
            }

            return isReadOnly;
        }

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // This method guards with a null check on Control instead of IsModel. The new value is
            // overridden to false whatever was chosen.
            if (viewModel.Control != null && viewModel.Control.Task.TskRichClientNonInteractive)
                list.SortColumn = false;
        }
    }
}
