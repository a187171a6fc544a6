/*
 * Handles the Modifiable property. It is locked on non-model controls whose DataVee() is
 * DATAVEE_NUMBER_NONE_VAL. Every change is routed through the view model's radio-control setter
 * rather than written straight into the list.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlModifiableStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
    {
		#region ctor

		public ControlModifiableStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
            : base(pvm, list)
        {
        }

        #endregion ctor

        #region IPropertyReadOnly

        public bool IsReadOnly(bool defaultReadOnly)
        {
            bool readOnly = false;
            if ((viewModel.IsModel == false) && (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL))
            {
                readOnly = true;
            }
            return readOnly;
        }

        #endregion IPropertyReadOnly

        #region ISetPropertyData

        public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
        {
            // The originatedFromPropertyGrid flag is not forwarded; false is always passed as the
            // last argument.
            viewModel.SetRadioControlProperty(PropType.Modifiable, oldValue, newValue, false);
        }

        #endregion ISetPropertyData
    }

}
