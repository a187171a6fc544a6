/*
 * Checks a logic header's break type against the kind of its task. Only the checker pass reports
 * errors, and header types other than control break and group break pass.
 */
using common = com.torrimex.util;

namespace TorriMex.Studio.Validation.PropertiesValidation.ValidationRules.Tasks.Logic
{
	/// <summary>
	/// Checks the break level type of the logic task header
	/// </summary>
	internal class LogicHeaderTypeValidationRule : ValidationRuleBase
	{
		public override ValidationResult CheckerValidate()
		{
			ValidationResult validationResult = new ValidationResult();


			// This cast requires the element to be a logic task header.
			Program.Logic.Header.LogicTaskHeader logicHeader = (Program.Logic.Header.LogicTaskHeader)this.DataElement;

			switch (logicHeader.Logic_GetLogicHeaderType)
			{
				case common.LogicHeaderType.CONTROL_BREAK:
					if (logicHeader.Task.IsTaskBatch)
					{
						validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.BrktabStrErrBatchControl);
					}
					// This check is independent of the batch check, so one header can receive both
					// errors.
					if (logicHeader.Task.TskRichClientNonInteractive)
					{
						validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.BrktabStrErrRichclientNoninteractive);
					}
					break;

				case common.LogicHeaderType.GROUP_BREAK:
					if (!logicHeader.Task.IsTaskBatch)
					{
						validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.BrktabStrErrBrkLevel);
					}
					else if (logicHeader.Break.Reference.IsKeyEmpty)
					{
						validationResult.AddError(Bridge.StudioDllWrapper.MESSAGE_CODE.BrktabStrErrVar);
					}
					break;
			}

			return validationResult;
		}

		public override ValidationResult Validate(object value)
		{
			return new ValidationResult();
		}
	}
}
