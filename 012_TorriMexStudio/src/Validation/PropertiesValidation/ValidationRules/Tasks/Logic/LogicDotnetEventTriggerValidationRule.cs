/*
 * Checks a .NET event trigger on a logic event header. CheckerValidate requires an event name and
 * either a variable or a .NET type, then passes the trigger variable's key to Validate. Validate
 * adds an error when that key names a variable whose attribute is not .NET, so one trigger can
 * collect the same error code twice.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	internal class LogicDotnetEventTriggerValidationRule : ValidationRuleBase
	{
		public override ValidationResult Validate(object value)
		{
			ValidationResult validationResult = new ValidationResult();
			// Task is read before the type test, so every element passed here must have a
			// properties view model.
			Program.Task task = this.DataElement.PropertiesViewModel.Task;
			if (this.DataElement is Program.Logic.Header.LogicEventHeader)
			{
				if (((Program.Logic.Header.LogicEventHeader)(this.DataElement)).Trigger.TriggerType == common.TriggerType.DotNet)
				{
					// Only DotNet triggers are checked; a referenced variable must be of .NET
					// type, and a trigger without one (a .NET type alone) passes.
					Utils.MgVar variable = task.CreateVariableReference((Program.ReferencedKey)value);
					if (!variable.IsKeyEmpty && variable.Attr != common.StorageAttributeType.DOTNET)
					{
						validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.BrktabStrErrNoTrigger);
					}
				}
			}
			return validationResult;
		}

		public override ValidationResult CheckerValidate()
		{
			ValidationResult validationResult = new ValidationResult();
			Utils.TriggerClass trigger = ((Program.Logic.Header.LogicEventHeader)(this.DataElement)).Trigger;
			if ((trigger.Var.IsKeyEmpty && trigger.DNType == null) || trigger.EventName == null)
			{
				validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.BrktabStrErrNoTrigger);
			}

			validationResult.Combine(Validate(trigger.Var.ReferencedElementKey));
			return validationResult;
		}

	}
}
