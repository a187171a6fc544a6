using System;
using System.Linq;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Class RS_Property_Definition.
    /// </summary>
    [Serializable]
    [XmlRoot("Property")]
    public class RS_Property_Definition
    {
        /// <summary>
        /// The m_ identifier
        /// </summary>
        private string m_ID;
        /// <summary>
        /// The m_ name
        /// </summary>
        private string m_Name;
        /// <summary>
        /// The m_ type
        /// </summary>
        private string m_Type;
        /// <summary>
        /// The m_ picture
        /// </summary>
        private string m_Picture;
        /// <summary>
        /// The m_ read only
        /// </summary>
        private string m_ReadOnly;
        /// <summary>
        /// The m_ mandatory
        /// </summary>
        private string m_Mandatory;
        /// <summary>
        /// The m_ tooltip description
        /// </summary>
        private string m_TooltipDescription;
        /// <summary>
        /// The m_ value selection type
        /// </summary>
        private string m_ValueSelectionType;
        /// <summary>
        /// The m_ logical name support
        /// </summary>
        private string m_LogicalNameSupport;
        /// <summary>
        /// The m_ item list
        /// </summary>
        private string m_ItemList;
        /// <summary>
        /// The m_ display list
        /// </summary>
        private string m_DisplayList;
        /// <summary>
        /// The m_ linked parameter identifier
        /// </summary>
        private string m_LinkedParameterID;
        /// <summary>
        /// The m_encrypted
        /// </summary>
        private string m_encrypted;
        /// <summary>
        /// The m_ default value
        /// </summary>
        private string m_DefaultValue;
        /// <summary>
        /// The m_ visibility
        /// </summary>
        private string m_Visibility;
        /// <summary>
        /// The m_ dependent parameter identifier
        /// </summary>
        private string m_DependentParameterID;
        /// <summary>
        /// The m_ dependent parameter values
        /// </summary>
        private string m_DependentParameterValues;
        /// <summary>
        /// The m_ from resource identifier
        /// </summary>
        private string m_FromResourceID;
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string ID
        {
            // Matched exactly against ResourceProperty.ID when a resource's values are shown or
            // created.
            get { return this.m_ID; }
            set { this.m_ID = value; }
        }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // Copied into ResourceProperty.Name when a resource is created, and shown as the label
            // in the summary.
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }
        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        /// <value>The picture.</value>
        public string Picture
        {
            get { return this.m_Picture; }
            set { this.m_Picture = value; }
        }
        /// <summary>
        /// Gets or sets the read only.
        /// </summary>
        /// <value>The read only.</value>
        public string ReadOnly
        {
            get { return this.m_ReadOnly; }
            set { this.m_ReadOnly = value; }
        }
        /// <summary>
        /// Gets or sets the mandatory.
        /// </summary>
        /// <value>The mandatory.</value>
        public string Mandatory
        {
            get { return this.m_Mandatory; }
            set { this.m_Mandatory = value; }
        }
        /// <summary>
        /// Gets or sets the tooltip description.
        /// </summary>
        /// <value>The tooltip description.</value>
        public string TooltipDescription
        {
            get { return this.m_TooltipDescription; }
            set { this.m_TooltipDescription = value; }
        }
        /// <summary>
        /// Gets or sets the type of the value selection.
        /// </summary>
        /// <value>The type of the value selection.</value>
        public string ValueSelectionType
        {
            // Only the exact, case-sensitive text "Combo" makes PropertiesListString translate the
            // value through ItemList and DisplayList.
            get { return this.m_ValueSelectionType; }
            set { this.m_ValueSelectionType = value; }
        }
        /// <summary>
        /// Gets or sets the logical name support.
        /// </summary>
        /// <value>The logical name support.</value>
        public string LogicalNameSupport
        {
            get { return this.m_LogicalNameSupport; }
            set { this.m_LogicalNameSupport = value; }
        }
        /// <summary>
        /// Gets or sets the item list.
        /// </summary>
        /// <value>The item list.</value>
        public string ItemList
        {
            // A comma-separated list of stored values. Entries are not trimmed, so "1, 2" gives
            // the keys "1" and " 2".
            get { return this.m_ItemList; }
            set { this.m_ItemList = value; }
        }
        /// <summary>
        /// Gets or sets the display list.
        /// </summary>
        /// <value>The display list.</value>
        public string DisplayList
        {
            // Labels that pair with ItemList by position. There must be at least as many entries
            // as ItemList has, or building the summary throws.
            get { return this.m_DisplayList; }
            set { this.m_DisplayList = value; }
        }
        /// <summary>
        /// Gets or sets the linked parameter identifier.
        /// </summary>
        /// <value>The linked parameter identifier.</value>
        public string LinkedParameterID
        {
            get { return this.m_LinkedParameterID; }
            set { this.m_LinkedParameterID = value; }
        }
        /// <summary>
        /// Gets or sets the encrypted.
        /// </summary>
        /// <value>The encrypted.</value>
        public string encrypted
        {
            // The lower-case property name is also the XML element name. Only the exact string "1"
            // masks the value in the summary, while "true" or "yes" do not.
            get { return this.m_encrypted; }
            set { this.m_encrypted = value; }
        }
        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public string DefaultValue
        {
            // CreateNewResourceDef does not copy this value, so new resources start with empty
            // values whatever is set here.
            get { return this.m_DefaultValue; }
            set { this.m_DefaultValue = value; }
        }
        /// <summary>
        /// Gets or sets the visibility.
        /// </summary>
        /// <value>The visibility.</value>
        public string Visibility
        {
            get { return this.m_Visibility; }
            set { this.m_Visibility = value; }
        }
        /// <summary>
        /// Gets or sets the dependent parameter identifier.
        /// </summary>
        /// <value>The dependent parameter identifier.</value>
        public string DependentParameterID
        {
            get { return this.m_DependentParameterID; }
            set { this.m_DependentParameterID = value; }
        }
        /// <summary>
        /// Gets or sets the dependent parameter values.
        /// </summary>
        /// <value>The dependent parameter values.</value>
        public string DependentParameterValues
        {
            get { return this.m_DependentParameterValues; }
            set { this.m_DependentParameterValues = value; }
        }
        /// <summary>
        /// Gets or sets the from resource identifier.
        /// </summary>
        /// <value>The from resource identifier.</value>
        public string FromResourceID
        {
            get { return this.m_FromResourceID; }
            set { this.m_FromResourceID = value; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RS_Property_Definition"/> class.
        /// </summary>
        public RS_Property_Definition()
        {
        }
    }
    }
