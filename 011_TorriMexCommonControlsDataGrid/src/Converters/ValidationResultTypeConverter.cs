/*
 * Turns a cell's validation result into its ResultType, treating a cell with no stored result as
 * Valid. Used from XAML, it returns the shared Instance rather than a new converter.
 */
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using System;
namespace TorriMex.Common.Controls.DataGrid.Converters
{
    public class ValidationResultTypeConverter : ValidationResultConverter
    {
        internal static readonly ValidationResultTypeConverter Instance = new ValidationResultTypeConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Instance;
        }

        protected override object GetValue(ValidationResultPresenter result)
        {
            if (result == null)
            {
                return ResultType.Valid;
            }
            return result.Result;
        }
    }
}
