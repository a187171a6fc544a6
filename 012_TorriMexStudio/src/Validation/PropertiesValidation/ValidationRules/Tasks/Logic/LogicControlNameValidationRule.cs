/*
 * Validates a logic header's control name. An empty name on a control header is an error in
 * itself. Any other name is rejected when it already appears as a subform control name in a
 * control header.
 */
namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	/// <summary>
	/// Checks the control name of the logic task header, if it's  sub form control name of any control's header. 
	/// </summary>
	internal class LogicControlNameValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult validationResult = new ValidationResult();
			string value = this.DataElement.PropList.ControlName;

			// The empty-name error replaces the subform check instead of being added to it.
			if (string.IsNullOrEmpty(value) && this.DataElement is Program.Logic.Header.LogicControlHeader)
			{
				validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.BrktabStrErrNoControl);
			}
			else
			{
                validationResult.Combine(Validate(value));
			}
			return validationResult;
		}

		public override ValidationResult Validate(object value)
		{
			ValidationResult validationResult = new ValidationResult();

			// This cast requires the element to be a logic task header.
			if (((Program.Logic.Header.LogicTaskHeader)this.DataElement).IsSubFormControlNameExistInControlHeader((string)value))
			{
				validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.ChkErrSubformNotTobeHandled);			
			}
			return validationResult;
		}
	}
}
