/*
 * Handles changes to a subform control's type, and locks the type on models, router outlets and
 * modal subforms. SetData clears the program or task reference along with its expression. It gives
 * COMMUNICATION and COMPLEX_DISPLAY_FORM subforms a fresh argument list for the task. It clears
 * the modal flag for any type other than COMMUNICATION.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.FormDesigner.Control
{
	public class ControlSubformTypeStrategy : ControlStrategyBase, IPropertyReadOnly, ISetPropertyData
	{
		private IPropertyListContainer propertyListContainer;
		#region ctor

		public ControlSubformTypeStrategy(IPropertyListContainer propertyListContainer, ControlPropertiesViewModel pvm, MagicPropListBase list)

			: base(pvm, list)
		{
			this.propertyListContainer = propertyListContainer;
		}

		#endregion ctor

		#region IPropertyReadOnly

		public bool IsReadOnly(bool defaultReadOnly)
		{
			// Unlike most strategies here, this one keeps the default, and the checks below can
			// only raise it to true.
			bool readOnly = defaultReadOnly;
			if (viewModel.IsModel)
			{
				readOnly = true;
			}

			if (list.IsPropertyExistsInModel(PropType.IsRouterOutlet) && list.IsRouterOutlet)
			{
				readOnly = true;
			}
			if (list.IsPropertyExistsInModel(PropType.IsModal) && list.IsModal)
			{
				readOnly = true;
			}

			return readOnly;
		}

		#endregion IPropertyReadOnly

		#region ISetPropertyData

		public void SetData(object oldValue, object newValue, bool originatedFromPropertyGrid)
		{
			if (list.IsPropertyExistsInModel(PropType.PrgtskNum))
			{
				if (list.PrgtskNum != null)
				{
					// The reference and its expression are cleared and then pushed with
					// UpdateValue. The title is refreshed whenever the property exists, even when
					// the reference was null.
					list.PrgtskNum.Reset(MagicObjects.Program);
					list.ResetPropertyExpression(PropType.PrgtskNum);
					((MagicPropList)list).UpdateValue(PropType.PrgtskNum);
				}
				viewModel.Control.RefreshPropertiesTitle();
			}

			if (list.IsPropertyExistsInModel(PropType.Parameters))
			{
				// newValue must be a SubformType here, or this cast throws.
				com.torrimex.util.SubformType subformType = (com.torrimex.util.SubformType)newValue;
				if (subformType == com.torrimex.util.SubformType.COMMUNICATION ||
					subformType == com.torrimex.util.SubformType.COMPLEX_DISPLAY_FORM)
				{
					Program.Arguments.ArgumentList arguments = new Program.Arguments.ArgumentList(propertyListContainer.PropertiesViewModel.Task);
					viewModel.SetPropertyValue(PropType.Parameters, arguments, false);
					((MagicPropList)list).UpdateValue(PropType.Parameters);
				}
			}
			if (list.IsPropertyExistsInModel(PropType.IsModal))
			{
				
				if ((com.torrimex.util.SubformType)newValue != com.torrimex.util.SubformType.COMMUNICATION)
				{
					list.IsModal = false;
				}
			}
			
		}

		#endregion ISetPropertyData
	}
}
