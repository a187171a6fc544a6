/*
 * Validates the variable chosen for a task range. The variable must be set, must be a data view or
 * logic variable of an allowed storage type, and must fit with the task's other ranges.
 * CheckerValidate stops at once when no variable is set; otherwise it hands the referenced key to
 * the inherited Validate.
 */
using com.torrimex.util;
using TorriMex.Studio.Program.Expressions;
using System.Collections.Generic;
using TorriMex.Studio.Validation.PropertiesValidation.ValidationRules;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Ranges;

namespace TorriMex.Studio.Validation.DataValidation.Tasks.Range
{
	public class RangeVariableValidationRule : HybridVariableValidationRuleBase
	{
		protected override VariableScope VariablesScope
		{
			get
			{
				return VariableScope.DataViewAndLogic;
			}
		}

		protected override List<StorageAttributeType> AllowedStorageAttributeTypes()
		{
			return new List<StorageAttributeType>()
			{
				StorageAttributeType.ALPHA,
				StorageAttributeType.UNICODE,
				StorageAttributeType.NUMERIC,
				StorageAttributeType.BOOLEAN,
				StorageAttributeType.DATE,
				StorageAttributeType.TIME
			};
		}



		public override ValidationResult CheckerValidate()
		{
			var validationResult = new ValidationResult();

			if (((Studio.Program.Ranges.Range)DataElement).Variable.IsKeyEmpty)
			{
                validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.BrktabStrErrVar);
                return validationResult;
			}
			validationResult.Combine(Validate(((Studio.Program.Ranges.Range)DataElement).Variable.ReferencedElementKey));
			return validationResult;
		}

		protected override void ExtraValidation()
		{
			if (DisplayedVariableItem != null)
			{
				// Both checks add the same message code, so an item that fails both yields two
				// identical errors.
				if (!PickListsTabbedPresenter.IsApplicableVariableItem(DisplayedVariableItem, task, 0))
				{
					this.validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.StrErrMix);
				}
				if (DisplayedVariableItem.Task != task)
				{
					this.validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.StrErrMix);
				}
			}
			else
			{
				// The two-range check runs only when no equal-mode range exists, so at most one of
				// these two errors is reported.
				if (DoesEqualRangeExist())
				{
					this.validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.RangeVariableErrorEqualMode);
				}
				else if (!IsValidRange())
				{
					this.validationResult.AddError(StudioDllWrapper.MESSAGE_CODE.RangeVariableErrorTwoRange);
				}
			}

		}

		public bool DoesEqualRangeExist()
		{
			// Ranges are compared by reference, so only this range object is skipped, while any
			// other range on the same variable counts.
			foreach (Studio.Program.Ranges.Range range in this.task.RangeCollection)
			{
				if (range == this.DataElement)
				{
					continue;
				}
				if (range.Variable.Literal == MgVar.Literal && range.Mode == RangeMode.EQUAL)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false once two other ranges use the same variable. For example, this range plus
		/// one other on that variable passes, and this range plus two others fails.
		/// </summary>
		public bool IsValidRange()
		{
			int count = 0;
			foreach (Studio.Program.Ranges.Range range in this.task.RangeCollection)
			{
				if (range == this.DataElement)
				{
					continue;
				}
				if (range.Variable.Literal == MgVar.Literal)
				{
					count++;
				}
				if (count == 2)
				{
					return false;
				}
			}
			return true;
		}
	}
}
