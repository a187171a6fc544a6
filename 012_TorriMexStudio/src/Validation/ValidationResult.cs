/*
 * Collects validation errors and a validity flag. The flag starts true and turns false when the
 * first error is added. Combine ANDs the flags and appends the other result's errors, so a merged
 * result stays invalid once any part has failed.
 */
using System;
using System.Collections.Generic;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Utils;

namespace TorriMex.Studio.Validation
{
	public class ValidationResult
	{
		public bool IsValid { get; set; }

		// Individual errors per property
		public List<ValidationError> Errors { get { return errors; } }
		private List<ValidationError> errors = new List<ValidationError>();

		public ValidationResult()
		{
			IsValid = true;
		}

		public ValidationResult(ValidationError error)
		{
			AddError(error);
		}

		public void AddError(StudioDllWrapper.MESSAGE_CODE code, params object[] parameters)
		{
			ValidationError error = new ValidationError(code, parameters);
			AddError(error);
		}

		public void AddError(ValidationError error)
		{
			IsValid = false;
			errors.Add(error);
		}

		public void Combine(ValidationResult result)
		{
			IsValid &= result.IsValid;
			errors.AddRange(result.Errors);
		}

		/// <summary>
		/// Each error's message is followed by a newline, so a result with no errors gives an empty
		/// string.
		/// </summary>
		public string ErrorStrings()
		{
			String result = "";
			errors.ForEach(i => result += i + System.Environment.NewLine);
			return result;
		}
	}

}
