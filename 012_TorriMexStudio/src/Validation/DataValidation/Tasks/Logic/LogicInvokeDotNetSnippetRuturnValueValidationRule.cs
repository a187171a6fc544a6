/*
 * Narrows the inherited variable rule to data view variables and rejects variables whose storage
 * type is CHAR; all other checking comes from the base rule.
 */
using com.torrimex.util;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Validation.DataValidation.Tasks.Range;
using System.Collections.Generic;

namespace TorriMex.Studio.Validation.DataValidation.Tasks.Logic
{
	public class LogicInvokeDotNetSnippetRuturnValueValidationRule : HybridVariableValidationRuleBase
	{
		protected override VariableScope VariablesScope
		{
			get
			{
				return VariableScope.DataViewOnly;
			}
		}

		protected override List<StorageAttributeType> NotAllowedStorageAttributeTypes()
		{
			return new List<StorageAttributeType>(){
				StorageAttributeType.CHAR
			};
		}
	}
}
