namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks
{
	/// <summary>
	/// ValidationRuleSet class for validating "Task" type data element.
	/// </summary>
	internal class TaskValidationRulesSet : ValidationRulesSet
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TaskValidationRulesSet"/> class.
		/// </summary>
		/// <param name="propListContainer">The prop list container.</param>
		public TaskValidationRulesSet(IValidatable propListContainer)
			: base(propListContainer, true)
		{
			// Both the task name and the task id are limited to 30 characters.
			this.AddValidationRule(Property.PropType.TaskName, new TextLengthValidationRule(30));
			this.AddValidationRule(Property.PropType.TaskPropertiesTaskId, new TextLengthValidationRule(30));
			this.AddValidationRule(Property.PropType.TaskPropertiesTransactionGroupVariable, new PropertiesValidation.Tasks.TransactionGroupVariableValidationRule());
			this.AddValidationRule(Property.PropType.TaskPropertiesHeaders, new HeadersVariableValidationRule());
			// Records per page accepts 0 through 9999, both ends included.
			this.AddValidationRule(Property.PropType.TaskPropertiesRecordPerPage, new LegalRangeValidationRule(0, 9999));
		}
	}
}
