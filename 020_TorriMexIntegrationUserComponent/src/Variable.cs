using System;
using TorriMex.Integration.UserComponents.Interfaces;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Represents a UTF-8 string to be treated as a Magic Alpha type.
    /// </summary>
    public class Variable : IMagicType
    {
        /// <summary>
        /// Holds the value for the variable type.
        /// </summary>
        string value;
        
        /// <summary>
        /// Setts the given alpha value to the given value.
        /// </summary>
        /// <param name="value">Value to setup the alpha with.</param>
        public void SetValue(string value)
        {
            // Stored as given, so null is kept and later returned by GetValue and ToString.
            this.value = value;
        }

        /// <summary>
        /// Gets the variable string value.
        /// </summary>
        /// <returns>The variable value.</returns>
        public string GetValue()
        {
            return value;
        }


        /// <summary>
        /// Returns the variable string representation.
        /// </summary>
        /// <returns>String representation of the current variable value.</returns>
        public override string ToString()
        {
            // Returns null until SetValue is called with a value.
            return value;
        }
    }

    /// <summary>
    /// Holds the variable types. Normal is the flow, context, global and business process
    /// variables together.
    /// </summary>
    public enum VariableFilter { ALLVariables = 0x01, FlowVariables = 0x02, ContextVariables = 0x04, GlobalVariables = 0x08, BPVariables = 0x10, Normal = FlowVariables | ContextVariables | GlobalVariables | BPVariables }
}
