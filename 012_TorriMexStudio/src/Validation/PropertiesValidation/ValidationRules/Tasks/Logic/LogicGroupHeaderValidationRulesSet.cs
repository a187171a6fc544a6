/*
 * Validates a logic group header's variable by listing excluded attribute types instead of allowed
 * ones, so BLOB, ActiveX, .NET, OLE and BLOB vector variables are rejected.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	/// <summary>
	/// ValidationRuleSet class for validating "Logic Group Header" type data element.
	/// </summary>
	internal class LogicGroupHeaderValidationRulesSet : ValidationRulesSet
	{
		public LogicGroupHeaderValidationRulesSet(IValidatable propListContainer)
			: base(propListContainer, true)
		{
			this.AddValidationRule(Property.PropType.Variable, new LogicGroupHeaderVariableValidationRule());
		}
	}

	internal class LogicGroupHeaderVariableValidationRule : VariableValidationRule
	{
		protected override System.Collections.Generic.List<common.StorageAttributeType> NotAllowedStorageAttributeTypes()
		{
			return new System.Collections.Generic.List<common.StorageAttributeType>
			 {
				 common.StorageAttributeType.BLOB,
				 common.StorageAttributeType.ACTIVEX,
				 common.StorageAttributeType.DOTNET,
				 common.StorageAttributeType.OLE,
				 common.StorageAttributeType.BLOB_VECTOR
			 };
		}

		/// <summary>
		/// The checker pass takes the key from the group header's variable reference and runs it
		/// through Validate.
		/// </summary>
		public override ValidationResult CheckerValidate()
		{
			return Validate(((Program.Logic.Header.LogicGroupHeader)this.DataElement).MgVarVeeName.ReferencedElementKey);
		}
	}
}
