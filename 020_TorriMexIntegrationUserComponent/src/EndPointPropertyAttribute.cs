using System;

namespace TorriMex.Integration.UserComponents
{
    /// <summary>
    /// This class and it's properties will be pushed to the Endpoint properties
    /// with the sub properties added as separate characters. To limit keys sent set 
    /// the EndPointPropertyName property of this attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EndPointPropertyAttribute : System.Attribute
    {
        /// <summary>
        /// This is the class name for the class with this attribute that will
        /// pushed to the EndPointService properties. This does nothing currently because
        /// NRT doesnt pass the class name. This is only used for properties at present.
        /// </summary>
        public string EndPointPropertyName { get; set; }

        /// <summary>
        /// Constructor to self Endpoint properties identifier for this class
        /// </summary>
        /// <param name="propertyName">class/variable name to add to EndPoint properties when initialised</param>
        public EndPointPropertyAttribute(string propertyName)
        {
            // Stored as given; the setter is public, so the name set here may be replaced after
            // construction.
            this.EndPointPropertyName = propertyName;
        }
    }
}
