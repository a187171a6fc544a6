/*
 * Restricts the task headers variable to a data view variable whose storage attribute is alpha,
 * BLOB or Unicode, which is the list the base variable rule checks against.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks
{
    public class HeadersVariableValidationRule : VariableValidationRule
	{
	    protected override VariableScope VariablesScope
	    {
            get { return VariableScope.DataViewOnly; }
	    }

		protected override System.Collections.Generic.List<common.StorageAttributeType> AllowedStorageAttributeTypes()
		{
			return new System.Collections.Generic.List<common.StorageAttributeType>
			{
				common.StorageAttributeType.ALPHA, 
				common.StorageAttributeType.BLOB, 
				common.StorageAttributeType.UNICODE
			};
		}
	}
}
