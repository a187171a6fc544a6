using System;
using TorriMex.Integration.UserComponents.Interfaces;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Represents a UTF-8 string to be treated as a Magic Logical type.
    /// </summary>
    public class Logical : IMagicType
    {
        /// <summary>
        /// Holds the mgaic logical value.
        /// </summary>
        bool value;
        
        /// <summary>
        /// Sets the magic value to the given value.
        /// </summary>
        /// <param name="value">True or false to assign the logical object.</param>
        public void SetLogical(bool value)
        {
            this.value = value;
        }

        /// <summary>
        /// Sets the logical with the value.
        /// </summary>
        /// <param name="value">Logical true or false to be set. (true or false)</param>
        public void SetLogical(string value)
        {
            // Null and empty strings give false.
            if(!string.IsNullOrEmpty(value))
                if (value.Trim().ToLower() == "true" || value.Trim().ToLower() == "t")
                {
                    // Only "true" or "t", ignoring case and surrounding spaces, give true; "1",
                    // "yes" and all other text give false.
                    this.value = true;
                    return;
                }
            this.value = false;
        }
        
        /// <summary>
        /// Returns the logical value.
        /// </summary>
        /// <returns>Logical true if the object is true else false.</returns>
        public bool GetLogical()
        {
            return value;
        }
        
        /// <summary>
        /// Returns the logical string representation.
        /// </summary>
        /// <returns>String representation of the current logical value</returns>
        public override string ToString()
        {
            // Always lower-case "true" or "false", which SetLogical(string) reads back to the same
            // value.
            if (!value)
                return "false";
            else
                return "true";
        }

        
    }
}
