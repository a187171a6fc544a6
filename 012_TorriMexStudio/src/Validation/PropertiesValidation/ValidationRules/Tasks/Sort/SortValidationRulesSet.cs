namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Sort
{
	/// <summary>
	/// ValidationRuleSet class for validating "Sort" type data element.
	/// </summary>
	internal class SortValidationRulesSet : ValidationRulesSet
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SortValidationRulesSet"/> class.
		/// </summary>
		/// <param name="propListContainer">The prop list container.</param>
		public SortValidationRulesSet(IValidatable propListContainer)
			: base(propListContainer, true)
		{
			// Size and sort variable rules both read the Sort element they are bound to.
			this.AddValidationRule<Program.Sort.Sort>(x => x.Size, new PropertiesValidation.Tasks.Sort.SortSizeValidationRule() { DataElement = this.PropertyListContainer });
			this.AddValidationRule<Program.Sort.Sort>(x => x.SortVariable, new PropertiesValidation.Tasks.Sort.SortVariableValidationRule() { DataElement = this.PropertyListContainer });
		}
	}
}
