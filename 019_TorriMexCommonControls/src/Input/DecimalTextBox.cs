using System.Globalization;

namespace TorriMex.Common.Controls.Input
{
    /// <summary>
    /// Numeric text box that also takes one decimal separator of the current culture.
    /// </summary>
    public class DecimalTextBox : NumericTextBox
    {
        public override bool Validate(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return true;
            }

            if (str.Length > MaxLength && MaxLength != 0)
            {
                return false;
            }

            if (str == "-")
            {
                return AllowNegativeValues;
            }

            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string invariant = str.Replace(separator, ".");
            // A trailing separator is accepted while typing.
            if (invariant.EndsWith(".") && invariant.IndexOf('.') == invariant.Length - 1)
            {
                invariant += "0";
            }

            double value;
            if (!double.TryParse(invariant, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value) || str[0] == '+')
            {
                return false;
            }

            return AllowNegativeValues || value >= 0 && str[0] != '-';
        }
    }
}
