using System.Linq.Expressions;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks
{
	/// <summary>
	/// ValidationRuleSet class for validating "TaskHeader" type data element.
	/// </summary>
	internal class TaskHeaderValidationRulesSet : ValidationRulesSet
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TaskHeaderValidationRulesSet"/> class.
		/// </summary>
		/// <param name="propListContainer">The prop list container.</param>
		public TaskHeaderValidationRulesSet(IValidatable propListContainer)
			: base(propListContainer, true)
		{
			// Task header name is limited to 30 characters and the comment to 1000.
			this.AddValidationRule<TorriMex.Studio.Repositories.Programs.TaskHeader>(x => x.Name, new TextLengthValidationRule(30) { DataElement = this.PropertyListContainer });
			// Public names are checked against every program in the main component's repository.
			this.AddValidationRule<TorriMex.Studio.Repositories.Programs.TaskHeader>(x => x.PublicName, new PublicNameValidationRule() { DataElement = this.PropertyListContainer, DataElementCollection = Project.ProjectManager.Instance.MainComponent.ProgramsRepository.DataElementCollection });
			this.AddValidationRule<TorriMex.Studio.Repositories.Programs.TaskHeader>(x => x.Comment, new TextLengthValidationRule(1000) { DataElement = this.PropertyListContainer });
		}
	}
}
