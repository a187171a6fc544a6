/*
 * Locks select mode when no select program is set (null or ISN 0), or on non-model controls whose
 * DataVee() is DATAVEE_NUMBER_NONE_VAL. Changes go through the view model's radio-control setter
 * with false as its last argument.
 */
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlSelectModeStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
	{
		#region ctor

		public ControlSelectModeStrategy(ControlPropertiesViewModel pvm, MagicPropListBase list)
			: base(pvm, list)
        {
        }

        #endregion ctor

        #region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			bool readOnly = false;
			if ((!viewModel.IsModel) && (list.DataVee() == DataVeeType.DATAVEE_NUMBER_NONE_VAL))
			{
				readOnly = true;
			}
			// The null test comes first, so Isn is never read from a null reference.
			if (list.SelectProgram == null || list.SelectProgram.Isn == 0)
			{
				readOnly = true;
			}
			return readOnly;
		}

		#endregion IPropertyReadOnly

		#region ISetPropertyData

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			viewModel.SetRadioControlProperty(PropType.SelectMode, oldValue, newValue, false);
		}

		#endregion ISetPropertyData
	}

}
