using System;
using TorriMex.Integration.UserComponents.Interfaces;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Represent an UTF-8 string to be treated as a Magic Expression type.
    /// </summary>
    public class Expression : IMagicType
    {
        /// <summary>
        /// Holds the value represented by the expression type. 
        /// </summary>
        string value;
        
        /// <summary>
        /// Setts the expression value to the given value.
        /// </summary>
        /// <param name="value">Value to setup the expression with.</param>
        public void SetValue(string value)
        {
            // Stored as given, so null is kept and later returned by both GetValue and ToString.
            this.value = value;
        }

        /// <summary>
        /// Gets the expression value. 
        /// </summary>
        /// <returns>The expression value</returns>
        public string GetValue()
        {
            return value;
        }   
        
        /// <summary>
        /// Return the expression string representation.
        /// </summary>
        /// <returns>String representation of the current expression value</returns>
        public override string ToString()
        {
            // Returns the raw field, which is null until SetValue is called, unlike the base
            // ToString that returns the type name.
            return value;
        }
    }
}
