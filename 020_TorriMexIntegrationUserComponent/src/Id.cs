using System;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// Identiied the property as an ID
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    public class Id : System.Attribute
    {
        /// <summary>
        /// must have an ID
        /// </summary>
        /// <param name="identifierObject"></param>
        public Id(object identifierObject)
        {
            // The identifier is stored as given, with no check, so null or any boxed value is
            // accepted.
            ID = identifierObject;
        }
        /// <summary>
        /// Gets the id the property represents
        /// </summary>
        public object ID
        {
            // Read-only after construction; the value is fixed by the attribute argument.
            get;
            private set;
        }
    }
}
