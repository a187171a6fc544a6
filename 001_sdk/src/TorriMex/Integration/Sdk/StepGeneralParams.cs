using System.Collections.Generic;
using TorriMex.Integration.Sdk.Db;

namespace TorriMex.Integration.Sdk.Step
{
    /// <summary>
    /// What the runtime hands a step: the payload of the flow and the flow's user properties.
    /// </summary>
    public abstract class StepGeneralParams
    {
        private readonly Dictionary<string, UserProperty> userProperties = new Dictionary<string, UserProperty>();

        public byte[] PayloadOBject { get; set; }

        /// <summary>
        /// Returns the flow's user property of that name; a property the flow did not hold yet is
        /// created empty, so that the step can set it.
        /// </summary>
        public UserProperty getUserProperty(string name)
        {
            UserProperty property;
            if (!userProperties.TryGetValue(name, out property))
            {
                property = new UserProperty(name);
                userProperties.Add(name, property);
            }
            return property;
        }
    }
}
