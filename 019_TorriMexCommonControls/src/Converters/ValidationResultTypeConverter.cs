/*
 * Maps an ExtendedValidationResult to its ResultType, treating a null result as Valid, and returns
 * one shared static instance when used as a markup extension.
 */
using System;
using TorriMex.Common.Controls.DataGrid.DataGridValidation;

namespace TorriMex.Common.Controls.Converters
{
	public class ValidationResultTypeConverter : ValidationResultConverter
	{
		#region Public methods

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return ValidationResultTypeConverter.Instance;
		}

		#endregion

		#region Overridden methods

		protected override object GetValue(ExtendedValidationResult result)
		{
			// A null result maps to Valid, so this converter never returns null.
			if (result == null)
				return ResultType.Valid;

			return result.Result;
		}
		#endregion

		#region Internal objects

		internal static readonly ValidationResultTypeConverter Instance = new ValidationResultTypeConverter();

		#endregion
	}
}
