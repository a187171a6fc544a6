/*
 * Controls the tooltip property of a field: it is hidden for ActiveX, OLE, vector and .NET fields,
 * and locked for real fields seen through a data view operation. The constructor stores the
 * operation's Fld instead of the operation itself, while list is still read from the container as
 * passed in.
 */
using com.torrimex.util;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.DataSource;
using TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field;
using TorriMex.Studio.Property.PropertiesViewModels.UIEditors;

namespace TorriMex.Studio.Property.PropertiesViewModels.Strategies.Field
{
	class FieldTooltipStrategy : HelpStrategy, IPropertyReadOnly
	{
		private MagicPropListBase list;
		private IPropertyListContainer propertyListContainer;
		private FieldViewModelType fieldViewModelType;

		public FieldTooltipStrategy(IPropertyListContainer propertyListContainer) : base(propertyListContainer, TorriMex.Studio.Property.PropType.Tooltip)
		{
			if (propertyListContainer is Program.DataView.Operation.DataViewVariableOperation)
			{
				Program.DataView.Operation.DataViewVariableOperation varOperation = (Program.DataView.Operation.DataViewVariableOperation)propertyListContainer;
				fieldViewModelType = FieldViewModelType.DataViewTask;
				// Operations are replaced by their variable's Fld, so IsReadOnly can cast the
				// stored container to Fld.
				this.propertyListContainer = varOperation.Variable.Fld;
			}
			else if (propertyListContainer is Program.Logic.Operation.LogicVariableOperation)
			{
				Program.Logic.Operation.LogicVariableOperation varOperation = (Program.Logic.Operation.LogicVariableOperation)propertyListContainer;
				fieldViewModelType = FieldViewModelType.LogicTask;
				this.propertyListContainer = varOperation.Variable.Fld;
			}
			else
			{
				fieldViewModelType = FieldViewModelType.NormalFile;
				this.propertyListContainer = propertyListContainer;
			}
			list = propertyListContainer.PropList;
		}
		public bool IsReadOnly(bool defaultReadOnly)
		{
			// For a non-model container the cast to Fld holds for both operation kinds because of
			// the constructor swap; a model short-circuits before the cast is reached.
			if (!propertyListContainer.PropertiesViewModel.IsModel && !((Fld)propertyListContainer).IsVirtual && fieldViewModelType == FieldViewModelType.DataViewTask)
				return true;
			return defaultReadOnly;
		}
		public override bool IsVisible(bool defaultVisibility)
		{
			// These four field kinds return false before the base rule is consulted; all other
			// fields defer to HelpStrategy.
			if (list.IsFieldActiveX() || list.IsFieldOle() || list.IsFieldVector() || list.IsFieldDotNet())
				return false;
			return base.IsVisible(defaultVisibility);
		}
	}
}
