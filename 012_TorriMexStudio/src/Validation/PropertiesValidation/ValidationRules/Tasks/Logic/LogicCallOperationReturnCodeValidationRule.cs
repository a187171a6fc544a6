/*
 * Accepts only a numeric variable from the data view or logic scope. The remote call rule set uses
 * this rule for both the return code and the reason code.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	internal class LogicCallOperationReturnCodeValidationRule : VariableValidationRule
	{
		protected override VariableScope VariablesScope
		{
			get { return VariableScope.DataViewAndLogic; }
		}

		protected override System.Collections.Generic.List<common.StorageAttributeType> AllowedStorageAttributeTypes()
		{
			return new System.Collections.Generic.List<common.StorageAttributeType>
			{
				common.StorageAttributeType.NUMERIC
			};
		}
	}
}
