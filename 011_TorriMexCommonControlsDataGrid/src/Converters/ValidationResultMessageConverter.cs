/*
 * Turns a cell's validation result into its message text, using an empty string when the cell has
 * no stored result. Used from XAML, it returns the one shared Instance rather than a new
 * converter.
 */
using TorriMex.Common.Controls.DataGrid.DataGridValidation;
using System;
namespace TorriMex.Common.Controls.DataGrid.Converters
{
    public class ValidationResultMessageConverter : ValidationResultConverter
    {
        internal static readonly ValidationResultMessageConverter Instance = new ValidationResultMessageConverter();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Instance;
        }

        protected override object GetValue(ValidationResultPresenter result)
        {
            if (result == null)
            {
                return string.Empty;
            }
            return result.Message;
        }
    }


}
