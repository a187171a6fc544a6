using System;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// this  attribute defines that the constructor property should be displayed insted of the parameter name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class DisplayPropertyName : System.Attribute
    {
        /// <summary>
        /// defines that the constructor property should be displayed insted of the parameter name.
        /// </summary>
        /// <param name="displayName"></param>
        public DisplayPropertyName(string displayName)
        {
            // Stored as given, including null or empty; the shown code does not fall back to the
            // parameter name.
            DisplayName = displayName;
        }

        /// <summary>
        /// Gets the name to be displayed.
        /// </summary>
        public string DisplayName { get; private set; }
    }
}
