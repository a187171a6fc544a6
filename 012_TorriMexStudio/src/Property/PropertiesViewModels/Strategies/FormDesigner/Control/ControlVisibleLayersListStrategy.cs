/*
 * Handles the visible layers list property for tab controls. On a model it is locked but reports
 * data, and on a non-model tab it is editable but reports no data. Non-tab controls are editable
 * and report data.
 */
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlVisibleLayersListStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyHasData
    {
        public ControlVisibleLayersListStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool isReadOnly = false;
            // Only tab models are locked; defaultReadOnly plays no part.
            if (EnumsExtention.IsTab(list.ModelType) && viewModel.IsModel)
            {
                isReadOnly = true;
            }
            return isReadOnly;
        }

        public bool PropertyHasData()
        {
            // The flag starts true, so any non-tab control reports data, and only the tab branch
            // can change it.
            bool propertyHasData = true;
            if (EnumsExtention.IsTab(list.ModelType))
            {
                if (viewModel.IsModel)
                {
                    propertyHasData = true;
                }
                else
                {
                    propertyHasData = false;
                }
            }
            return propertyHasData;
        }
    }
}
