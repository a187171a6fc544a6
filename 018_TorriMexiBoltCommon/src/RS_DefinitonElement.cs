using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common
    {
    /// <summary>
    /// Class RS_DefinitonElement.
    /// </summary>
    [System.Serializable]
    [XmlRoot("Resource_Settings_D_Element")]
    public class RS_DefinitonElement
    {
        /// <summary>
        /// The m_ resource_ type_ identifier
        /// </summary>
        private string m_RS_Type_ID;
        /// <summary>
        /// The m_ resource_ type_ name
        /// </summary>
        private string m_RS_Type_Name;
        /// <summary>
        /// The m_ resource_ type_ description
        /// </summary>
        private string m_RS_Type_Description;
        /// <summary>
        /// The m_ helpers collection
        /// </summary>
        private List<RS_Helper> m_HelpersCollection;
        /// <summary>
        /// The properties definition
        /// </summary>
        private List<RS_Property_Definition> propertiesDef;
        /// <summary>
        /// The m_ delete
        /// </summary>
        private RS_Delete m_Delete;
        /// <summary>
        /// Gets or sets the resource type identifier.
        /// </summary>
        /// <value>The resource type identifier.</value>
        public string RS_Type_ID
        {
            // Compared with an exact, case-sensitive string match by the lookups in
            // ResourcesTypesDefinition.
            get { return this.m_RS_Type_ID; }
            set { this.m_RS_Type_ID = value; }
        }
        /// <summary>
        /// Gets or sets the name of the resource type.
        /// </summary>
        /// <value>The name of the resource type.</value>
        public string RS_Type_Name
        {
            get { return this.m_RS_Type_Name; }
            set { this.m_RS_Type_Name = value; }
        }
        /// <summary>
        /// Gets or sets the resource type description.
        /// </summary>
        /// <value>The resource type description.</value>
        public string RS_Type_Description
        {
            get { return this.m_RS_Type_Description; }
            set { this.m_RS_Type_Description = value; }
        }
        /// <summary>
        /// Gets or sets the helpers collection.
        /// </summary>
        /// <value>The helpers collection.</value>
        [XmlElement("RS_HELP")]
        public List<RS_Helper> HelpersCollection
        {
            // Repeated RS_HELP elements are read straight into this list with no wrapper element.
            // The list is null when none are present and nothing else assigns it.
            get { return this.m_HelpersCollection; }
            set { this.m_HelpersCollection = value; }
        }
        /// <summary>
        /// Gets or sets the delete.
        /// </summary>
        /// <value>The delete.</value>
        [XmlElement("RS_Delete")]
        public RS_Delete Delete
        {
            // Holds a single RS_Delete element, which is null when the XML has none.
            get { return this.m_Delete; }
            set { this.m_Delete = value; }

        }
        /// <summary>
        /// Gets or sets the properties definition collection.
        /// </summary>
        /// <value>The properties definition collection.</value>
        [XmlElement("Property")]
        public List<RS_Property_Definition> PropertiesDefinitionCollection
        {
            // Each Property element becomes one entry. CreateNewResourceDef makes one
            // ResourceProperty per entry in this order. A null list makes that call and
            // GetProprtyDefinition throw.
            get { return this.propertiesDef; }
            set { this.propertiesDef = value; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RS_DefinitonElement"/> class.
        /// </summary>
        public RS_DefinitonElement()
        {
        }
        /// <summary>
        /// Gets the proprty definition.
        /// </summary>
        /// <param name="propId">The property identifier.</param>
        /// <returns>RS_Property_Definition.</returns>
        public RS_Property_Definition GetProprtyDefinition(string propId)
        {
            // With duplicate IDs the first definition wins. Null is returned when none matches,
            // and callers such as PropertiesListString must handle that.
            var definition = this.PropertiesDefinitionCollection.Where(p => p.ID == propId);
            if (definition != null && definition.Count() > 0)
                return definition.First();
            return null;
        }
    }
    }
