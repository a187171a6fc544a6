/*
 * Locks Auto Wide for multiline controls, and outside the model for edit controls that are not
 * string typed or whose DataVee() is DATAVEE_NUMBER_NONE_VAL; otherwise it stays editable.
 */
using TorriMex.Studio.Utils;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control {

    public class ControlAutoWideStrategy : ControlStrategyBase, IPropertyReadOnly
    {
        public ControlAutoWideStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {
        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (!viewModel.IsModel)
                if (list.ModelType.IsEdit() && (!list.Attribute.IsTypeOfString() || list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL))
                    return true;
            if (list.Multiline)
                return true;
            return false;     
        }
    }

}
