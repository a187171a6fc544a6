/*
 * Tab order locks for every control when the parent form's tabbing order is ON_CREATE. For
 * non-subform controls that are not .NET controls, it also locks when DataVee() is
 * DATAVEE_NUMBER_NONE_VAL or the data has a non-zero parent. For any non-subform control, it locks
 * when the data is not the record main variable. The property is never merged across a
 * multi-selection.
 */
using TorriMex.Studio.Utils;
using TorriMex.Studio.Environment;
using com.torrimex.util;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
    public class ControlTabOrderStrategy : ControlStrategyBase, IPropertyReadOnly, IPropertyMergable
    {
        public ControlTabOrderStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list) : base(pvm, list)
        {

        }

        public bool IsReadOnly(bool defaultReadOnly)
        {
            if (viewModel.Control.ParentForm.PropList.TabbingOrder == TabbingOrderType.ON_CREATE)
            {
                return true;
            }

            if (!list.IsSubForm())
            {
                if (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL || list.Data.Parent != 0)
                {
                    if (!list.ModelType.IsCtrlDOTNet())
                    {
                        return true;
                    }
                }
                if (!viewModel.Control.ControlDataIsRecMainVariable())
                    return true;
            }
            return false;
        }

        public bool IsPropertyMergable()
        {
            return false;
        }
    }
}
