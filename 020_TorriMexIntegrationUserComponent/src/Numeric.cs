using System;
using TorriMex.Integration.UserComponents.Interfaces;


namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Represents a UTF-8 string to be treated as a Magic Numeric type.
    /// </summary>
    public class Numeric : IMagicType
    {
        /// <summary>
        /// Holds the value represent the numeric type.
        /// </summary>
        double value;

        /// <summary>
        /// Sets the value of the numeric.
        /// </summary>
        /// <param name="value">Value to be set.</param>
        public void SetNumeric(double value)
        {
            // Any double is stored, including NaN and infinities.
            this.value = value;
        }

        /// <summary>
        /// Sets the value of the numeric.
        /// </summary>
        /// <param name="value">String represent the value to be set.</param>
        public void SetNumeric(string value)
        {
            // Null, empty, or text that fails to parse all give 0, so an unparsable string cannot
            // be told apart from a real zero.
            if (!string.IsNullOrEmpty(value))
            {
                // TryParse uses the current culture, so "1,5" and "1.5" may parse differently on
                // different machines.
                if (!double.TryParse(value, out this.value))
                    this.value = 0;
            }
            else
                this.value = 0;
        }
        
        /// <summary>
        /// Gets the value of the numeric.
        /// </summary>
        /// <returns>value represent the numeric value.</returns>
        public double GetNumeric()
        {
            return value;
        }

        /// <summary>
        /// ToString of the current value.
        /// </summary>
        /// <returns>String represent the numeric value.</returns>
        public override string ToString()
        {
            // Formatting also uses the current culture, so the text may not parse back the same
            // way elsewhere.
            return value.ToString();
        }
        
    }
}
