using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;


namespace Torrimex.iBolt.Common
    {
    /// <summary>
    /// Class ResourcesTypesDefinition.
    /// </summary>
    [XmlRoot("Resource_Settings_D")]
    public class ResourcesTypesDefinition
    {
        /// <summary>
        /// The resources definitions
        /// </summary>
        private List<RS_DefinitonElement> resourcesDefinitions;
        /// <summary>
        /// Gets or sets the resources definitions.
        /// </summary>
        /// <value>The resources definitions.</value>
        [XmlElement("Resource_Settings_D_Element")]
        public List<RS_DefinitonElement> ResourcesDefinitions 
            {
                // With XmlElement and no wrapper, each Resource_Settings_D_Element child becomes
                // one entry, in document order.
                get { return this.resourcesDefinitions;}
                set { this.resourcesDefinitions = value;}
            }

        /// <summary>
        /// Gets the name of the RS type by identifier.
        /// </summary>
        /// <param name="rsID">The rs identifier.</param>
        /// <returns>System.String.</returns>
        public string GetRSTypeNameByID(string rsID)
        {
            // The first match wins when IDs repeat. Null means no type has this ID. A null
            // ResourcesDefinitions list throws.
            var name = this.ResourcesDefinitions.Where(rst => rst.RS_Type_ID == rsID).Select(rst => rst.RS_Type_Name);

            if (name.Count() > 0)
                return name.First();
            return null;
        }
        /// <summary>
        /// Gets the RS definition element by identifier.
        /// </summary>
        /// <param name="rsID">The rs identifier.</param>
        /// <returns>RS_DefinitonElement.</returns>
        public RS_DefinitonElement GetRSDefElementById(string rsID)
        {
            // Same rules as GetRSTypeNameByID, but this returns the whole definition.
            var RsDefEl = this.ResourcesDefinitions.Where(rst => rst.RS_Type_ID == rsID);
            if (RsDefEl.Count() > 0)
                return RsDefEl.First();
            return null;
        }
    }
    }
