using System;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common
    {
    /// <summary>
    /// Class ResourceProperty.
    /// </summary>
    [Serializable]
    public class ResourceProperty
    {
        /// <summary>
        /// The m_ identifier
        /// </summary>
        private string m_Id;
        /// <summary>
        /// The m_ name
        /// </summary>
        private string m_Name;
        /// <summary>
        /// The m_ expression value
        /// </summary>
        private string m_ExpressionValue;
        /// <summary>
        /// The m_ expression value BLOB
        /// </summary>
        private string m_ExpressionValueBlob;
        /// <summary>
        /// The parent element
        /// </summary>
        private ResourceElement parentElement;

        /// <summary>
        /// Gets or sets the parent element.
        /// </summary>
        /// <value>The parent element.</value>
        [XmlIgnore]
        public ResourceElement ParentElement
        {
            // XmlIgnore means this is not restored after loading. It is set only through Init or
            // by assignment.
            get { return this.parentElement; }
            set { this.parentElement = value; }
        }
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string ID
        {
            // Must equal an RS_Property_Definition.ID of the owning type. PropertiesListString
            // uses this ID to find the definition and throws when none matches.
            get { return this.m_Id; }
            set { this.m_Id = value; }
        }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // Copied from the definition when the resource is created. Used both for lookups by
            // name and as the label in the property summary.
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }
        /// <summary>
        /// Gets or sets the expression value.
        /// </summary>
        /// <value>The expression value.</value>
        public string ExpressionValue
        {
            // For Combo properties this holds an entry of ItemList, not the display text. An empty
            // string means unset.
            get { return this.m_ExpressionValue; }
            set { this.m_ExpressionValue = value; }
        }
        /// <summary>
        /// Gets or sets the expression value BLOB.
        /// </summary>
        /// <value>The expression value BLOB.</value>
        public string ExpressionValueBlob
        {
            get { return this.m_ExpressionValueBlob; }
            set { this.m_ExpressionValueBlob = value; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceProperty"/> class.
        /// </summary>
        public ResourceProperty()
        {
        }
        /// <summary>
        /// Initializes the specified parent.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public void Init(ResourceElement parent)
        {
            // Only the parent link is set here.
            this.parentElement = parent;
        }
    }
    }
