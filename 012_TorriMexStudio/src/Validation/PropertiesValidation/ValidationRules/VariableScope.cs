/*
 * Scope choices for variables: all scopes, the data view only, or the data view together with
 * logic.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules
{
	public enum VariableScope
	{
		All = 0,
		DataViewOnly = 1,
		DataViewAndLogic = 2
	}    
}
