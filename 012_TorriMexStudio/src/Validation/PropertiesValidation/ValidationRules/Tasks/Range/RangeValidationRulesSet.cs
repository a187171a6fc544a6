namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Range
{
	/// <summary>
	/// ValidationRuleSet class for validating "Range" type data element.
	/// </summary>
	internal class RangeValidationRulesSet : ValidationRulesSet
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RangeValidationRulesSet"/> class.
		/// </summary>
		/// <param name="Container">The Container.</param>
		public RangeValidationRulesSet(IValidatable Container)
			: base(Container, true)
		{
			// The container is cast to IPropertyListContainer, so it must implement that
			// interface.
			this.AddValidationRule<Program.Ranges.Range>(x => x.Variable, new DataValidation.Tasks.Range.RangeVariableValidationRule() { DataElement = (DataElement.IPropertyListContainer)Container });
			this.AddValidationRule<Program.Ranges.Range>(x => x.Expression, new DataValidation.Tasks.Range.RangeExpressionValidationRule() { DataElement = (DataElement.IPropertyListContainer)Container });
		}
	}
}
