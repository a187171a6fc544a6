/*
 * Lets the return value use data view or logic variables, keeping the base rule's attribute types.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	internal class LogicCallOperationReturnValueValidationRule : VariableValidationRule
	{
		protected override VariableScope VariablesScope
		{
			get { return VariableScope.DataViewAndLogic; }
		}
	}
}
