/*
 * Extends the field rule set for logic variables with checks on the operation's break level and
 * field Isn, the object instantiation, and the storage attribute.
 */
using System.Linq.Expressions;
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	/// <summary>
	/// ValidationRuleSet class for validating "Logic Field" type data element.
	/// </summary>
	internal class LogicFieldValidationRuleSet : Field.FieldValidationRulesSet
	{
		public LogicFieldValidationRuleSet(IValidatable propListContainer)
			: base(propListContainer)
		{
			// These two rules receive the container directly, cast to a property list container,
			// so the container must implement that interface or construction throws.
			this.AddValidationRule<Program.Logic.Operation.LogicVariableOperation>(x => x.BreakLevel, new LogicVariableOperationValidationRule { DataElement = (DataElement.IPropertyListContainer)propListContainer });
			this.AddValidationRule<Program.Logic.Operation.LogicVariableOperation>(x => x.FieldIsn, new LogicVariableOperationParameterValidationRule { DataElement = (DataElement.IPropertyListContainer)propListContainer });
			this.AddValidationRule(Property.PropType.ObjInstansiation, new LogicVariableInstantiationValidationRule());
			this.AddValidationRule(Property.PropType.Attribute, new Field.VariableAttributeValidationRule());
		}
	}
}
