using System;
using TorriMex.Integration.UserComponents.Interfaces;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Represents a UTF-8 string to be treated as a Magic Alpha type.
    /// </summary>
    public class Alpha : IMagicType
    {
        /// <summary>
        /// Holds the value for the alpha type.
        /// </summary>
        string value;
        
        /// <summary>
        /// Setts the given alpha value to the given value.
        /// </summary>
        /// <param name="value">Value to setup the alpha with.</param>
        public void SetAlpha(string value)
        {
            // Stored as given, so null is kept and later returned by GetAlpha and ToString.
            this.value = value;  
        }

        /// <summary>
        /// Returns an alpha value.
        /// </summary>
        /// <returns>The alpha value</returns>
        public string GetAlpha()
        {
            return value;
        }

        /// <summary>
        /// Returns the alpha string representation.
        /// </summary>
        /// <returns>String representation of the current alpha value</returns>
        public override string ToString()
        {
            // Returns null until SetAlpha is called with a value.
            return value;
        }
        
    }
}
