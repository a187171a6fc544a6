using System;
using System.Xml.Serialization;

namespace Torrimex.iBolt.Common
{
    /// <summary>
    /// Class RS_Delete.
    /// </summary>
    [Serializable]
    [XmlRoot("RS_Delete")]
    public class RS_Delete
    {
        /// <summary>
        /// The m_ delete identifier
        /// </summary>
        private string m_DeleteID;
        /// <summary>
        /// The m_ comp name
        /// </summary>
        private string m_CompName;
        /// <summary>
        /// The m_ public name
        /// </summary>
        private string m_PublicName;
        /// <summary>
        /// The m_ type comp
        /// </summary>
        private string m_TypeComp;
        /// <summary>
        /// Gets or sets the help identifier.
        /// </summary>
        /// <value>The help identifier.</value>
        public string HelpID
        {
            // The XML element is named HelpID, while the value is kept in m_DeleteID. Renaming the
            // property changes the element name that saved files use.
            get { return this.m_DeleteID; }
            set { this.m_DeleteID = value; }
        }
        /// <summary>
        /// Gets or sets the name of the comp.
        /// </summary>
        /// <value>The name of the comp.</value>
        public string CompName
        {
            // The public names become the XML element names, so renaming one changes the format.
            get { return this.m_CompName; }
            set { this.m_CompName = value; }
        }
        /// <summary>
        /// Gets or sets the name of the public.
        /// </summary>
        /// <value>The name of the public.</value>
        public string PublicName
        {
            get { return this.m_PublicName; }
            set { this.m_PublicName = value; }
        }
        /// <summary>
        /// Gets or sets the type comp.
        /// </summary>
        /// <value>The type comp.</value>
        public string TypeComp
        {
            get { return this.m_TypeComp; }
            set { this.m_TypeComp = value; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RS_Delete"/> class.
        /// </summary>
        public RS_Delete()
        {
        }
    }
    }
