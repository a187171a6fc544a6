/*
 * Accepts only an alpha variable for a logic call operation's message id, taken from either the
 * data view or the logic variables.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	internal class LogicCallOperationMessageIdValidationRule : VariableValidationRule
	{
		protected override VariableScope VariablesScope
		{
			get { return VariableScope.DataViewAndLogic; }
		}

		protected override System.Collections.Generic.List<common.StorageAttributeType> AllowedStorageAttributeTypes()
		{
			return new System.Collections.Generic.List<common.StorageAttributeType>
			 {
				 common.StorageAttributeType.ALPHA
			 };
		}
	}
}
